/*
 * Places food where the player clicks: unless the pet is already eating, it checks the feed cost,
 * then raycasts from the click and moves the single Food-tagged object there, creating one from
 * FoodSource if none exists. Disabling the mode removes all food and sets the pet idle.
 */
using UnityEngine;

public class FeedScript : MonoBehaviour {
	
	public GameObject FoodSource;
	public DataContraler DataCtrl;
	// Use this for initialization
	void Start () {
		DataCtrl = GameObject.Find("DataContraler").GetComponent<DataContraler>();
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonDown(0))
		{
			PetMotionContral Pet = GameObject.Find("PetObject").GetComponent<PetMotionContral>();
			if (Pet.Motion == TCatMotion.CAT_Eating)
			{
				return;
			}
					
			// Too little money shows hint 0 and falls back to camera mode, which disables this
			// script.
			if (DataCtrl.save.Money < DataCtrl.Data.FeedMoney)
			{
				DataCtrl.PopHint(0);
				GameObject.Find("GameInput").GetComponent<InputContral>().SetContral(TGameInput.GI_CameraChange);
				return;
			}
			Ray ray = Camera.mainCamera.ScreenPointToRay( Input.mousePosition );
			RaycastHit hit = new RaycastHit();
			LayerMask layerMask = new LayerMask();
			layerMask = 1<<11;
			layerMask = ~layerMask;
			// Only hits within 8 units on layers other than 11 count; the food sits 0.04 above the
			// hit point.
			if (Physics.Raycast(ray, out hit, 8, layerMask))
	        {
				Vector3 hitpos = hit.point;
				hitpos.y += 0.04f;
				GameObject Food  = GameObject.FindGameObjectWithTag("Food");
				if (Food)
				{
					Food.transform.position = hitpos;
				}
				else
				{
					Food = (GameObject)Instantiate(FoodSource, hitpos, Quaternion.identity);
				}
			}
		}
	}
	
	void OnDisable()
	{
		GameObject[] Foods = GameObject.FindGameObjectsWithTag("Food");
		foreach(GameObject food in Foods) {
			DestroyImmediate(food);
		}
		GameObject Pet = GameObject.Find("PetObject");
		if (Pet)
		{
			Pet.GetComponent<PetMotionContral>().SetMotion(TCatMotion.CAT_Idle, null);
		}
	}
}
