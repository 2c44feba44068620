/*
 * Drives the princess model in the dress-up scene. On awake it loads the PrincessDressUp animator
 * controller, adds a CustomAnimator and puts a DragObject on the parent. Horizontal drags rotate
 * the model, and a tap without movement plays a random exchange clip. A repeating timer plays
 * random idle variations. Every clip plays on the "DressUp" layer and returns to clip 101 when it
 * ends.
 */
using UnityEngine;
using DG.Tweening;

namespace TORVILOR
{
    public class P012PrincessRole : PrincessRole
    {
        protected P012Scene mCurScene;
        protected GameObject mPrincessRoot;
        protected int mChangeDressCount;
        protected int mClickLibbyCount;
        protected bool isMoved;  //是否有滑动过
        /// <summary>
        /// Accumulated Y rotation in degrees, starting at 180 and not wrapped.
        /// </summary>
        protected float mRoleAngle = 180;
        protected override void SuperAwake()
        {
            base.SuperAwake();

            InitRole();

        }


        protected override void SuperStart()
        {
            base.SuperStart();
            // Starts the idle-variation timer by method name: first call after 2 s, then every 10
            // s.
            InvokeRepeating("PlayRandomAni", 2f, 10f);
        }

        protected override void SuperDestroy()
        {
            base.SuperDestroy();
        }

        protected void InitRole()
        {
            // Needs a scene object named "PBase" carrying P012Scene.
            mCurScene = GameObject.Find("PBase").GetComponent<P012Scene>();
            mAnimator = this.gameObject.GetComponent<Animator>();
            mAnimator.runtimeAnimatorController = GameUtils.ResourcesLoadAnimatorController("Entities/Character/Animation/PrincessDressUp");
            mCustomAnimator = mAnimator.gameObject.AddComponent<CustomAnimator>();
            mPrincessRoot = transform.parent.gameObject;
            // The drag handler sits on the parent, while rotation is applied to this transform.
            DragObject dragObj = mPrincessRoot.AddComponent<DragObject>();
            dragObj.CanDragMove = false;
            dragObj.NoTouchEffect = true;
            dragObj.haveGoBack = false;
            dragObj.OnTouchBegin += OnDragPrincessRootBegin;
            dragObj.OnMoving += OnDragPrincessRootMoving;
            dragObj.OnTouchEnd += OnDragPrincessRootEnd;
        }

        protected bool OnDragPrincessRootBegin(DragObject sender)
        {
            isMoved = false;
            return false;
        }

        protected bool OnDragPrincessRootMoving(DragObject sender, Vector2 delta)
        {
            mCurScene.ArrowHide();
            isMoved = true;
            // The clamp limits each move event to 15 degrees of turn: a delta.x of 100 becomes 60,
            // and the angle drops by 60 / 4 = 15.
            delta.x = Mathf.Clamp(delta.x, -60, 60);
            mRoleAngle -= delta.x / 4;
            // Killing by the transform id first keeps only one rotation tween running, so fast
            // drags do not stack.
            DOTween.Kill(base.gameObject.transform);
            transform.DOLocalRotateQuaternion(Quaternion.Euler(0, mRoleAngle, 0), 0.15f).SetId(base.gameObject.transform);
            return false;
        }

        protected bool OnDragPrincessRootEnd(DragObject sender)
        {
            // A touch that ends without any move event counts as a tap.
            if (isMoved == false)
            {
                PlayRandomExchangeAni();
            }
            return false;
        }

        /// <summary>
        /// 播放换皇冠 项链 耳机
        /// </summary>
        public void PlayRandomDressUpAni()
        {
            // Clips in this group are numbered from 301; afterwards the princess returns to clip
            // 101, the same clip PlayIdleAni uses.
            int randomvalue = WJUtils.RandomInt(6) + 301;
            mCustomAnimator.PlayAnimation("DressUp", randomvalue, (aa) =>
            {
                mCustomAnimator.PlayAnimation("DressUp", 101);

            });
        }
        /// <summary>
        /// 播放随机动画
        /// </summary>
        public void PlayRandomAni()
        {
            // Plays a variation only while plain idle is running, so the timer never interrupts
            // another clip.
            if (mCustomAnimator.IsPlaying("princess_idle", 0))
            {
                int randomvalue = WJUtils.RandomInt(4) + 201;
                mCustomAnimator.PlayAnimation("DressUp", randomvalue, (aa) =>
                {
                    mCustomAnimator.PlayAnimation("DressUp", 101);

                });
            }
        }
        /// <summary>
        /// 点击播放小王子的换装动画
        /// </summary>
        public void ClickOkRandomAni()
        {
            int randomvalue = WJUtils.RandomInt(4) + 1;
            mCustomAnimator.PlayAnimation("DressUp", randomvalue, (aa) =>
            {
                mCustomAnimator.PlayAnimation("DressUp", 101);
            });
        }
        /// <summary>
        /// 随机播放交换动画
        /// </summary>
        public void PlayRandomExchangeAni()
        {

            // The timer is cancelled first and restarted 5 s after the clip ends. If no idle clip
            // is playing, nothing plays and the timer stays off until a later call succeeds.
            CancelInvoke("PlayRandomAni");
            int randomvalue = WJUtils.RandomInt(4) + 1;
            Debug.Log("<color=yellow> PlayRandomExchangeAni   isPlayIdleAnimation    ###############</color>" + isPlayIdleAnimation());
            if (isPlayIdleAnimation())
            {
                mCustomAnimator.PlayAnimation("DressUp", randomvalue, (aa) =>
                {
                    InvokeRepeating("PlayRandomAni", 5f, 10f);
                    mCustomAnimator.PlayAnimation("DressUp", 101);
                });
            }
        }

        /// <summary>
        /// 播放换装动画不随机
        /// </summary>
        /// <param name="index"></param>
        public void PlayExchangeAni(int index)
        {
            CancelInvoke("PlayRandomAni");

            Debug.Log("<color=yellow> PlayExchangeAni  isPlayIdleAnimation    ###############</color>" + isPlayIdleAnimation());
            if (isPlayIdleAnimation())
            {

                mCustomAnimator.PlayAnimation("DressUp", index, (aa) =>
                {
                    InvokeRepeating("PlayRandomAni", 5f, 10f);

                    mCustomAnimator.PlayAnimation("DressUp", 101);

                });
            }

            // The voice line plays on every third call, counted whether or not the animation
            // played.
            if (IsNeedPlaySound())
            {
                Common.PlaySoundEffect("libbyvo:015");
            }
        }

        /// <summary>
        /// 播放默认动画
        /// </summary>
        public void PlayIdleAni()
        {
            mCustomAnimator.PlayAnimation("DressUp", 101);
        }

        public bool IsNeedPlayChangeAni()
        {
            mChangeDressCount++;
            if (mChangeDressCount >= 0)
            {
                mChangeDressCount = 0;
                return true;
            }
            return false;
        }

        public bool isPlayIdleAnimation()
        {

            // Treats the idle clip and the four spec clips on layer 0 as interruptible states.
            if (mCustomAnimator.IsPlaying("princess_idle", 0) ||
                mCustomAnimator.IsPlaying("princess_spec01", 0) ||
                mCustomAnimator.IsPlaying("princess_spec02", 0) ||
                mCustomAnimator.IsPlaying("princess_spec03", 0) ||
                mCustomAnimator.IsPlaying("princess_spec04", 0))
            {
                return true;
            }
            return false;
        }

        protected bool IsNeedPlaySound()
        {
            // Counter shared by all callers; reset to 0 each time it reaches 3.
            mClickLibbyCount++;
            if (mClickLibbyCount >= 3)
            {
                mClickLibbyCount = 0;
                return true;
            }
            return false;
        }

        #region 播放流水声

        public void OnPlayEffect()
        {
        }

        public void OnStopEffect()
        {
        }

        protected void StopSingelEffect()
        {
        }

        #endregion
    }
}
