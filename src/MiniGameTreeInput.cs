/*
 * Lets the player pick fruit off the tree by dragging a finger or holding the left mouse button
 * over it, and ticks the tree's growth attribute once a second. Each frame, a ray is cast from the
 * second camera in Camera.allCameras. If it hits an object listed in MGT.Fruits, that fruit's
 * FruitStruct kind is credited through MGT.DataCtrl.PickupApple, and the object is taken off the
 * list, knocked loose and destroyed shortly after.
 */
using UnityEngine;
using System.Collections.Generic;

public class MiniGameTreeInput : MonoBehaviour {

    public MiniGameTree MGT;
    /// <summary>
    /// Time.time after which the next once-a-second tick runs; Start sets it one second ahead.
    /// </summary>
    private float NextSecend = 0;
	// Use this for initialization
	void Start () {
        NextSecend = Time.time + 1.0f;
	}
	
	// Update is called once per frame
	void Update () {
        #region TouchContral
        for (int i = 0; i < Input.touchCount; ++i)
        {
            if (Input.GetTouch(i).phase == TouchPhase.Moved)
            {
                Ray ray = Camera.allCameras[1].ScreenPointToRay(Input.mousePosition);
                RaycastHit hit = new RaycastHit();

                // Inverting bit 10 makes the raycast hit every layer except layer 10.
                LayerMask layerMask = (1 << 10);
                layerMask = ~layerMask;

                if (Physics.Raycast(ray, out hit, 1000, layerMask))
                {
                    // Only objects still in MGT.Fruits count, so removing a picked fruit below
                    // makes IndexOf return -1 for it afterward and it is not credited again while
                    // it falls.
                    int FruitIndex = MGT.Fruits.IndexOf(hit.collider.gameObject);
                    if (FruitIndex >= 0)
                    {
                        FruitStruct Fruit = hit.collider.gameObject.GetComponent<FruitStruct>();
                        MGT.DataCtrl.PickupApple(Fruit.Kind);
                        MGT.Fruits.Remove(hit.collider.gameObject);
                        GameObject FruitObj = hit.collider.gameObject;
                        FruitObj.rigidbody.useGravity = true;
                        // Impulse with x in [-1, 1) and y of 3 gives a small random sideways push
                        // and an upward pop before gravity pulls the fruit down; Destroy removes
                        // it 2 seconds later.
                        FruitObj.rigidbody.AddForce(Random.Range(0.0f, 2.0f) - 1.0f, 3.0f, 0.0f, ForceMode.Impulse);
                        Destroy(FruitObj, 2);
                    }
                }
            }
        }
        #endregion
        #region MouseContral
        if (Input.GetMouseButton(0))
        {
            Ray ray = Camera.allCameras[1].ScreenPointToRay(Input.mousePosition);
            RaycastHit hit = new RaycastHit();

            LayerMask layerMask = (1 << 10);
            layerMask = ~layerMask;

            if (Physics.Raycast(ray, out hit, 1000, layerMask))
            {
                int FruitIndex = MGT.Fruits.IndexOf(hit.collider.gameObject);
                if (FruitIndex >= 0)
                {
                    FruitStruct Fruit = hit.collider.gameObject.GetComponent<FruitStruct>();
                    MGT.DataCtrl.PickupApple(Fruit.Kind);
                    MGT.Fruits.Remove(hit.collider.gameObject);
                    GameObject FruitObj = hit.collider.gameObject;
                    FruitObj.rigidbody.useGravity = true;
                    FruitObj.rigidbody.AddForce(Random.Range(0.0f, 2.0f) - 1.0f, 3.0f, 0.0f, ForceMode.Impulse);
                    Destroy(FruitObj, 2);
                }
            }
        }
        #endregion

        // The next deadline is set from the current time, so a slow frame delays later ticks
        // instead of firing several at once.
        if (Time.time > NextSecend)
        {
            NextSecend = Time.time + 1.0f;
            MGT.DataCtrl.SetAttr(Attrs.Attr_AppleGrow, 0);
        }
    }
}
