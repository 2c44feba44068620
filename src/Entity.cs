/*
 * Drives the legacy Animation on this object one named clip at a time and reports when the clip
 * finishes. PlayAnimation cross-fades to a clip and resets the completion state. Each Update
 * compares the clip's progress with mMaxAniCompletedProcess, then raises both completion events
 * and OnNotifyAnimationCompleted, and rearms looping clips. Subclasses hook in through OnPreTick
 * before that check and OnTick after it.
 */
using UnityEngine;

public class Entity : MonoBehaviour {

    public delegate void AnimationCompleted();
    public event AnimationCompleted OnAnimationCompleted;
    public delegate void AnimationCompletedWithName(string name, Entity sender, int loopTimes);
    public event AnimationCompletedWithName OnAnimationCompletedWithName;
                        
    /// <summary>
    /// 动画播放完成的次数
    /// </summary>
    protected int mLoopTimes = 0;

    /// <summary>
    /// 当前动画是否播放完成
    /// </summary>
    protected bool mIsCompleted = false;

    /// <summary>
    /// 当前动画的名字
    /// </summary>
    protected string mCurrentAnimationName = "";

    /// <summary>
    /// 动画时间转换过程 超过这个比例就停止 保证过度动画正常播放
    /// </summary>
    protected float mMaxAniCompletedProcess = 0.9f;

    /// <summary>
    /// 动画速度
    /// </summary>
    protected float mAnimationSpeed = 1.0f;

    /// <summary>
    /// 延时播放的目标
    /// </summary>
    protected string mDelayAniName = "";
    /// <summary>
    /// 延时播放目标的模式
    /// </summary>
    protected WrapMode mDelayMode = WrapMode.Loop;

    /// <summary>
    /// 获取或设置播放速度
    /// </summary>
    public float AnimationSpeed
    {
        get { return mAnimationSpeed; }
        set
        {
            mAnimationSpeed = value;
            // Only the current clip's state gets the new speed; later PlayAnimation calls apply
            // mAnimationSpeed to their own clip.
            if (this.GetComponent<Animation>() != null && this.GetComponent<Animation>()[mCurrentAnimationName]!=null)
            {
                this.GetComponent<Animation>()[mCurrentAnimationName].speed = mAnimationSpeed;
            }
        }
    }

    public float AnimationSchedule
    {
        get
        {
            // Returns the current clip's time divided by its length, or 1 when nothing is playing
            // or no state exists for that name.
            if (!IsPlaying() || GetComponent<Animation>()[mCurrentAnimationName] == null)
            {
                return 1;
            }
            return GetComponent<Animation>()[mCurrentAnimationName].time / GetComponent<Animation>()[mCurrentAnimationName].length;
        }
    }

    void Update()
    {
        //动画更新前事件
        OnPreTick();

        AnimationState animState = null;
        if (GetComponent<Animation>() != null)
        {
            animState = GetComponent<Animation>()[mCurrentAnimationName];
        }
        if (animState)
        {
            if (mIsCompleted)
            {
                // A completed clip that is still playing is rearmed once it wraps to zero or runs
                // past its length, so looping clips report each loop.
                if (GetComponent<Animation>().IsPlaying(mCurrentAnimationName) && (animState.time == 0 || animState.time > animState.length))
                {
                    animState.time = 0;
                    mIsCompleted = false;
                }
            }
            else if (!GetComponent<Animation>().IsPlaying(mCurrentAnimationName) || mMaxAniCompletedProcess <= animState.time / animState.length)
            {
                // A clip counts as done once it stops playing or reaches mMaxAniCompletedProcess
                // of its length: with a 2 s clip and 0.9, at 1.8 s. mIsCompleted then blocks
                // repeat events until the clip is rearmed. mLoopTimes counts completions since the
                // last PlayAnimation.
                mIsCompleted = true;
                mLoopTimes++;
                if (OnAnimationCompleted != null)
                {
                    OnAnimationCompleted();
                }
                if (OnAnimationCompletedWithName != null)
                {
                    OnAnimationCompletedWithName(mCurrentAnimationName, this, mLoopTimes);
                }

                OnNotifyAnimationCompleted(mCurrentAnimationName);
            }
        }

        //动画更新后事件
        OnTick();
    }
    /// <summary>
    /// 人物动画驱动事件
    /// </summary>
    protected virtual void OnTick()
    {
    }

    /// <summary>
    /// 人物动画驱动前事件
    /// </summary>
    protected virtual void OnPreTick()
    {
    }

    protected virtual void OnNotifyAnimationCompleted(string name)
    {
    }

    /// <summary>
    /// 延时播放的实现
    /// </summary>
    protected void DelayPlay()
    {
        // Uses a fixed 0.1 s fade and a 0.9 threshold. Name and mode are read when the Invoke
        // fires, so a later DelayPlayAnimation call changes what earlier pending calls play.
        PlayAnimation(mDelayAniName, mDelayMode,0.1f,0.9f);
    }

    /// <summary>
    /// 延时播放动画（invoke机制实现）
    /// </summary>
    /// <param name="delay">延迟的时间 单位秒</param>
    /// <param name="name">动画名</param>
    /// <param name="wm">动画的播放模式</param>
    public void DelayPlayAnimation(float delay,string name,WrapMode wm)
    {
        mDelayMode = wm;
        mDelayAniName = name;
        // Invoke finds the method by its string name, so renaming DelayPlay breaks this without a
        // compile error.
        Invoke("DelayPlay", delay);
    }


    /// <summary>
    /// 播放动画
    /// </summary>
    /// <param name="name">动画名字</param>
    /// <param name="fadelength">淡化的时间</param>
    /// <param name="maxAniCompletedProcess">最大允许动画产生的比率【通常TURN动画设置为0.9】</param>
    public virtual void PlayAnimation(string name,float fadelength,float maxAniCompletedProcess = 0.9f)
    {
        PlayAnimation(name, WrapMode.Once, fadelength, maxAniCompletedProcess);
    }

    /// <summary>
    /// 播放动画
    /// </summary>
    /// <param name="name">动画名字</param>
    /// <param name="wm">动画播放模式</param>
    /// <param name="maxAniCompletedProcess">允许动画停止的比例 turn动画设置为0.9</param>
    public virtual void PlayAnimation(string name,WrapMode wm,float fadelength, float maxAniCompletedProcess = 0.9f)
    {
        if (GetComponent<Animation>() != null)
        {
            // Wrap mode and speed are set on the clip's state right after the cross-fade starts.
            // mIsCompleted and mLoopTimes reset so Update reports the new clip from zero.
            GetComponent<Animation>().CrossFade(name, fadelength);
            mMaxAniCompletedProcess = maxAniCompletedProcess;
            GetComponent<Animation>()[name].wrapMode = wm;
            GetComponent<Animation>()[name].speed = mAnimationSpeed;
            mCurrentAnimationName = name;
            mIsCompleted = false;
            mLoopTimes = 0;
        }
    }

    /// <summary>
    /// 停止动画
    /// </summary>
    public virtual void StopAnimation()
    {
        if (GetComponent<Animation>() != null)
        {
            // Stop does not mark the clip completed. If completion has not fired yet, the next
            // Update sees the clip not playing and raises the completion events.
            GetComponent<Animation>().Stop();
        }
    }

    /// <summary>
    /// 当前是否在播放动画
    /// </summary>
    /// <returns></returns>
    public bool IsPlaying()
    {
        return GetComponent<Animation>() != null ? GetComponent<Animation>().isPlaying : false;
    }

    /// <summary>
    /// 判断是否在播放某个动画
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    public bool IsPlaying(string name)
    {
        return GetComponent<Animation>() != null ? GetComponent<Animation>().IsPlaying(name) : false;
    }
}
