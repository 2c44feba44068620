/*
 * Runs a nail-decorating scene. On awake it finds the scene objects, records camera target
 * positions and nail points, and hooks up the brush, scroll container, store and progress bar
 * events. On start it restores the saved nail textures and rings from the game progress data.
 * After loading, a small state machine runs and is updated every frame, starting at "takeoff" (or
 * "nail" in test mode). Dragging the brush raycasts against the nail colliders to pick a finger,
 * moves the art camera to that finger and paints. Each new painted item key raises a heart
 * progress bar, and when the bar fills the next button appears. The first press of that button
 * saves the makeup and takes a photo, and the second calls RandomGotoScene.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.EventSystems;

namespace TORVILOR
{
    public class P014Scene : PBase
    {
        /// <summary>
        /// Values double as finger indices: FingerCamera0 to FingerCamera4 are 0 to 4. Their names
        /// are used verbatim as CameraMove targets, so they must match children of the CameraPos
        /// object. None (-1) means no finger has been picked.
        /// </summary>
        public enum E_CameraFingerAniType
        {
            None = -1,
            FingerCamera0,
            FingerCamera1,
            FingerCamera2,
            FingerCamera3,
            FingerCamera4
        }

        /// <summary>
        /// CameraMove sets HandCamera for the "HandCameraPos" target and FingerCamera for any other
        /// target name.
        /// </summary>
        public enum E_SelectedCameraState
        {
            FingerCamera,
            HandCamera,
            BackHandCamera
        }

        /// <summary>
        /// When true, InitLiteSM starts the state machine at "nail" instead of "takeoff".
        /// </summary>
        [SerializeField]
        bool test = false;

        [Header("道具入场动画参数")]
        public DoTweenParam mToolInAnimation;
        [Header("道具出场动画参数")]
        public DoTweenParam mToolOutAnimation;

        /// <summary>
        /// Whatever is assigned to these in the inspector is replaced in Initialize by lookups
        /// under the "Art" and "UI Root" objects.
        /// </summary>
        public GameObject mArt;
        public GameObject mUIRoot;
        public Camera mArtCamera;
        public Camera mUICamera;
        public GameObject mToolsRoot;

        //小动作需要的位置信息
        public GameObject mToolShowPos;
        public GameObject mToolHidePos;

        /// <summary>
        /// Created hidden in Initialize and shown by GameFinish once the heart progress bar fills.
        /// </summary>
        protected NextButton nextButton;

        [HideInInspector]
        public GameObject Hand_Root = null;
        [HideInInspector]
        public HandCtrl mHandCtrl;

        protected GameObject mCameraPos;

        protected HeartProgressBar mHeartProgressBar;
        /// <summary>
        /// Running sum of HeartProgressBarChangeValue increments. It can grow past 1, but the value
        /// passed to the bar is clamped to 0..1.
        /// </summary>
        protected float progressValue = 0;
        public ScrollContainer mScrollContatiner = null;
        /// <summary>
        /// Item keys that have already counted toward progress, so a repeated key adds nothing.
        /// </summary>
        protected List<string> checkFinish = new List<string>();
        /// <summary>
        /// Five entries in finger order, found as "location_01" to "location_05"; FingerPointList
        /// holds the matching "_ring" objects at the same indices.
        /// </summary>
        protected List<GameObject> nailPointList = new List<GameObject>();

        protected List<GameObject> fingerPointList = new List<GameObject>();

        /// <summary>
        /// Filled in InitHand with NailColliderBox_1 to NailColliderBox_5 in that order.
        /// SetBrushFingerTarget aims at index 2, the third box.
        /// </summary>
        protected List<BoxCollider> nailBoxColliderList = new List<BoxCollider>();
        protected bool nailBoxColliderEnable = true;
        /// <summary>
        /// Stays at -1 while the camera is at "HandCameraPos". Otherwise it holds the last digit of
        /// the finger target name, 0 to 4, and indexes CameraRotationArr.
        /// </summary>
        protected int cameraFingerIndex = -1;
        /// <summary>
        /// Holds the six category names added in Initialize. An empty string means nothing is
        /// chosen in that category yet. Looking up any other name throws KeyNotFoundException.
        /// </summary>
        public Dictionary<string, string> mCurItemDic;
        [HideInInspector]
        public E_CameraFingerAniType mCurCameraFingerAniType = E_CameraFingerAniType.None;
        [HideInInspector]
        public E_SelectedCameraState mCurSelectedCameraState = E_SelectedCameraState.HandCamera;

        protected Transform mCameraPosParent;
        /// <summary>
        /// Maps each child name of CameraPos to its world position, read once in Initialize. Two
        /// children with the same name would make Dictionary.Add throw.
        /// </summary>
        protected Dictionary<string, Vector3> cameraPosDic;

        /// <summary>
        /// Local Euler rotations tweened to in CameraMove, one per finger index 0 to 4. The hand
        /// view uses a zero rotation instead.
        /// </summary>
        protected Vector3[] CameraRotationArr = {
            new Vector3(1.915f,-2.552f,0),
            new Vector3(0.222f,-2.361f,0),
            new Vector3(-0.425f, -2.329f, 0),
            new Vector3(1.143f,-2.6f,0),
            new Vector3(0.147f,-1.198f,0)
        };

        [Header("当前更换的Item")]
        public UIMiniScrollItem mCurItem;

        /// <summary>
        /// Created in OnFinishLoading, so SuperUpdate does nothing until loading has finished.
        /// </summary>
        public LiteSM mFSM;
        private bool cameraGoBack = false;
        private bool cameraIsMoving = false;

        public NailBrush mBrush = null;
        public UIMiniScrollItem originScrollItem = null;
        public DiamondDeco mDiamondDeco = null;
        protected FingerTip mFinger;

        /// <summary>
        /// Lets only one camera move toward a finger happen per brush stroke. OnTouchEndBrush
        /// resets it.
        /// </summary>
        private bool runOnlyOne = true;
        /// <summary>
        /// Decides which path the next button takes. It turns false only inside the delayed photo
        /// callbacks, and from then on a next press or snapshot close leaves the scene.
        /// </summary>
        private bool isFirst = true;

        protected override PageNumber GetPageNum()
        {
            return PageNumber.P014;
        }

        protected override void SuperAwake()
        {
            // Touch stays off until OnFinishLoading or PopuStore turns it back on.
            base.SuperAwake();
            Initialize();
            SetSceneTouchEnable(false);
        }

        public bool CameraGoBack
        {
            get { return cameraGoBack; }
            set { cameraGoBack = value; }
        }
        public bool CameraIsMoving
        {
            get { return cameraIsMoving; }
            set { cameraIsMoving = value; }
        }

        public List<GameObject> NailPointList
        {
            get { return nailPointList; }
        }

        public List<GameObject> FingerPointList
        {
            get
            {
                return fingerPointList;
            }
        }

        public bool NailBoxColliderEnable
        {
            get
            {
                return nailBoxColliderEnable;
            }

            // Toggles all five nail boxes together. CameraMove sets this true on reaching the hand
            // view and false on reaching a finger, so the boxes can only be hit while the whole
            // hand is framed.
            set
            {
                nailBoxColliderEnable = value;
                foreach (BoxCollider bc in nailBoxColliderList)
                {
                    bc.enabled = value;
                }
            }
        }

        public int CameraFingerIndex
        {
            get
            {
                return cameraFingerIndex;
            }

            set
            {
                cameraFingerIndex = value;
            }
        }

        protected override void SuperStart()
        {
            // Runs after SuperAwake, so Hand_Root and mHandCtrl are already found when InitHand
            // and InitRing use them.
            base.SuperStart();
            InitHand();
            InitRing();
            InitBracelet();
        }

        protected override void OnFinishLoading()
        {
            // If the nail content is purchased, touch is turned on right away. Otherwise ads are
            // hidden and touch waits for PopuStore, which is invoked 1.5 seconds later.
            base.OnFinishLoading();
            InitLiteSM();
            Common.PlaySoundEffect("libbyvo:013");
            Invoke("PopuStore", 1.5f);

            if (Common.IsNailPurchased())
            {
                SetSceneTouchEnable(true);
            }
            else
            {
                HideAds();
            }
        }

        protected override void SuperDestroy()
        {
            // Removes the handler that Initialize added to Store.OnHide, so the store does not
            // call back into this scene after it is destroyed.
            base.SuperDestroy();
            Store.OnHide -= OnStoreHide;
        }

        /// <summary>
        /// Called through Invoke by its name string, so renaming this method silently breaks the
        /// delayed call.
        /// </summary>
        protected void PopuStore()
        {
            if (!Common.IsNailPurchased())
            {
                SetSceneTouchEnable(true);
                SceneLockPanel.Popup("P014", Store.StoreType.Nail);
            }
            else
            {
                WJUtils.UmengEvent("gameInPay", "P014");
            }
        }

        /// <summary>
        /// The order of steps matters. mArt and mUIRoot must be found before anything is looked up
        /// under them, and Hand_Root before the nail point loop.
        /// </summary>
        protected void Initialize()
        {
            Store.OnHide += OnStoreHide;
            mArt = GameObject.Find("Art");
            mUIRoot = GameObject.Find("UI Root");
            nextButton = NextButton.CreateNextButton(this, mUIRoot, () =>
            {
                OnClickNextButton();
            }, NextButton.E_Strength.Weak);
            nextButton.SetActive(false);
            mScrollContatiner = mUIRoot.FindComponent<ScrollContainer>("ScrollContainer");

            mArtCamera = mArt.FindComponent<Camera>("Camera");
            mUICamera = mUIRoot.FindComponent<Camera>("Camera");

            mToolsRoot = mArt.FindGameObjectByName("ToolsRoot");

            Hand_Root = mArt.FindGameObjectByName("CH_Hand");
            mHandCtrl = Hand_Root.GetComponent<HandCtrl>();

            mToolShowPos = mArt.FindGameObjectByName("ToolShowPos");
            mToolHidePos = mArt.FindGameObjectByName("ToolHidePos");

            GameMenu.AddGameMenu(this).OnExit += mHandCtrl.SaveFingerMakeUp;

            // Builds "location_01" to "location_05". Prefixing "0" to i only gives the right name
            // for single-digit numbers.
            for (int i = 1; i < 6; i++)
            {
                nailPointList.Add(Hand_Root.FindGameObjectByNameInAllChildren("location_0" + i));
                fingerPointList.Add(Hand_Root.FindGameObjectByNameInAllChildren("location_0" + i + "_ring"));
            }

            mHeartProgressBar = HeartProgressBar.AddHeartProgressBar(GameObject.Find("UI Root"), true);
            mHeartProgressBar.fullFinish += GameFinish;
            mHeartProgressBar.GetComponent<PlayProgressBarParticles>().OnEffectComplete += PopHintDialog;

            mCameraPosParent = mArt.FindGameObjectByName("CameraPos").transform;
            cameraPosDic = new Dictionary<string, Vector3>();
            // Camera targets are captured here as world positions, so moving CameraPos children
            // after awake has no effect on CameraMove.
            for (int i = 0; i < mCameraPosParent.childCount; i++)
            {
                string curPosName = mCameraPosParent.GetChild(i).gameObject.name;
                Vector3 curPos = mCameraPosParent.GetChild(i).position;
                cameraPosDic.Add(curPosName, curPos);
            }

            mArtCamera.nearClipPlane = 0.2f;
            // Six categories start empty. OnClickScrollType treats an empty entry as "pick the
            // default item".
            mCurItemDic = new Dictionary<string, string>();
            mCurItemDic.Add("NailShape", string.Empty);
            mCurItemDic.Add("NailPaper", string.Empty);
            mCurItemDic.Add("NailDiamond", string.Empty);
            mCurItemDic.Add("Ring", string.Empty);
            mCurItemDic.Add("Bracelet", string.Empty);
            mCurItemDic.Add("NailColor", string.Empty);
            mBrush = mUIRoot.FindComponent<NailBrush>("Brush");
            mBrush.scene = this;
            mBrush.ontouchBegin += OnTouchBeginBrush;
            mBrush.ontouchEnd += OnTouchEndBrush;
            mBrush.onMoving += OnMovingBrush;
            mBrush.onReturn += OnReturnBrush;
            mScrollContatiner.OnTypeChange += OnClickScrollType;
            mFinger = mScrollContatiner.GetComponentInChildren<FingerTip>();
        }

        /// <summary>
        /// Sets up each of the first five children of "Hand", which are expected to be named A_1 to
        /// A_5. Material 0 takes the saved "Chartlet" texture only when its resource name contains
        /// "clean"; otherwise it gets the default chartlet_d_01. Material 1 takes the saved
        /// "Fingernail" texture for that index if one exists.
        /// </summary>
        protected void InitHand()
        {
            //指甲初始化
            GameObject hand = Hand_Root.FindGameObjectByNameInAllChildren("Hand");
            //获取包围盒组件
            for (int i = 0; i < 5; ++i)
            {
                nailBoxColliderList.Add(hand.FindComponent<BoxCollider>("NailColliderBox_" + (i + 1)));
                GameObject curObj = hand.transform.GetChild(i).gameObject;

                // Only children named exactly "A_" plus their own 1-based number are set up; a
                // reordered hierarchy silently skips that finger.
                if (curObj.name == "A_" + (i + 1))
                {
                    bool result = true;
                    string tempFileName = MonoSingleton<GameProgressData>.Instance.QueryHands("Chartlet", i);
                    if (tempFileName != string.Empty)
                    {
                        string resFilePath = DressupTemplate.Tem(tempFileName).ResName;
                        if (resFilePath.Contains("clean"))
                        {
                            curObj.transform.GetChild(0).GetComponent<Renderer>().materials[0].SetTexture("_MainTex", Resources.Load<Texture>(resFilePath));
                            result = false;
                        }
                    }

                    // The texture name is zero-based, so finger A_1 reads "Fingernail0".
                    Texture2D nailPicture = GameUtils.GetTextureForm("Fingernail" + i);
                    if (nailPicture != null)
                    {
                        curObj.transform.GetChild(0).GetComponent<Renderer>().materials[1].SetTexture("_MainTex", nailPicture); //换底图
                    }
                    if (result)
                    {
                        curObj.transform.GetChild(0).GetComponent<Renderer>().materials[0].SetTexture("_MainTex", Resources.Load<Texture>("oldResources/Entities/Character/Texture/chartlet_d_01"));
                    }
                }
            }
            // Rebuilds the nail mesh colliders after the textures have changed.
            FingernailManager.RefreshMeshCollider();
        }

        /// <summary>
        /// Each saved Ring key is loaded as a prefab under that finger's RingBindObject and centred
        /// at its local origin. An empty key leaves the finger without a ring.
        /// </summary>
        protected void InitRing()
        {
            for (int i = 0; i < 5; i++)
            {
                int tempIndex = i;
                string ringKey = MonoSingleton<GameProgressData>.Instance.QueryHands("Ring", tempIndex);

                GameObject ringBone = mHandCtrl.mFingernailElementArray[tempIndex].RingBindObject;//获取戒指位置
                if (ringKey != string.Empty)
                {
                    Debug.Log("<color=red>  戒指 </color>"); Debug.Log("oldResources/Entities/DressUp/Prefab/" + ringKey);
                    GameObject ringObj = null;
                    ringObj = WJUtils.InstantiatePrefab("oldResources/Entities/DressUp/Prefab/" + ringKey, ringBone);
                    ringObj.transform.localPosition = Vector3.zero;
                }
            }
        }

        protected void InitBracelet()
        {

        }

        #region m_TestUIMask 初始化 -P001

        /// <summary>
        /// Clicking the "MainBack" object while a finger is framed sends the camera back to the
        /// hand view.
        /// </summary>
        public void InitMaskEvnet()
        {
            GameObject mMask = mArt.FindGameObjectByNameInAllChildren("MainBack");
            mMask.GetComponent<P001UGUIEventDelegate>().OnClick += (g) =>
            {
                if (mCurSelectedCameraState == E_SelectedCameraState.FingerCamera)
                {
                    CameraMove("HandCameraPos");
                }
            };
        }

        #endregion m_TestUIMask 初始化 -P001

        /// <summary>
        /// Each state can reach the scene object through the "SceneGameObject" parameter. Setting
        /// NextState hands the first state to the machine instead of entering it here, and
        /// SuperUpdate then drives it.
        /// </summary>
        protected void InitLiteSM()
        {
            mFSM = new LiteSM();
            mFSM.SetGameObjParam("SceneGameObject", this.gameObject);
            mFSM.Add("takeoff", new P014_State_TakeOff());
            mFSM.Add("manicure", new P014_State_Manicure());
            mFSM.Add("buffbar", new P014_State_Buffbar());
            mFSM.Add("nail", new P014_State_Nail());
            mFSM.NextState = test ? "nail" : "takeoff";
        }

        protected override void SuperUpdate()
        {
            if (mFSM != null)
            {
                mFSM.Update(Time.deltaTime);
            }
        }

        //开始按下刷子的时候或者改变了当前镜头后，按下刷子
        protected void OnTouchBeginBrush(NailBrush sender, PointerEventData data)
        {
            FingernailManager.RefreshMeshCollider();
            Common.PlaySoundEffect("general:005");
            CancelSlider(true);
            if (originScrollItem == null)
                return;
            mHandCtrl.SelectFingernailCanvas(DressupTemplate.Tem(originScrollItem.itemData.key).ResName, originScrollItem.itemData.Type);
            FingernailManager.RefreshMeshCollider();
            isMoved = false;

            sender.originBrush.GetComponent<DragObject>().SetTargetPosition(data);
        }

        /// <summary>
        /// A touch without any drag sends the brush back. Paint is then saved under the item type.
        /// If this stroke framed a finger, the camera returns to the hand and a random hand
        /// animation plays. Progress is counted only for strokes that actually painted.
        /// </summary>
        protected void OnTouchEndBrush(NailBrush sender)
        {
            CancelSlider(false);
            if (originScrollItem == null)
                return;
           if (!isMoved)
                sender.OnReturnBack(sender.originBrush.brush.GetComponent<DragObject>());
            sender.originBrush.particle.Stop();
            runOnlyOne = true;
            string tp = originScrollItem.itemData.Type;
            mHandCtrl.SavePaint(tp, tp);

            if (mCurSelectedCameraState == E_SelectedCameraState.FingerCamera && mCurCameraFingerAniType != E_CameraFingerAniType.None)
            {
                mCurCameraFingerAniType = E_CameraFingerAniType.None;
                CameraMove("HandCameraPos", () => { mHandCtrl.PlayRandomAni(); });

            }
            if (mIsPainted)
            {
                HeartProgressBarChangeValue(originScrollItem.itemData.key);
                mIsPainted = false;
                CameraGoBack = false;
                CameraIsMoving = false;
            }
        }

        private bool mIsPainted = false;

        private bool isMoved = false;

        /// <summary>
        /// The brush tip's "collisionPos" is turned into a screen point with the UI camera, and
        /// that point is cast into the 3D scene with the main camera, so the on-screen brush tip
        /// aims at the hand.
        /// </summary>
        protected void OnMovingBrush(NailBrush sender, PointerEventData data)
        {
            isMoved = true;
            if (originScrollItem == null)
            {
                return;
            }
            if( !sender.originBrush.particle.isPlaying)
            {
                sender.originBrush.particle.Play();
            }
            
            Vector3 point = mUICamera.WorldToScreenPoint(sender.originBrush.gameObject.FindGameObjectByNameInAllChildren("collisionPos").transform.position);
            Ray ray = Camera.main.ScreenPointToRay(point);
            point = Camera.main.ScreenToWorldPoint(point);
            RaycastHit hitInfo;
            // The ray reaches at most 1000 units and tests only the "Nail" layer.
            if (Physics.Raycast(ray, out hitInfo, 1000, 1 << LayerMask.NameToLayer("Nail")))
            {
                if (hitInfo.collider.name.Contains("NailColliderBox"))
                {
                    GameObject fBox = hitInfo.collider.gameObject;
                    // The collider name must hold a digit after its first underscore, as in
                    // "NailColliderBox_3" giving 3; one less than that number is cast to the finger
                    // enum, so 3 selects FingerCamera2 and the camera target "FingerCamera2". A
                    // name without a numeric second part throws here.
                    int tempIndex = int.Parse(fBox.name.Split('_')[1]);
                    mCurCameraFingerAniType = (E_CameraFingerAniType)(tempIndex - 1);
                }
            }
            // The camera flies to a finger only from the hand view, only once a finger has been
            // hit, and only once per stroke.
            if (mCurSelectedCameraState == E_SelectedCameraState.HandCamera && mCurCameraFingerAniType != E_CameraFingerAniType.None && runOnlyOne)
            {
                FingernailManager.RefreshMeshCollider();
                CameraMove(mCurCameraFingerAniType.ToString());
                runOnlyOne = false;
            }
            // A true result marks the stroke as painted for OnTouchEndBrush. The sound is not
            // restarted while it is still playing.
            if (mHandCtrl.PaintBrush(ray, originScrollItem.itemData.Type))
            {
                mIsPainted = true;
                if (!Common.IsPlaySoundEffect("014:004"))
                {
                    Common.PlaySoundEffect("014:004");
                }
            }
        }

        protected void OnReturnBrush(NailBrush sender)
        {
            // Running tweens on the brush are stopped first so they do not fight the return tween.
            sender.originBrush.transform.DOKill();
            sender.originBrush.TweenAnimation(true);
            if (originScrollItem == null)
                return;
        }

        public void SetBrushFingerTarget()
        {
            // The third nail box's world position goes to screen space through the main camera,
            // then back into UI world space through the UI camera.
            mBrush.SetBrushFingerTarget(mUICamera.ScreenToWorldPoint(Camera.main.WorldToScreenPoint(nailBoxColliderList[2].transform.position)));
        }

        public void SetScrollContainerFingerTip(bool enabled)
        {
            mFinger.EnableTip = enabled;
        }

        /// <summary>
        /// For NailColor and NailPaper: with nothing saved, it picks element 1 of that category's
        /// list and brush 1 for color or 2 for paper. For example, opening NailPaper the first time
        /// selects LocationScrollItem["NailPaper"][1] and calls ChangeBrush(2, 1). A saved key
        /// ending in "01" calls ChangeBrush(3) and leaves originScrollItem null, so the brush
        /// handlers return early. Any other category hides the brush with -1.
        /// </summary>
        protected void OnClickScrollType(ScrollTypeBox sender)
        {
            originScrollItem = null;
            if (mBrush.mfingerTip.EnbaleTip)
            {
                mBrush.mfingerTip.EnbaleTip = false;
            }
            if (sender.mScrollItemType == "NailColor" || sender.mScrollItemType == "NailPaper")
            {
                mFinger.gameObject.SetActive(false);
                if (GetCurItemDicByType(sender.mScrollItemType) == string.Empty)
                {
                    originScrollItem = mScrollContatiner.LocationScrollItem[sender.mScrollItemType][1];
                    mBrush.ChangeBrush(sender.mScrollItemType == "NailColor" ? 1 : 2, 1);
                    SetCurItemDicByType(sender.mScrollItemType, originScrollItem.itemData.key);
                }
                else if (GetCurItemDicByType(sender.mScrollItemType).EndsWith("01"))
                {
                    mBrush.ChangeBrush(3);
                }
                else
                {
                    // The saved key is expected to appear in this list, because originScrollItem
                    // is read right after the search.
                    List<UIMiniScrollItem> tempList = mScrollContatiner.LocationScrollItem[sender.mScrollItemType];
                    foreach (UIMiniScrollItem go in tempList)
                    {
                        if (go.itemData.key == GetCurItemDicByType(sender.mScrollItemType))
                        {
                            originScrollItem = go;
                            break;
                        }
                    }
                    SetCurItemDicByType(sender.mScrollItemType, originScrollItem.itemData.key);
                    mBrush.ChangeBrush(sender.mScrollItemType == "NailColor" ? 1 : 2, originScrollItem.index);
                }
            }
            else
            {
                if (mBrush.mfingerTip.EnbaleTip)
                {
                    mBrush.mfingerTip.EnbaleTip = false;
                }
                mBrush.ChangeBrush(-1);
                if (mFinger.EnableTip == true)
                {
                    mFinger.gameObject.SetActive(true);
                }
            }
        }

        /// <summary>
        /// Only resets the state flag. Unlike SetCameraState, it neither moves the camera nor
        /// clears mCurCameraFingerAniType.
        /// </summary>
        public void OnClickCameraState()
        {
            if (mCurSelectedCameraState == E_SelectedCameraState.FingerCamera)
            {
                mCurSelectedCameraState = E_SelectedCameraState.HandCamera;
            }
        }

        public E_SelectedCameraState GetCameraState()
        {
            return mCurSelectedCameraState;
        }

        public void SetCameraState(E_SelectedCameraState cameraState)
        {
            mCurSelectedCameraState = cameraState;
            if (cameraState == E_SelectedCameraState.HandCamera)
            {
                // Returning to the hand view forgets the picked finger, so the next stroke can fly
                // to a finger again.
                mCurCameraFingerAniType = E_CameraFingerAniType.None;
            }
        }

        /// <summary>
        /// Example: "FingerCamera2" gives finger state, cameraFingerIndex 2, a rotation to
        /// CameraRotationArr[2] and a move to the saved position of that name, both over 0.75
        /// seconds. "HandCameraPos" destroys any diamond decoration, sets index -1 and a zero
        /// rotation. Any other name must end in a digit from 0 to 4.
        /// </summary>
        public void CameraMove(string cameraPosName, ED_Void callback = null)
        {
            if (cameraPosName == "HandCameraPos" && mDiamondDeco != null)
            {
                mDiamondDeco.DestroySelf();
            }

            SetCameraState(cameraPosName == "HandCameraPos" ? E_SelectedCameraState.HandCamera : E_SelectedCameraState.FingerCamera);
            if (cameraPosName == "HandCameraPos")
            {
                cameraFingerIndex = -1;
                mHandCtrl.SetDiamondWearListEnable(false);
            }
            else
            {
                cameraFingerIndex = int.Parse(cameraPosName.Substring(cameraPosName.Length - 1, 1));
                mHandCtrl.SetDiamondWearListEnable(true);
            }
            Vector3 softCenter = Vector3.zero;
            // An unknown name leaves softCenter at Vector3.zero, so the camera would move to the
            // world origin.
            cameraPosDic.TryGetValue(cameraPosName, out softCenter);
            // Stops any camera tween still running, so quick repeated calls do not fight. A killed
            // move never reaches its OnComplete, so its callback and collider update are skipped.
            mArtCamera.transform.DOKill();
            if (cameraFingerIndex == -1)
            {
                mArtCamera.transform.DOLocalRotate(Vector3.zero, 0.75f);
            }
            else
            {
                mArtCamera.transform.DOLocalRotate(CameraRotationArr[cameraFingerIndex], 0.75f);
            }
            mArtCamera.transform.DOMove(softCenter, 0.75f).OnComplete(() =>
            {
                NailBoxColliderEnable = GetCameraState() == E_SelectedCameraState.HandCamera;
                if (callback != null)
                {
                    callback();
                }
            });
            // The finger tip hint is switched off on every camera move.
            mBrush.mfingerTip.EnbaleTip = false;
        }

        public string GetCurItemDicByType(string typeStr)
        {
            return mCurItemDic[typeStr];
        }

        public void SetCurItemDicByType(string typeStr, string keyStr)
        {
            mCurItemDic[typeStr] = keyStr;
        }

        /// <summary>
        /// With the default 0.1, ten distinct keys bring the sum to about 1; the third distinct
        /// key, for example, passes 0.3. A repeated key, such as painting the same color twice,
        /// changes nothing.
        /// </summary>
        public void HeartProgressBarChangeValue(string str, float value = 0.1f)
        {
            if (!checkFinish.Contains(str))
            {
                checkFinish.Add(str);
                progressValue += value;
                mHeartProgressBar.ChangeValue(Mathf.Clamp(progressValue, 0f, 1f));
            }
        }

        protected void GameFinish()
        {
            nextButton.SetActive(true);
        }

        /// <summary>
        /// First press: save the makeup, hide the brush, and disable the button and touch. From a
        /// finger view the camera first returns to the hand, and 1.8 seconds later the idle
        /// animation plays and the photo is taken. From the hand view a random animation plays,
        /// idle starts at 2.2 seconds and the photo at 3 seconds. Later presses hide the button and
        /// change scene.
        /// </summary>
        protected void OnClickNextButton()
        {
            if (isFirst)
            {
                mHandCtrl.SaveFingerMakeUp();
                mUIRoot.FindGameObjectByName("Brush").SetActive(false);
                nextButton.SetEnable(false);
                SetSceneTouchEnable(false);
                Common.PlaySoundEffect("libbyvo:014");
                if (mCurSelectedCameraState == E_SelectedCameraState.FingerCamera)
                {
                    CameraMove("HandCameraPos", () => {
                        Schedule.scheduleOnce(this.gameObject, a =>
                        {
                            mHandCtrl.PlayIdleHandAni();
                            isFirst = false;
                            OnClickTakePhoto();
                            nextButton.SetEnable(true);
                        }, 1.8f);
                    });
                }
                else
                {
                    mHandCtrl.PlayRandomAni();
                    Schedule.scheduleOnce(this.gameObject, a =>
                    {
                        mHandCtrl.PlayIdleHandAni();
                    }, 2.2f);
                    Schedule.scheduleOnce(this.gameObject, a =>
                    {
                        isFirst = false;
                        OnClickTakePhoto();
                        nextButton.SetEnable(true);
                    }, 3f);
                }

            }
            else
            {
                nextButton.SetActive(false);
                RandomGotoScene();
            }
        }

        public event ClickGetFree OnClickGetFree;
        /// <summary>
        /// Passes the lock key on to listeners after the base handling.
        /// </summary>
        protected override void OnNotityGetFree(string getFreeLockKey, int rewarded)
        {
            base.OnNotityGetFree(getFreeLockKey, rewarded);
            if (OnClickGetFree != null)
            {
                OnClickGetFree(getFreeLockKey);
            }
        }

        public event ClickGetFree OnClickStoreHide;
        /// <summary>
        /// Listeners get the lock key first; ads are shown afterward only if the nail content is
        /// purchased.
        /// </summary>
        protected void OnStoreHide(string _lockKey)
        {
            if (OnClickStoreHide != null)
            {
                OnClickStoreHide(_lockKey);
            }

            if (Common.IsNailPurchased())
            {
                ShowAds();
            }
        }

        /// <summary>
        /// Does not call the base method. Ads return at their last position only when ads are not
        /// removed and the nail content is purchased.
        /// </summary>
        protected override void OnNotityStoreHide(string _lockKey)
        {
            if (!Common.IsAdsRemoved() && Common.IsNailPurchased())
            {
                Common.ShowAdsLastPos();
            }
        }

        public override void OnNotifySnapshotClose()
        {
            base.OnNotifySnapshotClose();
            // After the photo path has run, closing the snapshot leaves the scene, just like a
            // second next press.
            if (!isFirst)
            {
                OnClickNextButton();
            }
        }

        public override void OnNotifySnapshotBefore()
        {
            base.OnNotifySnapshotBefore();
            // The tools are hidden for the snapshot and restored in OnNotifySnapshotAfter.
            mToolsRoot.gameObject.SetActive(false);
        }

        public override void OnNotifySnapshotAfter()
        {
            base.OnNotifySnapshotAfter();
            mToolsRoot.gameObject.SetActive(true);
        }
    }
}
