/*
 * Runs a photo-booth scene that has two stages. In the first stage the player poses two
 * characters. They can drag them across a walkable plane, pick animations, and choose backgrounds
 * and particle effects from a scroll container. When the take-photo button is pressed, the scene
 * hides its UI, captures the screen and shows the shot in a snapshot panel, then switches the
 * scroll container to a photo-editing mode. In that mode, horizontal swipes or list picks change a
 * shader filter, and stickers can be dropped, dragged and removed. The share buttons copy the
 * stickers onto a photo-camera panel, read that camera's render target, save it under "paper", and
 * hand it to share, album, email or show. mPhotoKeyDic is the shared record of the current choice
 * per category, and sticker and decal objects are pooled by toggling active state.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace TORVILOR
{
    public class P001Scene : PBase
    {
        #region Variates
        public GameObject mDeco;

        [Header("贴纸飞出时间")]
        public float mFlyOutTime = 0.3f;

        public P001PrincessRole mPrincess;
        public P001PrinceRole mPrince;
        protected GameObject mArt;
        protected GameObject mUIRoot;
        protected GameObject mPrincessRoot;
        protected GameObject mPrinceRoot;
        protected Vector3 mPrincessRootOriginPos;
        protected Vector3 mPrinceRootOriginPos;
        public Camera mUICamera;
        public GameObject mUIPiciconContainer;
        protected GameObject mBackGround;
        protected Camera mPhotoCamera;
        protected GameObject mPhotoPanel;
        protected GameObject mPhotoQuad;
        protected GameObject mPhoto;
        protected Button mTakePhotoBtn;
        protected Vector3 mTakePhotoBtnOriginPos;
        protected CamDeviceController mCamDeviceController;

        /// <summary>
        /// Particle effects already spawned for the "Particle" category, keyed by item key such as
        /// "Particle_2", so a second selection re-enables the cached system instead of spawning
        /// another.
        /// </summary>
        protected Dictionary<string, ParticleSystem> mBgParticleDic = new Dictionary<string, ParticleSystem>();

        // 贴纸
        public bool isShowRotateAndScaleFinger = true;
        protected List<GameObject> mPiciconList = new List<GameObject>();
        /// <summary>
        /// Sticker name to the random texture coordinate it was given. CreateRandomPicicon checks
        /// the values so that no two stickers get exactly the same coordinate.
        /// </summary>
        public Dictionary<string, Vector2> mPiciconHadDic = new Dictionary<string, Vector2>();

        protected GameObject backGround1;
        protected GameObject backGround2;
        protected GameObject backGround3;
        public List<GameObject> PiciconList { get { return mPiciconList; } }

        /// <summary>
        /// Current selection per category ("FMove", "ManMove", "Commove", "PhotoBg", "Particle",
        /// "Filter", "Picicon"). An empty string means nothing is selected. OnQueryItem reads it,
        /// and the click handlers write it.
        /// </summary>
        private Dictionary<string, string> mPhotoKeyDic;
        public Dictionary<string, string> MPhotoKeyDic
        {
            get { return mPhotoKeyDic; }
            set { mPhotoKeyDic = value; }
        }

        protected P001SnapshotUI mSnapshotUI;
        protected ScrollContainer mScrollContainer;
        protected NextButton mNextButton;
        protected Button mCloseBtn;
        protected Button mDownloadBtn;
        protected Button mEmailBtn;
        protected Button mShareBtn;
        protected Button mShowBtn;

        /// <summary>
        /// Last value computed by PiciconMax. The getter overwrites it on every read, so a value
        /// set in the inspector does not survive a read.
        /// </summary>
        public int mPiciconMax = 50;

        /// <summary>
        /// Sticker cap, recomputed on each access from the device type: 30 on the listed older iPad
        /// models and 50 on every other device. CreateRandomPicicon compares mPiciconList.Count
        /// against it before adding a sticker.
        /// </summary>
        public int PiciconMax
        {
            get
            {
                Debug.Log("<color=yellow> P001判断当前设备型号 </color>" + WJUtils.GetDeviceType());
                if (WJUtils.GetDeviceType().Equals(GameUtils.PLAYER_TYPE.iPad4.ToString()) || WJUtils.GetDeviceType().Equals(GameUtils.PLAYER_TYPE.iPadMini2.ToString()) || WJUtils.IsIosLowPerformanceDeviceIPad2Mini1())
                {
                    mPiciconMax = 30;
                }

                else
                {
                    mPiciconMax = 50;
                }
                return mPiciconMax;
            }
        }

        protected GameObject mP001SnapshotUI;
        public GameObject mLeftFlyOutPos;
        public GameObject mRightFlyOutPos;

        public GameObject mRotateAndScaleFinger;
        protected Texture2D photoTex;

        protected SliderFilterChange mGestureProcessor;
        protected GameObject mLastSingleTouchObj;
        protected Vector2 mLastSingleTouchPos;
        protected float mLastSimulateDis;

        protected GameObject mPrincessArrow;
        protected GameObject mPrinceArrow;
        /// <summary>
        /// True only while the "Filter" tab is the active scroll type. Update feeds the swipe
        /// gesture processor only in that state.
        /// </summary>
        protected bool isFilterState;
        /// <summary>
        /// Filter currently applied, in the range 0 to 10, where 0 means no filter. Swipes step it
        /// through GetUnLockFiterIndex, and a list pick sets it directly so that later swipes
        /// continue from the picked filter.
        /// </summary>
        protected int mFilterIndex;

        protected string lastFilter = string.Empty;
        public bool isCanChangeFilter = true;
        /// <summary>
        /// Filter particle effects, created on first use and keyed by filter key. AddFilter keeps
        /// only the matching one active.
        /// </summary>
        protected Dictionary<string, ParticleSystem> mFilterParticleDic = new Dictionary<string, ParticleSystem>();
        /// <summary>
        /// Particle items the player has selected, keyed by item key. When photo-editing mode is
        /// left, QuitPhotoShopStep replays a click on each one to restore its effect.
        /// </summary>
        protected Dictionary<string, UIMiniScrollItem> mSelectedParticlesDic = new Dictionary<string, UIMiniScrollItem>();

        protected Image mMask;
        protected GameObject mPlane;
        protected bool isDragScrollOrDragPic;
        protected GameObject mBackCollider;

        protected GameObject mEffect;
        protected GameObject mFilterEffect;

        protected ParticleSystem photoBtnParticles;
        protected ParticleSystem shareBtnParticles;
        protected ParticleSystem mFingerParticles;

        protected int mOriginSortingOrde;
        protected TimelineManager mPhotoTimeLine;
        protected GameObject mPiciconBasePos;
        protected FingerTip mScrollContainerFingerTip;
        protected FingerTip mCameraFingerTip;
        protected bool isFirstShowFinger = true;
        protected bool isClickCameraBtn;

        protected GameObject mButtonsCn;
        protected GameObject mButtonsEng;
        protected GameObject mCurButtons;

        public event ClickGetFree OnClickGetFree;
        public event ClickGetFree OnClickStoreHide;

        /// <summary>
        /// Voice clips cycled in order each time a princess pose is picked. The index is the
        /// running count modulo the array length, so the fifth pick plays the first clip again.
        /// </summary>
        protected string[] mLibbyTakePhotoSoundKeys = new string[] { "libbyvo:003_02", "libbyvo:003_03", "libbyvo:003_04", "libbyvo:003_05" };
        protected string[] mEyreTakePhotoSoundKeys = new string[] { "eyrevo:002_01", "eyrevo:002_02", "eyrevo:002_03", "eyrevo:002_04" };
        protected int mLibbyTakePhotoSoundCount;
        protected int mEyreTakePhotoSoundCount;
        /// <summary>
        /// Render target (1024x768, 16-bit depth) bound to the photo material's "_TargetTex" in
        /// Init. PhotoQuadShowPicture blits through it to bake the filtered image.
        /// </summary>
        protected RenderTexture mRenderTex;

        /// <summary>所有的UIPicIcon（不一定都在显示）.</summary>
        public List<GameObject> UIPiciconList = new List<GameObject>();
        /// <summary>所有的PicIconInPhoto（不一定都在显示）.</summary>
        public List<GameObject> PicIconInPhotoList = new List<GameObject>();

        /// <summary>
        /// Set once a swipe that began on the photo has moved more than 100 pixels horizontally.
        /// OnSingelTouchEnd only changes the filter when this is set.
        /// </summary>
        protected bool isSingleTouch;
        /// <summary>
        /// True only when the current single touch began on a collider named Photo. OnSingleMoving
        /// ignores movement otherwise.
        /// </summary>
        protected bool isSliderBeginOnPhoto;
        #endregion

        #region Unity API
        protected override PageNumber GetPageNum()
        {
            return PageNumber.P001;
        }

        /// <summary>
        /// Wires up the scene objects before the first frame. Touch stays disabled when fewer than
        /// 3 hearts are left, until Popu decides whether the store dialog is needed.
        /// </summary>
        protected override void SuperAwake()
        {
            base.SuperAwake();
            Init();
            InitGestureProcessor();
            InitArrow();
            InitMask();
            if (GameProgressData.Instance.GetHeart() < 3)
            {
                SetSceneTouchEnable(false);
            }
        }

        protected override void SuperStart()
        {
            base.SuperStart();
            OnStart();
        }

        /// <summary>
        /// Plays the intro voice, then calls Popu 1.5 seconds later. That call does the heart check
        /// and turns touch back on.
        /// </summary>
        protected override void OnFinishLoading()
        {
            base.OnFinishLoading();
            Common.PlaySoundEffect("libbyvo:002");
            Invoke("Popu", 1.5f);
        }

        protected override void SuperDestroy()
        {
            // Detaches the scroll type handler, releases the last screenshot and empties the
            // shared scheduler's lists, so no scheduled callback can run against this destroyed
            // scene.
            mScrollContainer.OnTypeChange -= OnTypeChange;
            WJUtils.ReleaseLastScreenshot();
            Scheduler.Instance.scheduleList.Clear();
            Scheduler.Instance.actionList.Clear();
            base.SuperDestroy();
        }
        #endregion

        #region API
        /// <summary>
        /// Gatekeeper for a play session. With fewer than 3 hearts it opens the store dialog, whose
        /// callbacks either jump to a random scene or go back to P000, and marks hearts as
        /// insufficient. Otherwise it spends a heart and logs a play event. heartEnough is read
        /// again by OnNotityStoreHide.
        /// </summary>
        protected void Popu()
        {
            SetSceneTouchEnable(true);
            if (GameProgressData.Instance.GetHeart() < 3)
            {
                HintDialog_Store.CreateDialog(this, mUIRoot, delegate
                {
                    RandomGotoScene();
                },
                delegate
                {
                    GotoScene(PageNumber.P000.ToString(), "LoadingScene");
                });
                heartEnough = false;
            }
            else
            {
                heartEnough = true;
                SpendHeart();
                WJUtils.UmengEvent("gameInPlay", PageNumber.P001.ToString());
            }
        }

        /// <summary>
        /// Looks up every scene object by name, so the hierarchy names in GameObjectName must match
        /// the scene. Later methods rely on the references, button listeners and defaults set here.
        /// </summary>
        protected void Init()
        {
            mArt = GameObject.Find(GameObjectName.Art.ToString());
            mUIRoot = GameObject.Find("UI Root");

            mPhotoPanel = GameObject.Find(GameObjectName.PhotoPanel.ToString());
            mPhotoCamera = WJUtils.FindGameObjectByName(mPhotoPanel, GameObjectName.PhotoCamera.ToString()).GetComponent<Camera>();
            mPhotoQuad = WJUtils.FindGameObjectByName(mPhotoPanel, GameObjectName.PhotoQuad.ToString());

            mUICamera = WJUtils.FindComponent<Camera>(mUIRoot, GameObjectName.Camera.ToString());
            mUIPiciconContainer = WJUtils.FindGameObjectByName(mUIRoot, GameObjectName.UIPiciconContainer.ToString());
            mP001SnapshotUI = WJUtils.FindGameObjectByName(mUIRoot, GameObjectName.P001SnapshotUI.ToString());
            mP001SnapshotUI.SetActive(false);
            mFilterEffect = WJUtils.FindGameObjectByName(mP001SnapshotUI.gameObject, GameObjectName.FilterEffect.ToString());
            mMask = WJUtils.FindComponent<Image>(mUIRoot, GameObjectName.Mask.ToString());
            mMask.gameObject.SetActive(false);
            mPlane = WJUtils.FindGameObjectByName(mArt, GameObjectName.Plane.ToString());
            mPhoto = WJUtils.FindGameObjectByNameInAllChildren(mP001SnapshotUI, GameObjectName.Photo.ToString());

            // Gives the photo material a render target of its own under "_TargetTex". The GPU
            // texture is created immediately so that the blit in PhotoQuadShowPicture has a valid
            // target.
            Material originMat = mPhoto.GetComponent<Renderer>().material;
            if (originMat != null)
            {
                mRenderTex = new RenderTexture(1024, 768, 16, RenderTextureFormat.ARGB32);
                mRenderTex.Create();
                originMat.SetTexture("_TargetTex", mRenderTex);
            }

            mCloseBtn = WJUtils.FindComponent<Button>(mP001SnapshotUI, GameObjectName.ButtonClose.ToString());
            mCloseBtn.onClick.AddListener(OnButtonClose);

            mButtonsCn = WJUtils.FindGameObjectByNameInAllChildren(mP001SnapshotUI, GameObjectName.BottonButtonsCn.ToString());
            mButtonsEng = WJUtils.FindGameObjectByNameInAllChildren(mP001SnapshotUI, GameObjectName.BottonButtonsEng.ToString());

            // Only one of the two bottom button rows is active. The share, album, email and show
            // buttons are then looked up inside that row, so their listeners are bound to the
            // visible set only.
            string lang = SettingReader.ScriptableObject.Language.ToString().ToLower();
            if (lang == "chinese")
            {
                mButtonsCn.gameObject.SetActive(true);
                mButtonsEng.gameObject.SetActive(false);
                mCurButtons = mButtonsCn;
            }
            else
            {
                mButtonsCn.gameObject.SetActive(false);
                mButtonsEng.gameObject.SetActive(true);
                mCurButtons = mButtonsEng;
            }

            mDownloadBtn = WJUtils.FindComponent<Button>(mCurButtons, GameObjectName.ButtonPhotos.ToString());
            mDownloadBtn.onClick.AddListener(delegate { OnButtonClick(mDownloadBtn); });
            mEmailBtn = WJUtils.FindComponent<Button>(mCurButtons, GameObjectName.ButtonEmail.ToString());
            mEmailBtn.onClick.AddListener(delegate { OnButtonClick(mEmailBtn); });
            mShowBtn = WJUtils.FindComponent<Button>(mCurButtons, GameObjectName.ButtonShow.ToString());
            mShowBtn.onClick.AddListener(delegate { OnButtonClick(mShowBtn); });
            mShareBtn = WJUtils.FindComponent<Button>(mCurButtons, GameObjectName.ButtonShare.ToString());
            mShareBtn.onClick.AddListener(delegate { OnButtonClick(mShareBtn); });

            mPhotoTimeLine = WJUtils.FindComponent<TimelineManager>(mP001SnapshotUI, GameObjectName.SnapshotBG.ToString());

            mEffect = WJUtils.FindGameObjectByName(mUIRoot, GameObjectName.Effect.ToString());

            mTakePhotoBtn = WJUtils.FindComponent<Button>(mUIRoot, GameObjectName.TakePhotoBtn.ToString());
            mTakePhotoBtnOriginPos = mTakePhotoBtn.transform.localPosition;
            mTakePhotoBtn.onClick.AddListener(() => { OnClickTakePhotoBtn(); });
            photoBtnParticles = Common.ShowParticles("Particles/p001_Photo/gfx111_photobutton", mTakePhotoBtn.gameObject);

            mPrincessRoot = WJUtils.FindGameObjectByName(mArt, GameObjectName.PrincessRoot.ToString());
            mPrinceRoot = WJUtils.FindGameObjectByName(mArt, GameObjectName.PrinceRoot.ToString());
            mPrincessRootOriginPos = mPrincessRoot.transform.localPosition;
            mPrinceRootOriginPos = mPrinceRoot.transform.localPosition;

            P001UGUIEventDelegate princessGesture = mPrincessRoot.GetComponent<P001UGUIEventDelegate>();
            princessGesture.OnTouchBegin += OnTouchModelBegin;
            princessGesture.OnMoving += OnTouchModelMoving;
            princessGesture.OnTouchEnd += OnTouchModelEnd;

            P001UGUIEventDelegate princeGesture = mPrinceRoot.GetComponent<P001UGUIEventDelegate>();
            princeGesture.OnTouchBegin += OnTouchModelBegin;
            princeGesture.OnMoving += OnTouchModelMoving;
            princeGesture.OnTouchEnd += OnTouchModelEnd;

            // Spawns the two character models under their roots and attaches the scene-specific
            // role behaviour. Touch handlers later find these through child index 0 of each root.
            mPrincess = RoleFactory.CreateActor(ActorType.Princess, mPrincessRoot, string.Empty).AddComponent<P001PrincessRole>();
            mPrince = RoleFactory.CreateActor(ActorType.Prince, mPrinceRoot, string.Empty).AddComponent<P001PrinceRole>();
            mCamDeviceController = WJUtils.FindComponent<CamDeviceController>(mArt, GameObjectName.CameraPanel.ToString());
            backGround1 = WJUtils.FindGameObjectByName(mArt, GameObjectName.P001_BackGround_01.ToString());
            backGround2 = WJUtils.FindGameObjectByName(mArt, GameObjectName.P001_BackGround_02.ToString());
            backGround3 = WJUtils.FindGameObjectByName(mArt, GameObjectName.P001_BackGround_03.ToString());
            backGround1.SetActive(true);
            backGround2.SetActive(false);
            backGround3.SetActive(false);

            // Default selections. "PhotoBg_02" corresponds to backGround1, which is also the only
            // background activated just above.
            mPhotoKeyDic = new Dictionary<string, string>();
            mPhotoKeyDic["FMove"] = string.Empty;
            mPhotoKeyDic["ManMove"] = string.Empty;
            mPhotoKeyDic["Commove"] = string.Empty;
            mPhotoKeyDic["PhotoBg"] = "PhotoBg_02";
            mPhotoKeyDic["Particle"] = string.Empty;
            mPhotoKeyDic["Filter"] = string.Empty;
            mPhotoKeyDic["Picicon"] = string.Empty;

            mBackGround = WJUtils.FindGameObjectByName(mArt, GameObjectName.BackGround.ToString());

            mLeftFlyOutPos = WJUtils.FindGameObjectByName(mUIRoot, GameObjectName.LeftFlyOutPos.ToString());
            mRightFlyOutPos = WJUtils.FindGameObjectByName(mUIRoot, GameObjectName.RightFlyOutPos.ToString());

            GameMenu.AddGameMenu(this);
            // The menu is found by its instantiated clone name right after AddGameMenu creates it.
            // Its take-photo button stays disabled because this scene has its own.
            mGameMenu = WJUtils.FindGameObjectByName(mUIRoot, "GameMenu(Clone)");
            mGameMenu.GetComponent<GameMenu>().SetTakePhotoBtnEnable(false);

            mBackCollider = WJUtils.FindGameObjectByName(mUIRoot, GameObjectName.BackCollider.ToString());
            mBackCollider.SetActive(false);

            // Remembered so that OnNotifySnapshotAfter can restore the canvas order after the
            // capture sets it to 0.
            mOriginSortingOrde = mUIRoot.GetComponent<Canvas>().sortingOrder;

            mPiciconBasePos = WJUtils.FindGameObjectByName(mUIRoot, GameObjectName.PiciconBasePos.ToString());

            mNextButton = NextButton.CreateNextButton(this, mUIRoot, delegate
            {
                OnButtonNext();
            }, NextButton.E_Strength.Weak);
            mNextButton.gameObject.SetActive(false);

            mCameraFingerTip = WJUtils.FindComponent<FingerTip>(mTakePhotoBtn.gameObject, GameObjectName.finger.ToString());
        }

        protected void InitGestureProcessor()
        {
            mGestureProcessor = new SliderFilterChange();
        }

        /// <summary>
        /// Each character gets a direction arrow that starts fully transparent and rotated 180
        /// degrees about Z. ArrowShow and ArrowHide fade it in and out during drags.
        /// </summary>
        protected void InitArrow()
        {
            mPrincessArrow = WJUtils.InstantiatePrefab("Entities/Items/Prefab/P001_PR_Arrow", mPrincessRoot);
            mPrincessArrow.GetComponent<Renderer>().material.color = new Color(1, 1, 1, 0);
            mPrincessArrow.transform.localRotation = Quaternion.Euler(0f, 0f, 180f);

            mPrinceArrow = WJUtils.InstantiatePrefab("Entities/Items/Prefab/P001_PR_Arrow", mPrinceRoot);
            mPrinceArrow.GetComponent<Renderer>().material.color = new Color(1, 1, 1, 0);
            mPrinceArrow.transform.localRotation = Quaternion.Euler(0f, 0f, 180f);
        }

        /// <summary>
        /// Parks the scroll container at its hidden position, shifted 50 units right on iPhone X
        /// series devices, and hides its take-back button and the camera button. After 1 second it
        /// slides the container in over 2 seconds. Only then are the FMove tab, the finger hint,
        /// the take-back button and the camera button shown.
        /// </summary>
        protected void OnStart()
        {
            mScrollContainer = GameObject.Find("ScrollContainer").GetComponent<ScrollContainer>();
            Debug.Log("<color=yellow>      mUIRoot    </color>" + mUIRoot);
            Debug.Log("<color=yellow>      WJUtils.FindGameObjectByNameInAllChildren(mUIRoot, 'ScrollHidePos')    </color>" + WJUtils.FindGameObjectByNameInAllChildren(mUIRoot, "ScrollHidePos"));
            mScrollContainerFingerTip = WJUtils.FindComponent<FingerTip>(mScrollContainer.gameObject, GameObjectName.finger.ToString());
            if (IsIphoneXSeries())
            {
                mScrollContainer.transform.localPosition = WJUtils.FindGameObjectByNameInAllChildren(mUIRoot, "ScrollHidePos").transform.localPosition + new Vector3(50.0f, 0.0f, 0.0f);
            }
            else
            {
                mScrollContainer.transform.localPosition = WJUtils.FindGameObjectByNameInAllChildren(mUIRoot, "ScrollHidePos").transform.localPosition;
            }

            mScrollContainer.mTakeBackBtn.SetActive(false);
            mTakePhotoBtn.gameObject.SetActive(false);
            
            mScrollContainer.OnTypeChange += OnTypeChange;
            Schedule.scheduleOnce(gameObject, delegate (float aa)
            {
                mScrollContainer.mLocationTypeBoxs[SliderContainerType.FMove.ToString()].mScrollRect.verticalNormalizedPosition = 0;
                mScrollContainer.Show(delegate
                {
                    mScrollContainer.MoveComplete(mScrollContainer.mLocationTypeBoxs[SliderContainerType.FMove.ToString()], false);
                    PlayFingerTip("FMove");
                    mScrollContainer.mTakeBackBtn.SetActive(true);
                    mTakePhotoBtn.gameObject.SetActive(true);
                    PhotoEnterScene();
                }, 2.0f);
            }, 1.0f);
        }

        /// <summary>
        /// Restarts the camera button's pop-in. Any running action is stopped and the scale is
        /// reset to zero, and then each axis follows a damped motion curve with its own target
        /// value.
        /// </summary>
        protected void PhotoEnterScene()
        {
            mTakePhotoBtn.transform.localScale = Vector3.zero;
            WJAction.stopAllAction(mTakePhotoBtn.gameObject);
            WJAction temAction = WJAction.runAction(mTakePhotoBtn.gameObject, delegate (float time)
            {
                float scaleX = GameUtils.DampMotion(time, 0.309f, 5.0f, 20.0f);
                float scaleY = GameUtils.DampMotion(time, 0.204f, 5.0f, 20.0f);
                mTakePhotoBtn.transform.localScale = new Vector3(scaleX, scaleY, 1.0f);
            }, 1.0f, 0.2f);
        }
        /// <summary>
        /// Called whenever the scroll container switches tabs. Selecting "Filter" enables swipe
        /// handling in Update. Every other type except "Particles" has its recorded selection
        /// cleared to empty. The finger hint survives only the very first FMove selection; any
        /// other tab change stops it for good.
        /// </summary>
        protected void OnTypeChange(ScrollTypeBox box)
        {
            Debug.Log("<color=green> OnTypeChange </color> ");
            string xx = box.mScrollItemType;
            if (xx == "Filter")
            {
                isFilterState = true;
            }
            else
            {
                isFilterState = false;
            }

            if (xx != "Particles")
            {
                MPhotoKeyDic[xx] = string.Empty;
            }

            if (xx == "FMove" && isFirstShowFinger)
            {
            }
            else
            {
                StopFingerTip();
                isFirstShowFinger = false;
            }
        }

        /// <summary>
        /// Besides driving filter swipes, this adds touch feedback. A press records its start
        /// position on the UI root. If playSliderParticle is on, a trail particle is created lazily
        /// and starts only after the pointer has moved more than 1 unit, and it then follows the
        /// pointer. On release, a click particle is spawned if no trail was playing; otherwise the
        /// trail is stopped.
        /// </summary>
        void Update()
        {
            if (isFilterState)
            {
                mGestureProcessor.Update();
            }

            if (Input.GetMouseButtonDown(0))
            {
                clickPoint = GameObject.Find("UI Root");
                beginPos = CurrMousePosition(clickPoint);
            }
            if (Input.GetMouseButton(0) && playSliderParticle && clickPoint)
            {
                if (sliderParticle == null)
                {
                    sliderParticle = Common.ShowParticles("Particles/p001_Photo/gfx105_fingerslphoto", clickPoint);
                    sliderParticle.Stop();
                }
                if (sliderParticle != null)
                {
                    if (!sliderParticle.isPlaying)
                    {
                        if (Vector3.Distance(beginPos, CurrMousePosition(clickPoint)) > 1.0f)
                        {
                            sliderParticle.Play();
                        }
                    }
                    sliderParticle.transform.localPosition = CurrMousePosition(clickPoint);
                }
            }
            if (Input.GetMouseButtonUp(0) && clickPoint)
            {
                if (sliderParticle == null || !sliderParticle.isPlaying)
                {
                    Common.ShowParticles("Particles/general/gfx104_fingerclick", clickPoint).transform.localPosition = CurrMousePosition(clickPoint);
                }
                else
                {
                    sliderParticle.Stop();
                }
            }
        }

        /// <summary>
        /// Switches into photo-editing mode after one frame. It shows the photo, the mask and the
        /// next button, and puts the sticker layer on top. Plane colliders, character box colliders
        /// and background effects are turned off so that touches reach the photo. The particle and
        /// filter keys and the filter index are reset, and the blend is cleared.
        /// </summary>
        IEnumerator EnterPhotoShopStep()
        {
            Debug.Log("<color=red> EnterPhotoShopStep @@@@@@@@@@@@@@@@@@@@@@@@@@@     </color>");
            yield return null;
            mNextButton.gameObject.SetActive(true);
            mPhoto.gameObject.SetActive(true);
            mMask.gameObject.SetActive(true);

            mUIPiciconContainer.GetComponent<RectTransform>().SetAsLastSibling();

            for (int i = 0; i < mPlane.GetComponents<Collider>().Length; ++i)
            {
                mPlane.GetComponents<Collider>()[i].enabled = false;
            }

            for (int i = 0; i < mEffect.transform.childCount; ++i)
            {
                mEffect.transform.GetChild(i).GetComponent<ParticleSystem>().Stop();
                mEffect.transform.GetChild(i).gameObject.SetActive(false);
            }
            mPrinceRoot.GetComponent<BoxCollider>().enabled = false;
            mPrincessRoot.GetComponent<BoxCollider>().enabled = false;
            mPhotoKeyDic["Particle"] = string.Empty;
            mPhotoKeyDic["Filter"] = string.Empty;
            mFilterIndex = 0;

            OnNoneImageBlend();

            mPiciconList.Clear();
            mScrollContainer.mScrollOutAni.duration = 0.5f;
            mScrollContainer.arrow_show.interactable = false;
            mScrollContainer.arrow_hide.interactable = false;

            // The hidden position is pushed 50 units right before Hide and pulled back after Show
            // completes, so on iPhone X series devices the container is offset only during the
            // transition.
            if (IsIphoneXSeries())
            {
                mScrollContainer.hidePosGo.transform.localPosition += new Vector3(50.0f, 0.0f, 0.0f);
            }
            mScrollContainer.Hide(delegate 
            {
                mScrollContainer.isMoveComplete = false;
                mScrollContainer.arrow_show.gameObject.SetActive(false);
                mScrollContainer.arrow_hide.gameObject.SetActive(true);
                // Once the container is off screen, it is rebuilt as the PhotoShop layout with
                // more padding and spacing in the type list. The Filter list is scrolled to its
                // end after 0.1 seconds, and then the container slides back in with the Filter tab
                // active.
                mScrollContainer.ResetScrollContainerType(ScrollBase.ScrollContainerType.PhotoShop);
                mScrollContainer.arrow_show.interactable = false;
                mScrollContainer.arrow_hide.interactable = false;
                Schedule.scheduleOnce(gameObject, delegate (float aa)
                {
                    mScrollContainer.mLocationTypeBoxs[SliderContainerType.Filter.ToString()].mScrollRect.transform.DOKill();
                    mScrollContainer.mLocationTypeBoxs[SliderContainerType.Filter.ToString()].mScrollRect.verticalNormalizedPosition = 0;
                }, 0.1f);

                mScrollContainer.mTypeScrollRect.content.GetComponent<GridLayoutGroup>().padding.top = 60;
                mScrollContainer.mTypeScrollRect.content.GetComponent<GridLayoutGroup>().spacing = new Vector2(0, 45);

                mScrollContainer.OnTypeChange += OnTypeChange;
                StopFingerTip();
                mScrollContainer.Show(delegate
                {
                    mScrollContainer.MoveComplete(mScrollContainer.mLocationTypeBoxs[SliderContainerType.Filter.ToString()], false);
                    mScrollContainer.isMoveComplete = true;
                    if (IsIphoneXSeries())
                    {
                        mScrollContainer.hidePosGo.transform.localPosition -= new Vector3(50.0f, 0.0f, 0.0f);
                    }
                }, 0.3f);
            }, 0.3f);

            // The swipe callbacks are attached only for this mode. QuitPhotoShopStep removes the
            // same three, so each enter must be paired with one quit to avoid double handlers.
            mGestureProcessor.onSingleTouchBegin += OnSingleTouchBegin;
            mGestureProcessor.onSingleMoving += OnSingleMoving;
            mGestureProcessor.onSingleTouchEnd += OnSingelTouchEnd;
        }

        /// <summary>
        /// Reverses EnterPhotoShopStep. Colliders are restored, the swipe handlers are detached and
        /// the mask is hidden. The container is then swapped back to the TakePhoto layout with the
        /// FMove tab. Each selected particle item is clicked again twice: once while the container
        /// is hidden and once after it has shown, which re-enables the effects that were stopped on
        /// entry.
        /// </summary>
        IEnumerator QuitPhotoShopStep()
        {
            yield return null;
            mNextButton.gameObject.SetActive(false);

            for (int i = 0; i < mPlane.GetComponents<Collider>().Length; ++i)
            {
                mPlane.GetComponents<Collider>()[i].enabled = true;
            }

            mGestureProcessor.onSingleTouchBegin -= OnSingleTouchBegin;
            mGestureProcessor.onSingleMoving -= OnSingleMoving;
            mGestureProcessor.onSingleTouchEnd -= OnSingelTouchEnd;
            mMask.gameObject.SetActive(false);
            mPrinceRoot.GetComponent<BoxCollider>().enabled = true;
            mPrincessRoot.GetComponent<BoxCollider>().enabled = true;
            mPiciconList.Clear();
            mScrollContainer.mScrollOutAni.duration = 0.5f;
            mScrollContainer.arrow_show.interactable = false;
            mScrollContainer.arrow_hide.interactable = false;

            if (IsIphoneXSeries())
            {
                mScrollContainer.hidePosGo.transform.localPosition += new Vector3(50.0f, 0.0f, 0.0f);
            }

            mScrollContainer.Hide(delegate
            {
                mScrollContainer.isMoveComplete = false;
                foreach (KeyValuePair<string, UIMiniScrollItem> temKV in mSelectedParticlesDic)
                {
                    Debug.Log(" 已选中的例子      " + temKV.Key + "                " + temKV.Value);
                    StartCoroutine(PlaySeletecdParticles(temKV.Value, 0.1f));
                }
                mScrollContainer.arrow_show.gameObject.SetActive(false);
                mScrollContainer.arrow_hide.gameObject.SetActive(true);
                mScrollContainer.ResetScrollContainerType(ScrollBase.ScrollContainerType.TakePhoto);
                mScrollContainer.arrow_show.interactable = false;
                mScrollContainer.arrow_hide.interactable = false;
                Schedule.scheduleOnce(gameObject, delegate (float aa)
                {
                    mScrollContainer.mLocationTypeBoxs[SliderContainerType.FMove.ToString()].mScrollRect.transform.DOKill();
                    mScrollContainer.mLocationTypeBoxs[SliderContainerType.FMove.ToString()].mScrollRect.verticalNormalizedPosition = 0;
                }, 0.1f);

                mScrollContainer.mTypeScrollRect.content.GetComponent<GridLayoutGroup>().padding.top = 0;
                mScrollContainer.mTypeScrollRect.content.GetComponent<GridLayoutGroup>().spacing = new Vector2(0, -9f);

                StopFingerTip();
                mScrollContainer.Show(delegate
                {
                    mScrollContainer.MoveComplete(mScrollContainer.mLocationTypeBoxs[SliderContainerType.FMove.ToString()], false);
                    mScrollContainer.isMoveComplete = true;
                    if (IsIphoneXSeries())
                    {
                        mScrollContainer.hidePosGo.transform.localPosition -= new Vector3(50.0f, 0.0f, 0.0f);
                    }
                    foreach (KeyValuePair<string, UIMiniScrollItem> temKV in mSelectedParticlesDic)
                    {
                        StartCoroutine(PlaySeletecdParticles(temKV.Value, 0.02f));
                    }
                }, 0.3f);
                // Detached here because EnterPhotoShopStep attached OnTypeChange again. The
                // scroll-out duration goes back to 1 second after the 0.5 seconds used for this
                // transition.
                mScrollContainer.OnTypeChange -= OnTypeChange;
                mScrollContainer.mScrollOutAni.duration = 1f;
            }, 0.3f);
        }

        /// <summary>
        /// Re-applies a previous selection after a delay by going through the normal click path, so
        /// the particle is re-enabled or spawned just as on a real click.
        /// </summary>
        IEnumerator PlaySeletecdParticles(UIMiniScrollItem item, float delay) 
        {
            yield return new WaitForSeconds(delay);
            OnItemNormalClick(item);
            Debug.Log("  选中的特效   " + item.itemData.key);
        }

        /// <summary>
        /// After the delay, marks the item as the selected particle both in mPhotoKeyDic and on the
        /// item itself, then asks the container to refresh the states of items of that type.
        /// </summary>
        IEnumerator ResetSeletecdParticlesState(UIMiniScrollItem item, float delay) 
        {
            yield return new WaitForSeconds(delay);
            mPhotoKeyDic["Particle"] = item.itemData.key;
            item.CurState = UIMiniScrollItem.ItemState.Selected;
            mScrollContainer.ResetItemState(item.itemData.Type);
        }

        public string OnQueryItem(string typeStr)
        {
            return mPhotoKeyDic[typeStr];
        }

        /// <summary>
        /// Every new single touch resets the swipe state. A raycast from the UI camera decides
        /// whether the gesture started on the photo, and only then is the start position kept for
        /// the distance test.
        /// </summary>
        protected void OnSingleTouchBegin(Vector2 mousePosition)
        {
            isSingleTouch = false;
            isSliderBeginOnPhoto = false;
            Ray ray = UGUITools.UICamera().ScreenPointToRay(mousePosition);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit))
            {
                if (hit.collider.name == GameObjectName.Photo.ToString())
                {
                    isSliderBeginOnPhoto = true;
                    mLastSingleTouchPos = mousePosition;
                }
            }
        }

        protected void OnSingleMoving(Vector2 mousePosition)
        {
            if (isSliderBeginOnPhoto)
            {
                if (Mathf.Abs(mousePosition.x - mLastSingleTouchPos.x) > 100.0f)
                {
                    isSingleTouch = true;
                }
            }
        }

        /// <summary>
        /// A qualifying swipe steps the filter. A swipe to the right (positive dx) moves back by
        /// one and a swipe to the left moves forward, skipping locked filters. Index 0 clears the
        /// filter. Otherwise the key is zero-padded, so index 3 becomes "Filter_03" and index 10
        /// becomes "Filter_10". The result is applied and the list is refreshed so it shows the new
        /// selection.
        /// </summary>
        protected void OnSingelTouchEnd(Vector2 mousePosition)
        {
            isSliderBeginOnPhoto = false;
            if (isSingleTouch && isCanChangeFilter)
            {
                isSingleTouch = false;
                Debug.Log("<color=red>  mousePosition.x - mLastSingleTouchPos.x  </color>" + (mousePosition.x - mLastSingleTouchPos.x));
                int xx = mousePosition.x - mLastSingleTouchPos.x > 0 ? (-1) : 1;
                mFilterIndex = GetUnLockFiterIndex(mFilterIndex, xx);

                if (mFilterIndex == 0)
                {
                    OnNoneImageBlend();
                    mPhotoKeyDic["Filter"] = string.Empty;
                }
                else
                {
                    string filterKey = string.Empty;
                    if (mFilterIndex >= 10)
                    {
                        filterKey = "Filter_" + mFilterIndex;
                    }
                    else
                    {
                        filterKey = "Filter_0" + mFilterIndex;
                    }

                    if (!mPhotoKeyDic["Filter"].Equals(filterKey))
                    {
                        mPhotoKeyDic["Filter"] = filterKey;
                    }
                }

                AddFilter(mPhotoKeyDic["Filter"]);
                mScrollContainer.RefreshCurScrollList();
            }
        }

        protected void OnDoubleTouchBegin(Vector2 mousePosition, float simulateDis)
        {
        }
        protected void OnDoubleMoving(Vector2 mousePosition, float simulateDis)
        {
        }
        protected void OnDoubleTouchEnd(Vector2 mousePosition, float simulateDis)
        {
        }

        /// <summary>
        /// Remembers which root was touched and picks the character from the name of its first
        /// child. If the other character is in a shared "commove" animation, that character is sent
        /// to idle, so that one character cannot keep posing alone in a two-person pose. The
        /// touched character's arrow then starts pulsing.
        /// </summary>
        protected void OnTouchModelBegin(P001UGUIEventDelegate sender)
        {
            mLastSingleTouchObj = sender.gameObject;
            if (mLastSingleTouchObj != null)
            {
                Transform child = mLastSingleTouchObj.transform.GetChild(0);
                if (child.name == GameObjectName.Princess.ToString())
                {
                    ArrowShow(mPrincessArrow);
                    Debug.Log(" <color=red>  mPrincess.mCustomAnimator.currentName </color> " + mPrincess.mCustomAnimator.currentName);
                    if (mPrincess.mCustomAnimator.currentName.Contains("commove"))
                    {
                        mPrince.PlayIdleAnimation();
                    }
                }
                else
                {
                    Debug.Log(" <color=red>  mPrince.mCustomAnimator.currentName </color> " + mPrince.mCustomAnimator.currentName);
                    if (mPrince.mCustomAnimator.currentName.Contains("commove"))
                    {
                        mPrincess.PlayIdleAnimation();
                    }
                    ArrowShow(mPrinceArrow);
                }
            }
        }

        /// <summary>
        /// While dragging, a ray from the main camera through the pointer is tested only against
        /// the "Walk" layer, up to 10000 units. Only a hit on the Plane object counts: the
        /// character's nav agent is enabled, the walk animation plays and the agent is sent to the
        /// hit point.
        /// </summary>
        protected void OnTouchModelMoving(P001UGUIEventDelegate sender, Vector2 delta)
        {
            if (mLastSingleTouchObj != null)
            {
                Transform child = mLastSingleTouchObj.transform.GetChild(0);
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                RaycastHit hit;
                if (Physics.Raycast(ray, out hit, 10000f, 1 << LayerMask.NameToLayer("Walk")))
                {
                    Debug.Log("射线检测    " + hit.collider.gameObject.name);
                    if (hit.collider.gameObject.name == GameObjectName.Plane.ToString())
                    {
                        if (child.name == GameObjectName.Princess.ToString())
                        {
                            child.GetComponent<P001PrincessRole>().PlayWalkAnimation();
                            child.GetComponent<P001PrincessRole>().agent.enabled = true;
                            child.GetComponent<P001PrincessRole>().agent.SetDestination(hit.point);
                        }
                        else
                        {
                            child.GetComponent<P001PrinceRole>().PlayWalkAnimation();
                            child.GetComponent<P001PrinceRole>().agent.enabled = true;
                            child.GetComponent<P001PrinceRole>().agent.SetDestination(hit.point);
                        }
                        Debug.Log("移动       " + hit.point);
                    }
                }
            }
        }

        /// <summary>
        /// Ends a drag. The agent is disabled so the character stops where it is, idle plays and
        /// the arrow fades out. The remembered object is cleared even when no drag was in progress.
        /// </summary>
        protected void OnTouchModelEnd(P001UGUIEventDelegate sender)
        {
            if (mLastSingleTouchObj != null)
            {
                Transform child = mLastSingleTouchObj.transform.GetChild(0);
                if (child.name == GameObjectName.Princess.ToString())
                {
                    child.GetComponent<P001PrincessRole>().agent.enabled = false;
                    child.GetComponent<P001PrincessRole>().PlayIdleAnimation();
                    ArrowHide(mPrincessArrow);
                }
                else
                {
                    child.GetComponent<P001PrinceRole>().agent.enabled = false;
                    child.GetComponent<P001PrinceRole>().PlayIdleAnimation();
                    ArrowHide(mPrinceArrow);
                }
            }
            mLastSingleTouchObj = null;
        }

        /// <summary>
        /// After a purchase, a heart is no longer needed, so the session is marked as allowed
        /// without spending a heart.
        /// </summary>
        protected override void OnNotityPurchased()
        {
            base.OnNotityPurchased();
            if (Common.IsInAppPurchased() || Common.IsDatePurchased())
            {
                heartEnough = true;
                WJUtils.UmengEvent("gameInPlay", PageNumber.P001.ToString());
            }
        }
        protected override void OnNotityGetFree(string getFreeLockKey, int rewarded)
        {
            base.OnNotityGetFree(getFreeLockKey, rewarded);
            if (OnClickGetFree != null)
            {
                OnClickGetFree(getFreeLockKey);
            }
        }
        /// <summary>
        /// If the store closes while hearts are still short, the blocking dialog is shown again, so
        /// play cannot start until the player leaves or a purchase sets heartEnough. Subscribers
        /// are then told which lock key was involved.
        /// </summary>
        protected override void OnNotityStoreHide(string _lockKey)
        {
            if (!heartEnough)
            {
                HintDialog_Store.CreateDialog(this, mUIRoot, delegate
                {
                    RandomGotoScene();
                },
                delegate
                {
                    GotoScene(PageNumber.P000.ToString(), "LoadingScene");
                });
            }

            if (OnClickStoreHide != null)
            {
                OnClickStoreHide(_lockKey);
            }
        }

        /// <summary>
        /// Applies a list pick and records its key under its type. Keys follow "Type_N", and N is
        /// parsed as the index or variant. For example, "FMove_3" plays princess pose 3.
        /// </summary>
        public void OnItemNormalClick(UIMiniScrollItem sender)
        {
            string typeStr = sender.itemData.Type;
            string itemKey = sender.itemData.key;

            if (itemKey != "Picicon_01")
            {
                mPhotoKeyDic[typeStr] = itemKey;
            }
            else
            {
                mPhotoKeyDic[typeStr] = itemKey;
            }

            if (typeStr == "FMove")
            {
                int commonMoveIndex = int.Parse(itemKey.Split('_')[1]);
                mPrincess.PlaySingleAnimation(commonMoveIndex);

                if (mPrince.IsPlayCommonAni)
                {
                    mPrince.PlayIdleAnimation();
                }

                // The voice line rotates through the four clips, and the shared click sound
                // follows.
                Common.PlaySoundEffect(mLibbyTakePhotoSoundKeys[mLibbyTakePhotoSoundCount % mLibbyTakePhotoSoundKeys.Length]);
                mLibbyTakePhotoSoundCount++;
                Common.PlaySoundEffect("general:004");
            }
            else if (typeStr == "ManMove")
            {
                int commonMoveIndex = int.Parse(itemKey.Split('_')[1]);
                mPrince.PlaySingleAnimation(commonMoveIndex);
                if (mPrincess.IsPlayCommonAni)
                {
                    mPrincess.PlayIdleAnimation();
                }

                Common.PlaySoundEffect(mEyreTakePhotoSoundKeys[mEyreTakePhotoSoundCount % mEyreTakePhotoSoundKeys.Length]);
                mEyreTakePhotoSoundCount++;
                Common.PlaySoundEffect("general:004");
            }
            else if (typeStr == "Commove") // 公共动作
            {
                Common.PlaySoundEffect("general:004");

                // A shared pose needs both characters back in their starting layout. Agents are
                // disabled, rotations cleared and both roots returned to their original positions,
                // facing 180 degrees about Y. Both characters then play the same index.
                mPrincess.agent.enabled = false;
                mPrince.agent.enabled = false;
                mPrincess.transform.localEulerAngles = Vector3.zero;
                mPrince.transform.localEulerAngles = Vector3.zero;
                mPrinceRoot.transform.localPosition = mPrinceRootOriginPos;
                mPrincessRoot.transform.localPosition = mPrincessRootOriginPos;
                mPrinceRoot.transform.localEulerAngles = new Vector3(0, 180.0f, 0);
                mPrincessRoot.transform.localEulerAngles = new Vector3(0, 180.0f, 0);

                int commonMoveIndex = int.Parse(itemKey.Split('_')[1]);
                mPrincess.PlayAllAnimation(commonMoveIndex);
                mPrince.PlayAllAnimation(commonMoveIndex);
            }
            else if (typeStr == "PhotoBg")
            {
                Common.ShowParticles("Particles/p001_Photo/gfx108_bgchange", mUIRoot, 5, false);
                Common.PlaySoundEffect("general:006");
                // "PhotoBg_01" swaps the painted backgrounds for the rear device camera feed. Any
                // other background first shuts the camera feed off if it is running. Keys 02, 03
                // and 04 then activate backGround1, backGround2 and backGround3 respectively.
                if (itemKey == "PhotoBg_01")
                {
                    backGround1.gameObject.SetActive(false);
                    backGround2.gameObject.SetActive(false);
                    backGround3.gameObject.SetActive(false);
                    mCamDeviceController.gameObject.SetActive(true);
                    mCamDeviceController.ShowWebCamera(CamDeviceController.E_CamDeviceType.eRear);
                }
                else
                {
                    if (mCamDeviceController.gameObject.activeSelf)
                    {
                        mCamDeviceController.gameObject.SetActive(false);
                        mCamDeviceController.HideWebCamera();
                    }
                    if (itemKey == "PhotoBg_02")
                    {
                        backGround1.gameObject.SetActive(true);
                        backGround2.gameObject.SetActive(false);
                        backGround3.gameObject.SetActive(false);
                    }
                    else if (itemKey == "PhotoBg_03")
                    {
                        backGround1.gameObject.SetActive(false);
                        backGround2.gameObject.SetActive(true);
                        backGround3.gameObject.SetActive(false);
                    }
                    else if (itemKey == "PhotoBg_04")
                    {
                        backGround1.gameObject.SetActive(false);
                        backGround2.gameObject.SetActive(false);
                        backGround3.gameObject.SetActive(true);
                    }
                }
            }
            else if (typeStr == "Particle")
            {
                // Particle picks accumulate: each key is remembered once for later replay. Its
                // effect is spawned from "gfx108_photo0" plus N on the first pick and re-enabled
                // and replayed after that.
                if (mSelectedParticlesDic.ContainsKey(itemKey) == false) 
                {
                    mSelectedParticlesDic.Add(itemKey, sender);
                }

                if (mBgParticleDic.ContainsKey(itemKey) == false)
                {
                    int xx = int.Parse(itemKey.Split('_')[1]);
                    string item = "Particles/p001_Photo/gfx108_photo0" + xx;

                    ParticleSystem temParticle = Common.ShowParticles(item, mEffect);
                    temParticle.Play();
                    mBgParticleDic.Add(itemKey, temParticle);
                }
                else
                {
                    ParticleSystem temParticle = mBgParticleDic[itemKey];
                    temParticle.gameObject.SetActive(true);
                    temParticle.Play();
                }
            }
            else if (typeStr == "Filter")
            {
                Common.PlaySoundEffect("general:004");
                int type = int.Parse(itemKey.Split('_')[1]);
                mFilterIndex = type;
                AddFilter(itemKey);
            }
            else if (typeStr == "Picicon")
            {
                // "Picicon_01" acts as an undo: it sends the most recently added sticker flying
                // out. Any other sticker is added only while the count is below PiciconMax; at the
                // cap a different sound plays instead.
                if (itemKey == "Picicon_01")
                {
                    if (mPiciconList.Count > 0)
                    {
                        UIPicIconDragIcon pidi = mPiciconList[mPiciconList.Count - 1].GetComponent<UIPicIconDragIcon>();
                        pidi.PiciconFlyOut(pidi.gameObject);
                    }
                }
                else
                {
                    if (mPiciconList.Count < PiciconMax)
                    {
                        Common.PlaySoundEffect("general:004");
                        CreateRandomPicicon(sender);
                    }
                    else
                    {
                        Common.PlaySoundEffect("general:019");
                    }
                }
            }
        }

        /// <summary>
        /// Places a new sticker. It draws a random texture coordinate in [0,1]x[0,1] until the
        /// coordinate is unused, takes a pooled sticker or instantiates one, and tweens it over 0.3
        /// s from the list icon to the matching spot around mPiciconBasePos. Dragging is off during
        /// the tween and is turned on when it completes.
        /// </summary>
        private void CreateRandomPicicon(UIMiniScrollItem sender)
        {
            float midX = UnityEngine.Random.Range(0, 1f);
            float midY = UnityEngine.Random.Range(0, 1f);
            Vector2 piciconMid = new Vector2(midX, midY);

            while (mPiciconHadDic.ContainsValue(piciconMid))
            {
                midX = UnityEngine.Random.Range(0, 1f);
                midY = UnityEngine.Random.Range(0, 1f);
                piciconMid = new Vector2(midX, midY);
            }
            Debug.Log("纹理坐标" + piciconMid);

            GameObject picicon = null;

            if (GetUIPiciconListItem(out picicon))
            {
                picicon.SetActive(true);
            }
            else
            {
                picicon = WJUtils.InstantiatePrefab("UI/P001/Deco", mUIPiciconContainer);
                UIPiciconList.Add(picicon);
            }
            picicon.transform.localScale = Vector3.one * 0.6f;
            picicon.transform.position = sender.mIcon.transform.position;
            picicon.transform.rotation = Quaternion.Euler(Vector3.zero);
            picicon.GetComponent<DragObject>().CanDragMove = false;

            // Maps the coordinate into a 589.74 x 441.14 area centred on the base position. For
            // example, (0.75, 0.25) gives an offset of (+147.435, -110.285).
            Vector3 target = mPiciconBasePos.transform.localPosition + new Vector3((midX - 0.5f) * 589.74f, (midY - 0.5f) * 441.14f, 0.0f);

            picicon.transform.DOLocalMove(target, 0.3f).OnComplete(() =>
            {
                picicon.GetComponent<DragObject>().CanDragMove = true;
                picicon.GetComponent<PiciconShow>().RotateShow();
            });

            picicon.GetComponent<Image>().sprite = GameUtils.GetAtlasByType(ScrollTypeTemplate.Tem(sender.itemData.Type).Type).GetSprite(sender.itemData.IconDrag);
            picicon.GetComponent<Image>().SetNativeSize();
            // The same coordinate is stored on the sticker. DownloadPhotoAfterPicIcon later reads
            // it back as hitPos to place the sticker on the photo quad.
            picicon.GetComponent<UIPicIconDragIcon>().SetHitTexCoord(piciconMid);
            picicon.transform.SetAsLastSibling();

            // The name embeds the coordinate, and the name is also the key in mPiciconHadDic, so a
            // reused pooled object under a new name adds a new entry.
            picicon.name = "picicon" + piciconMid;

            if (mPiciconHadDic.ContainsKey(picicon.name))
            {
                mPiciconHadDic[picicon.name] = piciconMid;
            }
            else
            {
                mPiciconHadDic.Add(picicon.name, piciconMid);
            }

            AddPiciconListItem(picicon);

            // Only the last child of the container, which is the newest sticker after
            // SetAsLastSibling, shows its rotate-and-scale box; every other sticker's box is
            // hidden.
            if (mUIPiciconContainer.transform.childCount >= 1)
            {
                for (int i = 0; i < mUIPiciconContainer.transform.childCount; ++i)
                {
                    if (i != mUIPiciconContainer.transform.childCount - 1)
                    {
                        mUIPiciconContainer.transform.GetChild(i).GetComponent<UIPicIconDragIcon>().mRotateAndScaleBox.gameObject.SetActive(false);
                    }
                    else
                    {
                        mUIPiciconContainer.transform.GetChild(i).GetComponent<UIPicIconDragIcon>().mRotateAndScaleBox.gameObject.SetActive(true);
                    }
                }
            }
        }

        /// <summary>
        /// Deselects a list item and clears its category in mPhotoKeyDic. The category-specific
        /// undo follows: poses return to idle, the background goes back to the default PhotoBg_02,
        /// a particle is stopped and forgotten, and the filter is removed. "Picicon_01" records
        /// itself and flies out the newest sticker, as a normal click would.
        /// </summary>
        public void OnItemSelectedClick(UIMiniScrollItem sender)
        {
            string typeStr = sender.itemData.Type;
            string itemKey = sender.itemData.key;
            mPhotoKeyDic[typeStr] = string.Empty;
            if (typeStr == "FMove")
            {
                mPrincess.PlayIdleAnimation();
                if (mPrince.IsPlayCommonAni)
                {
                    mPrince.PlayIdleAnimation();
                }
            }
            else if (typeStr == "ManMove")
            {
                mPrince.PlayIdleAnimation();
                if (mPrincess.IsPlayCommonAni)
                {
                    mPrincess.PlayIdleAnimation();
                }
            }
            else if (typeStr == "Commove")
            {
                mPrincess.PlayIdleAnimation();
                mPrince.PlayIdleAnimation();
            }
            else if (typeStr == "PhotoBg")
            {
                if (itemKey == "PhotoBg_01")
                {
                    mCamDeviceController.gameObject.SetActive(false);
                    mCamDeviceController.HideWebCamera();
                }
                mPhotoKeyDic[typeStr] = "PhotoBg_02";
                backGround1.gameObject.SetActive(true);
                backGround2.gameObject.SetActive(false);
                backGround3.gameObject.SetActive(false);
            }
            else if (typeStr == "Particle")
            {
                Common.PlaySoundEffect("general:004");
                mSelectedParticlesDic.Remove(itemKey);
                if (mBgParticleDic.ContainsKey(itemKey))
                {
                    ParticleSystem item = mBgParticleDic[itemKey];
                    item.Stop();
                    item.gameObject.SetActive(false);
                    sender.CurState = UIMiniScrollItem.ItemState.Normal;
                }
            }
            else if (typeStr == "Filter")
            {
                AddFilter(string.Empty);
            }
            else if (typeStr == "Picicon")
            {
                if (itemKey == "Picicon_01")
                {
                    mPhotoKeyDic[typeStr] = itemKey;
                    if (mPiciconList.Count > 0)
                    {
                        UIPicIconDragIcon pidi = mPiciconList[mPiciconList.Count - 1].GetComponent<UIPicIconDragIcon>();
                        pidi.PiciconFlyOut(pidi.gameObject);
                    }
                }
            }
        }

        /// <summary>添加到贴纸集合.</summary>
        /// <param name="picicon">贴纸.</param>
        public void AddPiciconListItem(GameObject picicon)
        {
            mPiciconList.Add(picicon);
        }

        /// <summary>从集合中移除此贴纸.</summary>
        /// <param name="picicon">贴纸.</param>
        public void RemovePiciconListItem(GameObject picicon)
        {
            // When the last sticker is removed, the list object is replaced by a fresh empty one.
            mPiciconList.Remove(picicon);
            Debug.Log("<color=yellow> mPiciconList.Count  </color>" + mPiciconList.Count);
            if (mPiciconList.Count == 0)
            {
                mPiciconList = new List<GameObject>();
                mPiciconList.Clear();
            }
        }

        /// <summary>设置是否是拖拽贴纸.</summary>
        /// <param name="enable">If set to <c>true</c> `通知UIScrollReme不响应`.</param>
        public void SetIsDragScrollOrDragpic(bool enable)
        {
            isDragScrollOrDragPic = enable;
        }

        /// <summary>设置更改背景前的遮罩.</summary>
        /// <param name="enable">If set to <c>true</c>.</param>
        public void SetBackColliderEnable(bool enable)
        {
            mBackCollider.gameObject.SetActive(enable);
        }

        /// <summary>
        /// Order matters here. OnNotifySnapshotBefore hides the overlay UI, the main camera is
        /// captured into photoTex, and the watermark step then calls back into
        /// OnNotifySnapshotAfter to restore the UI and open the snapshot panel.
        /// </summary>
        protected void DoP001Snapshot()
        {
            Debug.Log("   拍照    ");
            Common.PlaySoundEffect("general:008");
            OnNotifySnapshotBefore();
            photoTex = WJUtils.CaptureScreen(Camera.main, false);
            WJUtils.AppendWatermarkTemplate(mSnapshotWaterMark, delegate (Texture2D tex2d)
            {
                OnNotifySnapshotAfter();
                WJUtils.UmengEvent("useCamera"); // 拍照
            }, 0.1f, -10);
        }

        public override void OnNotifySnapshotBefore()
        {
            base.OnNotifySnapshotBefore();
            // Drops the UI canvas to sorting order 0 and hides the menu, scroll container,
            // snapshot panel and camera button, so none of them appear in the captured frame. Any
            // touch trail is stopped and hidden for the same reason.
            mUIRoot.GetComponent<Canvas>().sortingOrder = 0;
            mGameMenu.SetActive(false);
            mScrollContainer.gameObject.SetActive(false);
            mP001SnapshotUI.gameObject.SetActive(false);
            mTakePhotoBtn.gameObject.SetActive(false);


            if (sliderParticle != null)
            {
                CancelSlider(true);
                sliderParticle.Stop();
                sliderParticle.gameObject.SetActive(false);
            }

            WJUtils.ReleaseLastScreenshot();
        }
        /// <summary>
        /// Restores the UI after capture but keeps the camera button hidden. It starts
        /// P001SnapshotShow, which assigns the captured texture and enters editing mode. The touch
        /// trail object is re-activated but left stopped.
        /// </summary>
        public override void OnNotifySnapshotAfter()
        {
            base.OnNotifySnapshotAfter();
            mGameMenu.SetActive(true);
            mUIRoot.GetComponent<Canvas>().sortingOrder = mOriginSortingOrde;
            mTakePhotoBtn.gameObject.SetActive(false);
            mScrollContainer.gameObject.SetActive(true);
            StartCoroutine(P001SnapshotShow());
            if (sliderParticle != null)
            {
                sliderParticle.gameObject.SetActive(true);
                sliderParticle.Stop();
                CancelSlider(false);
            }
        }

        /// <summary>
        /// Waits one frame, then shows photoTex on both the snapshot photo and the photo-camera
        /// quad, so the editor and the export render start from the same image.
        /// </summary>
        IEnumerator SaveCaptureTexToPersistent()
        {
            yield return null;

            mPhoto.GetComponent<Renderer>().material.mainTexture = photoTex;
            mPhotoQuad.GetComponent<Renderer>().material.mainTexture = photoTex;
        }

        IEnumerator P001SnapshotShow()
        {
            yield return SaveCaptureTexToPersistent();
            mTakePhotoBtn.gameObject.SetActive(false);
            mP001SnapshotUI.SetActive(true);
            mPhotoTimeLine.PlayTimeline("SnapshotBG_p001_openTimeline", null, UnityEngine.Playables.DirectorWrapMode.None);

            // A fresh list is used so that stickers from a previous session are not counted in
            // this one.
            mPiciconList = new List<GameObject>();

            yield return new WaitForSeconds(0.1f);
            StartCoroutine(EnterPhotoShopStep());
        }

        /// <summary>
        /// Plays the closing timeline. Only when it finishes is the camera button restored, the
        /// screenshot released, both photo textures cleared and the panel hidden.
        /// </summary>
        protected void P001SnapshotUIHide()
        {
            mPhotoTimeLine.PlayTimeline("SnapshotBG_p001_closeTimeline", delegate (TimelineManager aa)
            {
                mTakePhotoBtn.gameObject.SetActive(true);
                PhotoEnterScene();
                WJUtils.ReleaseLastScreenshot();
                mPhoto.GetComponent<Renderer>().material.mainTexture = null;
                mPhotoQuad.GetComponent<Renderer>().material.mainTexture = null;
                mP001SnapshotUI.SetActive(false);
            }, UnityEngine.Playables.DirectorWrapMode.None);
        }

        /// <summary>
        /// Marks the camera button as used, which stops PlayCameraFingerTip from showing its hint
        /// again, hides the button's particles and takes the shot.
        /// </summary>
        protected void OnClickTakePhotoBtn()
        {
            Debug.Log("   拍照11111111111111111    ");
            isClickCameraBtn = true;
            StopCameraFignerTip();
            photoBtnParticles.Stop();
            photoBtnParticles.gameObject.SetActive(false);
            DoP001Snapshot();
            WJUtils.UmengEvent("takeaphoto", new string[] { "TakePhoto_" });
        }

        /// <summary>
        /// Rebuilds the sticker layout in the photo-camera panel. Each active UI sticker gets a
        /// pooled or new sprite decal. Its stored coordinate is mapped to quad space as (u - 0.5) *
        /// quad scale, and its rotation is copied and its scale multiplied by 0.165. A sticker at
        /// UI scale 0.6 therefore becomes 0.099. The panel's container is first re-centred in X and
        /// Y.
        /// </summary>
        protected void DownloadPhotoAfterPicIcon(string buttonName)
        {
            GameObject container = WJUtils.FindGameObjectByName(mPhotoPanel, GameObjectName.Container.ToString());
            container.transform.localPosition = new Vector3(0, 0, container.transform.localPosition.z);
            
            if (mUIPiciconContainer.transform.childCount > 0)
            {
                for (int i = 0; i < mUIPiciconContainer.transform.childCount; ++i)
                {
                    GameObject midGo = mUIPiciconContainer.transform.GetChild(i).gameObject;
                    if (midGo.activeSelf)
                    {
                        Vector2 midUV = midGo.GetComponent<UIPicIconDragIcon>().hitPos;
                        Vector3 uvWorldPos = new Vector3();
                        Debug.Log("<color=red> 相机的Size   =======================  " + mPhotoCamera.orthographicSize);
                        uvWorldPos.x = (midUV.x - 0.5f) * mPhotoQuad.transform.localScale.x;
                        uvWorldPos.y = (midUV.y - 0.5f) * mPhotoQuad.transform.localScale.y;
                        uvWorldPos.z = 0f;
                        Debug.Log(" uvWorldPos   =======================  " + uvWorldPos);

                        GameObject picInPhoto = null;

                        if (GetPicIconInPhotoListItem(out picInPhoto))
                        {
                            picInPhoto.SetActive(true);
                        }
                        else
                        {
                            picInPhoto = WJUtils.InstantiatePrefab("UI/P001/DecoInPhoto", container);
                            PicIconInPhotoList.Add(picInPhoto);
                        }

                        picInPhoto.GetComponent<SpriteRenderer>().sprite = midGo.GetComponent<Image>().sprite;
                        picInPhoto.transform.localPosition = uvWorldPos;
                        picInPhoto.transform.localEulerAngles = midGo.transform.localEulerAngles;

                        picInPhoto.transform.localScale = new Vector3(
                            midGo.transform.localScale.x * 0.165f,
                            midGo.transform.localScale.y * 0.165f, 1);

                    }
                }
            }
            StartCoroutine(SavePhotoAfterPicIcon(buttonName));
        }

        /// <summary>
        /// Bakes the filtered image: photoTex is drawn through the photo material into mRenderTex,
        /// read back into a new Texture2D and shown on the quad. Scene touch is disabled
        /// afterwards.
        /// </summary>
        IEnumerator PhotoQuadShowPicture()
        {
            yield return null;
            Texture2D newTex = new Texture2D(mRenderTex.width, mRenderTex.height);
            Graphics.Blit(photoTex, mRenderTex, mPhoto.GetComponent<Renderer>().material);
            RenderTexture.active = mRenderTex;
            newTex.ReadPixels(new Rect(0, 0, mRenderTex.width, mRenderTex.height), 0, 0);
            newTex.Apply();
            mPhotoQuad.GetComponent<Renderer>().material.mainTexture = newTex;

            SetSceneTouchEnable(false);
        }

        /// <summary>
        /// The 0.2 s wait gives the photo camera time to render the decals placed by
        /// DownloadPhotoAfterPicIcon. Its target texture is then read into an RGB24 texture, which
        /// replaces any earlier "paper" file in persistent storage.
        /// </summary>
        IEnumerator SavePhotoAfterPicIcon(string buttonName)
        {
            yield return new WaitForSeconds(0.2f);
            RenderTexture rtt = mPhotoCamera.targetTexture;
            RenderTexture.active = rtt;
            Texture2D png = new Texture2D(rtt.width, rtt.height, TextureFormat.RGB24, false);
            png.ReadPixels(new Rect(0, 0, rtt.width, rtt.height), 0, 0);
            png.Apply();
            if (GameUtils.GetTextureForm("paper") != null)
            {
                GameUtils.RemoveTextureToPersistent("paper");
            }

            yield return new WaitForSeconds(0.02f);
            GameUtils.SaveTextureToPersistent(png, "paper");

            yield return new WaitForSeconds(0.02f);
            SetSceneTouchEnable(true);
           
            // The button name picks what happens to the saved file: share it, write it to the
            // system album, attach it to an email, or, for show, send a configured text plus the
            // path. The show case goes through a dialog first when progress data asks for it.
            if (buttonName == "ButtonShare")
            {
                WJUtils.SharePhoto(GameUtils.GetTextureToPersistentPath("paper"), string.Empty, "YOUR_FACEBOOK_APP_ID");
                WJUtils.UmengEvent("sharePhoto"); // 分享拍照
            }
                       
            else if (buttonName == "ButtonPhotos")
            {
                WJUtils.SaveTextureToSystemAlbum(GameUtils.GetTextureForm("paper"), "Princess Libby's Royal Ball – Crush with Lovely Prince");
                WJUtils.UmengEvent("SaveToPhotos");
                // 保存到相册
            }
                
            else if (buttonName == "ButtonEmail") 
            {
                WJUtils.SendEMail("|Princess Libby's Royal Ball – Crush with Lovely Prince!|Look at the best app for you!\n\nIt's the funnest Kids game.\n\nHere is a link to Princess Libby's Royal Ball – Crush with Lovely Prince in the App Store: https://apps.example/princess-royal-ball|" + GameUtils.GetTextureToPersistentPath("paper"));
            }
               
            else if (buttonName == "ButtonShow")
            {
                if (GameProgressData.Instance.IsPopShowDialog())
                {
                    Common.PlaySoundEffect("libbyvo:021");

                    ShowFrameDialog.ShowDialog(delegate
                    {
                        TextConfig temConfig = TextConfig.Tem("libbyshow");
                        WJUtils.SendEMail(temConfig.text + GameUtils.GetTextureToPersistentPath("paper"));
                    });
                }
                else
                {
                    TextConfig temConfig = TextConfig.Tem("libbyshow");
                    WJUtils.SendEMail(temConfig.text + GameUtils.GetTextureToPersistentPath("paper"));
                }
                WJUtils.UmengEvent("joinashow", new string[] { "JoinShow_" });
            }

            // Every decal in the photo panel is returned to the pool after export, so the next
            // export starts from the current UI stickers only.
            GameObject container = WJUtils.FindGameObjectByName(mPhotoPanel, GameObjectName.Container.ToString());
            for (int i = 0; i < container.transform.childCount; i++)
            {
                // 销毁贴纸
                P001Scene.DestroyPicIconInPhotoListItem(container.transform.GetChild(i).gameObject);
            }
        }

        /// <summary>
        /// Allocated lazily at the size of the captured photo.
        /// </summary>
        private Texture2D tempTexture;
        /// <summary>
        /// Applies or clears a filter by key. An empty key sets the blend to 0 and stops every
        /// filter particle. Otherwise N from "Filter_N" selects the overlay texture
        /// "p001_filtericon" (zero-padded below 10). That texture is blended at full strength on
        /// both photo materials, and the matching filter particle is created once and left as the
        /// only active one.
        /// </summary>
        protected void AddFilter(string filter)
        {
            if (tempTexture == null)
            {
                tempTexture = new Texture2D(photoTex.width, photoTex.height);
            }
            if (photoTex != null)
            {
                Debug.Log("  添加滤镜     ");
                Debug.Log("    filter   " + filter);
                if (filter == string.Empty)
                {
                    OnNoneImageBlend();

                    foreach (KeyValuePair<string, ParticleSystem> temKV in mFilterParticleDic)
                    {
                        mFilterParticleDic[temKV.Key].Stop();
                        mFilterParticleDic[temKV.Key].gameObject.SetActive(false);
                    }
                }
                else
                {
                    int xx = int.Parse(filter.Split('_')[1]);
                    string icon = string.Empty;

                    if (xx >= 10)
                    {
                        icon = "UI/Texture/p001_filtericon" + xx;
                    }
                    else
                    {
                        icon = "UI/Texture/p001_filtericon0" + xx;
                    }
                    OnImageBlend(photoTex, Resources.Load<Texture>(icon));

                    ParticleSystem tempParticle = null;
                    if (mFilterParticleDic.ContainsKey(filter))
                    {
                        tempParticle = mFilterParticleDic[filter];
                    }
                    else
                    {
                        string item = string.Empty;
                        if (xx >= 10)
                        {
                            item = "Particles/p001_Photo/gfx109_filter" + xx;
                        }
                        else
                        {
                            item = "Particles/p001_Photo/gfx109_filter0" + xx;
                        }
                        tempParticle = Common.ShowParticles(item, mFilterEffect);
                        mFilterParticleDic.Add(filter, tempParticle);
                    }
                    foreach (KeyValuePair<string, ParticleSystem> temKV in mFilterParticleDic)
                    {
                        if (temKV.Key == filter)
                        {
                            mFilterParticleDic[temKV.Key].gameObject.SetActive(true);
                            mFilterParticleDic[temKV.Key].Play();
                        }
                        else
                        {
                            mFilterParticleDic[temKV.Key].Stop();
                            mFilterParticleDic[temKV.Key].gameObject.SetActive(false);
                        }
                    }
                }
                lastFilter = filter;
            }
        }

        /// <summary>
        /// Renders captureTexture through the blend shader into a temporary ARGB32 render target of
        /// the same size and reads the result into blendTexure. The caller's texture must be at
        /// least that size. The previously active render target is restored, and the temporary
        /// target and material are destroyed.
        /// </summary>
        protected void OnImageBlend(Texture captureTexture, Texture clearTexture, float blend, ref Texture2D blendTexure)
        {
            Material blendMat = new Material(Shader.Find("LB/Test/TestBlendShaderNew"));
            blendMat.SetTexture("_MainTex", captureTexture);
            blendMat.SetTexture("_BlendTex", clearTexture);
            blendMat.SetFloat("_Blend", blend);

            Texture tmpText = blendMat.GetTexture("_MainTex");
            RenderTexture orignalRT = RenderTexture.active;
            RenderTexture rt = new RenderTexture(tmpText.width, tmpText.height, 0, RenderTextureFormat.ARGB32);
            rt.Create();
            RenderTexture.active = rt;
            GL.PushMatrix();
            GL.LoadPixelMatrix(0, rt.width, rt.height, 0);
            Graphics.DrawTexture(new Rect(0, 0, tmpText.width, tmpText.height), tmpText, blendMat);
            GL.PopMatrix();

            Texture2D savetext = blendTexure;
            savetext.ReadPixels(new Rect(0, 0, rt.width, rt.height), 0, 0, false);
            savetext.Apply();

            RenderTexture.active = orignalRT;
            rt.Release();
            Destroy(rt);
            Destroy(blendMat);
        }

        /// <summary>
        /// Sets the capture as "_MainTex" and the overlay as "_BlendTex" with "_Blend" at 1, on the
        /// photo and on the quad. Both materials have to agree, so the editor view and the exported
        /// photo show the same filter.
        /// </summary>
        protected Texture OnImageBlend(Texture captureTexture, Texture clearTexture)
        {
            Material imageMat = mPhoto.GetComponent<Renderer>().material;
            imageMat.SetTexture("_MainTex", captureTexture);
            imageMat.SetTexture("_BlendTex", clearTexture);
            imageMat.SetFloat("_Blend", 1);

            Material quadMat = mPhotoQuad.GetComponent<Renderer>().material;
            quadMat.SetTexture("_MainTex", captureTexture);
            quadMat.SetTexture("_BlendTex", clearTexture);
            quadMat.SetFloat("_Blend", 1);
            return imageMat.GetTexture("_MainTex");
        }

        /// <summary>
        /// Only the blend weight is set to 0. The textures stay bound, so a later OnImageBlend call
        /// overwrites them.
        /// </summary>
        protected void OnNoneImageBlend()
        {
            Material imageMat = mPhoto.GetComponent<Renderer>().material;
            imageMat.SetFloat("_Blend", 0);

            Material quadMat = mPhotoQuad.GetComponent<Renderer>().material;
            quadMat.SetFloat("_Blend", 0);
        }


        /// <summary>
        /// Fades the arrow's alpha from its current value to 1 over 0.5 s, back and forth
        /// indefinitely. The tween id is the arrow object, which lets ArrowHide kill exactly this
        /// tween.
        /// </summary>
        protected void ArrowShow(GameObject arrow)
        {
            arrow.SetActive(true);
            DOTween.To(() => { return arrow.GetComponent<Renderer>().material.color; }, (color) =>
            {
                arrow.GetComponent<Renderer>().material.color = color;
            }, new Color(1, 1, 1, 1), 0.5f).SetLoops(-1, LoopType.Yoyo).SetId(arrow);
        }

        public void ArrowHide(GameObject arrow)
        {
            DOTween.Kill(arrow);
            arrow.GetComponent<Renderer>().material.color = new Color(1, 1, 1, 0);
            arrow.SetActive(false);
        }

        /// <summary>
        /// Steps the index by tempIndex and wraps it into 0 to 10, repeating until IsUnLockFilter
        /// accepts it. Negative values wrap with 10 - (10 - index) % 11, so -1 becomes 10 and -2
        /// becomes 9; 11 becomes 0. Index 0 is always accepted, so at least one index qualifies.
        /// </summary>
        protected int GetUnLockFiterIndex(int _filterIndex, int tempIndex)
        {
            int index = _filterIndex;
            index += tempIndex;
            if (index >= 0)
            {
                index %= 11;
            }
            else
            {
                index = 10 - (10 - index) % 11;
            }
            while (IsUnLockFilter(index) == false)
            {
                index += tempIndex;
                if (index >= 0)
                {
                    index %= 11;
                }
                else
                {
                    index = 10 - (10 - index) % 11;
                }
            }
            return index;


        }

        /// <summary>
        /// Index 0 (no filter) is always usable. Any other index is usable only if its list item
        /// exists and is in the NoneLock, Normal or Selected state; a missing item counts as
        /// locked.
        /// </summary>
        protected bool IsUnLockFilter(int _filterIndex)
        {
            if (_filterIndex == 0)
            {
                return true;
            }

            string filterKey = string.Empty;
            if (_filterIndex >= 10)
            {
                filterKey = "Filter_" + _filterIndex;
            }
            else
            {
                filterKey = "Filter_0" + _filterIndex;
            }
            UIPhotoItem tempItem = GetUIPhotoItemByItemStr("Filter", filterKey);
            if (tempItem != null)
            {
                if (tempItem.CurState == UIMiniScrollItem.ItemState.NoneLock || tempItem.CurState == UIMiniScrollItem.ItemState.Normal || tempItem.CurState == UIMiniScrollItem.ItemState.Selected)
                {
                    return true;
                }
            }
            return false;

        }

        /// <summary>
        /// Linear search of one type's scroll items for a key. The item is cast to UIPhotoItem and
        /// null is returned if the key is absent. The type must exist in LocationScrollItem.
        /// </summary>
        protected UIPhotoItem GetUIPhotoItemByItemStr(string tyepStr, string keyStr)
        {
            List<UIMiniScrollItem> itemList = mScrollContainer.LocationScrollItem[tyepStr];
            for (int i = 0; i < itemList.Count; i++)
            {
                if (itemList[i].itemData.key == keyStr)
                {
                    return (UIPhotoItem)itemList[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Leaving the editor starts the quit transition and the closing timeline together, then
        /// returns every UI sticker to the pool by deactivating it.
        /// </summary>
        protected void OnButtonClose()
        {
            StartCoroutine(QuitPhotoShopStep());
            Common.PlaySoundEffect("general:013");
            P001SnapshotUIHide();
            for (int i = 0; i < mUIPiciconContainer.transform.childCount; i++)
            {
                // 销毁贴纸
                DestroyUIPiciconListItem(mUIPiciconContainer.transform.GetChild(i).gameObject);
            }
        }

        /// <summary>
        /// The four sharing buttons share one path. Each first renders the stickers onto the photo
        /// panel, then saves and dispatches by the button's object name.
        /// </summary>
        protected void OnButtonClick(Button curButton)
        {
            string cc = curButton.name;
            switch (cc)
            {

                case "ButtonEmail":
                case "ButtonShare":
                case "ButtonShow":
                case "ButtonPhotos":
                    Common.PlaySoundEffect("general:004");
                    DownloadPhotoAfterPicIcon(cc);
                    break;
            }
        }

        /// <summary>
        /// Clearing the next button's listeners and disabling touch stops repeat taps. The scene
        /// change follows 3 seconds later.
        /// </summary>
        protected void OnButtonNext()
        {
            mNextButton.GetComponentInChildren<Button>().onClick.RemoveAllListeners();
            SetSceneTouchEnable(false);
            Invoke("GotoNextScene", 3.0f);
        }

        protected void GotoNextScene()
        {
            GotoScene(PageNumber.P000.ToString(), "LoadingScene");
            WJUtils.UmengEvent("gameFinishPlay", PageNumber.P001.ToString());
        }
        protected void GotoHome()
        {
            GotoScene(PageNumber.P000.ToString(), "LoadingScene");
        }

        /// <summary>找到可用的UIPicIcon.</summary>
        /// <returns><c>true</c>, if p icon in photo list item was gotten, <c>false</c> otherwise.</returns>
        /// <param name="uipiciconGo">out UIPicIcon.</param>
        public bool GetUIPiciconListItem(out GameObject uipiciconGo)
        {
            uipiciconGo = null;
            if (UIPiciconList.Count > 0)
            {
                for (int i = 0; i < UIPiciconList.Count; i++)
                {
                    if (!UIPiciconList[i].activeSelf)
                    {
                        uipiciconGo = UIPiciconList[i];
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>销毁UIPicIcon.放入对象池，不再使用.</summary>
        /// <param name="uipiciconGo">Push icon.</param>
        public void DestroyUIPiciconListItem(GameObject uipiciconGo)
        {
            uipiciconGo.SetActive(false);
        }

        /// <summary>找到可用的PicIconInPhoto.</summary>
        /// <returns><c>true</c>, if p icon in photo list item was gotten, <c>false</c> otherwise.</returns>
        /// <param name="piciconGo">out PicIconInPhoto.</param>
        public bool GetPicIconInPhotoListItem(out GameObject piciconGo)
        {
            piciconGo = null;
            if (PicIconInPhotoList.Count > 0)
            {
                for (int i = 0; i < PicIconInPhotoList.Count; i++)
                {
                    if (!PicIconInPhotoList[i].activeSelf)
                    {
                        piciconGo = PicIconInPhotoList[i];
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>销毁PicIconInPhoto.放入对象池，不再使用.</summary>
        /// <param name="piciconGo">Push icon.</param>
        public static void DestroyPicIconInPhotoListItem(GameObject piciconGo)
        {
            piciconGo.SetActive(false);
        }



        /// <summary>Plays the finger tip.</summary>
        /// <param name="typeStr">Type string.</param>
        public void PlayFingerTip(string typeStr)
        {
            if (typeStr == "Picicon")
            {
                mScrollContainerFingerTip.transform.localPosition = new Vector3(-168.6f, 28.9f, 0f);
            }
            else
            {
                mScrollContainerFingerTip.transform.localPosition = new Vector3(-168.6f, 133.7f, 0f);
            }
            mScrollContainerFingerTip.EnableTip = true;

        }
        /// <summary>Stops the finger tip.</summary>
        public void StopFingerTip()
        {
            mScrollContainerFingerTip.EnableTip = false;
            this.isFirstShowFinger = false;
            PlayCameraFingerTip();
        }

        /// <summary>
        /// The camera hint appears only while the list hint is off and the camera button has not
        /// been pressed yet.
        /// </summary>
        public void PlayCameraFingerTip()
        {
            if (!mScrollContainerFingerTip.EnableTip && !isClickCameraBtn)
            {
                mCameraFingerTip.EnableTip = true;
            }
        }

        public void StopCameraFignerTip()
        {
            mCameraFingerTip.EnableTip = false;
        }

        /// <summary>
        /// Clicks on the mask behind the photo and on the photo's event area are both routed to
        /// OnClcikMask.
        /// </summary>
        protected void InitMask()
        {
            P001UGUIEventDelegate maskSender = mMask.GetComponent<P001UGUIEventDelegate>();
            maskSender.OnClick += OnClcikMask;

            GameObject photoIvent = WJUtils.FindGameObjectByNameInAllChildren(mP001SnapshotUI, GameObjectName.PhotoEvent.ToString());
            P001UGUIEventDelegate photoSender = photoIvent.GetComponent<P001UGUIEventDelegate>();
            photoSender.OnClick += OnClcikMask;
        }

        /// <summary>
        /// A tap outside the stickers hides every sticker's rotate-and-scale box, leaving all
        /// stickers unselected.
        /// </summary>
        protected void OnClcikMask(P001UGUIEventDelegate sender)
        {
            if (mPiciconList.Count != 0)
            {
                for (int i = 0; i < mPiciconList.Count; i++)
                {
                    if (mPiciconList[i].GetComponent<UIPicIconDragIcon>() != null)
                    {
                        mPiciconList[i].GetComponent<UIPicIconDragIcon>().mRotateAndScaleBox.gameObject.SetActive(false);
                    }
                }
            }
        }
    }
    #endregion
}
