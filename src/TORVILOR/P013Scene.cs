/*
 * Runs a makeup page: the player picks an item from a scroll container, drags a brush over the
 * princess's face to paint it, and fills a heart bar with each newly counted item. PBase hooks set
 * it up in order: SuperAwake finds scene objects through Initialize, SuperStart builds the guide
 * targets, and OnFinishLoading shows the scroll container and selects a starting item. SetBrush
 * loads an item onto a single reused brush whose DragObject callbacks paint, play particles and
 * sounds, and count progress; nearly every step reads the shared mCurMakeUpItem. When the bar's
 * particles finish, the hint dialog and next button appear, and the next button then leads through
 * animations and a snapshot to a random next scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using PathologicalGames;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Linq;
using System;

namespace TORVILOR
{
    public class P013Scene : PBase
    {
        /// <summary>
        /// Raised from OnNotityGetFree with the lock key after the base handling; the null check
        /// means nothing happens when no listener is attached. OnClickStoreHide works the same way
        /// from OnNotityStoreHide.
        /// </summary>
        public event ClickGetFree OnClickGetFree;
        public event ClickGetFree OnClickStoreHide;
        [Header("刷子预制体")]
        public string mBrushPath = string.Empty;
        /// <summary>
        /// Item currently loaded on the brush. The drag callbacks, BurshEffectPlay,
        /// BrushReturnOriginPos and HeartProgerssBarChangeValue all read it without a null check,
        /// so it must be assigned (by OnTypeChange or the CurMakeUpItem setter) before the brush
        /// can be used.
        /// </summary>
        private MakeUpItem mCurMakeUpItem;
        /// <summary>
        /// 进度条每次增长
        /// </summary>
        [Header("进度条每次增长")]
        public float progressAddValue = 0.1f;
        /// <summary>
        /// 存储刷子粒子效果
        /// </summary>
        protected Dictionary<string, ParticleSystem> mBrushEffectDic = new Dictionary<string, ParticleSystem>();
        /// <summary>
        /// 存储完成特效粒子效果
        /// </summary>
        private Dictionary<string, ParticleSystem> mMakeUpEffectDic = new Dictionary<string, ParticleSystem>();
        /// <summary>
        /// 存储每个类型广告栏的遮罩图
        /// </summary>
        private Dictionary<string, string> mMakeUpItemDic = new Dictionary<string, string>();

        public GameObject mArt;
        public GameObject mUIRoot;
        public P013PrincessRole mPrincessRole;
        public Camera mUICamera;
        /// <summary>
        /// 刷子指引
        /// </summary>
        protected Dictionary<string, GameObject> mFingerTipTargetDic = new Dictionary<string, GameObject>();
        protected HeartProgressBar mHeartProgressBar;
        /// <summary>
        /// Running sum of progressAddValue, one step per newly counted item key; only the value
        /// passed to the bar is clamped, not this field.
        /// </summary>
        protected float progressValue;
        /// <summary>
        /// 爱心进度条播放特效脚本
        /// </summary>
        protected PlayProgressBarParticles mPlayProgressBarParticles;
        /// <summary>
        /// 已经选择的第一类型列表
        /// </summary>
        public List<string> mSelectedList = new List<string>();
        protected ScrollContainer mScrollContainer;
        protected GameObject mBrushRoot;
        protected GameObject mBrush;
        protected GameObject mBrushOriginPos;
        protected GameObject mPrincessRoot;
        protected NextButton mNextButton;
        public RotateTweenAni mArrowTweenAni;
        /// <summary>
        /// Set once, when progressValue first reaches 1; from then on PlayFingerTip and
        /// PlayBrushFingerTip show no guide hands.
        /// </summary>
        protected bool isFull;
        /// <summary>
        /// 是否点击过下个按钮
        /// </summary>
        protected bool isClickNextBtn;
        /// <summary>
        /// 画刷画刷进场动画为scale从0 -
        /// </summary>
        protected TweenScale mBurshRootTweenScale;
        public MakeUpItem CurMakeUpItem
        {
            get
            {
                return mCurMakeUpItem;
            }
            set
            {
                mCurMakeUpItem = value;
            }
        }

        public Dictionary<string, ParticleSystem> MMakeUpEffectDic
        {
            get
            {
                return mMakeUpEffectDic;
            }
            set
            {
                mMakeUpEffectDic = value;
            }
        }

        public Dictionary<string, string> MMakeUpItemDic
        {
            get
            {
                return mMakeUpItemDic;
            }
            set
            {
                mMakeUpItemDic = value;
            }
        }

        /// <summary>
        /// 滚动窗口指引
        /// </summary>
        protected FingerTip mScrollContainerFingerTip;
        /// <summary>
        /// 刷子指引
        /// </summary>
        protected FingerTip3D mBrushFingerTip;
        /// <summary>
        /// Reassigned on each DelayBrushFingerTipEnable run to the face point for the current type,
        /// taken from mFingerTipTargetDic.
        /// </summary>
        protected GameObject mTargetObj;
        /// <summary>
        /// 滚动窗口是指已经进入页面
        /// </summary>
        protected bool isScrollShow;

        /// <summary>
        /// 上一个增加爱心的化妆对象
        /// </summary>
        private MakeUpItem mMakeUpItemAddHeart;
        /// <summary>
        /// Compared in OnBrushDragEnd, so repeated strokes with the same item in a row add no
        /// further heart progress.
        /// </summary>
        public MakeUpItem MMakeUpItemAddHeart
        {
            get
            {
                return mMakeUpItemAddHeart;
            }
            set
            {
                mMakeUpItemAddHeart = value;
            }
        }

        protected override PageNumber GetPageNum()
        {
            return PageNumber.P013;
        }

        //刷子碰撞体是否经过脸部
        protected bool mIsCollider;
        //刷子是否经过有效点击区域
        protected bool mIsPainted;
        //是否滑动
        protected bool mIsMoved;

        protected override void SuperAwake()
        {
            base.SuperAwake();
            // Runs in awake, so every scene reference and the heart bar exist before SuperStart
            // and OnFinishLoading use them.
            Initialize();
        }

        protected override void SuperStart()
        {
            base.SuperStart();
            // Paired with the gameFinishFree event that DelayGotoScene sends when the page is
            // left.
            WJUtils.UmengEvent("gameInFree", new string[] { "P013" });
            InitTargetPoints();
        }

        protected override void OnFinishLoading()
        {
            base.OnFinishLoading();
            //引导音效 
            Common.PlaySoundEffect("libbyvo:012");
            // The scroll container is shown only after loading finishes, and InitScrollContainer
            // then waits one more second before showing it.
            InitScrollContainer();
        }

        protected override void SuperDestroy()
        {
            // Unhooks the handler added in Initialize, so the progress bar's completion event no
            // longer calls into this page once it is destroyed.
            mPlayProgressBarParticles.OnEffectComplete -= PopHintDialog;
          
            // Clears every entry in the shared Scheduler singleton, not only this page's, so
            // pending scheduleOnce callbacks from InitScrollContainer cannot fire after the page
            // is gone.
            MonoSingleton<Scheduler>.Instance.scheduleList.Clear();
            MonoSingleton<Scheduler>.Instance.actionList.Clear();
            base.SuperDestroy();
        }

        public override void OnNotifySnapshotBefore()
        {
            base.OnNotifySnapshotBefore();
            // Zero scale hides the arrow for the snapshot without changing its active state;
            // OnNotifySnapshotAfter restores scale one and the circle tips.
            mArrowTweenAni.transform.localScale = Vector3.zero;
            mPrincessRole.SetCircleTipsEnable(false);
        }

        public override void OnNotifySnapshotAfter() 
        {
            base.OnNotifySnapshotAfter();
            mArrowTweenAni.transform.localScale = Vector3.one;
            mPrincessRole.SetCircleTipsEnable(true);
        }

        /// <summary>
        /// Hooked to the heart bar's particle completion event. When IsFirstSendMessage is false,
        /// the next button appears and the base dialog opens at once. Otherwise the brush root and
        /// take-back button are hidden, and the base dialog opens only from the callback of the
        /// scroll container's Hide, called with 0.3.
        /// </summary>
        protected override void PopHintDialog()
        {
            if(!MonoSingleton<GameProgressData>.Instance.IsFirstSendMessage())
            {
                mNextButton.gameObject.SetActive(true);
                base.PopHintDialog();
            }
            else
            {
                mBrushRoot.gameObject.SetActive(false);
                mScrollContainer.mTakeBackBtn.gameObject.SetActive(false);
                mScrollContainer.Hide(new ED_Void(() =>
                {
                    base.PopHintDialog();
                }), 0.3f);
            }
        }

        protected override void PopHintDialogClickOkEvent()
        {
            base.PopHintDialogClickOkEvent();
            mPrincessRole.ClickOkRandomAni();
        }

        protected override void OnNotityGetFree(string getFreeLockKey, int rewarded)
        {
            base.OnNotityGetFree(getFreeLockKey, rewarded);
            if (OnClickGetFree != null)
            {
                OnClickGetFree(getFreeLockKey);
            }
        }

        protected override void OnNotityStoreHide(string lockKey)
        {
            base.OnNotityStoreHide(lockKey);
            if (OnClickStoreHide != null)
            {
                OnClickStoreHide(lockKey);
            }
        }
        #region 页面初始化

        /// <summary>
        /// 初始化化妆字典，key为化妆类型
        /// </summary>
        protected void Initialize()
        {
            // Found by name, so the scene must contain objects named Art and UI Root, because
            // every lookup that follows searches under them.
            mArt = GameObject.Find("Art");
            mUIRoot = GameObject.Find("UI Root");
            mPrincessRoot = WJUtils.FindGameObjectByName(mArt, "PrincessRoot");
            mUICamera = WJUtils.FindComponent<Camera>(mUIRoot, "Camera");
            mBrushRoot = WJUtils.FindGameObjectByName(mUIRoot, "BrushRoot");
            mBurshRootTweenScale = mBrushRoot.GetComponent<TweenScale>();
            // On iPhone X series screens the brush root shifts 50 units left of its anchored
            // position.
            if (IsIphoneXSeries())
            {
                mBrushRoot.GetComponent<RectTransform>().anchoredPosition -= new Vector2(50f, 0);
            }
            // The next button starts hidden and wired to OnClickFirstNextButton; PopHintDialog
            // shows it later.
            mNextButton = NextButton.CreateNextButton(this, mUIRoot, OnClickFirstNextButton, NextButton.E_Strength.Weak);
            mBrushOriginPos = WJUtils.FindGameObjectByName(mBrushRoot, "OriginPos");
            mNextButton.gameObject.SetActive(false);
            mArrowTweenAni = WJUtils.FindComponent<RotateTweenAni>(mPrincessRoot, "general_PR_Arrow");
            mArrowTweenAni.gameObject.SetActive(false);
            mPrincessRole = WJUtils.FindComponent<P013PrincessRole>(mPrincessRoot, "Princess");

            GameMenu.AddGameMenu(this);
            mGameMenu = WJUtils.FindComponent<GameMenu>(mUIRoot, "GameMenu(Clone)").gameObject;
            // Saving on exit keeps the applied makeup even when the player leaves from the game
            // menu instead of the next button.
            mGameMenu.GetComponent<GameMenu>().OnExit += delegate ()
            {
                mPrincessRole.SaveMakeUp();
            };
            mHeartProgressBar = HeartProgressBar.AddHeartProgressBar(mUIRoot,true);
            mScrollContainer = WJUtils.FindComponent<ScrollContainer>(mUIRoot, "ScrollContainer");
            // Kept inactive until InitScrollContainer positions and shows it.
            mScrollContainer.gameObject.SetActive(false);
            //目标点，指引小手移动到脸部的位置点
            mTargetObj = WJUtils.FindGameObjectByName(mUIRoot, "TargetObj");
            //对刷子上挂的小手赋值
            mBrushFingerTip = WJUtils.FindComponent<FingerTip3D>(mBrushRoot.gameObject, "finger3D");
            #region 初始化遮罩字典
            // Assumes E_MakeUpType has values 0 to 7. Each type name maps to its default key, for
            // example Eyebrow maps to Eyebrow_02; QueryMakeUpByType and OnTypeChange read and
            // reset these entries.
            for (int i = 0; i < 8; i++)
            {
                MMakeUpItemDic[((PrincessRole.E_MakeUpType)i).ToString()] = ((PrincessRole.E_MakeUpType)i).ToString() + "_02";
            }
            #endregion

            mPlayProgressBarParticles = mHeartProgressBar.GetComponent<PlayProgressBarParticles>();
            //进度条粒子播放完毕回调
            mPlayProgressBarParticles.OnEffectComplete += PopHintDialog;
        }

        /// <summary>
        /// 初始化滚动窗口，等待饰品动画完成后开始显示，并初始化好到对应饰品类型窗口
        /// </summary>
        protected void InitScrollContainer()
        {
            // Assigned before OnTypeChange is subscribed below, because OnTypeChange calls
            // StopFingerTip, which dereferences this field.
            mScrollContainerFingerTip = WJUtils.FindComponent<FingerTip>(mScrollContainer.gameObject, "finger");

            // Starts at the ScrollHidePos point, shifted 50 units right on iPhone X, opposite to
            // the brush root's 50-unit left shift in Initialize.
            if (isIphoneX)
            {
                mScrollContainer.transform.localPosition = WJUtils.FindGameObjectByNameInAllChildren(mUIRoot, "ScrollHidePos").transform.localPosition + new Vector3(50, 0, 0);
            }
            else
            {
                mScrollContainer.transform.localPosition = WJUtils.FindGameObjectByNameInAllChildren(mUIRoot, "ScrollHidePos").transform.localPosition;
            }

            mScrollContainer.gameObject.SetActive(true);
            mScrollContainer.mTakeBackBtn.SetActive(false);
            mScrollContainer.OnTypeChange += OnTypeChange;
            // Timeline: after 1 s the sign-in gift key is read. Show starts at once with a 0.3
            // argument, and its callback selects the box and the item; 0.2 s after the key is
            // read, the box's scroll position is set. An empty gift key, or a gift type with no
            // box, falls back to the Eyebrow box in both places.
            Schedule.scheduleOnce(gameObject, new ED_Void_F((aa) =>
            {
                string giftKey = MonoSingleton<GameProgressData>.Instance.GetCurrentSignInGift();

                Schedule.scheduleOnce(gameObject, new ED_Void_F((bb) =>
                {
                    if (giftKey != string.Empty)
                    {
                        string type = ScrollItemTemplate.Tem(giftKey).Type;
                        // A gift type that has its own box is scrolled to the top (normalized
                        // position 1); the Eyebrow fallback is scrolled to the bottom (0).
                        if (mScrollContainer.mLocationTypeBoxs.ContainsKey(type))
                        {
                            mScrollContainer.mLocationTypeBoxs[type].mScrollRect.verticalNormalizedPosition = 1;
                        }
                        else
                        {
                            mScrollContainer.mLocationTypeBoxs[PrincessRole.E_MakeUpType.Eyebrow.ToString()].mScrollRect.verticalNormalizedPosition = 0;
                        }
                    }
                    else
                    {
                        mScrollContainer.mLocationTypeBoxs[PrincessRole.E_MakeUpType.Eyebrow.ToString()].mScrollRect.verticalNormalizedPosition = 0;
                    }
                }), 0.2f);
                mScrollContainer.Show(new ED_Void(() =>
                {
                    if (giftKey != string.Empty)
                    {
                        string type = ScrollItemTemplate.Tem(giftKey).Type;

                        if (mScrollContainer.mLocationTypeBoxs.ContainsKey(type))
                        {
                            // The second argument is true only when the gift's own type box is
                            // chosen.
                            mScrollContainer.MoveComplete(mScrollContainer.mLocationTypeBoxs[type], true);
                        }
                        else
                        {
                            mScrollContainer.MoveComplete(mScrollContainer.mLocationTypeBoxs[PrincessRole.E_MakeUpType.Eyebrow.ToString()], false);
                        }
                    }
                    else
                    {
                        mScrollContainer.MoveComplete(mScrollContainer.mLocationTypeBoxs[PrincessRole.E_MakeUpType.Eyebrow.ToString()], false);
                    }

                    Debug.Log("<color=yellow>mCurMakeUpItem  @@@@@@@@@@@@@@@@@@@@@  </color>" + mCurMakeUpItem);
                    // mCurMakeUpItem must be set by now; within this class only OnTypeChange and
                    // the CurMakeUpItem setter assign it.
                    mCurMakeUpItem.ClickItemEventByChangeType(mCurMakeUpItem);
                    // Set only after the first item is clicked; until then OnTypeChange selects an
                    // item but does not click it.
                    isScrollShow = true;
                    mScrollContainer.mTakeBackBtn.SetActive(true);
                    mArrowTweenAni.gameObject.SetActive(true);
                    mArrowTweenAni.ArrowShowTween(4, null);
                }), 0.3f);
            }), 1f);
        }

        protected void InitTargetPoints()
        {
            // Builds the map from type name to the face point the brush guide hand moves toward;
            // Lipcolor and Lipgloss both use LipstickPoint. A type missing from the switch would
            // map to null and give the guide a null target.
            for (int i = 0; i < 8; i++)
            {
                PrincessRole.E_MakeUpType type = (PrincessRole.E_MakeUpType)i;
                string mMakeUpItemKey = ((PrincessRole.E_MakeUpType)i).ToString();
                GameObject mTargetPoint = null;
                switch (type)
                {
                    case PrincessRole.E_MakeUpType.Eyebrow:
                        mTargetPoint = WJUtils.FindGameObjectByNameInAllChildren(mUIRoot, "EyebrowPoint");
                        break;
                    case PrincessRole.E_MakeUpType.Eyeshadow:
                        mTargetPoint = WJUtils.FindGameObjectByNameInAllChildren(mUIRoot, "EyeshadowPoint");
                        break;
                    case PrincessRole.E_MakeUpType.Eyeline:
                        mTargetPoint = WJUtils.FindGameObjectByNameInAllChildren(mUIRoot, "EyelinePoint");
                        break;
                    case PrincessRole.E_MakeUpType.Eyelash:
                        mTargetPoint = WJUtils.FindGameObjectByNameInAllChildren(mUIRoot, "EyelashPoint");
                        break;
                    case PrincessRole.E_MakeUpType.Blusher:
                        mTargetPoint = WJUtils.FindGameObjectByNameInAllChildren(mUIRoot, "BlusherPoint");
                        break;
                    case PrincessRole.E_MakeUpType.Facepaint:
                        mTargetPoint = WJUtils.FindGameObjectByNameInAllChildren(mUIRoot, "FacepaintPoint");
                        break;
                    case PrincessRole.E_MakeUpType.Lipcolor:
                        mTargetPoint = WJUtils.FindGameObjectByNameInAllChildren(mUIRoot, "LipstickPoint");
                        break;
                    case PrincessRole.E_MakeUpType.Lipgloss:
                        mTargetPoint = WJUtils.FindGameObjectByNameInAllChildren(mUIRoot, "LipstickPoint");
                        break;
                }
                // Dictionary.Add throws on a repeated key, so this loop can run only once, as it
                // does from SuperStart.
                mFingerTipTargetDic.Add(mMakeUpItemKey, mTargetPoint);

            }
        }
        #endregion
        #region 广告栏事件

        /// <summary>
        /// 广告栏切换事件,当类型切换时，刷子必须关闭，小手关闭
        /// </summary>
        /// <param name="typeBox"></param>
        protected void OnTypeChange(ScrollTypeBox typeBox)
        {
            // Switching type hides the brush and both guide hands. The hand stop uses the new
            // type's name, which must be a key in mFingerTipTargetDic.
            SetBrushEnable(false);
            StopFingerTip();
            StopBrushFingerTip(typeBox.mScrollItemType);
            // Resets the type to its default key, so the query below returns type + _02 and the
            // item with that key, such as Eyebrow_02, becomes current.
            MMakeUpItemDic[typeBox.mScrollItemType] = typeBox.mScrollItemType + "_02";

            #region 第二次进入游戏自动化妆
            //有需要自动化妆的物品，自动运行自动化妆的方法

            if (QueryMakeUpByType(typeBox.mScrollItemType) != string.Empty)
            {
                mCurMakeUpItem = GetMakeUpItem(typeBox.mScrollItemType, QueryMakeUpByType(typeBox.mScrollItemType));
                // SetBrushEnable(false) above makes IsBrushEnable false, so in practice the item
                // is clicked automatically only once InitScrollContainer has set isScrollShow.
                if (!IsBrushEnable() && isScrollShow)
                {
                    mCurMakeUpItem.ClickItemEventByChangeType(mCurMakeUpItem);
                }
            }
            #endregion
        }

        /// <summary>
        /// 一次性获取后去类型字典下的某个key的UIScrollView类型
        /// </summary>
        /// <param name="typeStr">类型string</param>
        /// <param name="keyStr">key值</param>
        /// <returns></returns>
        protected MakeUpItem GetMakeUpItem(string typeStr, string keyStr)
        {

            // Linear search of the type's items by key. It returns null when no item matches or
            // when the match is not a MakeUpItem, and throws KeyNotFoundException when the type
            // has no list.
            List<UIMiniScrollItem> mScrollItems = mScrollContainer.LocationScrollItem[typeStr];
            for (int i = 0; i < mScrollItems.Count; i++)
            {
                if (mScrollItems[i].itemData.key == keyStr)
                {
                    return mScrollItems[i] as MakeUpItem;
                }
            }
            return null;
        }

        #endregion

        #region 按钮事件和回调     
        protected IEnumerator SaveMakeUp()
        {
            yield return null;
            mPrincessRole.SaveMakeUp();
        }

        protected void OnClickFirstNextButton()
        {

            // Starts the finishing sequence: the save runs one frame later, DelayPlayAnimation
            // runs after 3 s and DelaySnapshot 2 s after that, so the snapshot comes about 5 s
            // after the click.
            StartCoroutine(SaveMakeUp());
            Common.PlaySoundEffect("libbyvo:014");
            Invoke("DelayPlayAnimation", 3);
            isClickNextBtn = true;
            //显示遮罩，防止重复点击
            mPrincessRole.PlayRandomMakeUpAni();
            // With every listener removed, further clicks do nothing until DelaySnapshot attaches
            // OnClickSecondNextButton; scene touch stays off over the same span.
            mNextButton.GetComponentInChildren<Button>().onClick.RemoveAllListeners();
            SetSceneTouchEnable(false);
            mPrincessRole.SetCircleTipsEnable(false);
            if (mBrush.gameObject.activeSelf)
            {
                mBrush.gameObject.SetActive(false);
            }
        }

        protected void DelayPlayAnimation()
        {
            mPrincessRole.PlayRandomTakePhotoAni();
            Invoke("DelaySnapshot", 2);
        }

        protected void DelaySnapshot()
        {
            DoSnapshot();
            // From here a press on the next button leaves the page; closing the snapshot does the
            // same through OnNotifySnapshotClose.
            mNextButton.GetComponentInChildren<Button>().onClick.AddListener(OnClickSecondNextButton);
        }

        public override void OnNotifySnapshotClose()
        {
            base.OnNotifySnapshotClose();
            // isClickNextBtn is set only by the first next click, so closing a snapshot opened any
            // other way does not leave the page.
            if (isClickNextBtn)
            {
                OnClickSecondNextButton();
            }
        }

        protected void OnClickSecondNextButton()
        {
            // Listeners are removed again and touch disabled before the scene change starts, so
            // further presses add no second call.
            mNextButton.GetComponentInChildren<Button>().onClick.RemoveAllListeners();
            SetSceneTouchEnable(false);
            DelayGotoScene();
        }

        protected void DelayGotoScene()
        {
            RandomGotoScene();
            WJUtils.UmengEvent("gameFinishFree", new string[] { "P013" });
        }
        #endregion

        #region 碰撞事件回调，及核心化妆方法实现
        /// <summary>
        /// 刷子拖动开始回调,sender 如果是刷毛点击区域
        /// 点击开始方法也应该显示是刷毛点击区域
        /// </summary>
        protected bool OnBrushDragBegin(DragObject sender, PointerEventData eventData)
        {
            // Per-stroke flags are reset here: mIsCollider holds the last move's hit, mIsPainted
            // whether any move hit, and mIsMoved whether the pointer moved at all.
            mIsCollider = false;
            mIsPainted = false;
            mIsMoved = false;
            Common.PlaySoundEffect("general:005");
            //当前化妆类型
            string mMakeUpItemType = (mCurMakeUpItem.itemData.Type).ToString();
            string mMakeUpItemKey = (mCurMakeUpItem.itemData.key).ToString();
            StopBrushFingerTip(mMakeUpItemType);

            mPrincessRole.PlayIdleAni();

            mPrincessRole.PlayFaceTips(mPrincessRole.ConversionMakeUpToEnum(mCurMakeUpItem.itemData.Type), mMakeUpItemKey);

            mPrincessRole.PlayCircleTips(mPrincessRole.ConversionMakeUpToEnum(mCurMakeUpItem.itemData.Type));

            BurshEffectPlay(mMakeUpItemType);



            // Eyeshadow and Eyeline close the eyes and Eyelash plays its own animation; any other
            // type reopens the eyes if either princess_eyes animation is still playing on layer 1
            // from an earlier stroke.
            if (mMakeUpItemType == PrincessRole.E_MakeUpType.Eyeshadow.ToString() ||
                mMakeUpItemType == PrincessRole.E_MakeUpType.Eyeline.ToString())
            {
                mPrincessRole.PlayCloseEyeAni();
            }
            else if (mMakeUpItemType == PrincessRole.E_MakeUpType.Eyelash.ToString())
            {
                mPrincessRole.PlayEyelashAni();
            }
            else
            {
                if (mPrincessRole.mFaceCustomAnimator.IsPlaying("princess_eyes01", 1) || mPrincessRole.mFaceCustomAnimator.IsPlaying("princess_eyes02", 1))
                {
                    mPrincessRole.PlayOpenEyeAni(null);
                }
            }
            // PutonMakeUp runs once at stroke start with false as its third argument; painting
            // itself happens on each move in OnBrushDragMoving.
            mPrincessRole.PutonMakeUp(mPrincessRole.ConversionMakeUpToEnum(mMakeUpItemType), mMakeUpItemKey, false);

            sender.SetTargetPosition(eventData);

            return false;
        }

        /// <summary>
        /// 拖动中回调
        /// </summary>
        protected bool OnBrushDragMoving(DragObject sender, Vector2 delta)
        {
            mIsMoved = true;
            // The Collision child's world position is the point tested against the face, and it is
            // looked up by name on every move.
            Vector3 brushColliderWorldPos = WJUtils.FindGameObjectByName(sender.gameObject, "Collision").transform.position;
            string mMakeUpItemType = (mCurMakeUpItem.itemData.Type).ToString();
            string mMarkUpItemKey = (mCurMakeUpItem.itemData.key).ToString();
            // mIsCollider holds only the latest move's result, while mIsPainted stays true once
            // any move in the stroke has hit.
            mIsCollider = mPrincessRole.PaintBrush(brushColliderWorldPos, mMakeUpItemType, mMarkUpItemKey);
            if (mIsCollider)
            {
                BrushColliderEffectPlay(mCurMakeUpItem);
                // The circle tips stop only on the first hit of a stroke.
                if (!mIsPainted)
                {
                    mPrincessRole.StopCicleTips();
                }
                mIsPainted = true;
            }
            return false;
        }

        /// <summary>
        /// 刷子拖动结束回调
        /// </summary>
        protected bool OnBrushDragEnd(DragObject sender)
        {
            // Every stroke end saves the paint for the current type and stops the brush particles
            // and both contact sounds, whether or not anything was painted.
            mPrincessRole.StopFaceTips();
            mPrincessRole.SavePaint((mCurMakeUpItem.itemData.Type).ToString());
            BrushEffectStop();
            BrushColliderEffectStop();

            // If an eye animation is still playing, the reaction waits until the eyes reopen;
            // otherwise the princess goes idle and reacts at once. The reaction needs a painted
            // stroke and a key whose second part is not 1: Eyebrow_02 gives int.Parse("02") = 2
            // and counts, while Eyebrow_01 gives 1 and does not.
            if (mPrincessRole.mFaceCustomAnimator.IsPlaying("princess_eyes01", 1) || mPrincessRole.mFaceCustomAnimator.IsPlaying("princess_eyes02", 1))
            {
                mPrincessRole.PlayOpenEyeAni(delegate ()
                {
                    if (mIsPainted)
                    {
                        if (int.Parse(mCurMakeUpItem.itemData.key.Split('_')[1]) != 1)
                        {
                            if (mPrincessRole.IsNeedPlayChangeAni())
                            {
                                mPrincessRole.PlayRandomMakeUpAni();
                            }
                            if (mPrincessRole.IsNeedPlaySound())
                            {
                                Common.PlaySoundEffect("libbyvo:015");
                            }

                        }
                    }
                });
            }
            else
            {
                mPrincessRole.PlayIdleAni();
                if (mIsPainted)
                {
                    if (int.Parse(mCurMakeUpItem.itemData.key.Split('_')[1]) != 1)
                    {
                        if (mPrincessRole.IsNeedPlayChangeAni())
                        {
                            mPrincessRole.PlayRandomMakeUpAni();
                        }
                        if (mPrincessRole.IsNeedPlaySound())
                        {
                            Common.PlaySoundEffect("libbyvo:015");
                        }
                    }
                }
            }
            //如果化妆成功，则检验是否为该人物增加爱心
            if (mIsPainted)
            {
                // Keys must contain an underscore followed by a number, or Split and int.Parse
                // throw here.
                if (int.Parse(mCurMakeUpItem.itemData.key.Split('_')[1]) != 1)
                {
                    // Heart progress needs both an item different from the last counted one and a
                    // key not yet in mSelectedList. For strokes with items A, A, B, A, A counts
                    // once and B counts once: the last A passes the first check but is already
                    // listed.
                    if (MMakeUpItemAddHeart != mCurMakeUpItem)
                    {
                        MMakeUpItemAddHeart = mCurMakeUpItem;
                        if (!mSelectedList.Contains(mCurMakeUpItem.itemData.key))
                        {
                            mSelectedList.Add(mCurMakeUpItem.itemData.key);
                            HeartProgerssBarChangeValue();
                        }
                    }
                    // The finish effect plays on every qualifying stroke, even when no heart is
                    // added.
                    MakeUpEffectPlay((mCurMakeUpItem.itemData.Type).ToString());
                }
            }

            // A tap with no movement sends the brush back to its rest point.
            if (!mIsMoved)
            {
                BrushReturnOriginPos();
            }
            return false;
        }
        /// <summary>
        /// 回到原始位置方法回调
        /// </summary>
        /// <param name="sender"></param>
        /// <returns></returns>
        protected bool OnDragBrushReturn(DragObject sender)
        {
            // Wired to DragObject.OnSpecialGoBack in SetBrush.
            BrushReturnOriginPos();
            return false;
        }
        #endregion

        #region 工具方法
        public string QueryMakeUpByType(string makeUpType)
        {
            // An empty entry is replaced by the type's default key before it is returned; an
            // unknown type throws KeyNotFoundException, because the indexer is read first.
            if (mMakeUpItemDic[makeUpType] == string.Empty)
            {
                mMakeUpItemDic[makeUpType] = makeUpType + "_02";
            }
            return mMakeUpItemDic[makeUpType];
        }

        /// <summary>
        /// 爱心进度条加值回调，同时进行爱心动画
        /// </summary>
        public void HeartProgerssBarChangeValue()
        {

            // With the default step of 0.1, the tenth counted item brings the sum to about 1.
            // Clamp keeps the bar's value within 0..1, while progressValue itself may go past 1.
            progressValue += progressAddValue;

            mHeartProgressBar.ChangeValue(Mathf.Clamp(progressValue, 0, 1));

            // Runs only on the first crossing; later additions still raise progressValue but
            // change nothing else.
            if (progressValue >= 1 && !isFull)
            {
                isFull = true;
                StopFingerTip();
                StopBrushFingerTip(mCurMakeUpItem.itemData.Type.ToString());
            }
        }

        /// <summary>
        /// 刷子赋值
        /// </summary>
        /// <param name="makeUpItem">广告栏物品实体</param>
        /// <param name="brushPos">刷子位置</param>
        /// <param name="brushRotate">刷子旋转</param>
        /// <param name="bool_IsFromItem">是否是点击，如果是点击则不能拖动，需要吸附住鼠标滞后点击，如果非点击则需要监听拖动事件</param>
        public void SetBrush(MakeUpItem makeUpItem, Vector3 brushPos, Quaternion brushRotate, bool bool_IsFromItem)
        {
            // The brush is instantiated and its DragObject handlers attached only once; later
            // calls only reconfigure the same object.
            if (mBrush == null)
            {
                mBrush = WJUtils.InstantiatePrefab(mBrushPath, mBrushRoot);
                mBrush.name = "Brush";
                DragObject mScript = mBrush.AddComponent<DragObject>();
                // Dragging stays off until a call with bool_IsFromItem enables it or a return
                // tween in BrushReturnOriginPos completes.
                mScript.enabled = false;
                mScript.NoTouchEffect = true;
                mScript.haveGoBack = false;
                mScript.isKillLastDoTween = true;
                mScript.OnTouchBeginData += OnBrushDragBegin;
                mScript.OnMoving += OnBrushDragMoving;
                mScript.OnTouchEnd += OnBrushDragEnd;
                mScript.OnSpecialGoBack += OnDragBrushReturn;
            }
            // When true, the brush sits under the brush root, can be dragged, bounces in and shows
            // its guide hand. When false, it is parented to the item's icon with dragging off.
            if (bool_IsFromItem)
            {
                mBrush.transform.SetParent(mBrushRoot.transform);
                mBrush.GetComponent<DragObject>().enabled = true;
                BrushPlayQAni(makeUpItem);

                PlayBrushFingerTip(makeUpItem.itemData.Type);
            }
            else
            {
                Transform parentTrans = makeUpItem.mIcon.transform;
                mBrush.transform.SetParent(parentTrans);
                mBrush.GetComponent<DragObject>().enabled = false;

            }
            // Any running tween on the brush is killed before the pose is set, so a pending return
            // tween from BrushReturnOriginPos cannot move it afterwards.
            mBrush.transform.DOKill();
            mBrush.transform.localPosition = brushPos;
            mBrush.transform.localRotation = brushRotate;
            //设置画笔起始时候的大小
            DragObject dragObj = mBrush.GetComponent<DragObject>();
            // Facepaint items whose key part is not 01 use scale 0.8, which is also stored as
            // DragObject.StartScale; BrushPlayQAni bounces around the same base scale.
            if (makeUpItem.itemData.Type == "Facepaint" && makeUpItem.itemData.key.Split('_')[1] != "01")
            {
                dragObj.StartScale = Vector3.one * 0.8f;
                mBrush.transform.localScale = Vector3.one * 0.8f;
            }
            else
            {

                dragObj.StartScale = Vector3.one;
                mBrush.transform.localScale = Vector3.one;
            }
            Image mBrushBodyImage = WJUtils.FindComponent<Image>(mBrush, "body");
            // An empty BodyIcon hides the body image; otherwise the sprite comes from the atlas of
            // the item type's template and is placed at BodyOffset.
            if (makeUpItem.itemData.BodyIcon != string.Empty)
            {
                mBrushBodyImage.gameObject.SetActive(true);
                mBrushBodyImage.sprite = GameUtils.GetAtlasByType(ScrollTypeTemplate.Tem(makeUpItem.itemData.Type).Type).GetSprite(makeUpItem.itemData.BodyIcon);
                mBrushBodyImage.SetNativeSize();
                mBrushBodyImage.transform.localPosition = GameUtils.StringToVector3(makeUpItem.itemData.BodyOffset);
            }
            else
            {
                mBrushBodyImage.gameObject.SetActive(false);
            }
            Image mBrushheadImage = WJUtils.FindComponent<Image>(mBrush, "head");
            string mBrushheadAtlasName = string.Empty;
            // The head atlas depends on mCurMakeUpItem's key, not on the makeUpItem argument, so
            // the current item must be set before this call: a 01 key uses the General atlas, and
            // any other key uses the type's atlas.
            if (mCurMakeUpItem.itemData.key.Split('_')[1] == "01")
            {
                mBrushheadAtlasName = "General";
            }
            else
            {
                mBrushheadAtlasName = ScrollTypeTemplate.Tem(makeUpItem.itemData.Type).Type;
            }
            mBrushheadImage.sprite = GameUtils.GetAtlasByType(mBrushheadAtlasName).GetSprite(makeUpItem.itemData.IconDrag);
            mBrushheadImage.SetNativeSize();
            mBrushheadImage.transform.localPosition = GameUtils.StringToVector3(makeUpItem.itemData.HeadOffset);
            GameObject mBrushCollisionObj = WJUtils.FindGameObjectByName(mBrush, "Collision");
            // The Collision child moves to the item's collision offset; OnBrushDragMoving tests
            // paint hits at this point and BurshEffectPlay places effects there.
            mBrushCollisionObj.transform.localPosition = GameUtils.StringToVector3(makeUpItem.itemData.Collision);
            SetBrushEnable(true);
            //小手消失
            StopFingerTip();
        }

        /// <summary>
        /// 刷子是否开启
        /// </summary>
        public void SetBrushEnable(bool isEnbale)
        {
            // Does nothing before the brush exists; IsBrushEnable likewise reports false until
            // then.
            if (mBrush != null)
            {
                mBrush.SetActive(isEnbale);
            }
        }

        public bool IsBrushEnable()
        {
            if (mBrush != null)
            {
                return mBrush.gameObject.activeSelf;
            }
            return false;
        }

        /// <summary>
        /// 刷子回到原位
        /// </summary>
        public void BrushReturnOriginPos()
        {
            // The brush is reparented first, so the rest point, set in brush-root local space, and
            // the tween share one frame. A 01 key overrides the type and uses (0, 77, 0); a type
            // not listed leaves OriginPos where it was.
            mBrush.transform.SetParent(mBrushRoot.transform);
            string mMakeUpType = CurMakeUpItem.itemData.Type;
            string mMakeUpKey = CurMakeUpItem.itemData.key;
            if (mMakeUpKey.Split('_')[1] == "01")
            {
                mBrushOriginPos.transform.localPosition = new Vector3(0, 77f, 0);
                mBrushOriginPos.transform.localRotation = Quaternion.Euler(Vector3.zero);
            }
            else if (mMakeUpType == "Eyebrow")
            {
                mBrushOriginPos.transform.localPosition = new Vector3(16f, 123f, 0);
                mBrushOriginPos.transform.localRotation = Quaternion.Euler(Vector3.zero);
            }
            else if (mMakeUpType == "Eyeshadow")
            {
                mBrushOriginPos.transform.localPosition = new Vector3(23.60f, 103.70f, 0);
                mBrushOriginPos.transform.localRotation = Quaternion.Euler(Vector3.zero);
            }
            else if (mMakeUpType == "Eyeline")
            {
                mBrushOriginPos.transform.localPosition = new Vector3(18.70f, 108.40f, 0);
                mBrushOriginPos.transform.localRotation = Quaternion.Euler(Vector3.zero);
            }
            else if (mMakeUpType == "Eyelash")
            {
                mBrushOriginPos.transform.localPosition = new Vector3(29f, 110.10f, 0);
                mBrushOriginPos.transform.localRotation = Quaternion.Euler(Vector3.zero);
            }
            else if (mMakeUpType == "Facepaint")
            {
                mBrushOriginPos.transform.localPosition = new Vector3(15.30f, 94.40f, 0);
                mBrushOriginPos.transform.localRotation = Quaternion.Euler(Vector3.zero);
            }
            else if (mMakeUpType == "Blusher")
            {
                mBrushOriginPos.transform.localPosition = new Vector3(-19.90f, 57.80f, 0);
                mBrushOriginPos.transform.localRotation = Quaternion.Euler(Vector3.zero);
            }
            else if (mMakeUpType == "Lipcolor" || mMakeUpType == "Lipgloss")
            {
                mBrushOriginPos.transform.localPosition = new Vector3(11.70f, 124.10f, 0);
                mBrushOriginPos.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 17.13f));
            }
            if (mBrush != null)
            {
                // Moves in world space to OriginPos over 0.3 s, with the brush as the tween id;
                // dragging turns back on only when the tween completes.
                mBrush.transform.DOKill();
                mBrush.transform.DOMove(mBrushOriginPos.transform.position, 0.3f).SetId(mBrush).OnComplete(delegate ()
                {

                    mBrush.GetComponent<DragObject>().enabled = true;
                });

            }
        }

        #region 粒子特效处理
        /// <summary>
        /// 创建或则打开指定化妆类型关联的刷子粒子效果
        /// </summary>
        /// <param name="brushType">指定特效化妆类型</param>
        public void BurshEffectPlay(string brushType)
        {
            // Effects are cached per item key, not per type, so each item creates its own particle
            // object once. It is created under the brush's Effect child, which is first moved to
            // the Collision offset.
            string mMakeUpKey = mCurMakeUpItem.itemData.key;
            //开启正在作用中的化妆类型关联粒子效果
            ParticleSystem mBrushMakeUpEffect = null;
            if (mBrushEffectDic.ContainsKey(mMakeUpKey))
            {
                mBrushMakeUpEffect = mBrushEffectDic[mMakeUpKey];
            }
            else
            {
                Debug.Log("<color=yellow>  刷子 </color>" + mBrush);
                //创建刷子粒子效果
                if (mBrush != null)
                {
                    GameObject mBrushEffectParent = WJUtils.FindGameObjectByName(mBrush.gameObject, "Effect");
                    mBrushEffectParent.transform.localPosition = WJUtils.FindGameObjectByName(mBrush.gameObject, "Collision").transform.localPosition;
                    switch (brushType)
                    {
                        case "Eyeshadow":
                            mBrushMakeUpEffect = Common.ShowParticles("Particles/p013_Makeup/gfx130_shadowp01", mBrushEffectParent, -1, false);
                            break;
                        case "Eyebrow":
                            mBrushMakeUpEffect = Common.ShowParticles("Particles/p013_Makeup/gfx129_eyebrowp01", mBrushEffectParent, -1, false);
                            break;
                        case "Eyeline":
                            mBrushMakeUpEffect = Common.ShowParticles("Particles/p013_Makeup/gfx131_linep01", mBrushEffectParent, -1, false);
                            break;
                        case "Eyelash":
                            mBrushMakeUpEffect = Common.ShowParticles("Particles/p013_Makeup/gfx132_lashp01", mBrushEffectParent, -1, false);
                            break;
                        case "Blusher":
                            mBrushMakeUpEffect = Common.ShowParticles("Particles/p013_Makeup/gfx133_blusherp01", mBrushEffectParent, -1, false);
                            break;
                        // The default case covers Facepaint, Lipcolor, Lipgloss and any other
                        // type.
                        default:
                            mBrushMakeUpEffect = Common.ShowParticles("Particles/p013_Makeup/gfx134_paintingp01", mBrushEffectParent, -1, false);
                            break;
                    }
                    // New effects start inactive; the restart below activates them.
                    mBrushMakeUpEffect.gameObject.SetActive(false);
                }
                //刷新效果字典
                mBrushEffectDic.Add(mMakeUpKey, mBrushMakeUpEffect);
            }
            // An effect that is already playing is left alone. Otherwise it is stopped, switched
            // inactive and active again, and played from the start.
            if (mBrushMakeUpEffect != null)
            {
                if (!mBrushMakeUpEffect.isPlaying)
                {
                    mBrushMakeUpEffect.Stop();
                    mBrushMakeUpEffect.gameObject.SetActive(false);
                    mBrushMakeUpEffect.gameObject.SetActive(true);
                    mBrushMakeUpEffect.Play();
                }
            }
        }
        /// <summary>
        /// 停止所有特效播放
        /// </summary>
        public void BrushEffectStop()
        {
            if (mBrush != null)
            {
                // stop particle
                GameObject mBrushEffectParent = WJUtils.FindGameObjectByName(mBrush.gameObject, "Effect");
                // Every cached brush effect is created under the Effect child, so this loop stops
                // all of them, not only the current item's.
                for (int i = 0; i < mBrushEffectParent.transform.childCount; i++)
                {
                    mBrushEffectParent.transform.GetChild(i).GetComponent<ParticleSystem>().Stop();
                }
            }


        }

        /// <summary>
        /// 化妆完成特效播放
        /// </summary>
        public void MakeUpEffectPlay(string makeUpType)
        {
            Common.PlaySoundEffect("general:016");
            ParticleSystem mMakeUpEffect = null;
            // Finish effects are cached per type under the princess root at local height 1.378;
            // removing the AutoDestructParticleSystem component lets the cached instance be played
            // again later.
            if (MMakeUpEffectDic.ContainsKey(makeUpType))
            {
                mMakeUpEffect = MMakeUpEffectDic[makeUpType];
            }
            else
            {
                mMakeUpEffect = Common.ShowParticles("Particles/p014_Nailshop/gfx666_makeupfinish", mPrincessRoot, -1, false);
                mMakeUpEffect.transform.localPosition = new Vector3(0, 1.378f, 0);
                if (mMakeUpEffect.GetComponent<AutoDestructParticleSystem>() != null)
                {
                    Destroy(mMakeUpEffect.GetComponent<AutoDestructParticleSystem>());
                }
                MMakeUpEffectDic.Add(makeUpType, mMakeUpEffect);
            }
            if (mMakeUpEffect != null)
            {
                // Unlike BurshEffectPlay, this always restarts the effect, even mid-play.
                mMakeUpEffect.Stop();
                mMakeUpEffect.gameObject.SetActive(false);
                mMakeUpEffect.gameObject.SetActive(true);
                mMakeUpEffect.Play();

            }
        }

        /// <summary>
        /// 刷子碰撞声音播放
        /// </summary>
        public void BrushColliderEffectPlay(MakeUpItem makeUpItem)
        {
            string mMakeUpType = makeUpItem.itemData.Type;

            // Types fall into two looping contact sounds. Each plays only when it is not already
            // playing, so calls on every move do not stack it; other types play no sound.
            if (mMakeUpType == "Eyebrow" || mMakeUpType == "Eyeline" || mMakeUpType == "Lipcolor" || mMakeUpType == "Lipgloss")
            {
                if (!Common.IsPlaySoundEffect("013:001"))
                {
                    Common.PlaySoundEffect("013:001");
                }
            }
            else if (mMakeUpType == "Eyeshadow" || mMakeUpType == "Eyelash" || mMakeUpType == "Blusher" || mMakeUpType == "Facepaint")
            {
                if (!Common.IsPlaySoundEffect("013:002"))
                {
                    Common.PlaySoundEffect("013:002");
                }
            }
        }

        /// <summary>
        /// 刷子碰撞音效停止
        /// </summary>
        public void BrushColliderEffectStop()
        {
            // Both sounds are checked, because the stroke's type is not tracked here.
            if (Common.IsPlaySoundEffect("013:001"))
            {
                Common.StopSoundEffect("013:001");
            }
            if (Common.IsPlaySoundEffect("013:002"))
            {
                Common.StopSoundEffect("013:002");
            }
        }

        #endregion

        #region 动画

        /// <summary>
        /// 重新启动Q弹，动画启动时使用
        /// </summary>
        /// <param name="item"></param>
        public void BrushPlayQAni(MakeUpItem item)
        {
            string mMakeUpType = item.itemData.Type;
            string mMakeUpKey = item.itemData.key;

            if (mBrush != null)
            {
                // The base scale matches SetBrush: 0.8 for Facepaint items whose key part is not
                // 01, 1 otherwise.
                float orignX = 0, orignY = 0;
                if (mMakeUpType == "Facepaint" && mMakeUpKey.Split('_')[1] != "01")
                {
                    orignX = 0.8f;
                    orignY = 0.8f;
                }
                else
                {
                    orignX = 1;
                    orignY = 1;
                }
                Debug.Log("<color=yellow>BrushPlayQAni ######################</color>");
                //先停止刷子其他动作
                WJAction.stopAllAction(mBrush.gameObject);
                //然后再刷子重新播放动作
                WJAction.runAction(mBrush.gameObject, new ED_Void_F((float time) =>
                 {
                     float p1 = GameUtils.DampMotion(orignX, time, 0.309f, 5f, 20f);
                     float p2 = GameUtils.DampMotion(orignY, time, 0.309f, 5f, 20f);
                     mBrush.transform.localScale = new Vector3(p1, p2, 1);
                 }),
                    1f);
            }
        }


        /// <summary>
        /// 每次点击事件开始指引小手偏移一帧动画效果
        /// </summary>
        /// <param name="tip"></param>
        public void TipAnimation(GameObject tip)
        {
            
        }

        /// <summary>
        /// 滚动窗口指引箭头隐藏
        /// </summary>
        public void ArrowHide()
        {
            // Only an active arrow is hidden; calling this again does nothing.
            if (mArrowTweenAni.gameObject.activeSelf)
            {
                mArrowTweenAni.HideArrow();
                mArrowTweenAni.gameObject.SetActive(false);
            }
        }
        /// <summary>
        /// 滚动窗口指引小手播放
        /// </summary>
        public void PlayFingerTip()
        {
            // The guide hand is not shown once the heart bar is full.
            if (!isFull)
            {
                mScrollContainerFingerTip.EnableTip = true;
            }
        }
        /// <summary>
        /// 滚动窗口指引小手播放停止
        /// </summary>
        public void StopFingerTip()
        {
            mScrollContainerFingerTip.EnableTip = false;
        }
        /// <summary>
        /// 刷子指引小手播放
        /// </summary>
        /// <param name="mMakeUpItemType"></param>
        public void PlayBrushFingerTip(string mMakeUpItemType)
        {
            if (mBrush != null && !isFull)
            {
                // Looks up the guide hand under the current brush on each call and shows it;
                // DelayBrushFingerTipEnable sets the target and enable flag 0.02 s later.
                mBrushFingerTip = WJUtils.FindComponent<FingerTip3D>(mBrush.gameObject, "finger3D");
                mBrushFingerTip.gameObject.SetActive(true);
                StartCoroutine(DelayBrushFingerTipEnable(true, mMakeUpItemType));
            }
        }

        IEnumerator DelayBrushFingerTipEnable(bool isActice, string mMakeUpItemType)
        {
            // After the wait, the hand is reset to its parent's origin and aimed at the face point
            // for the type; the type must be a key in mFingerTipTargetDic, or the lookup throws.
            yield return new WaitForSeconds(0.02f);
            mBrushFingerTip.transform.localPosition = Vector3.zero;
            //动态更改箭头目标点
            {
                mTargetObj = mFingerTipTargetDic[mMakeUpItemType];
                mBrushFingerTip.SetTarget(mTargetObj);

                mBrushFingerTip.EnbaleTip = isActice;
            }
        }
        /// <summary>
        /// 刷子指引小手停止
        /// </summary>
        /// <param name="mMakeUpItemType"></param>
        public void StopBrushFingerTip(string mMakeUpItemType)
        {
            // Uses the same delayed path as PlayBrushFingerTip, passing false; nothing happens
            // before the brush exists.
            if (mBrush != null)
            {
                mBrushFingerTip = WJUtils.FindComponent<FingerTip3D>(mBrush.gameObject, "finger3D");
                StartCoroutine(DelayBrushFingerTipEnable(false, mMakeUpItemType));
            }
        }
        #endregion
        #region 音效处理
        public void OnPlayEffect()
        {
        }

        public void OnStopEffect()
        {
        }
        #endregion



        #endregion
    }
}
