/*
 * Gives a horse model idle behaviour. InitHorse loads the Horse animator controller, adds
 * CustomAnimator and a click-only DragObject, and starts a timer. That timer plays a random horse
 * animation 5 s later and every 15 s after. Animations start only from horse_idle, and each one
 * returns to idle when it ends. InitHorse must run before any click or timer, as both use
 * mCustomAnimator.
 */
namespace TORVILOR {
    public class P021Horse : UnityEngine.MonoBehaviour {
        protected CustomAnimator mCustomAnimator;
        protected UnityEngine.Animator mAnimator;

        protected void Awake() {
        }

        protected void Start() {
        }

        protected void OnDestroy() {
        }

        public void InitHorse() {
            mAnimator = gameObject.GetComponent<UnityEngine.Animator>();
            mAnimator.runtimeAnimatorController = GameUtils.ResourcesLoadAnimatorController("Entities/Character/Animation/Horse");
            mCustomAnimator = mAnimator.gameObject.AddComponent<CustomAnimator>();
            DragObject drag = gameObject.AddComponent<DragObject>();
            drag.CanDragMove = false;
            drag.NoTouchEffect = true;
            drag.haveGoBack = false;
            drag.OnClick += OnDragClick;
            InvokeRepeating("PlayRandomAni", 5f, 15f);
        }

        /// <summary>
        /// Clicking while idle cancels the timer and plays one animation. The 5 s / 15 s cycle restarts from
        /// that animation's completion.
        /// </summary>
        protected bool OnDragClick(DragObject sender) {
            // A click during another animation is ignored, so it cannot interrupt that animation
            // or cancel the timer mid-play.
            if (!mCustomAnimator.IsPlaying("horse_idle", 0)) {
                return false;
            }
            CancelInvoke("PlayRandomAni");
            UnityEngine.Debug.Log("点击小马");
            PlayRandomAni(() => {
                InvokeRepeating("PlayRandomAni", 5f, 15f);
            });
            return false;
        }

        public void PlayRandomAni(ED_Void callBack) {
            if (mCustomAnimator.IsPlaying("horse_idle", 0)) {
                int index = WJUtils.RandomInt(4);
                // Plays state 1 + index of "Horse". On completion the callback runs first, then
                // the horse goes back to idle.
                mCustomAnimator.PlayAnimation("Horse", 1 + index, (CustomAnimator animator) => {
                    if (callBack != null) {
                        callBack();
                    }
                    PlayIdleAni();
                });
            }
        }

        public void PlayRandomAni() {
            if (mCustomAnimator.IsPlaying("horse_idle", 0)) {
                int index = WJUtils.RandomInt(4);
                mCustomAnimator.PlayAnimation("Horse", 1 + index, (CustomAnimator animator) => {
                    PlayIdleAni();
                });
            }
        }

        public void PlayIdleAni() {
            if (!mCustomAnimator.IsPlaying("horse_idle", 0)) {
                mCustomAnimator.PlayAnimation("Horse", 101, null);
            }
        }
    }
}
