/*
 * Drives the prince character in the photo scene through a CustomAnimator running the "Photo"
 * controller, with idle as state 101, walk as 201, random idle variations from 202, single moves
 * by raw index and full moves at 300 plus the index. A repeating timer started in SuperStart tries
 * a random variation every 12 seconds after a 2 second delay, but only while "prince_idle" is
 * playing on layer 0. Single and full moves cancel that timer and re-arm it in their completion
 * callback after returning to idle. singleMoveIndex and mIsPlayCommonAni record what is playing,
 * and OnPlayEffect and OnStopEffect use singleMoveIndex to show or hide a particle effect on the
 * thumb bone. InitRole runs from SuperAwake and must come first, because it loads the controller,
 * ensures the CustomAnimator and disables the parent NavMeshAgent.
 */
using UnityEngine;
using UnityEngine.UI;
using Spine;
using Spine.Unity;
using DG.Tweening;
using TORVILOR;

namespace TORVILOR
{
    public class P001PrinceRole : PrinceRole
    {
        public GameObject mPbase;
        public UnityEngine.AI.NavMeshAgent agent;

        protected DragObject drag;
        protected string aniName;
        protected RandomIdleController mRandomIdleController;
        protected GameObject prince;
        protected GameObject mPrinceRoot;
        /// <summary>
        /// Index of the current single move, reset to 0 by PlayIdleAnimation; the thumb effect
        /// depends on it being 2.
        /// </summary>
        protected int singleMoveIndex;
        protected GameObject mRoleFinger;
        /// <summary>
        /// True only between PlayAllAnimation and the next PlayIdleAnimation.
        /// </summary>
        private bool mIsPlayCommonAni = false;

        public string walkLayer = "Walk";
        /// <summary>
        /// Local pose applied in InitRole, so the role is placed relative to its parent root.
        /// </summary>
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
            // The method is invoked by name, so renaming PlayRandomAnimation breaks the timer
            // without a compile error.
            InvokeRepeating("PlayRandomAnimation", 2, 12);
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
            // The controller is loaded before anything plays "Photo" states, which would otherwise
            // have nothing to resolve against.
            mAnimator.runtimeAnimatorController = GameUtils.ResourcesLoadAnimatorController("Entities/Character/Animation/PrincePhoto");

            mCustomAnimator = gameObject.GetComponent<CustomAnimator>();
            // An existing CustomAnimator is reused, so two are never added.
            if (mCustomAnimator == null)
            {
                mCustomAnimator = gameObject.AddComponent<CustomAnimator>();
            }
            transform.localPosition = mOriginPosition;
            transform.localRotation = mOriginRotation;

            // The role must have a parent; a root-level object would throw here.
            mPrinceRoot = transform.parent.gameObject;

            //设置大拇指
            mRoleFinger = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "Bip002_L_Finger01");

            RegistAgent();
        }



        /// <summary>
        /// 播放单一动画
        /// </summary>
        /// <param name="index"></param>
        public void PlaySingleAnimation(int index)
        {
            // The order matters: the index is set and the old effect cleared before the move
            // starts, and the timer is cancelled so a random variation cannot interrupt the move.
            singleMoveIndex = index;
            mIsPlayCommonAni = false;
            StopSingleEffect();
            CancelInvoke("PlayRandomAnimation");
            // On completion the role returns to idle and the timer is re-armed with the same 2 and
            // 12 second values.
            mCustomAnimator.PlayAnimation("Photo", index, delegate
            {
                PlayIdleAnimation();
                InvokeRepeating("PlayRandomAnimation", 2, 12);
            });
        }

        /// <summary>
        /// 播放全部动画
        /// </summary>
        /// <param name="index"></param>
        public void PlayAllAnimation(int index)
        {
            StopSingleEffect();
            mIsPlayCommonAni = true;
            CancelInvoke("PlayRandomAnimation");
            // Full moves use an offset of 300, so index 3 plays state 303; singleMoveIndex is left
            // untouched.
            mCustomAnimator.PlayAnimation("Photo", 300 + index, delegate
            {
                PlayIdleAnimation();
                InvokeRepeating("PlayRandomAnimation", 2, 12);
            });
        }

        public void PlayAnimation(string aniName)
        {
            mCustomAnimator.Play(aniName, delegate
            {
                PlayIdleAnimation();
            });
        }

        public void PlayIdleAnimation()
        {
            // Resetting the index here stops OnPlayEffect from showing the thumb effect during
            // idle.
            singleMoveIndex = 0;
            mIsPlayCommonAni = false;
            mCustomAnimator.PlayAnimation("Photo", 101);
        }


        public void PlayWalkAnimation()
        {
            mCustomAnimator.PlayAnimation("Photo", 201);
        }

        public void PlayRandomAnimation()
        {
            // When idle is not playing, a move is running and this timer tick is skipped.
            if (mCustomAnimator.IsPlaying("prince_idle", 0))
            {
                int aa = WJUtils.RandomInt(3);
                // The result of WJUtils.RandomInt(3) is offset by 202, so a result of 1 plays
                // state 203.
                mCustomAnimator.PlayAnimation("Photo", aa + 202, delegate
                {
                    PlayIdleAnimation();
                });
            }
        }

        public void RegistAgent()
        {
            // The Unity boolean test also treats a destroyed component as missing.
            if (!mCustomAnimator)
            {
                mCustomAnimator = GetComponent<CustomAnimator>();
            }
            // The agent is looked up on this object or an ancestor and disabled at once, so one
            // must exist there.
            agent = GetComponentInParent<UnityEngine.AI.NavMeshAgent>();
            agent.enabled = false;
        }

        public void OnPlayEffect()
        {
            // Only move 2 has a thumb effect; it is created from resources once, under the thumb
            // bone, and named so later lookups find and reuse it.
            if (singleMoveIndex == 2)
            {
                ParticleSystem parti = WJUtils.FindComponent<ParticleSystem>(mRoleFinger, "movegfx01");
                if (parti == null)
                {
                    parti = Common.ShowParticles("Particles/p001_Photo/gfx111_movegfx01", mRoleFinger, -1, false);
                    parti.name = "movegfx01";
                }
                parti.gameObject.SetActive(true);
                parti.Play();
            }
            else
            {
                // For any other move, an effect left over from move 2 is hidden.
                ParticleSystem parti = WJUtils.FindComponent<ParticleSystem>(mRoleFinger, "movegfx01");
                if (parti != null)
                {
                    parti.Stop();
                    parti.gameObject.SetActive(false);
                }
            }
        }

        public void OnStopEffect()
        {
            // Only move 2 owns the effect, so other moves leave it alone.
            if (singleMoveIndex == 2)
            {
                ParticleSystem parti = WJUtils.FindComponent<ParticleSystem>(mRoleFinger, "movegfx01");
                if (parti != null)
                {
                    parti.Stop();
                    parti.gameObject.SetActive(false);
                }
            }
        }

        protected void StopSingleEffect()
        {
            // Hides the effect regardless of the current index; used before starting any new move.
            ParticleSystem parti = WJUtils.FindComponent<ParticleSystem>(mRoleFinger, "movegfx01");
            if (parti != null)
            {
                parti.Stop();
                parti.gameObject.SetActive(false);
            }
        }
    }
}
