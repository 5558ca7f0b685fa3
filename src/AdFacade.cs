/*
 * Shows an ad banner at the bottom of the screen on iOS or Android. Start keeps the object across
 * scene loads, initialises the platform's ad plugin with the matching ID and shows a banner at
 * once. Other code can call ShowAd(false) to remove the banner or ShowAd(true) to create it again;
 * on other platforms nothing is set up and ShowAd does nothing.
 */
using UnityEngine;
public class AdFacade : MonoBehaviour
{
    public string AndroidID = "YOUR_ADMOB_ANDROID_ID";
    public string HamiID = "YOUR_ADMOB_HAMI_ID";
    public string AppStoreID = "YOUR_ADMOB_IOS_ID";

    /// <summary>
    /// Android screen density, set in Start. ShowAd multiplies its point offsets by it, so a banner
    /// created before Start has run on Android gets zero offsets.
    /// </summary>
    float FDensity = 0;
    /// <summary>
    /// Only read in Start; while it is false, Android initialises with AndroidID instead of HamiID.
    /// </summary>
    bool Hami = false;

    private void Start()
    {
        DontDestroyOnLoad(this);

        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            AdMobBinding.init(AppStoreID);
            AdMobBinding.rotateToOrientation(DeviceOrientation.Portrait);
            ShowAd(true);
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            FDensity = AdMobAndroid.getScreenDensity();
            if (Hami)
                AdMobAndroid.init(HamiID);
            else
                AdMobAndroid.init(AndroidID);
            ShowAd(true);
        }
    }

    private void Update()
    {
    }

    public void ShowAd(bool value)
    {
        if (value)
        {
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                // A screen side of 1000 pixels or more counts as a large screen and gets the wide
                // banner, placed 364 left of mid-width and 88 above the bottom.
                if (Screen.width >= 1000 || Screen.height >= 1000)
                    AdMobBinding.createBanner(AdMobBannerType.IPAD_320x50_Banner, Screen.width / 2 - 364, Screen.height - 88);
                else
                    AdMobBinding.createBanner(AdMobBannerType.BannerBottom, 0, 432.0f);
            }
            else if (Application.platform == RuntimePlatform.Android)
            {

                // Same large-screen test. With density 2, the large banner is placed at
                // Screen.width/2 - 728 and Screen.height - 220.
                if (Screen.width >= 1000 || Screen.height >= 1000)
                    AdMobAndroid.createBanner(AdMobAndroidAd.IABBanner, Screen.width / 2 - 364.0f * FDensity, Screen.height - 110.0f * FDensity);
                else
                    AdMobAndroid.createBanner(AdMobAndroidAd.BowserSmallBannerPortrait, Screen.width / 2 - 160.0f * FDensity, Screen.height - 50.0f * FDensity);
                AdMobAndroid.refreshAd();
            }
        }
        else
        {
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                AdMobBinding.destroyBanner();
            }
            else if (Application.platform == RuntimePlatform.Android)
                AdMobAndroid.destroyBanner();
        }
    }//function
}//class
