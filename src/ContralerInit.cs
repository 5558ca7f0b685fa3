/*
 * On start, looks up the object named "GameContraler" and instantiates the prefab under that name
 * only when no such object exists.
 */
using UnityEngine;

public class ContralerInit : MonoBehaviour {

	public GameObject GameContral_Prefab;
	public GameObject GameContraler = null;
	
	
	void Start () 
	{
		GameContraler = GameObject.Find("GameContraler");
		if (GameContraler == null)
		{
			GameContraler = Instantiate(GameContral_Prefab) as GameObject;
			GameContraler.name = "GameContraler";
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
