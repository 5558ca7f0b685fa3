/*
 * Cleaning mode: on enable the camera is turned toward a Poo-tagged object, and a click that hits
 * one within 50 units, ignoring layer 12, destroys it, raises the clean value by 1 and plays sound
 * 1.
 */
using UnityEngine;

public class PooCleanScript : MonoBehaviour {
	
	private GameObject maincamera;
	
	private SoundPlayer SP;
	// Use this for initialization
	void Start () {
		maincamera = GameObject.Find("Main Camera");	
		SP = GameObject.Find("GameContraler").GetComponent<SoundPlayer>();
		
		TargetPoo();
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonDown(0))
		{
			Ray ray = Camera.mainCamera.ScreenPointToRay( Input.mousePosition );
			RaycastHit hit = new RaycastHit();
			LayerMask layerMask = new LayerMask();
			layerMask = 1<<12;
			layerMask = ~layerMask;
			if (Physics.Raycast(ray, out hit, 50, layerMask))
	        {
				Debug.Log("Hit"+hit.collider.gameObject.tag);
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
	
	public void TargetPoo()
	{
		GameObject poo = GameObject.FindGameObjectWithTag("Poo");
		if (poo)
		{
			maincamera.transform.forward = poo.transform.position - maincamera.transform.position;
		}
	}
	
	void OnEnable()
	{
		// OnEnable runs before Start on the first enable, so the camera is looked up here as well.
		maincamera = GameObject.Find("Main Camera");
		TargetPoo();
	}
}
