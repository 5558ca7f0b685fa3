/*
 * While the mouse button is held, pets the pet when it is near the middle of the view, or, when it
 * is more than 18 degrees off the camera's forward direction or over 3 units away, moves TraceBox
 * 2 units ahead of the camera and has the pet track it.
 */
using UnityEngine;

public class InterActScript : MonoBehaviour {

	void Awake()
	{
		
	}
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButton(0))
		{
			
			GameObject Pet = GameObject.FindGameObjectWithTag("PetObject");
			PetMotionContral PetCtrler = Pet.GetComponent<PetMotionContral>();
			GameObject MCamera = GameObject.FindGameObjectWithTag("MainCamera");
				
			Vector3 CameraForward = MCamera.transform.TransformDirection(Vector3.forward);
			Vector3 Distance =  Pet.transform.position - MCamera.transform.position;
			float angle = Vector3.Angle(CameraForward, Distance);
			if (Mathf.Abs(angle) > 18 || Vector3.Distance(MCamera.transform.position, Pet.transform.position) > 3)
			{
				Vector3 Target = MCamera.transform.TransformPoint(Vector3.forward * 2);
				GameObject Tracer = GameObject.Find("TraceBox");
				Tracer.transform.position = Target;
				PetCtrler.SetMotion(TCatMotion.CAT_Tracking, Tracer, 5f);
			}
			else
			{
				PetCtrler.Pet(15f);
			}
		}
	}
}
