/*
 * Roams a cat with a CharacterController. It walks forward, and after a random distance it pauses
 * and turns a random way. Once it is farther than RunDistance from where it started, it turns back
 * toward that point, and when the left mouse button is pressed it plays a random trick animation.
 * Two coroutines set mIsWaiting or mIsAttacking for three seconds, and Update does nothing while
 * either is set. Each coroutine ends by resetting mCurrentPos, the point walking distance is
 * measured from.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class QQBWCatContral : MonoBehaviour {

    /// <summary>
    /// 用來讓貓自動行動的Script
    /// </summary>
    #region Variable

    public float RunDistance = 0;
    public float MinDistance = 100;
    public float MaxDistance = 200;

    /// <summary>
    /// Running total compared in Update against a random threshold between MinDistance and
    /// MaxDistance.
    /// </summary>
    private float mWalkDistance = 0;

    private bool mIsWaiting = false;
    private bool mIsAttacking = false;

    private CharacterController mCatController = null;
    // Position Variable
    private Vector3 mCurrentPos = Vector3.zero;
    /// <summary>
    /// Start position; Update steers back toward it once the cat is farther than RunDistance.
    /// </summary>
    private Vector3 mOrgPos = Vector3.zero;

    #endregion
    /// <summary>
    /// 清除已經走了多遠的記錄
    /// </summary>
    private void ClearWalkDistance()
    {
        this.mWalkDistance = 0.0f;
    }

	// Use this for initialization
	void Start () {
	
        this.mCurrentPos = transform.position;
        this.mOrgPos = transform.position;

        mCatController = this.GetComponent(typeof(CharacterController)) as CharacterController;
        this.ClearWalkDistance();

        // Layer -1 puts the idle and walk clips below layer 0, the default for clips whose layer
        // is not set.
        animation["Idle01"].layer = -1;
        animation["WALK01"].layer = -1;

        animation.Stop();
	}
	
	// Update is called once per frame
	void Update () {
        if (this.mIsWaiting)
        { return; }

        if (this.mIsAttacking)
        { return; }

        if (Input.GetMouseButtonDown(0))
        {
            this.ClearWalkDistance();

            // Faces a fixed yaw of 180 degrees for the trick.
            transform.rotation = Quaternion.Euler(0.0f, 180.0f, 0.0f);
            StartCoroutine("WaitAndAttack");
        }




        animation.Play("WALK01");
        // SimpleMove takes a speed in units per second and applies gravity, so the cat moves along
        // its unit-length facing at one unit per second.
        this.mCatController.SimpleMove(transform.forward);

        float walkForward = Vector3.Distance(transform.position, this.mCurrentPos);
        float walkBackward = Vector3.Distance(transform.position, this.mOrgPos);
        
        // Each frame adds the current straight-line distance from mCurrentPos, not the step just
        // taken, so the total grows faster the farther the cat is from that point; for example,
        // being 0.1 then 0.2 away adds up to 0.3.
        this.mWalkDistance = this.mWalkDistance + walkForward;
        // A new threshold is drawn every frame, so the pause triggers at a varying total within
        // MinDistance to MaxDistance.
        float newDistance = Random.Range(this.MinDistance, this.MaxDistance);
        if (this.mWalkDistance > newDistance)
        {
            this.ClearWalkDistance();

            StartCoroutine("WaitAndRotateToForward");
        }

        // Beyond RunDistance from the start point, the cat turns toward it by the signed yaw between
        // its heading and the start point.
        if (walkBackward > this.RunDistance)
        {
            Vector3 newDir = this.mOrgPos - transform.position;

            // Atan2(x, z) gives the world yaw pointing home, and DeltaAngle wraps the difference
            // into -180..180; with heading 350 and target 10 it returns 20, so the new yaw is 370,
            // the same turn as 10.
            float angle = Mathf.DeltaAngle(transform.rotation.eulerAngles.y, Mathf.Atan2(newDir.x, newDir.z) * Mathf.Rad2Deg);

            transform.rotation = Quaternion.Euler(0.0f, transform.rotation.eulerAngles.y + angle, 0.0f);
        }
	}

    /// <summary>
    /// 旋轉貓咪至一隨機方向並自動行走
    /// </summary>
    IEnumerator WaitAndRotateToForward()
    {
       this.mIsWaiting = true;
        /// 如果貓咪正在進行動作,則將之消除,回到預設的動畫
        animation.CrossFade("Idle01");
        /// 停足3秒
        yield return new WaitForSeconds(3);
        /// 自動旋轉方向
        StopCoroutine("WaitAndRotateToForward");

        // Zeroing x and z keeps only the yaw part of the random rotation, so the cat turns about
        // the vertical axis and stays upright.
        Quaternion vRandomRotate = Random.rotation;
        vRandomRotate.x = 0.0f;
        vRandomRotate.z = 0.0f;
        transform.rotation = vRandomRotate;
       this.mIsWaiting = false;
       // Walking distance after the pause is measured from here.
       this.mCurrentPos = transform.position;
    }

    /// <summary>
    /// 貓咪隨機進行動作
    /// </summary>
    IEnumerator WaitAndAttack()
    {
        // Set before the first yield, so Update returns early from the next frame until the three
        // seconds pass.
        this.mIsAttacking = true;
        // Int Range excludes the upper bound, so trick is 1, 2 or 3 and the default branch never
        // runs.
        int trick = Random.Range(1,4);
        switch(trick)
        {
            // 跳上跳下
            case 1:
            animation.Stop();
            animation.Play("down 1");
            animation.PlayQueued("liehit");
            break;
            // 翻滾
            case 2:
            animation.Stop();
            animation.Play("ATK01");
            break;
            // 躺下
            case 3:
            animation.Stop();
            animation.Play("die02");
            break;
            // 預設動畫
            default:
            animation.CrossFade("Idle01");
            break;
        }
        /// 停足3秒
        yield return new WaitForSeconds(3);
        StopCoroutine("WaitAndAttack");
        this.mIsAttacking = false;
       this.mCurrentPos = transform.position;
    }

}
