/*
 * Lets the player turn a crown by dragging and swap it for other crown prefabs while a heart
 * progress bar fills. SuperAwake runs Init first, which finds the crown under "Art" and hooks
 * drags on CrownRoot. It then runs InitUIPage, which adds the heart bar and game menu.
 * CheckGameFinish uses that bar, so it must not run before awake.
 */
using DG.Tweening;

namespace TORVILOR {
    public class P017Scene : PBase {
        protected UnityEngine.GameObject Art_Root;
        public TORVILOR.CrownData curCorwn;
        public UnityEngine.GameObject crownRoot;
        public HeartProgressBar mHeartProgressBar;
        /// <summary>
        /// The Y rotation in degrees built up from drags; the crown is shown at this value plus
        /// 180.
        /// </summary>
        protected float mCrownAngle;
        protected System.Collections.Generic.List<string> mUsedScrollItemNameList = new System.Collections.Generic.List<string>();
        protected bool mIsOkBtnShow;
        protected float progress;

        protected override TORVILOR.PageNumber GetPageNum() {
            return TORVILOR.PageNumber.P017;
        }

        protected override void SuperAwake() {
            base.SuperAwake();
            Init();
            InitUIPage();
        }

        protected override void SuperStart() {
            base.SuperStart();
        }

        protected override void OnFinishLoading() {
            base.OnFinishLoading();
        }

        protected override void SuperDestroy() {
            base.SuperDestroy();
            CloseUIPage();
        }

        protected void Init() {
            Art_Root = UnityEngine.GameObject.Find("Art");
            crownRoot = WJUtils.FindGameObjectByName(Art_Root, "CrownRoot");
            curCorwn = WJUtils.FindComponent<TORVILOR.CrownData>(crownRoot, "P017_PR_Crown_01");
            crownRoot.GetComponent<DragObject>().OnMoving += OnMovingCrown;
        }

        protected void InitUIPage() {
            mHeartProgressBar = HeartProgressBar.AddHeartProgressBar(UnityEngine.GameObject.Find("UI Root"), true);
            GameMenu.AddGameMenu(this);
        }

        protected void CloseUIPage() {
        }

        protected override void AutoInitGameMenu() {
        }

        protected bool OnMovingCrown(DragObject drag, UnityEngine.Vector2 delta) {
            // A fast swipe turns the crown at most 15 degrees per event: a delta.x of 100 is
            // clamped to 60, and 60 / 4 takes 15 off the angle.
            delta.x = UnityEngine.Mathf.Clamp(delta.x, -60f, 60f);
            mCrownAngle -= delta.x / 4f;
            // Killing the previous "crown" tween makes each drag event retarget the rotation
            // instead of queuing behind the last one.
            DOTween.Kill("crown", false);
            drag.transform.DOLocalRotate(new UnityEngine.Vector3(0f, mCrownAngle + 180f, 0f), 0.15f, RotateMode.Fast).SetId("crown");
            return false;
        }

        public void ReplaceCrown(string endIndex) {
            if (curCorwn != null) {
                UnityEngine.Object.Destroy(curCorwn.gameObject);
            }
            curCorwn = WJUtils.InstantiatePrefab("UI/P017/P017_PR_Crown_" + endIndex, crownRoot).GetComponent<TORVILOR.CrownData>();
        }

        public void CheckGameFinish(string scrollItemKey) {
            // Each distinct key counts once. A key is still recorded while the OK button is shown,
            // so it never counts later.
            if (!mUsedScrollItemNameList.Contains(scrollItemKey)) {
                mUsedScrollItemNameList.Add(scrollItemKey);
                if (!mIsOkBtnShow) {
                    // Six distinct keys reach 1.02. Progress itself is not clamped; only the value
                    // sent to the bar is.
                    progress += 0.17f;
                    mHeartProgressBar.ChangeValue(UnityEngine.Mathf.Clamp(progress, 0f, 1f));
                }
            }
        }

        protected void GameFinish() {
        }
    }
}
