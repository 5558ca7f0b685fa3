/*
 * Chooses the UI language once at start, index 0 for a Chinese system language or an iPhone
 * LanguageKey starting with "zh", otherwise 1, and writes the matching text into each named
 * SpriteText.
 */
using UnityEngine;

public class LanguageChanger : MonoBehaviour {
	
	public int Language;
	public StringData LangString;
	
	// Use this for initialization
	void Start () {
		LangString = new StringData();
		
		string SysLang = Application.systemLanguage.ToString();
		
		
		Debug.Log(SysLang+" Length:"+LangString.SystemWords.GetLength(0));
		Language = 1;
		if (SysLang.Equals("Chinese"))
		{
			Language = 0;
		}
		if (Application.platform ==  RuntimePlatform.IPhonePlayer && PlayerPrefs.GetString("LanguageKey").StartsWith("zh"))
		{
			Language = 0;
		}
		// Row 0 is skipped; column 0 holds the object name, so language 1 reads column 2.
		for (int i=1; i<LangString.SystemWords.GetLength(0); i++)
		{
			if (!LangString.SystemWords.Equals(""))
			{
				GameObject TObj = GameObject.Find(LangString.SystemWords[i,0]);
				if (TObj)
				{
					TObj.GetComponent<SpriteText>().Text = LangString.SystemWords[i,Language+1];
				}
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
