/*
 * Animates a GameObject's localScale as a multiple of the scale it had when an animation started.
 * It either runs once from one factor to another (SS_FormTo) or goes back and forth between two
 * factors (SS_Loop). Callers queue a request with SetNextScale, and Update runs only while
 * IsScaleing is set. When idle, Update starts the queued request through CheckNextState, and a
 * finished SS_FormTo starts whatever is queued next, so one-way scales can be chained. ScaleFormTo
 * and ScaleLoop can also be called directly to start at once.
 */
using UnityEngine;

public class ScaleContral : MonoBehaviour {

    /// <summary>
    /// Scale captured when an animation starts; each frame sets localScale to this times
    /// NowScaleSize.
    /// </summary>
    private Vector3 OriginalSize;
    private float NowScaleSize = 0;
    private float TargetScaleSize = 0;
    private float BeforeScaleSize = 0;
    private bool IsScaleing = false;
    private tScaleState ScaleState = tScaleState.SS_None;
    private tScaleState NextScaleState = tScaleState.SS_None;
    private tScaleState PreScaleState = tScaleState.SS_None;
    /// <summary>
    /// Factor change per second, computed as (after - before) divided by the duration.
    /// </summary>
    private float deltaScale = 0;
    /// <summary>
    /// In SS_Loop, true while the factor climbs toward TargetScaleSize and false while it falls
    /// toward BeforeScaleSize.
    /// </summary>
    private bool isUpper = false;
    /// <summary>
    /// The single queued request, held by SetNextScale until CheckNextState starts it.
    /// </summary>
    private float Qbefore,Qafter,Qsec;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
        if (!this.IsScaleing)
        {
            return;
        }

        switch (this.ScaleState)
	    {
		    case tScaleState.SS_None:
                this.CheckNextState();
            break;
            case tScaleState.SS_FormTo:
                // SS_FormTo only finishes by reaching or passing the target from below; if after
                // is not greater than before, this check already holds and the target is applied
                // at once.
                if (this.NowScaleSize >= this.TargetScaleSize)
                {
                    gameObject.transform.localScale = this.OriginalSize * this.TargetScaleSize;
                    this.NowScaleSize = this.TargetScaleSize;
                    this.CheckNextState();
                }
                else
                {
                    // Example: before 0.5, after 1.5 and sec 2 give 0.5 per second, so the factor
                    // climbs for 2 seconds and is then clamped to exactly 1.5.
                    this.NowScaleSize = this.NowScaleSize + Time.deltaTime * this.deltaScale;

                    gameObject.transform.localScale = this.OriginalSize * this.NowScaleSize;
                    if (this.NowScaleSize >= this.TargetScaleSize)
                    {
                        gameObject.transform.localScale = this.OriginalSize * this.TargetScaleSize;
                        this.NowScaleSize = this.TargetScaleSize;
                        this.CheckNextState();
                    }
                }
            break;

            // No branch here calls CheckNextState, so while looping, a request queued with
            // SetNextScale stays pending.
            case tScaleState.SS_Loop:
                if (this.isUpper)
                {
                    if (this.NowScaleSize >=this.TargetScaleSize )
                    {
                        gameObject.transform.localScale = this.OriginalSize * this.TargetScaleSize;
                        this.NowScaleSize = this.TargetScaleSize;
                        this.isUpper = false;
                    }
                    else
                    {
                        this.NowScaleSize = this.NowScaleSize + Time.deltaTime * this.deltaScale;
                        
                        gameObject.transform.localScale = this.OriginalSize * this.NowScaleSize;
                        if (this.NowScaleSize >=this.TargetScaleSize )
                        {
                            gameObject.transform.localScale = this.OriginalSize * this.TargetScaleSize;
                            this.NowScaleSize = this.TargetScaleSize;
                            this.isUpper = false;
                        }
                    }
                }
                else
                {
                    if (this.NowScaleSize <= this.BeforeScaleSize)
                    {
                        gameObject.transform.localScale = this.OriginalSize * this.BeforeScaleSize;
                        this.NowScaleSize = this.BeforeScaleSize;
                        this.isUpper = true;
                    }
                    else
                    {
                        this.NowScaleSize = this.NowScaleSize - Time.deltaTime * this.deltaScale;

                        gameObject.transform.localScale = this.OriginalSize * this.NowScaleSize;
                        if (this.NowScaleSize <= this.BeforeScaleSize)
                        {
                            gameObject.transform.localScale = this.OriginalSize * this.BeforeScaleSize;
                            this.NowScaleSize = this.BeforeScaleSize;
                            this.isUpper = true;
                        }
                    }
                }
            break;
	    }
	}
    /// <summary>
    /// 檢查下一個狀態並啟動
    /// </summary>
    public void CheckNextState()
    {
        this.PreScaleState = this.ScaleState;
        switch (this.NextScaleState)
        {
            case tScaleState.SS_None:
                {
                    this.ScaleState = tScaleState.SS_None;
                    this.IsScaleing = false;
                }
            break;
            case tScaleState.SS_FormTo:
            this.ScaleFormTo(this.Qbefore, this.Qafter, this.Qsec);
            break;
            case tScaleState.SS_Loop:
            this.ScaleLoop(this.Qbefore, this.Qafter, this.Qsec);
            break;
        }
        // Cleared after the switch so SetNextScale accepts a new request; with nothing queued,
        // IsScaleing is false and Update returns early until the next request.
        this.NextScaleState = tScaleState.SS_None;
    }
    /// <summary>
    /// 設定下一個縮放狀態
    /// </summary>
    public bool SetNextScale(tScaleState State, float before , float after , float sec)
    {
        // Only one request can wait; a second call before it starts returns false and its values
        // are dropped.
        if (this.NextScaleState != tScaleState.SS_None)
        {
            return false;
        }

        this.Qbefore = before;
        this.Qafter = after;
        this.Qsec = sec;

        this.NextScaleState = State;
        // Lets Update run; in SS_None the request starts on the next frame, otherwise it waits
        // until the current SS_FormTo finishes.
        this.IsScaleing = true;
        return true;
    }

    public void ScaleFormTo(float before , float after , float sec)
    {
        // The base is read before it is multiplied by before, so OriginalSize times NowScaleSize
        // matches the scale set just below.
        this.OriginalSize = gameObject.transform.localScale;
        this.deltaScale = (after - before) / sec;
        this.BeforeScaleSize = before;
        this.TargetScaleSize = after;
        gameObject.transform.localScale = gameObject.transform.localScale * this.BeforeScaleSize;
        this.NowScaleSize = this.BeforeScaleSize;
        this.ScaleState = tScaleState.SS_FormTo;
        this.IsScaleing = true;
    }

    public void ScaleLoop(float before , float after , float OnceSec)
    {
        this.OriginalSize = gameObject.transform.localScale;
        this.deltaScale = (after - before) / OnceSec;
        this.BeforeScaleSize = before;
        this.TargetScaleSize = after;
        // Unlike ScaleFormTo, the loop starts from factor 1, the current scale, and isUpper
        // depends on whether after is above 1. For example, before 0.8, after 1.2 and OnceSec 0.5
        // give 0.8 per second: it rises to 1.2 in 0.25 s, then cycles between 0.8 and 1.2, taking
        // 0.5 s each way.
        this.NowScaleSize = 1;
        this.ScaleState = tScaleState.SS_Loop;

        if (after <= 1)
        {
            this.isUpper = false;
        }
        else
        {
            this.isUpper = true;
        }
        

        this.IsScaleing = true;
    }
}
