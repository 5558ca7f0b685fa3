/*
 * Switches the game between input modes by enabling one mode script on this object, found by its
 * class name, and disabling the rest; InputIdleScript stays on alongside every mode except ball
 * throwing. It also handles the back key, which saves and quits on a second press.
 */
using UnityEngine;

public class InputContral : MonoBehaviour {
	public TGameInput InputKind;
	/// <summary>
	/// Every name here must be a component on this object, since CloseAllScript uses each lookup
	/// without a null check.
	/// </summary>
	private static string[] vContralScript = {"CameraContral",
		 "BallThrowContral",
		 "MiniGameTreeInput",
		 "FeedScript",
		 "PooCleanScript",
		 "InterActScript",
		 "StateCtrlScript",
		 "InputIdleScript"};
	private float CloseAppTime;
	
	private PetMotionContral PetCtl;
	// Use this for initialization
	void Start () {
		PetCtl = GameObject.Find("PetObject").GetComponent<PetMotionContral>();
		CloseAllScript();
		SetContral(TGameInput.GI_CameraChange);
		CloseAppTime =  Time.time;
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			// The first press shows hint 7 and opens a one-second window; a second press quits
			// only if under 0.8 s of it remain, e.g. after a first press at t = 10, a press at
			// 10.1 is ignored and one at 10.5 saves and quits.
			if (Time.time < CloseAppTime)
			{
				float CloseTimeRemain = CloseAppTime - Time.time;
				if (CloseTimeRemain < 0.8f)
				{
					GameObject.Find("DataContraler").GetComponent<DataContraler>().SavePlayer();
					Application.Quit();
				}
			}	
			else
			{
				CloseAppTime =  Time.time + 1;
				GameObject.Find("DataContraler").GetComponent<DataContraler>().PopHint(7);
			}
		}
	}
	
	public bool SetContral(TGameInput iInputKind)
	{
		bool bResult = false;
		// Asking for the current mode changes nothing and returns false; otherwise the result is
		// true.
		if (InputKind == iInputKind)
		{
			return bResult;
		}
		CloseAllScript();
		MonoBehaviour ContralScript = this.GetComponent("InputIdleScript") as MonoBehaviour;
		ContralScript.enabled = true;
		switch(iInputKind)
		{
			case TGameInput.GI_None:
			{
				bResult = true;
				break;
			}
			case TGameInput.GI_InterAct:
			{
				ContralScript = this.GetComponent("InterActScript") as MonoBehaviour;
				ContralScript.enabled = true;
				PetCtl.LookCamera = true;
				break;
			}
			case TGameInput.GI_BallThrow:
			{
				ContralScript = this.GetComponent("BallThrowContral") as MonoBehaviour;
				ContralScript.enabled = true;
				ContralScript = this.GetComponent("InputIdleScript") as MonoBehaviour;
				ContralScript.enabled = false;
				break;
			}
			case TGameInput.GI_CameraChange:
			{
				ContralScript = this.GetComponent("CameraContral") as MonoBehaviour;
				ContralScript.enabled = true;
				break;
			}
			case TGameInput.GI_MiniGameTree:
			{
				ContralScript = this.GetComponent("MiniGameTreeInput") as MonoBehaviour;
				ContralScript.enabled = true;
				break;
			}
			case TGameInput.GI_Feed:
			{
				ContralScript = this.GetComponent("FeedScript") as MonoBehaviour;
				ContralScript.enabled = true;	
				break;
			}
			case TGameInput.GI_CleanPoo:
			{
				ContralScript = this.GetComponent("PooCleanScript") as MonoBehaviour;
				ContralScript.enabled = true;	
				break;
			}
			case TGameInput.GI_State:
			{
				ContralScript = this.GetComponent("StateCtrlScript") as MonoBehaviour;
				ContralScript.enabled = true;	
				break;
			}
		}
		InputKind = iInputKind;
		bResult = true;
		return bResult;
	}
	
	public void CloseAllScript()
	{
		// Only the interaction mode turns LookCamera on, so every switch clears it first.
		PetCtl.LookCamera = false;
		foreach(string ContralName in vContralScript)
		{
			MonoBehaviour ContralScript = this.GetComponent(ContralName) as MonoBehaviour;
			ContralScript.enabled = false;
		}
	}
}
