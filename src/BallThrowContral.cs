/*
 * Runs the ball-throwing mode: the ball rests in front of the camera until an upward swipe
 * launches it with physics and sends the pet to fetch it, and a click in the Ball_Waiting state
 * awards the result and brings the ball back. ResetCatBall is the shared way back to hand, used on
 * start, enable, disable, fall-out and that click.
 */
using UnityEngine;

public class BallThrowContral : MonoBehaviour {
	
	public float cameraSpeed = 0.05f;
	public float ballGap = 0.1f;
	
	public TBallState ballState;
	
	GameObject CatBall;
	GameObject BallItem;
	PetMotionContral Pet;
	GameObject maincamera;
	PackedSprite Gift;
	DataContraler DataCtrl;
	
	// Use this for initialization
	void Start () {
		ballState = TBallState.Ball_OnHand;
		CatBall = GameObject.Find("CatBall");
		BallItem = GameObject.Find("qiu3");
		BallItem.GetComponent<MeshRenderer>().enabled = false;
		Pet = GameObject.Find("PetObject").GetComponent<PetMotionContral>();
		maincamera = GameObject.Find("Main Camera");
		Gift = GameObject.Find("BallGift").GetComponent<PackedSprite>();
		DataCtrl = GameObject.Find("DataContraler").GetComponent<DataContraler>();
		ResetCatBall();
	}
	
	// Update is called once per frame
	void Update () {
		// Below y = -5 the ball has left the play area, so it is returned to hand in any state.
		if (CatBall.transform.position.y < -5)
		{
			ResetCatBall();
		}
		switch(ballState)
		{
			case TBallState.Ball_OnHand:
			{
				if (Input.touchCount > 0) {
					if (Input.GetTouch(0).phase == TouchPhase.Moved)
					{
						Vector2 TouchDelta = Input.GetTouch(0).deltaPosition;
						// Only an upward drag of more than 5 pixels in one frame counts as a
						// throw.
						if (TouchDelta.y > 5)
						{
							ballState = TBallState.Ball_Out;
							CatBall.collider.enabled = true;
							CatBall.rigidbody.useGravity = true;
							// E.g. a delta of (30, 60) on a 1080 x 1920 screen gives a
							// camera-space force of about (41.7, 156.3, 100), which
							// TransformDirection turns into world space.
							CatBall.rigidbody.AddForce(maincamera.transform.TransformDirection(new Vector3(TouchDelta.x/Screen.width * 1500,TouchDelta.y/Screen.height * 5000, 100)));
							Pet.SetMotion(TCatMotion.CAT_Fatching, CatBall);
							DataCtrl.SP.PlaySound(0);
							GameObject.Find("BallArrow").GetComponent<PackedSprite>().Hide(true);
							Debug.Log(TouchDelta.y);
						}
					}
				}
				
				break;
			}
			case TBallState.Ball_Waiting:
			{
				// The gift sprite is shown only while HeartValue has reached exactly HeartLimit.
				Gift.Hide(!(DataCtrl.save.HeartValue == DataCtrl.Data.HeartLimit));
				if (Input.GetMouseButtonDown(0))
				{
					DataCtrl.BallGetApple();
					ResetCatBall();
					// When money has dropped below the play cost, switching input to camera mode
					// disables this script, which runs OnDisable.
					if (DataCtrl.save.Money < DataCtrl.Data.PlayMoney)
					{
						GameObject.Find("GameInput").GetComponent<InputContral>().SetContral(TGameInput.GI_CameraChange);
					}
				}
				break;
			}
			default:
			{
				// Any other state, such as the ball in flight, keeps the camera facing the ball.
				maincamera.transform.forward = CatBall.transform.position - maincamera.transform.position;
				break;
			}
		}
	}
	
	void OnEnable()
	{
		ResetCatBall();
		if (Pet)
		{
			Pet.SetMotion(TCatMotion.CAT_Fatching, CatBall);
		}
	}
	
	void OnDisable()
	{
		// ResetCatBall re-enables the ball mesh, so it is hidden again below once the ball exists.
		ResetCatBall();
		if (CatBall)
		{
			BallItem.GetComponent<MeshRenderer>().enabled = false;
			CatBall.collider.enabled = false;
		}
		if (Pet)
		{
			Pet.SetMotion(TCatMotion.CAT_Roaming, null);
		}
		GameObject.Find("BallArrow").GetComponent<PackedSprite>().Hide(true);
	}
	
	public void ResetCatBall()
	{
		// OnEnable can run before Start has looked up the scene objects; with no pet yet there is
		// nothing to reset.
		if (!Pet)
		{
			return;
		}
		Pet.setMouthObj(null);
		Pet.SetMotion(TCatMotion.CAT_Fatching, CatBall);
		// Yaw is clamped to 45..120 degrees and pitch zeroed (e.g. 130 becomes 120) before the
		// hand point 1.2 units ahead is taken.
		float CamRotY = maincamera.transform.rotation.eulerAngles.y;
		if (CamRotY < 45) { CamRotY = 45;}
		else if (CamRotY > 120) {CamRotY = 120;}
		maincamera.transform.localRotation = Quaternion.Euler(0,CamRotY,maincamera.transform.rotation.eulerAngles.z);
		Vector3 Target = maincamera.transform.TransformPoint(Vector3.forward * 1.2f);
		if (!CatBall)
		{
			return;
		}
		BallItem.GetComponent<MeshRenderer>().enabled = true;
		CatBall.collider.enabled = false;
		CatBall.rigidbody.MovePosition(Target);
		CatBall.rigidbody.velocity = Vector3.zero;
		CatBall.rigidbody.angularVelocity = Vector3.zero;
		CatBall.rigidbody.useGravity = false;
		ballState = TBallState.Ball_OnHand;
		GameObject TmpObj = GameObject.Find("BallArrow");
		if (!TmpObj)
		{
			return;
		}
		TmpObj.GetComponent<ScaleContral>().SetNextScale(tScaleState.SS_Loop, 0.8f, 1.2f, 1.0f);
		TmpObj.GetComponent<PackedSprite>().Hide(false);
		TmpObj = GameObject.Find("BallGift");
		if (!TmpObj)
		{
			return;
		}
		TmpObj.GetComponent<ScaleContral>().SetNextScale(tScaleState.SS_Loop, 0.8f, 1.2f, 1.0f);
		TmpObj.GetComponent<PackedSprite>().Hide(false);
		// Gift is the same BallGift sprite, so it ends hidden with its scale loop set; the
		// Ball_Waiting state decides when to show it.
		if (Gift)
		{
			Gift.Hide(true);
		}
	}
	
	static float HorizontalAngle(Vector3 direction) {
		return Mathf.Atan2(direction.x, direction.z) * Mathf.Rad2Deg;
	}
}
