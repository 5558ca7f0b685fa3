/*
 * Posts a wall message through the Facebook base class, both when a login succeeds and when
 * LoginPost is called directly. Start subscribes Post to the static login event, and OnDestroy
 * unsubscribes it.
 */
using UnityEngine;

public class FaceBookPoster :CGFacebook {
	
	protected override void Awake () {
		base.Awake ();
		name = GetType().ToString(); // Make sure the game object name would not conflict with other gameobejct.
	}
	
	protected override void Start () {
		CGFacebook.LoginSuccessEvent += this.Post;
		base.Start ();
	}
	
	void OnDestroy () {
		CGFacebook.LoginSuccessEvent -= this.Post;
	}
	
	public void LoginPost(){
		base.Login ();
		this.Post();
	}
	
	public void Post () {
		LanguageChanger tmpLang=GameObject.Find("LanguageChanger").GetComponent<LanguageChanger>();
		// The message text is SystemWords entry 38, read at the current language index plus one.
		base.PostMessageOnWallDialog (string.Empty,
										"http://www.gamepics.example/game_pic/q_kitty_garden/final.jpg",
										"https://market.android.com/details?id=com.lorletix.q_kitty_garden",
										string.Empty,
										tmpLang.LangString.SystemWords[38,tmpLang.Language+1],
										string.Empty);
	}
}
