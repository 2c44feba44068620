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
        protected float progressValue;
        [UnityEngine.HeaderAttribute("进度条每次增长")]
        public float mAddProgressValue = 0.1f;
        protected bool isFull;
        protected bool isClickNextBtn;
        public RotateTweenAni mArrowTweenAni;
        protected System.Collections.Generic.Dictionary<string, UnityEngine.ParticleSystem> mLocationParticleSystem = new System.Collections.Generic.Dictionary<string, UnityEngine.ParticleSystem>();
        protected NextButton mNextButton;
        public System.Collections.Generic.List<string> mSelectedList = new System.Collections.Generic.List<string>();
        private System.Collections.Generic.Dictionary<string, string> mMDressUpDic = new System.Collections.Generic.Dictionary<string, string>();
        protected FingerTip mScrollContainerFingerTipe;
        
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
        /// Clearing the shared scheduler drops every pending callback, including the one set in
        /// InitScrollContainer. That one would otherwise touch this scene's objects after it is
        /// gone.
        /// </summary>
        protected override void SuperDestroy() {
            mPlayProgressBarParticles.OnEffectComplete -= PopHintDialog;
            // The dress-up is saved here, so it is written on every exit from the scene.
            mPrinceRole.SaveMDressUp();
            MonoSingleton<Scheduler>.Instance.scheduleList.Clear();
            MonoSingleton<Scheduler>.Instance.actionList.Clear();
            base.SuperDestroy();
        }

        /// <summary>
        /// Zero scale keeps the arrow out of the snapshot without deactivating it. The scale is
        /// restored to one afterwards.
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
            // The button stays hidden until PopHintDialog, which runs when the full-heart effect
            // finishes.
            mNextButton = NextButton.CreateNextButton(this, mUIRoot, OnClickFirstNextButton, NextButton.E_Strength.Weak);
            mNextButton.gameObject.SetActive(false);
            mScrollContainer = WJUtils.FindComponent<ScrollContainer>(mUIRoot, "ScrollContainer");
            mScrollContainer.gameObject.SetActive(false);
            mPlayProgressBarParticles = mHeartProgress.GetComponent<TORVILOR.PlayProgressBarParticles>();
            mPlayProgressBarParticles.OnEffectComplete += PopHintDialog;
        }

        protected void InitScrollContainer() {
            mScrollContainer = WJUtils.FindComponent<ScrollContainer>(mUIRoot, "ScrollContainer");
            mScrollContainerFingerTipe = WJUtils.FindComponent<FingerTip>(mScrollContainer.gameObject, "finger");
            // On iPhone X the container sits 50 units to the right of the hide point.
            if (PBase.isIphoneX) {
                mScrollContainer.transform.localPosition = WJUtils.FindGameObjectByNameInAllChildren(mUIRoot, "ScrollHidePos").transform.localPosition + new UnityEngine.Vector3(50f, 0f, 0f);
            } else {
                mScrollContainer.transform.localPosition = WJUtils.FindGameObjectByNameInAllChildren(mUIRoot, "ScrollHidePos").transform.localPosition;
            }
            mScrollContainer.gameObject.SetActive(true);
            mScrollContainer.mTakeBackBtn.SetActive(false);
            mScrollContainer.OnTypeChange += OnChangeType;
            // After 0.3 s the list is scrolled to its bottom (normalized position 0). The prince
            // starts a 0.3 s move after a further 0.2 s. The hint and arrow appear only once Show
            // has finished.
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
            // The loop assumes E_DressUpType values 0 to 6 are the seven dress-up types, and each
            // name is used as a dictionary key.
            for (int i = 0; i < 7; i++) {
                TORVILOR.PrinceRole.E_DressUpType dressUpType = (TORVILOR.PrinceRole.E_DressUpType)i;
                string typeName = dressUpType.ToString();
                MMDressUpDic[typeName] = mPrinceRole.GetCurDressUpByType(typeName);
                // This runs only on the first entry, because the flag is cleared right away.
                // Blanking the Mcloth entry makes QueryDressUpByType return "Mcloth_01" instead of
                // what the role is wearing.
                if (dressUpType == TORVILOR.PrinceRole.E_DressUpType.Mcloth && MonoSingleton<GameProgressData>.Instance.IsFirstInFDressUp()) {
                    MonoSingleton<GameProgressData>.Instance.SetFirstInFDressUpDisable();
                    MMDressUpDic[typeName] = string.Empty;
                }
            }
        }

        public string QueryDressUpByType(string dressUpType) {
            // An empty entry means no item has been picked for that type yet. Mcravat and Mcloth
            // then fall back to the first item, so "Mcloth" becomes "Mcloth_01". The other types
            // re-read the role's current item. The dictionary indexer throws for a type name that
            // InitMDressUpDic never added.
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
        /// progressValue itself is not clamped and keeps growing; only the bar sees the clamped
        /// value. With the default step of 0.1, about ten calls fill it.
        /// </summary>
        public void HeartProgressBarChangeValue() {
            progressValue += mAddProgressValue;
            mHeartProgress.ChangeValue(UnityEngine.Mathf.Clamp(progressValue, 0f, 1f));
            // isFull flips once. From then on PlayFingerTip does nothing, so the hint cannot come
            // back.
            if (progressValue >= 1f && !isFull) {
                isFull = true;
                StopFingereTip();
            }
        }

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
            // The effect is created once per type and reused, so path, parent and offset only
            // matter the first time. Mskin, Mshirt and Mcloth share one asset but get separate
            // instances because the key is the type.
            if (mLocationParticleSystem.ContainsKey(type)) {
                particles = mLocationParticleSystem[type];
            } else {
                particles = Common.ShowParticles(path, parent, -1f, false);
                // Hair and cravat effects are parented to PrinceRoot, so these offsets are
                // relative to it, not to the prince.
                if (type == "Mhair") {
                    particles.transform.localPosition = new UnityEngine.Vector3(0f, 1.6f, -0.3f);
                } else if (type == "Mcravat") {
                    particles.transform.localPosition = new UnityEngine.Vector3(0f, 1.2f, -0.543f);
                }
                mLocationParticleSystem.Add(type, particles);
            }
            if (particles != null) {
                // Deactivating and then reactivating restarts an effect that is still playing from
                // its first frame.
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
            mPrinceRole.ClickOkRandomAni();
        }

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

        public void ArrowHide() {
            if (mArrowTweenAni.gameObject.activeSelf) {
                mArrowTweenAni.HideArrow();
                mArrowTweenAni.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// The first click plays one random animation now and another 3 s later, then takes the
        /// snapshot 2 s after that. Listeners are removed until DelaySnapshot adds the second-click
        /// handler, so taps in those 5 s do nothing.
        /// </summary>
        protected void OnClickFirstNextButton() {
            Common.PlaySoundEffect("eyrevo:011");
            Invoke("DelayPlayAnimation", 3f);
            mPrinceRole.PlayRandomMDressUpAni();
            isClickNextBtn = true;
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
        /// Closing the snapshot after the first click moves on as if the button had been pressed a
        /// second time.
        /// </summary>
        public override void OnNotifySnapshotClose() {
            base.OnNotifySnapshotClose();
            if (isClickNextBtn) {
                OnClickSecondNextButton();
            }
        }

        /// <summary>
        /// Removing the listeners and disabling touch stops repeated taps from scheduling more than
        /// one scene change in the 0.2 s before it happens.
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

        protected void OnChangeType(ScrollTypeBox box) {
            StopFingereTip();
            PlayFingerTip(box.mScrollItemType);
        }

        /// <summary>
        /// Each type group has its own hint height. Any type not listed uses the top position.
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
namespace TORVILOR {
    public class PlayProgressBarParticles : UnityEngine.MonoBehaviour {
        public UnityEngine.GameObject mHomeBtnGo;
        public UnityEngine.GameObject mUIRoot;
        public UnityEngine.ParticleSystem mEffect1;
        public UnityEngine.ParticleSystem mEffect2;
        public UnityEngine.ParticleSystem mEffect3;
        public UnityEngine.ParticleSystem mEffect4;
        
        public event TORVILOR.PlayProgressBarParticles.EffectComplete OnEffectComplete;

        private void Awake() {
            mUIRoot = UnityEngine.GameObject.Find("UI Root");
            mHomeBtnGo = WJUtils.FindGameObjectByNameInAllChildren(mUIRoot, "Goback");
        }

        /// <summary>
        /// The event system stays off for the whole sequence and is turned back on only in the
        /// tween's completion, about 3 s later. That is 1 s to the heart, a 1 s delay, then a 1 s
        /// move.
        /// </summary>
        public void PlayFullParitcles() {
            UnityEngine.GameObject uiRoot = UnityEngine.GameObject.Find("UI Root");
            uiRoot.GetComponentInChildren<UnityEngine.EventSystems.EventSystem>().enabled = false;
            Common.PlaySoundEffect("general:010");
            mEffect1 = Common.ShowParticles("Particles/general/gfx178_finishall_01line", mUIRoot, 5f, false);
            Invoke("DelayShowHeart", 1f);
        }

        protected void DelayShowHeart() {
            mEffect3 = Common.ShowParticles("Particles/general/gfx178_finishall_heart", mUIRoot, -1f, false);
            mEffect3.transform.localPosition = UnityEngine.Vector3.one;
            mEffect3.Play();
            // Killing earlier tweens on the heart stops a previous move from fighting this one.
            mEffect3.transform.DOKill(false);
            mEffect3.transform.DOMove(mHomeBtnGo.transform.position, 1f, false).SetDelay(1f).OnComplete(() => {
                mEffect3.Stop();
                mEffect3.gameObject.SetActive(false);
                mEffect4 = Common.ShowParticles("Particles/general/gfx178_finishall_03boom", mUIRoot, -1f, false);
                mEffect4.transform.position = mHomeBtnGo.transform.position;
                UnityEngine.GameObject uiRoot = UnityEngine.GameObject.Find("UI Root");
                uiRoot.GetComponentInChildren<UnityEngine.EventSystems.EventSystem>().enabled = true;
                // In P016 this opens the hint dialog, which then shows the next button.
                if (OnEffectComplete != null) {
                    OnEffectComplete();
                }
            });
        }
        
        public delegate void EffectComplete();
    }
}
namespace TORVILOR {
    public class CrownData : UnityEngine.MonoBehaviour {
        public UnityEngine.GameObject diamondRoot;
        public UnityEngine.GameObject specDiamondRoot;
        public UnityEngine.Material crownMat;
        public System.Collections.Generic.List<UnityEngine.GameObject> diaParentList;
        public System.Collections.Generic.List<UnityEngine.GameObject> specDiaParentList;

        /// <summary>
        /// Both lists are only appended to, so they must already exist before Awake. Each direct
        /// child of the two containers becomes a gem slot.
        /// </summary>
        private void Awake() {
            diamondRoot = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "crownContainer");
            specDiamondRoot = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "SpecialCrownContainer");
            foreach (UnityEngine.Transform child in diamondRoot.transform) {
                diaParentList.Add(child.gameObject);
            }
            foreach (UnityEngine.Transform child in specDiamondRoot.transform) {
                specDiaParentList.Add(child.gameObject);
            }
            // Renderer.material returns this renderer's own material instance, so colouring one
            // crown leaves the shared material alone.
            crownMat = GetComponent<UnityEngine.Renderer>().material;
        }
    }
    public class CrownItem : UIMiniScrollItem {
        public static UIMiniScrollItem curItem;
        public TORVILOR.P017Scene curGame;

        protected override void OnStart() {
            base.OnStart();
            curGame = UnityEngine.GameObject.Find("PBase").GetComponent<TORVILOR.P017Scene>();
            mCanWhenDragItemUpdateScrollView = true;
        }

        protected override void OnTouchBeginEvent(UIMiniScrollItem item) {
            base.OnTouchBeginEvent(item);
        }

        protected override void OnTouchEndEvent(UIMiniScrollItem item) {
            base.OnTouchEndEvent(item);
        }

        public override string OnQueryItemEvent(UIMiniScrollItem item) {
            // A type with a null current item reports an empty key. A type missing from the
            // dictionary throws.
            if (mScrollContainer.mCurItemByTypeDic[item.itemData.Type] != null) {
                item = mScrollContainer.mCurItemByTypeDic[item.itemData.Type];
                return item.itemData.key;
            }
            return string.Empty;
        }

        protected override void OnClickNormalItemEvent(UIMiniScrollItem item) {
            if (item.itemData.CanDrag) {
                if (item.itemData.IsPaintbrush) {
                    // Random.Range with ints excludes the upper bound. Each channel is therefore
                    // one of 0, 0.1 … 1.0, and alpha stays 1.
                    UnityEngine.Color color = new UnityEngine.Color(UnityEngine.Random.Range(0, 11) * 0.1f, UnityEngine.Random.Range(0, 11) * 0.1f, UnityEngine.Random.Range(0, 11) * 0.1f);
                    curGame.curCorwn.crownMat.SetColor("_Color", color);
                }
            } else {
                // The part after the first underscore picks the crown, so a key like "x_03" loads
                // "UI/P017/P017_PR_Crown_03".
                curGame.ReplaceCrown(item.itemData.key.Split('_')[1]);
            }
        }

        protected override void OnClickSelectedItemEvent(UIMiniScrollItem item) {
            UnityEngine.Debug.Log("ClickSelected");
        }

        protected override void OnDragOutEvent(UIMiniScrollItem item) {
            base.OnDragOutEvent(item);
            OnClickItemkEvent(item);
        }

        protected override void OnMovingEvent(UIMiniScrollItem item, UnityEngine.Vector3 collisionPos) {
            base.OnMovingEvent(item, collisionPos);
        }

        protected override bool OnMoveEndEvent(UIMiniScrollItem item, UnityEngine.EventSystems.PointerEventData eventData) {
            UnityEngine.RaycastHit[] hits = GPFUtils.RayHits((UnityEngine.Vector3)eventData.position);
            for (int i = 0; i < hits.Length; i++) {
                string hitName = hits[i].collider.name;
                string endIndex = item.itemData.key.Split('_')[1];
                if (item.itemData.Type == "CrownDiamond") {
                    // A slot accepts a drop only while it has at most one child. Every collider
                    // under the pointer is tested, so one drop can fill several overlapping slots.
                    if (hitName.StartsWith("crown") && hits[i].collider.transform.childCount <= 1) {
                        AddDiamond(hits[i].collider.gameObject, endIndex, false);
                        item.mIcon.gameObject.SetActive(false);
                    }
                } else if (item.itemData.Type == "CrownSpec" && hits[i].collider.transform.childCount <= 1 && hitName.StartsWith("SpecialCrown")) {
                    AddDiamond(hits[i].collider.gameObject, endIndex, true);
                    item.mIcon.gameObject.SetActive(false);
                }
            }
            // This always returns false, whether or not a gem was placed. The icon hidden above is
            // shown again by OnDragEndIconChange.
            return false;
        }

        protected override void OnDragEndIconChange() {
            mIcon.gameObject.SetActive(true);
        }

        /// <summary>
        /// Dropping the gem a slot already holds returns early, so CheckGameFinish is not called
        /// again for it. Any other gem in the slot is destroyed and replaced. The new gem is named
        /// after endIndex, and the name check on the next drop depends on that.
        /// </summary>
        protected void AddDiamond(UnityEngine.GameObject parent, string endIndex, bool isSpacial = false) {
            string prefabPath = isSpacial ? "UI/P017/SpecialCrown" : "UI/P017/crown";
            if (parent.transform.childCount != 0) {
                if (parent.transform.GetChild(0).name.Equals(endIndex)) {
                    return;
                }
                UnityEngine.Object.Destroy(parent.transform.GetChild(0).gameObject);
            }
            // The progress key is the full prefab path, so each distinct gem counts once no matter
            // how many slots it fills.
            curGame.CheckGameFinish(prefabPath + endIndex);
            UnityEngine.GameObject diamond = UnityEngine.Object.Instantiate(UnityEngine.Resources.Load<UnityEngine.GameObject>(prefabPath + endIndex));
            diamond.transform.parent = parent.transform;
            diamond.transform.localPosition = UnityEngine.Vector3.zero;
            diamond.transform.localRotation = UnityEngine.Quaternion.Euler(UnityEngine.Vector3.zero);
            diamond.name = endIndex;
        }
    }
    public class P017Scene : PBase {
        protected UnityEngine.GameObject Art_Root;
        public TORVILOR.CrownData curCorwn;
        public UnityEngine.GameObject crownRoot;
        public HeartProgressBar mHeartProgressBar;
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

        /// <summary>
        /// Each drag event is clamped to ±60, so it turns the crown at most 15°. Dragging right
        /// lowers the angle. Killing by the "crown" id first leaves only the newest 0.15 s tween
        /// driving the rotation, with a fixed 180° offset added.
        /// </summary>
        protected bool OnMovingCrown(DragObject drag, UnityEngine.Vector2 delta) {
            delta.x = UnityEngine.Mathf.Clamp(delta.x, -60f, 60f);
            mCrownAngle -= delta.x / 4f;
            DOTween.Kill("crown", false);
            // mCrownAngle is not wrapped. RotateMode.Fast takes the shortest way to the target, so
            // only the angle modulo 360 matters.
            drag.transform.DOLocalRotate(new UnityEngine.Vector3(0f, mCrownAngle + 180f, 0f), 0.15f, RotateMode.Fast).SetId("crown");
            return false;
        }

        /// <summary>
        /// The new crown is a fresh prefab instance. Gems and colour on the old one are lost, and
        /// the old one is destroyed at the end of the frame.
        /// </summary>
        public void ReplaceCrown(string endIndex) {
            if (curCorwn != null) {
                UnityEngine.Object.Destroy(curCorwn.gameObject);
            }
            curCorwn = WJUtils.InstantiatePrefab("UI/P017/P017_PR_Crown_" + endIndex, crownRoot).GetComponent<TORVILOR.CrownData>();
        }

        /// <summary>
        /// Each distinct key adds 0.17 to the bar. Five keys give 0.85, and six give 1.02, which is
        /// clamped to 1. Repeated keys add nothing.
        /// </summary>
        public void CheckGameFinish(string scrollItemKey) {
            if (!mUsedScrollItemNameList.Contains(scrollItemKey)) {
                mUsedScrollItemNameList.Add(scrollItemKey);
                if (!mIsOkBtnShow) {
                    progress += 0.17f;
                    mHeartProgressBar.ChangeValue(UnityEngine.Mathf.Clamp(progress, 0f, 1f));
                }
            }
        }

        protected void GameFinish() {
        }
    }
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
            // The first random animation comes after 5 s, then one every 15 s. The animation is
            // skipped unless the horse is idle.
            InvokeRepeating("PlayRandomAni", 5f, 15f);
        }

        /// <summary>
        /// Clicking while idle cancels the timer and plays one animation. The 5 s / 15 s cycle restarts from
        /// that animation's completion.
        /// </summary>
        protected bool OnDragClick(DragObject sender) {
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
public class P021PlaySound : UnityEngine.Timeline.BasicPlayableBehaviour {
    public string soundKey;

    public override void OnGraphStart(UnityEngine.Playables.Playable playable) {
    }

    public override void OnGraphStop(UnityEngine.Playables.Playable playable) {
    }

    public override void PrepareFrame(UnityEngine.Playables.Playable playable, UnityEngine.Playables.FrameData info) {
    }

    public override void ProcessFrame(UnityEngine.Playables.Playable playable, UnityEngine.Playables.FrameData info, object playerData) {
    }

    /// <summary>
    /// Timeline calls this when the clip starts and again when it resumes after a pause, so the
    /// sound can play more than once per clip.
    /// </summary>
    public override void OnBehaviourPlay(UnityEngine.Playables.Playable playable, UnityEngine.Playables.FrameData info) {
        Common.PlaySoundEffect(soundKey);
    }

    public override void OnBehaviourPause(UnityEngine.Playables.Playable playable, UnityEngine.Playables.FrameData info) {
        UnityEngine.Debug.Log("Play State Paused");
    }
}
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
            for (int i = 0; i < 7; i++) {
                TORVILOR.PrinceRole.E_DressUpType dressUpType = (TORVILOR.PrinceRole.E_DressUpType)i;
                // Mcloth always starts as "Mcloth_02" here. Every other type loads its default.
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
            // The first random animation comes after 3 s, then one every 9 s, and only while the
            // prince is idle.
            InvokeRepeating("PlayRandomAni", 3f, 9f);
        }

        /// <summary>
        /// The timer restarts from the end of the click-triggered animation, not from the click.
        /// </summary>
        protected bool OnDragClick(DragObject sender) {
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
