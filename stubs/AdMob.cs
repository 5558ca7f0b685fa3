// Stand-in for the AdMob plug-in (AdMobBinding for iOS, AdMobAndroid): there is no ad service here;
// it keeps and prints whether a banner is up, which kind and where.
using UnityEngine;

public enum AdMobBannerType { BannerBottom, IPAD_320x50_Banner }
public enum AdMobAndroidAd { BowserSmallBannerPortrait, IABBanner }

public static class AdMobAndroid
{
    /// <summary>The banner that is up, or null.</summary>
    public static string Banner;

    /// <summary>A 480x800 phone's density.</summary>
    public static float getScreenDensity() { return 1.5f; }
    public static void init(string publisherId) { Engine.Out.WriteLine("[admob] init " + publisherId); }
    public static void createBanner(AdMobAndroidAd type, float xPos, float yPos) { Show(type + " at (" + xPos + ", " + yPos + ")"); }
    internal static void Show(string banner)
    {
        Banner = banner;
        Engine.Out.WriteLine("[admob] banner up: " + Banner);
    }
    public static void refreshAd() { }
    public static void destroyBanner()
    {
        Banner = null;
        Engine.Out.WriteLine("[admob] banner down");
    }
}

public static class AdMobBinding
{
    public static void init(string publisherId) { AdMobAndroid.init(publisherId); }
    public static void rotateToOrientation(DeviceOrientation orientation) { }
    public static void createBanner(AdMobBannerType type, float xPos, float yPos) { AdMobAndroid.Show(type + " at (" + xPos + ", " + yPos + ")"); }
    public static void destroyBanner() { AdMobAndroid.destroyBanner(); }
}
