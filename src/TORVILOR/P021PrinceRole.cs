/*
 * Sets up the prince in this scene. On awake it runs Initialize; on start it builds the bones and
 * dresses him in Mcloth_02, with defaults in the other slots. InitRole loads the Prince animator
 * controller, adds CustomAnimator and a click-only DragObject, and starts a timer. That timer
 * plays a random "begin" animation 3 s later and every 9 s after. Animations start only from
 * prince_idle and return to idle when done. A click swaps the timer for one animation and restarts
 * the timer after it.
 */
namespace TORVILOR {
    public class P021PrinceRole : TORVILOR.PrinceRole {
        protected override void SuperAwake() {
            Initialize();
        }

        protected override void SuperStart() {
            InitBones();
            InitDressUp();
        }

        protected override void SuperDestroy() {
            base.SuperDestroy();
        }

        protected void InitDressUp() {
            // Walks E_DressUpType values 0 to 6. Only the Mcloth slot gets a fixed piece; each
            // other slot gets its default.
            for (int i = 0; i < 7; i++) {
                TORVILOR.PrinceRole.E_DressUpType dressUpType = (TORVILOR.PrinceRole.E_DressUpType)i;
                if (dressUpType == TORVILOR.PrinceRole.E_DressUpType.Mcloth) {
                    PutonDressUp(dressUpType, "Mcloth_02", false);
                } else {
                    LoadDefaultDress(dressUpType, string.Empty);
                }
            }
        }

        public void InitRole() {
            mAnimator = gameObject.GetComponent<UnityEngine.Animator>();
            mAnimator.runtimeAnimatorController = GameUtils.ResourcesLoadAnimatorController("Entities/Character/Animation/Prince");
            mCustomAnimator = mAnimator.gameObject.AddComponent<CustomAnimator>();
            DragObject drag = gameObject.AddComponent<DragObject>();
            drag.CanDragMove = false;
            drag.NoTouchEffect = true;
            drag.haveGoBack = false;
            drag.OnClick += OnDragClick;
            // InitRole must run before any click or timer fires, since both use mCustomAnimator.
            InvokeRepeating("PlayRandomAni", 3f, 9f);
        }

        protected bool OnDragClick(DragObject sender) {
            // Clicks during a non-idle animation are ignored, so the timer is only ever cancelled
            // and restarted from idle.
            if (!mCustomAnimator.IsPlaying("prince_idle", 0)) {
                return false;
            }
            CancelInvoke("PlayRandomAni");
            UnityEngine.Debug.Log("点击男主");
            PlayRandomAni(() => {
                InvokeRepeating("PlayRandomAni", 3f, 9f);
            });
            return false;
        }

        public void PlayRandomAni(ED_Void callBack) {
            if (mCustomAnimator.IsPlaying("prince_idle", 0)) {
                int index = WJUtils.RandomInt(3);
                mCustomAnimator.PlayAnimation("begin", 1 + index, (CustomAnimator animator) => {
                    if (callBack != null) {
                        callBack();
                    }
                    PlayIdleAni();
                });
            }
        }

        public void PlayRandomAni() {
            if (mCustomAnimator.IsPlaying("prince_idle", 0)) {
                int index = WJUtils.RandomInt(3);
                mCustomAnimator.PlayAnimation("begin", 1 + index, (CustomAnimator animator) => {
                    PlayIdleAni();
                });
            }
        }

        public void PlayIdleAni() {
            if (!mCustomAnimator.IsPlaying("prince_idle", 0)) {
                mCustomAnimator.PlayAnimation("begin", 101, null);
            }
        }
    }
}
