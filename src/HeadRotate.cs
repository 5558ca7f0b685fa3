/*
 * Eases an animated head bone toward the main camera each frame, and back to the animation's pose
 * when looking stops. The rotation it wrote is kept in LastRotate, so each frame continues from
 * the last override and not from the new animated pose. RotateStart and RotateStop switch modes.
 * Once the head is back within a degree on every axis, the component disables itself until
 * RotateStart is called again.
 */
using UnityEngine;

public class HeadRotate : MonoBehaviour
{
    public GameObject head;
    public GameObject MCamera;
    public bool LookCamera;
    public Vector3 Shift = new Vector3(0, -90, -130);
    public float RotateSpeed = 3.0f;
    private Vector3 LastRotate = Vector3.zero;

    void Awake()
    {
        head = GameObject.Find("Bip01 Head");
        MCamera = Camera.main.gameObject;
    }

    // Use this for initialization
    void Start()
    {
        print("Roatat Start");
        LastRotate = head.transform.eulerAngles;
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Runs after animation has posed the bone, so this override is what gets rendered.
    /// </summary>
    void LateUpdate()
    {
        RotateHead();
    }

    void RotateHead()
    {
        Vector3 NowAngle = head.transform.eulerAngles;

        // NowAngle holds the just-animated pose; restoring LastRotate continues easing from the
        // previous frame's override.
        head.transform.eulerAngles = LastRotate;

        if (LookCamera)
        {
            Vector3 HeadToRay = MCamera.transform.position - head.transform.position;
            Quaternion LookQ = Quaternion.LookRotation(HeadToRay);
            Vector3 OldAngle = head.transform.eulerAngles;

            Vector3 OtargetAngle = LookQ.eulerAngles;
            Vector3 targetAngle;
            targetAngle.x = OtargetAngle.z;
            targetAngle.y = OtargetAngle.y;
            targetAngle.z = -OtargetAngle.x;
            targetAngle += Shift;
            head.transform.rotation = LookQ;

            // The head is set to LookQ only to read its parent-relative angles, then restored.
            Vector3 BipAngle = head.transform.localEulerAngles;
            head.transform.eulerAngles = OldAngle;
            // If the look pose would bend the head past these local limits, the head eases back
            // toward the animated pose instead.
            if (((BipAngle.x > 50) &&
                (BipAngle.x < 270)) ||
                (360 - BipAngle.y < 10) ||
                (360 - BipAngle.y > 170) ||
                (BipAngle.z < 140) ||
                (BipAngle.z > 220))
            {
                OldAngle = head.transform.eulerAngles;
                Vector3 deltaangle = DeltaAngle3(OldAngle, NowAngle);

                // Each frame closes a fraction of the gap: with 30 degrees left, deltaTime 0.02
                // and RotateSpeed 3, the head turns 1.8 degrees.
                head.transform.eulerAngles += deltaangle * Time.deltaTime * RotateSpeed;
                LastRotate = head.transform.eulerAngles;
                return;
            }
            else
            {
                Vector3 deltaangle = DeltaAngle3(OldAngle, targetAngle);
                OldAngle += deltaangle * Time.deltaTime * RotateSpeed;
                head.transform.eulerAngles += deltaangle * Time.deltaTime * RotateSpeed;
                LastRotate = head.transform.eulerAngles;
            }
        }
        else
        {
            Vector3 OldAngle = head.transform.eulerAngles;
            Vector3 deltaangle = DeltaAngle3(OldAngle, NowAngle);
            head.transform.eulerAngles += deltaangle * Time.deltaTime * RotateSpeed;
            LastRotate = head.transform.eulerAngles;
            if (Mathf.Abs(deltaangle.x) < 1.0f &&
                Mathf.Abs(deltaangle.y) < 1.0f &&
                Mathf.Abs(deltaangle.z) < 1.0f)
            {
                this.enabled = false;
            }
        }
    }

    /// <summary>
    /// Per-axis shortest signed difference in degrees; AC.y 350 and AT.y 10 give 20, not -340.
    /// </summary>
    public Vector3 DeltaAngle3(Vector3 AC, Vector3 AT)
    {
        Vector3 returnVal = Vector3.zero;
        returnVal.x = Mathf.DeltaAngle(AC.x, AT.x);
        returnVal.y = Mathf.DeltaAngle(AC.y, AT.y);
        returnVal.z = Mathf.DeltaAngle(AC.z, AT.z);
        return returnVal;
    }

    public void RotateStart()
    {
        this.enabled = true;
        LookCamera = true;
        LastRotate = head.transform.eulerAngles;
    }

    public void RotateStop()
    {
        LookCamera = false;
    }
}
