/*
 * After second seconds with no mouse button held and no touch, turns the camera toward PetObject a
 * little each frame. Real time since startup is used, so time scale does not change the wait.
 */
using UnityEngine;

public class InputIdleScript : MonoBehaviour {

	public float second;
	private float LastInput = 3f;
	
	private GameObject target;
	private GameObject MCamera;
	
	void Awake()
	{
		target = GameObject.Find("PetObject");
		MCamera = Camera.main.gameObject;
	}
	// Use this for initialization
	void Start () {
		LastInput = Time.realtimeSinceStartup;
	}
	
	// Update is called once per frame
	void Update () {
		
		if (Input.GetMouseButton(0) || Input.touchCount > 0)
		{
			LastInput = Time.realtimeSinceStartup;
		}
		
		if (Time.realtimeSinceStartup - LastInput >= second)
		{
			RotateCamera();
		}
	}
	
	void RotateCamera()
	{
		if (!target || !MCamera)
			return;
		
		
		Vector3 realForwardDir = target.transform.position - MCamera.transform.position;
		Quaternion realRot = Quaternion.LookRotation(realForwardDir);
		
		Vector3 relativeRotationEuler = MCamera.transform.eulerAngles;
		Vector3 realRotationEuler = realRot.eulerAngles;
		
		Vector3 deltaRotation;
		// DeltaAngle takes the shortest signed way round, e.g. from 350 to 10 gives +20, not -340.
		deltaRotation.x = Mathf.DeltaAngle(relativeRotationEuler.x, realRotationEuler.x);
		deltaRotation.y = Mathf.DeltaAngle(relativeRotationEuler.y, realRotationEuler.y);
		deltaRotation.z = Mathf.DeltaAngle(relativeRotationEuler.z, realRotationEuler.z);
		
		// Each frame covers a deltaTime share of the remaining gap, so the turn eases off as it
		// nears the pet.
		MCamera.transform.eulerAngles += deltaRotation * Time.deltaTime;
	}
}
