/*
 * Runs the prince dress-up page. On awake it finds the art, the UI camera, the prince, the heart
 * progress bar, the arrow, the next button and the scroll container, which it hides. After loading
 * it slides the list in, moves the prince and starts the finger and arrow hints. Public methods
 * let dress-up items raise the progress bar, play a sound and particle effect for their type, and
 * look up the current outfit. When the bar's particle effect completes, a hint dialog and the next
 * button appear. The next button runs random prince animations, then a snapshot, then a jump to a
 * random scene, with touch disabled during the sequence.
 */
using DG.Tweening;

namespace TORVILOR {
    public class P016Scene : PBase {
        public UnityEngine.GameObject mArt;
        public UnityEngine.GameObject mUIRoot;
        public UnityEngine.Camera mUICamera;
        public UnityEngine.GameObject mPrinceRoot;
        public UnityEngine.GameObject mPrince;
        public TORVILOR.P016PrinceRole mPrinceRole;
        public UnityEngine.Vector3 mPrinceMovePos;
        protected ScrollContainer mScrollContainer;
        protected HeartProgressBar mHeartProgress;
        protected TORVILOR.PlayProgressBarParticles mPlayProgressBarParticles;
        /// <summary>
        /// Grows by mAddProgressValue per call and is itself unclamped; only the value shown on the
        /// bar is clamped to 0..1.
        /// </summary>
        protected float progressValue;
        [UnityEngine.HeaderAttribute("进度条每次增长")]
        public float mAddProgressValue = 0.1f;
        /// <summary>
        /// Set once progress reaches 1; after that, finger hints are no longer shown.
        /// </summary>
        protected bool isFull;
        /// <summary>
        /// Set by the first next-button press so that closing the snapshot carries on to the next
        /// scene.
        /// </summary>
        protected bool isClickNextBtn;
        public RotateTweenAni mArrowTweenAni;
        /// <summary>
        /// One particle system per item type, created on first use and replayed afterwards.
        /// </summary>
        protected System.Collections.Generic.Dictionary<string, UnityEngine.ParticleSystem> mLocationParticleSystem = new System.Collections.Generic.Dictionary<string, UnityEngine.ParticleSystem>();
        protected NextButton mNextButton;
        public System.Collections.Generic.List<string> mSelectedList = new System.Collections.Generic.List<string>();
        /// <summary>
        /// Maps each dress-up type name to the current item key; an empty value means nothing has
        /// been chosen for that type yet.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, string> mMDressUpDic = new System.Collections.Generic.Dictionary<string, string>();
        protected FingerTip mScrollContainerFingerTipe;
        
        /// <summary>
        /// Both events pass the lock key on to subscribers, after a free unlock or after the store
        /// hides.
        /// </summary>
        public event PBase.ClickGetFree OnClickGetFree;
        public event PBase.ClickGetFree OnClickStoreHide;
        
        public System.Collections.Generic.Dictionary<string, string> MMDressUpDic {
            get { return mMDressUpDic; }
            set { mMDressUpDic = value; }
        }

        protected override TORVILOR.PageNumber GetPageNum() {
            return TORVILOR.PageNumber.P016;
        }

        protected override void SuperAwake() {
            base.SuperAwake();
            Init();
        }

        protected override void SuperStart() {
            base.SuperStart();
            WJUtils.UmengEvent("gameInFree", new string[] { "P016" });
            InitMDressUpDic();
        }

        protected override void OnFinishLoading() {
            base.OnFinishLoading();
            Common.PlaySoundEffect("eyrevo:010");
            InitScrollContainer();
        }

        /// <summary>
        /// The progress-bar handler is removed first, then the outfit is saved and the Scheduler
        /// singleton's job and action lists are emptied before base teardown.
        /// </summary>
        protected override void SuperDestroy() {
            mPlayProgressBarParticles.OnEffectComplete -= PopHintDialog;
            mPrinceRole.SaveMDressUp();
            MonoSingleton<Scheduler>.Instance.scheduleList.Clear();
            MonoSingleton<Scheduler>.Instance.actionList.Clear();
            base.SuperDestroy();
        }

        /// <summary>
        /// The arrow is scaled to zero for the snapshot and back to one afterwards, which keeps it
        /// out of the photo.
        /// </summary>
        public override void OnNotifySnapshotBefore() {
            base.OnNotifySnapshotBefore();
            mArrowTweenAni.transform.localScale = UnityEngine.Vector3.zero;
        }

        public override void OnNotifySnapshotAfter() {
            base.OnNotifySnapshotAfter();
            mArrowTweenAni.transform.localScale = UnityEngine.Vector3.one;
        }

        protected void Init() {
            mArt = UnityEngine.GameObject.Find("Art");
            mUIRoot = UnityEngine.GameObject.Find("UI Root");
            mUICamera = WJUtils.FindComponent<UnityEngine.Camera>(mUIRoot, "Camera");
            mPrinceRoot = WJUtils.FindGameObjectByName(mArt, "PrinceRoot");
            mPrince = WJUtils.FindGameObjectByName(mPrinceRoot, "Prince");
            mPrinceRole = mPrince.GetComponent<TORVILOR.P016PrinceRole>();
            GameMenu.AddGameMenu(this);
            mHeartProgress = HeartProgressBar.AddHeartProgressBar(mUIRoot, true);
            mArrowTweenAni = WJUtils.FindComponent<RotateTweenAni>(mPrinceRoot, "general_PR_Arrow");
            mArrowTweenAni.gameObject.SetActive(false);
            // The button starts wired to OnClickFirstNextButton and stays hidden until
            // PopHintDialog shows it.
            mNextButton = NextButton.CreateNextButton(this, mUIRoot, OnClickFirstNextButton, NextButton.E_Strength.Weak);
            mNextButton.gameObject.SetActive(false);
            mScrollContainer = WJUtils.FindComponent<ScrollContainer>(mUIRoot, "ScrollContainer");
            mScrollContainer.gameObject.SetActive(false);
            mPlayProgressBarParticles = mHeartProgress.GetComponent<TORVILOR.PlayProgressBarParticles>();
            // PopHintDialog fires when the heart bar's particle effect completes; SuperDestroy
            // removes this handler.
            mPlayProgressBarParticles.OnEffectComplete += PopHintDialog;
        }

        protected void InitScrollContainer() {
            mScrollContainer = WJUtils.FindComponent<ScrollContainer>(mUIRoot, "ScrollContainer");
            mScrollContainerFingerTipe = WJUtils.FindComponent<FingerTip>(mScrollContainer.gameObject, "finger");
            // On iPhone X the list starts 50 units further right than the ScrollHidePos marker.
            if (PBase.isIphoneX) {
                mScrollContainer.transform.localPosition = WJUtils.FindGameObjectByNameInAllChildren(mUIRoot, "ScrollHidePos").transform.localPosition + new UnityEngine.Vector3(50f, 0f, 0f);
            } else {
                mScrollContainer.transform.localPosition = WJUtils.FindGameObjectByNameInAllChildren(mUIRoot, "ScrollHidePos").transform.localPosition;
            }
            mScrollContainer.gameObject.SetActive(true);
            mScrollContainer.mTakeBackBtn.SetActive(false);
            mScrollContainer.OnTypeChange += OnChangeType;
            // After 0.3 s the Mskin list is scrolled to verticalNormalizedPosition 0, its bottom.
            // The prince then moves to mPrinceMovePos after a 0.2 s delay over 0.3 s, and the list
            // slides in. Once it is shown, the Mskin box is selected, the take-back button
            // returns, and the finger and arrow hints start.
            Schedule.scheduleOnce(gameObject, (float delta) => {
                mScrollContainer.mLocationTypeBoxs["Mskin"].mScrollRect.verticalNormalizedPosition = 0f;
                mPrinceRoot.transform.DOLocalMove(mPrinceMovePos, 0.3f, false).SetDelay(0.2f);
                mScrollContainer.Show(() => {
                    mScrollContainer.MoveComplete(mScrollContainer.mLocationTypeBoxs["Mskin"], false);
                    mScrollContainer.mTakeBackBtn.SetActive(true);
                    PlayFingerTip("Mskin");
                    mArrowTweenAni.gameObject.SetActive(true);
                    mArrowTweenAni.ArrowShowTween(4, null);
                }, 0.3f);
            }, 0.3f);
        }

        protected void InitMDressUpDic() {
            // Casts 0..6 to cover the first seven E_DressUpType values, recording the prince's
            // current item for each one.
            for (int i = 0; i < 7; i++) {
                TORVILOR.PrinceRole.E_DressUpType dressUpType = (TORVILOR.PrinceRole.E_DressUpType)i;
                string typeName = dressUpType.ToString();
                MMDressUpDic[typeName] = mPrinceRole.GetCurDressUpByType(typeName);
                // On the first visit only, the cloth entry is cleared and the first-visit flag is
                // switched off, so later visits keep the prince's cloth.
                if (dressUpType == TORVILOR.PrinceRole.E_DressUpType.Mcloth && MonoSingleton<GameProgressData>.Instance.IsFirstInFDressUp()) {
                    MonoSingleton<GameProgressData>.Instance.SetFirstInFDressUpDisable();
                    MMDressUpDic[typeName] = string.Empty;
                }
            }
        }

        /// <summary>
        /// Returns the recorded item for a type. An empty entry is filled and stored:
        /// "&lt;type&gt;_01" for Mcravat and Mcloth (e.g. "Mcloth_01"), otherwise the prince's
        /// current item. The type must already be a key, as filled by InitMDressUpDic.
        /// </summary>
        public string QueryDressUpByType(string dressUpType) {
            if (MMDressUpDic[dressUpType] == string.Empty) {
                if (dressUpType == TORVILOR.PrinceRole.E_DressUpType.Mcravat.ToString() || dressUpType == TORVILOR.PrinceRole.E_DressUpType.Mcloth.ToString()) {
                    MMDressUpDic[dressUpType] = dressUpType + "_01";
                } else {
                    MMDressUpDic[dressUpType] = mPrinceRole.GetCurDressUpByType(dressUpType);
                }
            }
            return MMDressUpDic[dressUpType];
        }

        /// <summary>
        /// Each call adds mAddProgressValue, 0.1 by default, so about ten calls fill the bar. The
        /// first time the total reaches 1, the finger hint stops for good.
        /// </summary>
        public void HeartProgressBarChangeValue() {
            progressValue += mAddProgressValue;
            mHeartProgress.ChangeValue(UnityEngine.Mathf.Clamp(progressValue, 0f, 1f));
            if (progressValue >= 1f && !isFull) {
                isFull = true;
                StopFingereTip();
            }
        }

        /// <summary>
        /// Types are grouped into three sounds; any other type plays none.
        /// </summary>
        public void PlaySound(TORVILOR.MDressUpItem item) {
            string type = item.itemData.Type;
            if (type == "Mcravat") {
                Common.PlaySoundEffect("general:017");
            } else if (type == "Mhair" || type == "Mtrousers" || type == "Mshoes") {
                Common.PlaySoundEffect("general:016");
            } else if (type == "Mshirt" || type == "Mcloth" || type == "Mskin") {
                Common.PlaySoundEffect("general:015");
            }
        }

        /// <summary>
        /// Hair and cravat effects go under the prince root at a fixed local offset; the others go
        /// under the prince. An unknown type leaves the path empty.
        /// </summary>
        public void PlayParticleSystem(TORVILOR.MDressUpItem item) {
            string type = item.itemData.Type;
            UnityEngine.GameObject parent = mPrince;
            string path = string.Empty;
            UnityEngine.ParticleSystem particles = null;
            if (type == "Mskin") {
                path = "Particles/p016_Mdress/gfx156_changemcloth";
            } else if (type == "Mhair") {
                path = "Particles/p016_Mdress/gfx154_changemhair";
                parent = mPrinceRoot;
            } else if (type == "Mcravat") {
                path = "Particles/p016_Mdress/gfx155_changemcravat";
                parent = mPrinceRoot;
            } else if (type == "Mshirt" || type == "Mcloth") {
                path = "Particles/p016_Mdress/gfx156_changemcloth";
            } else if (type == "Mtrousers") {
                path = "Particles/p016_Mdress/gfx157_changemtrou";
            } else if (type == "Mshoes") {
                path = "Particles/p016_Mdress/gfx158_changemshoes";
            }
            if (mLocationParticleSystem.ContainsKey(type)) {
                particles = mLocationParticleSystem[type];
            } else {
                // Created only on first use per type and cached, so later changes of the same type
                // reuse this object.
                particles = Common.ShowParticles(path, parent, -1f, false);
                if (type == "Mhair") {
                    particles.transform.localPosition = new UnityEngine.Vector3(0f, 1.6f, -0.3f);
                } else if (type == "Mcravat") {
                    particles.transform.localPosition = new UnityEngine.Vector3(0f, 1.2f, -0.543f);
                }
                mLocationParticleSystem.Add(type, particles);
            }
            if (particles != null) {
                // The object is re-enabled before Play, so an effect that was deactivated runs
                // again.
                particles.gameObject.SetActive(false);
                particles.gameObject.SetActive(true);
                particles.Play();
            }
        }

        protected override void PopHintDialog() {
            base.PopHintDialog();
            mNextButton.gameObject.SetActive(true);
        }

        protected override void PopHintDialogClickOkEvent() {
            base.PopHintDialogClickOkEvent();
            // Pressing OK on the hint dialog also makes the prince play ClickOkRandomAni.
            mPrinceRole.ClickOkRandomAni();
        }

        /// <summary>
        /// Only the lock key is forwarded to subscribers; the rewarded count is not.
        /// </summary>
        protected override void OnNotityGetFree(string getFreeLockKey, int rewarded) {
            base.OnNotityGetFree(getFreeLockKey, rewarded);
            if (OnClickGetFree != null) {
                OnClickGetFree(getFreeLockKey);
            }
        }

        protected override void OnNotityStoreHide(string lockKey) {
            base.OnNotityStoreHide(lockKey);
            if (OnClickStoreHide != null) {
                OnClickStoreHide(lockKey);
            }
        }

        /// <summary>
        /// Acts only while the arrow is active, so repeated calls do nothing.
        /// </summary>
        public void ArrowHide() {
            if (mArrowTweenAni.gameObject.activeSelf) {
                mArrowTweenAni.HideArrow();
                mArrowTweenAni.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// First press: the prince plays one random animation now and another after 3 s. After 2
        /// more seconds the snapshot is taken and the button is rewired to OnClickSecondNextButton.
        /// Invoke finds these methods by name, so renaming them breaks the chain without an error.
        /// </summary>
        protected void OnClickFirstNextButton() {
            Common.PlaySoundEffect("eyrevo:011");
            Invoke("DelayPlayAnimation", 3f);
            mPrinceRole.PlayRandomMDressUpAni();
            isClickNextBtn = true;
            // Listeners are removed so the button cannot restart the sequence while it runs.
            mNextButton.GetComponentInChildren<UnityEngine.UI.Button>().onClick.RemoveAllListeners();
            SetSceneTouchEnable(false);
        }

        protected void DelayPlayAnimation() {
            mPrinceRole.PlayRandomMDressUpAni();
            Invoke("DelaySnapshot", 2f);
        }

        protected void DelaySnapshot() {
            DoSnapshot();
            mNextButton.GetComponentInChildren<UnityEngine.UI.Button>().onClick.AddListener(OnClickSecondNextButton);
        }

        /// <summary>
        /// Closing the snapshot after the first press moves on as a second press would; otherwise
        /// it does nothing extra.
        /// </summary>
        public override void OnNotifySnapshotClose() {
            base.OnNotifySnapshotClose();
            if (isClickNextBtn) {
                OnClickSecondNextButton();
            }
        }

        /// <summary>
        /// Clearing the listeners stops a double press from scheduling two scene changes; the
        /// change runs 0.2 s later.
        /// </summary>
        protected void OnClickSecondNextButton() {
            mNextButton.GetComponentInChildren<UnityEngine.UI.Button>().onClick.RemoveAllListeners();
            SetSceneTouchEnable(false);
            Invoke("DelayGotoScene", 0.2f);
        }

        protected void DelayGotoScene() {
            RandomGotoScene();
            WJUtils.UmengEvent("gameFinishFree", new string[] { "P016" });
        }

        /// <summary>
        /// Switching tabs moves the finger hint to suit the new type.
        /// </summary>
        protected void OnChangeType(ScrollTypeBox box) {
            StopFingereTip();
            PlayFingerTip(box.mScrollItemType);
        }

        /// <summary>
        /// Sets the hint to y 28.9 for Mcravat, Mshoes and Mskin, y -70 for cloth, shirt, trousers
        /// and hair, and y 132.7 for any other type; nothing is shown once the bar is full.
        /// </summary>
        public void PlayFingerTip(string typeStr) {
            if (!isFull) {
                if (typeStr == "Mcravat" || typeStr == "Mshoes" || typeStr == "Mskin") {
                    mScrollContainerFingerTipe.transform.localPosition = new UnityEngine.Vector3(-168.6f, 28.9f, 0f);
                } else if (typeStr == "Mcloth" || typeStr == "Mshirt" || typeStr == "Mtrousers" || typeStr == "Mhair") {
                    mScrollContainerFingerTipe.transform.localPosition = new UnityEngine.Vector3(-168.6f, -70f, 0f);
                } else {
                    mScrollContainerFingerTipe.transform.localPosition = new UnityEngine.Vector3(-168.6f, 132.7f, 0f);
                }
                mScrollContainerFingerTipe.EnableTip = true;
            }
        }

        public void StopFingereTip() {
            mScrollContainerFingerTipe.EnableTip = false;
        }
    }
}
