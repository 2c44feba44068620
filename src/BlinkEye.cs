/*
 * Drives a blink on the Animator's Face layer. While EnableTip is on, Update counts seconds. Once
 * the wait has passed, it holds the Face layer at weight 1 with PlayAnimation("Face", 101) for
 * durationTime seconds. It then sets the weight back to 0, plays PlayAnimation("Face", 0) and
 * picks a new wait.
 */
using UnityEngine;
using TORVILOR;

public class BlinkEye : MonoBehaviour
{
    protected CustomAnimator mCustomAnimator;
    protected Animator mAnimator;
    protected float currentTime;
    private bool tipRun;
    //眨眼间隔
    protected float intervalTime = 6f;
    //眨眼持续时间
    public float durationTime = 2f;

    public bool EnableTip
    {
        get
        {
            return tipRun;
        }
        set
        {
            // Any change restarts the timer. Switching off also clears the Face layer at once, but
            // only after Start has created the CustomAnimator.
            currentTime = 0f;
            tipRun = value;
            if (!value && mCustomAnimator != null)
            {
                mCustomAnimator.PlayAnimation("Face", 0);
                mAnimator.SetLayerWeight(mAnimator.GetLayerIndex("Face"), 0f);
            }
        }
    }

    void Start()
    {
        mAnimator = gameObject.GetComponent<Animator>();
        mCustomAnimator = gameObject.AddComponent<CustomAnimator>();
        mCustomAnimator.currentLayer = 1;
    }

    void Update()
    {
        if (tipRun)
        {
            if (currentTime >= intervalTime)
            {
                // Example: with intervalTime 5 and durationTime 2, frames with currentTime from 5
                // up to 7 show the blink, and the first frame at 7 or more ends it.
                if (currentTime >= intervalTime + durationTime)
                {
                    currentTime = 0f;
                    mCustomAnimator.PlayAnimation("Face", 0);
                    mAnimator.SetLayerWeight(mAnimator.GetLayerIndex("Face"), 0f);
                    // The first wait is 6 s; each later one is drawn from 4 to 6 s.
                    intervalTime = Random.Range(4f, 6f);
                }
                else
                {
                    mCustomAnimator.PlayAnimation("Face", 101);
                    mAnimator.SetLayerWeight(mAnimator.GetLayerIndex("Face"), 1f);
                }
            }
            // Counts with the frame time, so the timing is in seconds whatever the frame rate.
            currentTime += Time.deltaTime;
        }
    }
}
