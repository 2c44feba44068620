/*
 * Shows a Spine finger hint in repeating cycles while enabled: Update counts elapsed time, keeps
 * the skeleton invisible for intervalTime seconds, then plays "aniclick" at full alpha for
 * durationTime seconds, and starts over. Start finds the canvas named "UI Root" and draws the
 * finger 15 sorting orders above it.
 */
using UnityEngine;
using Spine.Unity;
using DG.Tweening;

public class FingerTip : MonoBehaviour {
    public float intervalTime = 6;
    public float durationTime = 6;
    private bool tipRun;
    private SkeletonAnimation mTipFinger;
    public bool EnableTip
    {
        set
        {
            // Resetting the clock here makes every enable or disable begin with a fresh hidden
            // interval.
            currentTime = 0;
            tipRun = value;
            if (!value && mTipFinger != null)
            {
                mTipFinger.AnimationName = string.Empty;
                mTipFinger.Skeleton.a = 0;
            }
        }
        get
        {
            return tipRun;
        }
    }
    private float currentTime;
    protected Canvas mUIRoot;
    void Start () {
        mUIRoot = GameObject.Find("UI Root").GetComponent<Canvas>();
        mTipFinger = gameObject.GetComponent<SkeletonAnimation>();
        mTipFinger.AnimationName = string.Empty;
        mTipFinger.Skeleton.a = 0;
        mTipFinger.GetComponent<Renderer>().sortingLayerID = mUIRoot.sortingLayerID;
        mTipFinger.GetComponent<Renderer>().sortingOrder = mUIRoot.sortingOrder + 15;
    }
	
	/// <summary>
	/// Time advances by the frame time every frame, so the cycle length is in seconds whatever
	/// the frame rate.
	/// </summary>
	void Update () {
        if (tipRun)
        {
            if (currentTime >= intervalTime)
            {
                // With the defaults 6 and 6, the finger is hidden from 0 to 6 s, shown from 6 to
                // 12 s, and at 12 s the clock resets and it hides again.
                if (currentTime >= intervalTime + durationTime)
                {
                    currentTime = 0;
                    mTipFinger.AnimationName = string.Empty;
                    mTipFinger.Skeleton.a = 0;
                }
                else
                {
                    mTipFinger.AnimationName = "aniclick";
                    mTipFinger.Skeleton.a = 1f;
                }
            }
            currentTime += Time.deltaTime;
        }
	}
}
