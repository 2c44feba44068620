/*
 * Drives periodic blinking through an Animator integer named eye and lets callers force the eyes
 * shut or open. Awake sizes the cycle from the blink clip: with a 0.5 s clip the eyes wait 3 s,
 * then blink for 0.5 s. Blinking starts after a random delay of 0 to 1.35 s in steps of 0.27.
 * Update runs the cycle only while canBlink is set; closing the eyes clears it and opening
 * restores it one second later.
 */
using UnityEngine;

namespace TORVILOR 
{
    public class PrinceEye : MonoBehaviour
    {
        public AnimationClip aniBink;
        protected float interTime = 0;
        /// 保持状态的时间
        protected float continueTime = 0;
        /// 计时器
        protected float time = 0;
        /// 脚本动画控制器
        protected Animator mAnimator;
        /// 是否可以眨眼
        protected bool canBlink = false;
        /// 是否处于闭眼状态
        protected bool closeEye = false;

        public bool CloseEye
        {
            get { return this.closeEye; }
            set
            {
                closeEye = value;
                if (value)
                {
                    canBlink = !value;
                    mAnimator.SetInteger("eye", 1);
                    mAnimator.SetLayerWeight(mAnimator.GetLayerIndex("eye"), 1);
                }
                else
                {
                    mAnimator.SetInteger("eye", 2);
                    mAnimator.SetLayerWeight(mAnimator.GetLayerIndex("eye"), 1);
                    // The delayed callback captures value, which is false in this branch, so it
                    // turns blinking back on.
                    Schedule.scheduleOnce(gameObject, delegate(float a)
                    {
                        canBlink = !value;
                    }, 1);
                }
            }
        }

        private void Awake()
        {
            mAnimator = GetComponent<Animator>();
            continueTime = aniBink.length;
            interTime = 6 * continueTime;
            Schedule.scheduleOnce(gameObject, delegate(float a)
            {
                canBlink = true;
            }, Random.Range(0, 6) * 0.27f);
        }

        private void Update()
        {
            if (!canBlink)
                return;
            if (time >= interTime)
            {
                // Inside the blink window eye is set to 4; once past it, 100 is set and the timer
                // restarts from zero.
                if (time <= interTime + continueTime)
                {
                    mAnimator.SetInteger("eye", 4);
                }
                else
                {
                    mAnimator.SetInteger("eye", 100);
                    time = 0;
                }
            }
            // The timer advances by the frame time, so blink timing is in seconds whatever the
            // frame rate.
            time += Time.deltaTime;
        }

        public static void SaySomething(string soundKey)
        {
        }
    }
}
