using UnityEngine;

/// <summary>
/// Turns the object every frame to line up with the camera position.
/// </summary>
public class faceCamera : MonoBehaviour {
    private GameObject maincamera;

	// Use this for initialization
	void Start () {
        // Needs an object named "Main Camera" in the scene.
        maincamera = GameObject.Find("Main Camera");
		
	}
	
	// Update is called once per frame
	void Update () {
        transform.right = transform.position - maincamera.transform.position;
	}
}
