/*
 * Drives a pet cat as a state machine keyed by Motion. Update steers the character toward
 * trackTarget while the motion is a moving one, and calls Motion_End on arrival to apply that
 * state's result and choose the next state. updateTime runs timers every frame for mood emotes,
 * random sounds, poo trips, feeding when food is near, and random idle actions once nextActiveTime
 * passes. Most changes go through SetMotion, which sets speeds and target; MoveRoamingBox then
 * moves the shared TraceBox object that serves as the walk target. Stats are read from and written
 * to DataContraler, and head-look is handed to a HeadRotate on the same object.
 */
using UnityEngine;

public class PetMotionContral : MonoBehaviour
{
    /// <summary>
    /// Every assignment, even of the current value, calls RotateHead or StopRotateHead, so setting
    /// true again restarts head tracking.
    /// </summary>
    [SerializeField]
    public bool LookCamera
    {
        get
        {
            return _LookCamera;
        }
        set
        {
            if (value)
            {
                RotateHead();
            }
            else
            {
                StopRotateHead();
            }
            if (value != _LookCamera)
            {
                _LookCamera = value;
            }
        }
    }
    private bool _LookCamera;

    /// <summary>
    /// Horizontal distance at which a walk target counts as reached; petFoodDectect is the radius
    /// within which tagged food starts feeding.
    /// </summary>
    public float MinTrackRange = 0.2f;
    public float petFoodDectect = 2;
    public float petEatingTime = 3.0f;
    /// <summary>
    /// Seconds between poo trips; Start replaces this default from the data's cleantime.
    /// </summary>
    private float petPooTime = 3600;
    private HeadRotate HR;


    // Use this for initialization
    void Start()
    {
        HR = this.GetComponent<HeadRotate>();

        GameObject StartPoint = GameObject.Find("PetEntryPoint");
        moveStartPoint = StartPoint.transform.position;

        StartPoint = GameObject.Find("PooPlace");
        pooPoint = StartPoint.transform.position;


        DataCtrl = GameObject.Find("DataContraler").GetComponent<DataContraler>();
        // cleantime is multiplied by 60, so a cleantime of 5 gives 300 seconds between trips.
        petPooTime = DataCtrl.Data.cleantime * 60;
        moveSpeed = 1.0f;
        RotateSpeed = 200;
        Cat = GameObject.Find("BWCAT");
        emote = GameObject.Find("emotesprite").GetComponent<PackedSprite>();
        // Timers hold absolute Time.time values, and the checks in updateTime fire once the clock
        // passes them.
        nextActiveTime = Time.time + Random.Range(3.0f, 5.0f);
        nextPooTime = Time.time + Random.Range(10.0f, petPooTime);
        // For the first 20 seconds MoveRoamingBox keeps roaming targets near the entry point.
        frontCameraTime = Time.time + 20.0f;
        minuteTime = Time.time + 10.0f;
        meowTime = Time.time + Random.Range(20.0f, 40.0f);
        transform.position = moveStartPoint;

        // Looping base motions go on layer -1 and one-shot actions on layer 1, so a one-shot plays
        // over the base loop and the base resumes when it ends.
        Cat.animation["Idle01"].layer = -1;
        Cat.animation["Idle01"].wrapMode = WrapMode.Loop;

        Cat.animation["WALK01"].layer = -1;
        Cat.animation["WALK01"].wrapMode = WrapMode.Loop;

        Cat.animation["run01"].layer = -1;
        Cat.animation["run01"].wrapMode = WrapMode.Loop;


        Cat.animation["ATK01"].layer = 1;
        Cat.animation["ATK01"].wrapMode = WrapMode.Once;

        Cat.animation["atk02"].layer = 1;
        Cat.animation["atk02"].wrapMode = WrapMode.Once;

        Cat.animation["atk03"].layer = 1;
        Cat.animation["atk03"].wrapMode = WrapMode.Once;

        Cat.animation["shock01"].layer = 1;
        Cat.animation["shock01"].wrapMode = WrapMode.Once;


        Cat.animation["ready01"].layer = 1;
        Cat.animation["ready01"].wrapMode = WrapMode.Once;


        Cat.animation["rest01"].layer = 1;
        Cat.animation["rest01"].wrapMode = WrapMode.Once;


        Cat.animation["die02"].layer = 1;
        Cat.animation["die02"].wrapMode = WrapMode.Once;

        Cat.animation["up01"].layer = 1;
        Cat.animation["up01"].wrapMode = WrapMode.Once;

        Cat.animation["inhaled"].layer = -1;
        Cat.animation["inhaled"].wrapMode = WrapMode.Loop;

        Cat.animation["DOWN"].layer = -1;
        Cat.animation["DOWN"].wrapMode = WrapMode.Once;

        Cat.animation["rest02"].layer = 1;
        Cat.animation["rest02"].wrapMode = WrapMode.Once;

        Cat.animation.Stop();
        Cat.animation.CrossFade("Idle01");
        SetMotion(TCatMotion.CAT_Roaming, null);

        if (DataCtrl.save.IllState != 0)
        {
            // Random.Range(0, 100) gives an integer from 0 to 99, so an ill pet starts asleep 70
            // times in 100 and a healthy one 20 times in 100; the integer overload makes sleep
            // last 10 to 59 seconds.
            if (Random.Range(0, 100) < 70)
            {
                SetMotion(TCatMotion.CAT_Sleep, null, Random.Range(10, 60));
                Cat.animation.CrossFade("DOWN");
                PlayEmote(2, 60);
            }
            else
            {
                SetMotion(TCatMotion.CAT_Tracking, GameObject.Find("TraceBox"));
            }
        }
        else
        {
            if (Random.Range(0, 100) < 20)
            {
                SetMotion(TCatMotion.CAT_Sleep, null, Random.Range(10, 60));
                Cat.animation.CrossFade("DOWN");
                PlayEmote(2, 60);
            }
            else
            {
                SetMotion(TCatMotion.CAT_Tracking, GameObject.Find("TraceBox"));
            }
        }



    }

    // Update is called once per frame
    void Update()
    {
        // Head tracking is dropped while the inhaled or dizzy clip plays, so the head follows
        // those animations.
        if (LookCamera)
        {
            if ((!Cat.animation.IsPlaying("inhaled"))&&
                (!Cat.animation.IsPlaying("dizzy01"))
                )
            {
                RotateHead();
            }
            else
            {
                StopRotateHead();
            }
        }
        else
        {
            StopRotateHead();
        }

        // A cat that falls below y = -5 is put back at the entry point, turned to face the camera
        // horizontally, and kept from new actions for 3 to 5 seconds.
        if (transform.position.y < -5.0f)
        {
            nextActiveTime = Time.time + Random.Range(3.0f, 5.0f);
            transform.position = moveStartPoint;
            Vector3 cameraPosition = Camera.main.transform.position;
            cameraPosition.y = transform.position.y;
            transform.forward = cameraPosition - transform.position;
        }

        // updateTime can change Motion and trackTarget, so it runs before the tracking checks that
        // read them.
        updateTime();
        updateMouthObj();

        if (!isTracking(Motion))
        {
            return;
        }

        if (null == trackTarget)
        {
            return;
        }

        Vector3 target = trackTarget.transform.position;
        // The target's height is flattened to the cat's own, so distance and steering use only the
        // horizontal plane.
        target.y = this.transform.position.y;

        if (Vector3.Distance(this.transform.position, target) <= MinTrackRange)
        {
            Motion_End();
        }
        else
        {
            //Tracking
            adjustAngle();
            Vector3 forward = this.transform.TransformDirection(Vector3.forward);

            CharacterController controller = this.GetComponent(typeof(CharacterController)) as CharacterController;
            controller.SimpleMove(forward * moveSpeed);

            {
                // SetMotion gives the purposeful motions a moveSpeed of 1.0, so they run, while
                // roaming at 0.4 walks.
                if (moveSpeed >= 1.0f)
                {
                    Cat.animation.CrossFade("run01");
                }
                else
                {
                    Cat.animation.CrossFade("WALK01");
                }
            }
        }
    }
    /// <summary>
    /// RotateTowards turns the facing by at most deltaTime * RotateSpeed degrees; at RotateSpeed
    /// 200 and deltaTime 0.02 that is 4 degrees per frame. Only the yaw change between the old and
    /// new directions is applied, so pitch and roll are kept.
    /// </summary>
    private void adjustAngle()
    {
        Vector3 target = trackTarget.transform.position;
        target.y = this.transform.position.y;
        //원래보는 방향
        Vector3 forward = this.transform.TransformDirection(Vector3.forward);
        //target을 향한 방향
        Vector3 targetAngle = target - this.transform.position;
        //그 둘사이를 RotationSpeed 만큼 회전시킨다.
        Vector3 rotateAngle = Vector3.RotateTowards(forward, targetAngle, Time.deltaTime * RotateSpeed * Mathf.Deg2Rad, 1.0f);
        float DeltaYAngle = Mathf.DeltaAngle(HorizontalAngle(forward), HorizontalAngle(rotateAngle));
        Quaternion targetRotate = Quaternion.Euler(this.transform.rotation.eulerAngles.x, this.transform.rotation.eulerAngles.y + DeltaYAngle, this.transform.rotation.eulerAngles.z);
        this.transform.rotation = targetRotate;
    }

    /// <summary>
    /// Hides any emote and sets move and turn speeds for moving states, leaving them unchanged for
    /// others such as Idle, Sleep and Eating. It always cross-fades to Idle01, so a caller that
    /// wants another clip must start it after this call.
    /// </summary>
    public void SetMotion(TCatMotion iMotion, GameObject Target)
    {
        if (emote)
        {
            emote.Hide(true);
        }

        switch (iMotion)
        {
            case TCatMotion.CAT_Roaming:
                moveSpeed = 0.4f;
                RotateSpeed = 400;
                break;
            case TCatMotion.CAT_Fatching:
            case TCatMotion.CAT_Retrieve:
            case TCatMotion.CAT_Tracking:
            case TCatMotion.CAT_Poo:
                moveSpeed = 1.0f;
                RotateSpeed = 200;
                break;
            case TCatMotion.CAT_Feeding:
                moveSpeed = 1.0f;
                RotateSpeed = 300;
                break;
            default:
                break;
        }

        Motion = iMotion;
        trackTarget = Target;
        Cat.animation.CrossFade("Idle01");
    }

    /// <summary>
    /// Also defers the next random action by nextActingTime seconds.
    /// </summary>
    public void SetMotion(TCatMotion iMotion, GameObject Target, float nextActingTime)
    {
        SetMotion(iMotion, Target);
        nextActiveTime = Time.time + nextActingTime;
    }

    /// <summary>
    /// True for the six motions in which Update walks toward trackTarget.
    /// </summary>
    private bool isTracking(TCatMotion Motion)
    {
        bool returnval = false;
        switch (Motion)
        {
            case TCatMotion.CAT_Feeding:
            case TCatMotion.CAT_Fatching:
            case TCatMotion.CAT_Retrieve:
            case TCatMotion.CAT_Roaming:
            case TCatMotion.CAT_Poo:
            case TCatMotion.CAT_Tracking:
                returnval = true;
                break;
        }

        return returnval;
    }
    /// <summary>
    /// Called from Update once the cat is within MinTrackRange of its target; each case applies
    /// that state's outcome and moves to the next state.
    /// </summary>
    private void Motion_End()
    {
        switch (Motion)
        {
            case TCatMotion.CAT_Feeding:
                // The food is held at the mouth while eating, and inhaled is started after
                // SetMotion so it replaces the Idle01 cross-fade.
                MouthObj = trackTarget;
                SetMotion(TCatMotion.CAT_Eating, trackTarget);
                Cat.animation.CrossFade("inhaled");
                StopRotateHead();
                // Eating lasts petEatingTime seconds, after which updateTime returns the cat to
                // Idle and destroys the food.
                nextActiveTime = Time.time + petEatingTime;

                DataCtrl.SetAttr(Attrs.Attr_Money, DataCtrl.save.Money - DataCtrl.Data.FeedMoney);
                DataCtrl.SetAttr(Attrs.Attr_Feed, DataCtrl.save.FeedValue + 5);
                DataCtrl.SetAttr(Attrs.Attr_Heart, DataCtrl.save.HeartValue + DataCtrl.Data.FeedHeartInc);
                PlayEmote(0, 2f);
                break;

            case TCatMotion.CAT_Fatching:
                // The check below uses full 3D distance, unlike the flattened one in Update, so a
                // target above or below the cat can fail it and the state stays Fatching for
                // another frame.
                Cat.animation.CrossFade("Idle01");
                //Distance 투척했는지도 감지
                if (Vector3.Distance(this.transform.position, trackTarget.transform.position) > MinTrackRange)
                {
                    break;
                }

                Cat.animation.CrossFade("ATK01");
                setMouthObj(trackTarget);
                GameObject.Find("GameInput").GetComponent<BallThrowContral>().ballState = TBallState.Ball_PickUp;
                DataCtrl.SetAttr(Attrs.Attr_Money, DataCtrl.save.Money - DataCtrl.Data.PlayMoney);
                DataCtrl.SetAttr(Attrs.Attr_Heart, DataCtrl.save.HeartValue + Random.Range(DataCtrl.Data.PuppyDatamood.Min_Mood_Entertainment, DataCtrl.Data.PuppyDatamood.Max_Mood_Entertainment));

                GameObject TraceBox = GameObject.Find("TraceBox");

                GameObject MainCamera = GameObject.Find("Main Camera");

                // The cat next walks to a point 1.2 units in front of the main camera to hand the
                // ball over.
                Vector3 target = MainCamera.transform.TransformPoint(Vector3.forward * 1.2f);
                TraceBox.transform.position = target;

                SetMotion(TCatMotion.CAT_Retrieve, TraceBox);
                PlayEmote(0, 2f);
                break;
            case TCatMotion.CAT_Retrieve:
                Cat.animation.Play("Idle01");
                Cat.animation.CrossFade("ATK01");
                GameObject.Find("GameInput").GetComponent<BallThrowContral>().ballState = TBallState.Ball_Waiting;
                SetMotion(TCatMotion.CAT_Handover, null);
                DataCtrl.SP.PlaySound(Random.Range(7, 8));
                break;
            case TCatMotion.CAT_Roaming:
            case TCatMotion.CAT_Tracking:
                Cat.animation.Play("Idle01");
                SetMotion(TCatMotion.CAT_Idle, null);
                break;
            case TCatMotion.CAT_Poo:
                // Schedules the next trip a full petPooTime later and spawns PooObj at the cat's
                // position.
                nextPooTime = Time.time + petPooTime;
                Instantiate(PooObj, this.transform.position, Quaternion.identity);
                SetMotion(TCatMotion.CAT_Idle, null);
                DataCtrl.SetAttr(Attrs.Attr_Clean, DataCtrl.save.CleanValus - 1);
                break;
        }
    }


    /// <summary>
    /// Walk target read by Update and adjustAngle; while null, Update does no movement, even in a
    /// moving state.
    /// </summary>
    public GameObject trackTarget;
    public Vector3 moveStartPoint;
    //각 모션을 수행하는 포인트
    public Vector3 pooPoint;
    public GameObject Cat;
    public PackedSprite emote;
    public TCatMotion Motion;
    public float moveSpeed;
    public int RotateSpeed;
    public GameObject PooObj;
    GameObject MouthObj;
    private float nextActiveTime;
    private float nextPooTime;
    private float minuteTime;
    private float frontCameraTime;
    private float emoteEndTime;
    private float meowTime;
    private float meowClickTime;
    float NextSec;
    private DataContraler DataCtrl;
    /// <summary>
    /// Passing null releases the held object, and updateMouthObj then stops moving it.
    /// </summary>
    public void setMouthObj(GameObject iMouthObj)
    {
        MouthObj = iMouthObj;
        if (null == MouthObj)
        {
            return;
        }
        Debug.Log("Hold");
    }

    /// <summary>
    /// Keeps the held object at a fixed offset in the cat's local space each frame, lower and
    /// closer while eating.
    /// </summary>
    private void updateMouthObj()
    {
        if (null == MouthObj)
        {
            return;
        }

        switch (Motion)
        {
            default:
                MouthObj.transform.position = this.transform.TransformPoint(new Vector3(0, 0.05f, 0.3f));
                break;
            case TCatMotion.CAT_Eating:
                MouthObj.transform.position = this.transform.TransformPoint(new Vector3(0, 0.01f, 0.2f));
                break;
        }
    }

    /// <summary>
    /// Handles all timer-driven behaviour each frame; the early return after starting a poo trip
    /// skips the food and idle-action checks for that frame.
    /// </summary>
    private void updateTime()
    {
        if (Time.time > NextSec)
        {
            // Once per second the Exp and Ill attributes are set through DataCtrl with a value of
            // 0.
            NextSec = Time.time + 1;
            DataCtrl.SetAttr(Attrs.Attr_Exp, 0);
            DataCtrl.SetAttr(Attrs.Attr_Ill, 0);
        }
        //시간에 따른 상태 변화 처리
        if (Time.time > minuteTime)
        {
            // Every 10 seconds, unless busy, low heart or feed below 30 shows an emote, and
            // illness may show an emote and play dizzy01, each 49 times in 100.
            minuteTime = Time.time + 10;

            switch (Motion)
            {
                case TCatMotion.CAT_Sleep:
                case TCatMotion.CAT_Eating:
                case TCatMotion.CAT_Gift:
                case TCatMotion.CAT_Fatching:
                case TCatMotion.CAT_Retrieve:
                case TCatMotion.CAT_Handover:
                    break;
                default:
                    if (DataCtrl.save.HeartValue < 30)
                    {
                        PlayEmote(4, 3);
                    }

                    if (DataCtrl.save.FeedValue < 30)
                    {
                        PlayEmote(3, 3);
                    }

                    if (DataCtrl.save.IllState != 0)
                    {
                        if ((Random.Range(0, 100) > 50))
                        {
                            PlayEmote(1, 3);
                        }

                        if ((Random.Range(0, 100) > 50))
                        {
                            nextActiveTime = Time.time + Random.Range(3.0f, 5.0f);
                            Cat.animation.CrossFade("dizzy01");
                            StopRotateHead();
                        }
                    }

                    break;
            }
        }
        //랜덤 야옹 처리
        if (Time.time > meowTime)
        {
            // Random.Range(7, 9) with integers returns 7 or 8.
            meowTime = Time.time + Random.Range(20.0f, 40.0f);

            switch (Motion)
            {
                case TCatMotion.CAT_Sleep:
                case TCatMotion.CAT_Eating:
                case TCatMotion.CAT_Gift:
                    break;
                default:
                    DataCtrl.SP.PlaySound(Random.Range(7, 9));
                    break;
            }
        }

        if (Time.time > emoteEndTime)
        {
            emote.Hide(true);
        }

        //모션 수행 처리
        if ((Time.time > nextPooTime) &&
            (Time.time > nextActiveTime))
        {
            // Pushed 5 seconds ahead first, so a trip refused because ten or more Poo objects
            // exist is retried 5 seconds later.
            nextPooTime = Time.time + 5;

            if (DataCtrl.save.IllState == 0)
            {

                switch (Motion)
                {
                    case TCatMotion.CAT_Sleep:
                    case TCatMotion.CAT_Eating:
                    case TCatMotion.CAT_Gift:
                    case TCatMotion.CAT_Fatching:
                    case TCatMotion.CAT_Retrieve:
                    case TCatMotion.CAT_Handover:
                        break;
                    default:
                        // Random.Range(1, 50) gives 1 to 49, so a cleanchance of 10 starts a trip
                        // 9 times in 49; a miss waits a full petPooTime.
                        if (Random.Range(1, 50) < DataCtrl.Data.cleanchance)
                        {
                            GameObject[] Poos = GameObject.FindGameObjectsWithTag("Poo");
                            if (10 > Poos.Length)
                            {
                                GameObject box = GameObject.Find("TraceBox");
                                SetMotion(TCatMotion.CAT_Poo, box);
                                // MoveRoamingBox reads Motion, so it must run after SetMotion has
                                // set CAT_Poo to place the box near PooPlace.
                                MoveRoamingBox();
                                return;
                            }
                        }
                        else
                        {
                            nextPooTime = Time.time + petPooTime;
                        }

                        break;
                }
            }
        }
        // While food lies within range and the pet is below FeedLimit, Feeding is set again each
        // frame until arrival switches to Eating; a full pet only shows an emote.
        GameObject FoodObj = GameObject.FindGameObjectWithTag("Food");
        if (FoodObj)
        {
            if (Vector3.Distance(this.transform.position, FoodObj.transform.position) < petFoodDectect)
            {
                if (DataCtrl.save.FeedValue < DataCtrl.Data.FeedLimit)
                {
                    if (Motion != TCatMotion.CAT_Eating)
                    {
                        SetMotion(TCatMotion.CAT_Feeding, FoodObj);
                    }
                }
                else
                {
                    PlayEmote(5, 1.0f);
                }
            }
        }

        if (Time.time > nextActiveTime)
        {
            switch (Motion)
            {
                case TCatMotion.CAT_Eating:
                    SetMotion(TCatMotion.CAT_Idle, null);
                    if (FoodObj)
                    {
                        DestroyImmediate(FoodObj);
                    }
                    nextActiveTime = Time.time + Random.Range(3.0f, 5.0f);

                    Cat.animation.CrossFade("rest01");
                    break;
                case TCatMotion.CAT_Sleep:
                    // Waking holds Idle for 7 seconds while up01 and then rest02 play.
                    SetMotion(TCatMotion.CAT_Idle, null, 7.0f);
                    Cat.animation.CrossFade("up01");
                    Cat.animation.CrossFadeQueued("rest02");
                    break;


                //다음 모션 결정
                //기본 Idle
                case TCatMotion.CAT_Roaming:
                case TCatMotion.CAT_Idle:
                case TCatMotion.CAT_Tracking:
                    nextActiveTime = Time.time + Random.Range(3.0f, 5.0f);

                    GameObject box = GameObject.Find("TraceBox");
                    // Random.Range(1, 15) gives 1 to 14: cases 1 to 8 are one action each, with
                    // case 5 walking to a new target, and 9 to 14 start roaming, so roaming comes
                    // 6 times in 14.
                    switch (Random.Range(1, 15))
                    {
                        case 1:
                            Cat.animation.CrossFade("die02");
                            Cat.animation.CrossFadeQueued("up01");
                            break;
                        case 2: Cat.animation.CrossFade("ready01"); break;
                        case 3: Cat.animation.CrossFade("rest01"); break;
                        case 4: Cat.animation.CrossFade("shock01"); break;
                        case 5:
                            SetMotion(TCatMotion.CAT_Tracking, box);
                            MoveRoamingBox();
                            break;
                        case 6: Cat.animation.CrossFade("ATK01"); break;
                        case 7: Cat.animation.CrossFade("atk02"); break;
                        case 8: Cat.animation.CrossFade("atk03"); break;
                        default:
                            SetMotion(TCatMotion.CAT_Roaming, box);
                            MoveRoamingBox();
                            break;
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Moves the shared TraceBox to the next walk target for the current Motion and delays the next
    /// random action by 3 to 5 seconds.
    /// </summary>
    private void MoveRoamingBox()
    {
        switch (Motion)
        {
            case TCatMotion.CAT_Poo:
                GameObject point = GameObject.Find("PooPlace");
                Vector3 ranPoo = point.transform.position + Random.insideUnitSphere;
                GameObject box = GameObject.Find("TraceBox");
                box.transform.position = ranPoo;
                break;
            default:
                Vector3 ranPoint;
                if (Time.time > frontCameraTime)
                {
                    point = GameObject.Find("RoamingPoint");
                    // insideUnitSphere scaled by 0.1 to 4 puts the point up to 4 units from
                    // RoamingPoint; its height is flattened later by Update.
                    ranPoint = point.transform.position + Random.insideUnitSphere * Random.Range(0.1f, 4.0f);
                }
                else
                {
                    // Before frontCameraTime, targets stay within 1 unit of the entry point.
                    ranPoint = this.moveStartPoint + Random.insideUnitSphere;
                }
                box = GameObject.Find("TraceBox");
                box.transform.position = ranPoint;
                break;
        }
        nextActiveTime = Time.time + Random.Range(3.0f, 5.0f);
    }

    public void PlayEmote(int anime, float playtime)
    {
        emote.DoAnim(anime);
        emote.Hide(false);
        // updateTime hides the emote once the clock passes this.
        emoteEndTime = Time.time + playtime;
    }
    /// <summary>
    /// Ignores calls within 3 seconds of the last accepted one. Random.Range(1, 3) gives 1 or 2,
    /// choosing inhaled or rest02. The cat turns its side toward the camera, keeps roaming near the
    /// entry point for petTime seconds through frontCameraTime, and gains 3 to 5 heart.
    /// </summary>
    public void Pet(float petTime)
    {
        if (meowClickTime > Time.time)
        {
            return;
        }
        int state = Random.Range(1, 3);
        SetMotion(TCatMotion.CAT_Idle, null);
        Debug.Log(state);
        switch (state)
        {
            case 1:
                Debug.Log("inhaled");
                Cat.animation.CrossFade("inhaled");
                break;
            case 2: Cat.animation.CrossFade("rest02");
                break;
        }
        meowClickTime = Time.time + 3;

        DataCtrl.SP.PlaySound(9);
        Vector3 cameraPosition = GameObject.Find("Main Camera").transform.position;
        cameraPosition.y = this.transform.position.y;
        this.transform.right = cameraPosition - this.transform.position;
        frontCameraTime = Time.time + petTime;
        nextActiveTime = Time.time + 3;
        DataCtrl.SetAttr(Attrs.Attr_Heart, DataCtrl.save.HeartValue + Random.Range(3, 6));
    }

    /// <summary>
    /// Head control is skipped when no HeadRotate is on the object.
    /// </summary>
    private void RotateHead()
    {
        if (HR)
        {
            HR.RotateStart();
        }
    }

    private void StopRotateHead()
    {
        if (HR)
        {
            HR.RotateStop();
        }
    }

    /// <summary>
    /// Yaw in degrees around the y axis: 0 along +z and 90 along +x.
    /// </summary>
    private static float HorizontalAngle(Vector3 direction)
    {
        return Mathf.Atan2(direction.x, direction.z) * Mathf.Rad2Deg;
    }
}
