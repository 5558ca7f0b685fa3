/*
 * Persistent controller that keeps the current rGameState and restarts its child audio sources
 * when it starts.
 */
using UnityEngine;

public class GameContraler : MonoBehaviour {
	
	private rGameState GameState;
	
	void Start(){
		Debug.Log(this.name + " Start");
		DontDestroyOnLoad(this);

		GetComponent<AudioListener>().enabled = false;
		GetComponent<AudioListener>().enabled = true;
		
		Application.runInBackground = true;
		
		AudioSource[] Sources = GetComponentsInChildren<AudioSource>();
		foreach (AudioSource a in Sources)
        {
			a.Pause();
			a.Play();
			a.enabled = false;
			a.enabled = true;
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Returns false and changes nothing when State is already current, so callers can tell a real
	/// change from a repeat.
	/// </summary>
	public bool SetGameState(rGameState State)
	{
		if (GameState == State)
			return false;
		GameState = State;
		return true;
	}
}
