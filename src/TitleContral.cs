/*
 * Runs the title screen. Start plays the logo movie, picks Chinese or English and shows the start
 * prompt. A touch then loads the main scene asynchronously, and pressing Escape twice quits.
 */
using System;
using System.Collections;
using UnityEngine;

public class TitleContral : MonoBehaviour
{

    private float CloseAppTime;
    public int Language;
    public StringData LangString;

    private void Start()
    {

        Console.WriteLine("Video Start");
        this.PlayVideo();

        this.LangString = new StringData();
        string SysLang = Application.systemLanguage.ToString();
		// Column index into the StringData tables: 1 (English) by default, and 0 when the system
		// language is Chinese or, on iOS, when the saved LanguageKey starts with zh.
		this.Language = 1;
        if (SysLang.Equals("Chinese"))
        {
            this.Language = 0;
        }

        if (Application.platform == RuntimePlatform.IPhonePlayer && PlayerPrefs.GetString("LanguageKey").StartsWith("zh"))
        {
            this.Language = 0;
        }

        GameObject.Find("TitleLine").GetComponent<SpriteText>().Text = this.LangString.PopMessage[6, this.Language];
    }

    private void Update()
    {
        if (Input.GetMouseButton(0))
        {
            GameObject loadingObj = GameObject.Find("Loading");
            // The loading sprite's renderer serves as a flag, so holding the button does not start
            // the load again on every frame.
            if (loadingObj.GetComponent<MeshRenderer>().enabled)
                return;
            loadingObj.GetComponent<MeshRenderer>().enabled = true;
            loadingObj.GetComponent<PackedSprite>().PlayAnim(0);
             Application.LoadLevelAsync("QQPet");
        }
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // The first press opens a one-second window. For example, with a first press at 5.0, a
            // press at 5.5 leaves 0.5 and quits, while a press at 5.1 leaves 0.9 and is ignored
            // without resetting the window.
            if (Time.time < this.CloseAppTime)
            {
                float CloseTimeRemain = this.CloseAppTime - Time.time;
                if (CloseTimeRemain < 0.7f)
                {
                    Application.Quit();
                }
            }
            else
            {
                this.CloseAppTime = Time.time + 1f;
            }
        }
    }

    private IEnumerator LoadScenes()
    {
        AsyncOperation operation = Application.LoadLevelAsync("QQPet");
        yield return operation;
    }

    private void PlayVideo()
    {
        iPhoneUtils.PlayMovie("logo_new.mp4", Color.white, iPhoneMovieControlMode.CancelOnInput);
    }
}
