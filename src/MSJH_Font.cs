using UnityEngine;


public class MSJH_Font : MonoBehaviour {
	
	/// <summary>
	/// Unity creates components itself, and this constructor does no work.
	/// </summary>
	public MSJH_Font()
	{
	}

	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnGUI()
	{
	}
}
