/*
 * Handles free camera mode: a one-finger drag turns the main camera within fixed pitch and yaw
 * limits, a tap without a drag resets the field of view to 45, a two-finger pinch zooms in steps
 * of 2, and a click on a Poo-tagged object removes it and raises the clean value. The moved flag
 * spans frames, from a touch's Began phase to its Ended phase.
 */
using UnityEngine;

public class CameraContral : MonoBehaviour {
	public float cameraSpeed = 0.5f;
	private Camera maincamera;
	
	public SoundPlayer SP;
	
	private float lastt0t1Dist;
	private bool moved;
	// Use this for initialization
	void Start () {
		maincamera = GameObject.Find("Main Camera").camera;
		SP = GameObject.Find("GameContraler").GetComponent<SoundPlayer>();
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.touchCount > 0 && Input.touchCount < 2)
		{
			if (Input.GetTouch(0).phase == TouchPhase.Began)
			{
				moved = false;
			}
				
			if (Input.GetTouch(0).phase == TouchPhase.Moved)
			{
				moved = true;
				Vector2 TouchDelta = Input.GetTouch(0).deltaPosition;
				// E.g. pitch 5 with a 20-pixel upward drag at speed 0.5 becomes 15, then clamps to
				// 10; pitch 355 with a -20 drag becomes 345, then clamps to 350.
				float NewCamRotx = maincamera.transform.rotation.eulerAngles.x + TouchDelta.y * cameraSpeed;
				NewCamRotx = Mathf.Repeat(NewCamRotx, 360);
				// Pitch is kept within -10..+10 degrees. Euler x wraps, so a drag past 0 or 360 is wrapped
				// too; values above 180 are negative angles clamped to 350, and the rest to 10.
				if (NewCamRotx > 180) 
				{
					if (NewCamRotx < 350){ NewCamRotx = 350;}
				}
				else if (NewCamRotx > 10) {NewCamRotx = 10;}
				// Dragging right lowers yaw; yaw is held to 45..120 degrees.
				float NewCamRoty = maincamera.transform.rotation.eulerAngles.y - TouchDelta.x * cameraSpeed;
				if (NewCamRoty < 45) { NewCamRoty = 45;}
				else if (NewCamRoty > 120) {NewCamRoty = 120;}
				maincamera.transform.localRotation = Quaternion.Euler(NewCamRotx, NewCamRoty,maincamera.transform.rotation.eulerAngles.z);
			}
			if (Input.GetTouch(0).phase == TouchPhase.Ended)
			{
				if (!moved)
				{
					maincamera.fieldOfView = 45;
				}
					
			}
		}
		else if (Input.touchCount == 2)
		{
			moved = true;
			Touch t0 = Input.GetTouch(0);
			Touch t1 = Input.GetTouch(1);
			Vector3 t0_VectorPos = new Vector3(t0.deltaPosition.x, t0.deltaPosition.y,0);
			Vector3 t1_VectorPos = new Vector3(t1.deltaPosition.x, t1.deltaPosition.y,0);
			float t0t1Dist = Vector3.Distance(t0.position, t1.position);
			if (t0.phase == TouchPhase.Moved && t1.phase == TouchPhase.Moved)
			{
				Vector3 NT0 = t0_VectorPos.normalized;
				Vector3 NT1 = t1_VectorPos.normalized;
				float TDot = Vector3.Dot(NT0, NT1);
				// A dot product below -0.7 means the fingers move roughly opposite ways, as in a
				// pinch, and spacing changes of 2 pixels or less are ignored.
				if (TDot < -0.7f)
				{
					float DistDiff = t0t1Dist - lastt0t1Dist;
					if (Mathf.Abs(DistDiff) > 2)
					{
						if (t0t1Dist > lastt0t1Dist)
						{
							// Spreading zooms in and pinching zooms out; each check comes before
							// its step, so e.g. from 45 the view runs 43, 41, ... 11, 9 and back
							// up to 45.
							if (maincamera.fieldOfView > 10)
							{
								maincamera.fieldOfView -= 2;
							}
							
						}
						else if (t0t1Dist < lastt0t1Dist)
						{
							if (maincamera.fieldOfView < 45)
							{
								maincamera.fieldOfView += 2;
							}
						}
					}
				}
			}
			
			
			// Stored on every two-finger frame, so each Moved frame compares against the spacing
			// from the frame before.
			lastt0t1Dist = t0t1Dist;
		}
		if (Input.GetMouseButtonDown(0))
		{
			Ray ray = maincamera.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit = new RaycastHit();
			LayerMask layerMask = new LayerMask();
			// The mask hits every layer except 12, up to 50 units.
			layerMask = 1<<12;
			layerMask = ~layerMask;
			if (Physics.Raycast(ray, out hit, 50, layerMask))
	        {
				if (hit.collider.gameObject.tag == "Poo")
				{
					DestroyImmediate(hit.collider.gameObject);
					DataContraler DataCtrl = GameObject.Find("DataContraler").GetComponent<DataContraler>();
					DataCtrl.SetAttr(Attrs.Attr_Clean, DataCtrl.save.CleanValus + 1);
					SP.PlaySound(1);
				}
			}	
		}
	}
}
