using UnityEngine;

/// <summary>
/// Hint Pops.
/// </summary>
public class HintScript : MonoBehaviour {
	private	float DisAppear;
	private UIPanelManager panelManager;
	
	// Use this for initialization
	void Start () {
		panelManager    = this.gameObject.GetComponent<UIPanelManager>();
    	// Setting the time to now means the panel is dismissed from the first frame.
    	DisAppear=Time.time;

	}
	
	// Update is called once per frame
	void Update () {
		//Remove
		if(Time.time>DisAppear){
			// Dismiss is called every frame once the time has passed.
			panelManager.Dismiss(UIPanelManager.MENU_DIRECTION.Auto);
		}
	}
	
	/// <summary>
	/// Pops the message.
	/// </summary>
	/// <param name='Msg'>
	/// MSG.
	/// </param>
	/// <param name='waitTime'>
	/// Wait time.
	/// </param>
	public void	PopMessage(string Msg,float waitTime){
		//Disapper Time
		DisAppear=Time.time+waitTime;
		//Do it
		SpriteText mgstxt=this.gameObject.GetComponentInChildren<SpriteText>();
		mgstxt.Text=Msg;
		panelManager.BringIn(0,UIPanelManager.MENU_DIRECTION.Auto);
	}
}
