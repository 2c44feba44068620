/*
 * Drives the princess character in the photo scene the same way as the prince: a CustomAnimator on
 * the "PrincessPhoto" controller plays idle as state 101, walk as 201, random variations from 202,
 * single moves by index and full moves at 300 plus the index. A repeating timer tries a random
 * variation every 10 seconds after 2 seconds, but only while "princess_idle" is playing on layer
 * 0. Single and full moves cancel the timer and re-arm it once they finish and return to idle. The
 * thumb particle effect belongs to single move 5 and is shown or hidden through OnPlayEffect and
 * OnStopEffect. InitRole runs from SuperAwake and has to finish before any animation call.
 */
using UnityEngine;
using UnityEngine.UI;
using Spine;
using Spine.Unity;
using DG.Tweening;
using TORVILOR;

namespace TORVILOR
{
    public class P001PrincessRole : PrincessRole
    {
        public GameObject mPbase;
        public UnityEngine.AI.NavMeshAgent agent;

        protected string aniName;
        protected RandomIdleController mRandomIdleCnontroller;
        protected GameObject princess;
        protected GameObject mPrincessRoot;
        /// <summary>
        /// Index of the current single move, reset to 0 by idle; the thumb effect depends on it
        /// being 5.
        /// </summary>
        protected int singleMoveIndex;
        protected GameObject mRoleFinger;
        /// <summary>
        /// mSetShader is not assigned or read in this class.
        /// </summary>
        protected P002SetShader mSetShader;

        /// <summary>
        /// True only between PlayAllAnimation and the next PlayIdleAnimation.
        /// </summary>
        protected bool mIsPlayCommonAni;
        public Vector3 mOriginPosition = Vector3.zero;
        public Quaternion mOriginRotation = Quaternion.Euler(0, 0, 0);

        protected override void SuperAwake()
        {
            base.SuperAwake();
            InitRole();
        }

        protected override void SuperStart()
        {
            base.SuperStart();
            // The method is invoked by name, with a first call after 2 seconds and then every 10.
            InvokeRepeating("PlayRandomAnimation", 2, 10);
        }

        protected override void SuperDestroy()
        {
            base.SuperDestroy();
        }

        public bool IsPlayCommonAni
        {
            get
            {
                return mIsPlayCommonAni;
            }
        }


        protected void InitRole()
        {
            mPbase = GameObject.Find("PBase");
            mAnimator = gameObject.GetComponent<Animator>();
            mAnimator.runtimeAnimatorController = GameUtils.ResourcesLoadAnimatorController("Entities/Character/Animation/PrincessPhoto");

            mCustomAnimator = gameObject.GetComponent<CustomAnimator>();
            if (mCustomAnimator == null)
            {
                // A CustomAnimator is added only when the object lacks one.
                mCustomAnimator = gameObject.AddComponent<CustomAnimator>();
            }
            transform.localPosition = mOriginPosition;
            transform.localRotation = mOriginRotation;

            // The role must sit under a parent, or this throws.
            mPrincessRoot = transform.parent.gameObject;
            //设置大拇指
            mRoleFinger = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "Bip001_L_Finger0");

            RegistAgent();
        }

        /// <summary>
        /// 播放单一动画
        /// </summary>
        /// <param name="index"></param>
        public void PlaySingleAnimation(int index)
        {
            // The timer is cancelled first so a random variation cannot cut into the move, then
            // the old effect is cleared.
            CancelInvoke("PlayRandomAnimation");
            mIsPlayCommonAni = false;
            singleMoveIndex = index;
            StopSingelEffect();
            // On completion the role returns to idle and the 2 and 10 second timer is restarted.
            mCustomAnimator.PlayAnimation("Photo", index, delegate
            {
                PlayIdleAnimation();
                InvokeRepeating("PlayRandomAnimation", 2, 10);
            });
        }

        /// <summary>
        /// 播放全部动画
        /// </summary>
        /// <param name="index"></param>
        public void PlayAllAnimation(int index)
        {
            StopSingelEffect();
            mIsPlayCommonAni = true;
            CancelInvoke("PlayRandomAnimation");
            // With the 300 offset, index 2 plays state 302.
            mCustomAnimator.PlayAnimation("Photo", 300 + index, delegate
            {
                PlayIdleAnimation();
                InvokeRepeating("PlayRandomAnimation", 2, 10);
            });
        }


        public void PlayAnimation(string aniName)
        {
            mCustomAnimator.Play(aniName, delegate
            {
                PlayIdleAnimation();
            });
        }


        public void PlayWalkAnimation()
        {
            mCustomAnimator.PlayAnimation("Photo", 201);
        }

        public void PlayIdleAnimation(){
			// Clearing the index keeps OnPlayEffect from showing the effect during idle.
			singleMoveIndex = 0;
			mIsPlayCommonAni = false;
            mCustomAnimator.PlayAnimation("Photo", 101);
		}

		public void PlayRandomAnimation(){
            // While any move is playing, idle is not, so this tick is skipped.
            if (mCustomAnimator.IsPlaying("princess_idle", 0))
            {
				// The random pick is offset by 202, so a result of 3 plays state 205.
				int aa=WJUtils.RandomInt(4);
                mCustomAnimator.PlayAnimation("Photo", aa + 202, delegate
                {
                    PlayIdleAnimation();
                });
            }
        }

        public void RegistAgent()
        {
            if (!mCustomAnimator)
            {
                mCustomAnimator = GetComponent<CustomAnimator>();
            }
            // The agent comes from this object or an ancestor and is disabled immediately, so it
            // must be present.
            agent = GetComponentInParent<UnityEngine.AI.NavMeshAgent>();
            agent.enabled = false;
        }

        public void OnPlayEffect()
        {

            // Only move 5 shows the effect; other indices leave it as it is, unlike the prince.
            if (singleMoveIndex == 5)
            {
                ParticleSystem parti = WJUtils.FindComponent<ParticleSystem>(mRoleFinger, "movegfx02");
                if (parti == null)
                {
                    // The effect is created once under the thumb bone and named so later lookups
                    // reuse it.
                    parti = Common.ShowParticles("Particles/p001_Photo/gfx111_movegfx02", mRoleFinger, -1, false);
                    parti.name = "movegfx02";
                }
                GameObject go = parti.gameObject;
                go.SetActive(true);
                parti.Play();
            }
        }

        public void OnStopEffect()
        {
            // The effect is stopped only for move 5, its owner.
            if (singleMoveIndex == 5)
            {
                ParticleSystem parti = WJUtils.FindComponent<ParticleSystem>(mRoleFinger, "movegfx02");
                if (parti != null)
                {
                    parti.Stop();
                    parti.gameObject.SetActive(false);
                }
            }
        }

        protected void StopSingelEffect()
        {
            // Hides the effect regardless of the index, before any single or full move starts.
            ParticleSystem parti = WJUtils.FindComponent<ParticleSystem>(mRoleFinger, "movegfx02");
            if (parti != null)
            {
                parti.Stop();
                parti.gameObject.SetActive(false);
            }
        }
    }
}
