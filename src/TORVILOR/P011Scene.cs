/*
 * Runs a hair-styling scene in which picks from the scroll container swap the princess's hair
 * prefab and crown, tint the hair and enable a brush that paints onto the hair in 3D. Initialize
 * runs in Awake and finds the art and UI nodes, adds the menu and heart progress bar, and seeds
 * the current-item dictionary. SuperStart then builds the brush, a LiteSM with seven named states,
 * the Painter and the next button, and ToolIn selects the first state. Each distinct key passed to
 * CheckGameFinish raises the progress value; a full bar reveals the next button. The first click
 * on that button takes a photo, and a later click leaves the scene, with snapshot hooks hiding and
 * restoring props around the capture.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using DG.Tweening;
namespace TORVILOR
{
    /// <summary>
    /// 此类用于剪发的副本场景.
    /// </summary>
    public class P011Scene : PBase
    {
        /// <summary>
        /// ToolIn reads this flag: when true the state machine starts in "partcohair", otherwise in
        /// "cuthair".
        /// </summary>
        public bool test;
        [HideInInspector]
        public P011PrincessRole mPrincess;
        [Header("剪发器入场动画参数")]
        public DTAnimationParam mOriginInParam;
        [Header("剪发器出场动画参数")]
        public DTAnimationParam mOriginOutParam;

        public Camera mCamera;
        [HideInInspector]
        public Painter mPainter;                      //绘制用的Painter物体
        public GameObject mArt,mUIRoot;               //游戏场景的美术资源,UI节点
        public HeartProgressBar hearProgressBar;      //游戏开始的进度条
        /// <summary>
        /// Sum of the increments added by CheckGameFinish; the sum itself is not capped, only the
        /// value handed to the bar is clamped to 0..1.
        /// </summary>
        protected float progressValue = 0;

        public ScrollContainer mScrollContainer;      //滚动容器
        [HideInInspector]
        public GameObject mToolRoot;                    //道具的入场管理类
        public PointContainer mPointContainer;        //游戏用到的点的集合
        LiteSM mFSM;                                  //小型的状态机使用
        /// <summary>
        /// Because a key is added only once, repeated CheckGameFinish calls with the same key add
        /// no further progress.
        /// </summary>
        protected List<string> progressKeyList = new List<string>();//进度条判断条件,默认存储的key存一次

        public Camera UICamera
        {
            get { return uiCamera; }
        }

        /// <summary>
        /// OnScrollTypeChange sets this for the HairPartco tab and clears it on other tabs; while
        /// it is null, OnBrushMoving paints nothing.
        /// </summary>
        protected UIMiniScrollItem mCurColorItem;            //当前选择的颜色对象
        public UIMiniScrollItem CurColorItem
        {
            get { return mCurColorItem; }
            set { mCurColorItem = value; }
        }
        public HairBrush mBrush;                      //画笔对象
        public int mBubbleNum = 0;                    //泡泡次数

        protected NextButton nextButton;              //下一步
        protected LoadRenderTexture loadRenderTexture;//加载过渡材质
        protected ColorBrush mColorBrush;             //刷子
        public FingerTip mfinger;                     //手指

        protected RandomIdleController randomIdle;          //随机动画的类
        protected CustomAnimator lightAni;            //光影闪动动画类
        [HideInInspector]
        public RotateTweenAni arrowRotate;

        /// <summary>
        /// SuperUpdate clears this once currentTime passes 2 seconds, and nothing shown here sets
        /// it back to true.
        /// </summary>
        private bool canToolIn = true;
        float currentTime;
        /// <summary>
        /// Both flags are reset at the start of every stroke in OnBrushBegin. OnBrushEnd reads them
        /// to decide whether to send the brush back and whether the stroke counts toward progress.
        /// </summary>
        bool isMoved = false;
        bool isPaint = false;
        /// <summary>
        /// Opaque black serves as the "no colour picked yet" marker for JudgeColorAlpha;
        /// OnScrollTypeChange resets it to that marker when the active tab is not HairColor.
        /// </summary>
        Color oldColor = new Color(0, 0, 0);
        /// <summary>
        /// Selects the photo path of ClickNextButton; it is cleared 3.2 s after the first click,
        /// once the photo is taken.
        /// </summary>
        bool isFirst = true;
        public bool canRay = true;

        /// <summary>
        /// Circle effects hidden by OnNotifySnapshotBefore, kept here so OnNotifySnapshotAfter can
        /// re-enable exactly those objects and then drop the array.
        /// </summary>
        CircleEffect[] arr;
		/// <summary>
		/// Records that the arrow was hidden before a snapshot, so only in that case is it shown
		/// again afterwards.
		/// </summary>
		bool closeArrow = false;
        /// <summary>
        /// 初始化动作.
        /// </summary>
        protected override void SuperAwake()
        {
            base.SuperAwake();
            // Initialize runs in Awake so that mArt, mUIRoot and mPrincess are already found when
            // SuperStart calls InitBrush, which looks up the princess's "location_hair" node.
            Initialize();
            Debug.Log("ppff  P011Awake");
        }
        /// <summary>
        /// 启动动作.
        /// </summary>
        protected override void SuperStart()
        {
            base.SuperStart();
            InitBrush();
            if (mCamera == null)
            {
                mCamera = Camera.main;
            }

            // States are registered under string keys; ToolIn picks the starting state by the same
            // strings, so the keys here and there must match.
            mFSM = new LiteSM();
            mFSM.SetGameObjParam("gameObject", gameObject);
            mFSM.Add("cuthair", new P011_State_CutHair());
            mFSM.Add("shampoohair", new P011_State_ShampooHair());
            mFSM.Add("washhair", new P011_State_WashHair());
            mFSM.Add("blowhair", new P011_State_BlowHair());
            mFSM.Add("rollHair", new P011_State_RollHair());
            mFSM.Add("perm", new P011_State_Perm());
            mFSM.Add("partcohair", new P011_State_PartcoHair());

            // ToolIn sets NextState on mFSM, so it has to come after the state machine is created
            // and its states are added.
            ToolIn();

            GameObject painterObj = WJUtils.InstantiatePrefab("Painter/Painter", mArt);
            if (painterObj != null)
            {
                mPainter = painterObj.GetComponent<Painter>();
            }

            // The button stays hidden until GameFinish shows it when the heart bar fills.
            nextButton = NextButton.CreateNextButton(this, mUIRoot, () => { ClickNextButton(); }, NextButton.E_Strength.Weak);
            nextButton.SetActive(false);

            randomIdle = GetComponent<RandomIdleController>();
            // On each trigger the handler sets isEnable to true again before playing a random
            // princess animation.
            randomIdle.OnTrigger += () =>
            {
                randomIdle.isEnable = true;
                mPrincess.RandomPlayAnimation();
            };
            randomIdle.isEnable = true;

            WJUtils.UmengEvent("gameInFree", "P011");
            Debug.Log("ppff  P011start");
        }

        /// <summary>
        /// 加载完成时启动动作.
        /// </summary>
        protected override void OnFinishLoading()
        {
            base.OnFinishLoading();
            MirrorFlicker();
            Debug.Log("ppff  P011Loading");
        }


        /// <summary>
        /// 帧动作.
        /// </summary>
        protected override void SuperUpdate()
        {
            // mFSM is created in SuperStart, so any frames before that skip the state machine and
            // the timer.
            if (mFSM != null)
            {
                mFSM.Update(Time.deltaTime);
                // It counts with deltaTime, as mFSM does, so the 2 s here are seconds of game time.
                currentTime += Time.deltaTime;
                // Once the accumulated time passes 2 seconds the flag is cleared; currentTime
                // keeps growing after that.
                if (currentTime > 2 && canToolIn)
                {
                    canToolIn = false;
                }
            }
        }
        /// <summary>
        /// 释放游戏持有的对象引用.
        /// </summary>
        protected override void SuperDestroy()
        {
            base.SuperDestroy();
            // Undoes the subscription made in Initialize, so the store no longer calls OnStoreHide
            // on this destroyed scene.
            Store.OnHide -= OnStoreHide;
        }
        /// <summary>
        /// 道具入场行为.
        /// </summary>
        protected void ToolIn()
        {
            Debug.Log("ppff toolin");
            mFSM.NextState = test? "partcohair":"cuthair";
            Common.PlaySoundEffect("libbyvo:010");
        }
        /// <summary>
        /// 辅助初始化.
        /// </summary>
        protected void Initialize()
        {
            // Paired with the removal in SuperDestroy.
            Store.OnHide += OnStoreHide;

            // Both roots are replaced by name lookups here, whatever was set in the inspector, and
            // every later lookup in this method searches under them.
            mArt = GameObject.Find("Art");
            mUIRoot = GameObject.Find("UI Root");
            lightAni = WJUtils.FindComponent<CustomAnimator>(mArt, "lightflow");
            mColorBrush = WJUtils.FindComponent<ColorBrush>(mUIRoot, "ColorBrush");

            loadRenderTexture = gameObject.GetComponent<LoadRenderTexture>();
            uiCamera = WJUtils.FindComponent<Camera>(mUIRoot, "Camera");
            GameMenu gameMenu = GameMenu.AddGameMenu(this);
            // Leaving through the game menu saves the hair and crown, subject to the canSaveHair
            // check inside SaveData.
            gameMenu.OnExit += () =>
            {
                SaveData();
            };
            hearProgressBar = HeartProgressBar.AddHeartProgressBar(mUIRoot, true);
            // A full bar shows the next button through GameFinish, and the bar's particle effect
            // calling back on completion opens the hint dialog.
            hearProgressBar.fullFinish += GameFinish;
            hearProgressBar.GetComponent<PlayProgressBarParticles>().OnEffectComplete += PopHintDialog;


            mPrincess = WJUtils.FindComponent<P011PrincessRole>(mArt, "CH_Libby");
            mPrincess.SetScene(this);

            mToolRoot = WJUtils.FindGameObjectByName(mArt, "ToolRoot");

            mPointContainer = WJUtils.FindComponent<PointContainer>(mArt, "PointContainer");

            // These four keys are the only entries GetCurItemDicByType can read; its indexer
            // throws KeyNotFoundException for any type not seeded here.
            mCurItemDic.Add("Fhair", string.Empty);
            mCurItemDic.Add("HairColor", string.Empty);
            mCurItemDic.Add("HairPartco", string.Empty);
            mCurItemDic.Add("HairCrown", string.Empty);
        }

        /// <summary>
        /// 绘制需要Brush.
        /// </summary>
        protected void InitBrush()
        {
            // The brush is built from the "brush01" node and its "CollisionPos" child under the UI
            // "Brush" root, wired to the four stroke callbacks, and kept hidden until
            // OnScrollTypeChange shows it on the HairPartco tab.
            GameObject mBrushRoot = WJUtils.FindGameObjectByNameInAllChildren(mUIRoot, "Brush");
            GameObject go = WJUtils.FindGameObjectByName(mBrushRoot, "brush01");
            mBrush = new HairBrush(go, WJUtils.FindGameObjectByName(go, "CollisionPos"), mBrushRoot);
            mBrush.SetBrushFingerTarget(WJUtils.FindGameObjectByNameInAllChildren(mPrincess.gameObject, "location_hair"));
            mBrush.eventBrushBegin += OnBrushBegin;
            mBrush.eventBrushMoving += OnBrushMoving;
            mBrush.eventBrushEnd += OnBrushEnd;
            mBrush.eventBrushBack += OnBrushBack;
            mBrush.SetActive(false);
        }
        /// <summary>
        /// 回调-画笔开始动作.
        /// </summary>
        /// <param name="data">Data.</param>
        protected void OnBrushBegin(HairBrush sender, UnityEngine.EventSystems.PointerEventData data)
        {
            // A new stroke hides the finger hint, calls CancelSlider(true) (OnBrushEnd passes
            // false), clears the per-stroke flags and moves the drag object to the pointer.
            sender.mFingerTip.EnbaleTip = false;

            CancelSlider(true);
            
            isMoved = false;
            isPaint = false;
            sender.mBrush.GetComponent<DragObject>().SetTargetPosition(data);
        }

        /// <summary>
        /// 回调-画笔移动中动作.
        /// </summary>
        /// <param name="sender">Sender.</param>
        protected void OnBrushMoving(HairBrush sender)
        {
            isMoved = true;
            // Painting happens only while an item is selected. The collision point is turned into
            // a screen point with the UI camera and cast as a ray from the main camera. Every hit
            // whose collider name starts with "CH_Hair_0" gets a pixel drawn, so one ray can paint
            // several hair colliders in the same frame.
            if (CurColorItem != null)
            {
                sender.particle.Play();
                Vector3 CollisionPos = UICamera.WorldToScreenPoint(sender.mCollision.transform.position);
                Ray ray = Camera.main.ScreenPointToRay(CollisionPos);//根据UI屏幕坐标转换成3d屏幕坐标，构造一条屏幕射线
                RaycastHit[] hitInfoObj = Physics.RaycastAll(ray);//射线检测

                for (int i = 0; i < hitInfoObj.Length; i++)
                {
                    if (hitInfoObj[i].collider.name.StartsWith("CH_Hair_0"))
                    {
                        // The sound starts only when it is not already playing, so moving the
                        // brush every frame does not keep restarting it.
                        if (!Common.IsPlaySoundEffect("011:007"))
                        {
                            Common.PlaySoundEffect("011:007");
                        }
                        //像素点的坐标
                        mPainter.DrawPixel(true, hitInfoObj[i]);
                        isPaint = true;
                    }
                }


            }
        }
        /// <summary>
        /// 画笔结束动作.
        /// </summary>
        /// <param name="sender">Sender.</param>
        protected void OnBrushEnd(HairBrush sender)
        {
            sender.particle.Stop();
            CancelSlider(false);
            // A press with no movement sends the brush back. A stroke that painted at least one
            // pixel reports the brush's scrollKey, which raises progress only the first time that
            // key is seen.
            if (!isMoved)
            {
                sender.OnBackBrush(sender.mBrush.GetComponent<DragObject>());
            }
            if (isPaint)
            {
                CheckGameFinish(sender.scrollKey);
            }
        }
        /// <summary>
        /// Subscribed in InitBrush; it takes no action.
        /// </summary>
        protected void OnBrushBack(HairBrush sender)
        { }

        //滚动容器选择器类型
        public void OnScrollTypeChange(ScrollTypeBox box)
        {
            // Positions the finger hint per tab: HairPartco and HairColor share y 123.9, Fhair
            // uses -82.3, and every other type uses 22.6.
            if (box.mScrollItemType == "HairPartco" || box.mScrollItemType == "HairColor")
            {
                mfinger.transform.localPosition = new Vector3(-164.8f, 123.9f, 0);
            }
            else if (box.mScrollItemType == "Fhair")
            {
                mfinger.transform.localPosition = new Vector3(-164.8f, -82.3f, 0);
            }
            else
            {
                mfinger.transform.localPosition = new Vector3(-164.8f, 22.6f, 0);
            }

            // Switching to any tab other than HairPartco clears the selected item and hides the
            // brush, which stops OnBrushMoving from painting.
            if (box.mScrollItemType != "HairPartco")
            {
                if (mfinger.EnableTip)
                {
                    mfinger.gameObject.SetActive(true);
                }
                CurColorItem = null;
                mBrush.SetActive(false);
                if (mBrush.mFingerTip.EnbaleTip)
                {
                    mBrush.mFingerTip.EnbaleTip = false;
                }
            }

            // Any tab other than HairColor resets the colour marker, so the next colour pick
            // starts again at one third alpha in JudgeColorAlpha.
            if (box.mScrollItemType != "HairColor")
            {
                oldColor = new Color(0, 0, 0);
            }
            if (box.mScrollItemType == "HairPartco")
            {
                mfinger.gameObject.SetActive(false);
                // With no stored key the first item of the tab is selected. Otherwise the item
                // whose key matches the stored one is selected, so returning to the tab restores
                // the earlier choice.
                if (GetCurItemDicByType(box.mScrollItemType) == string.Empty)
                {
                    CurColorItem = mScrollContainer.LocationScrollItem[box.mScrollItemType][0];
                }
                else
                {
                    List<UIMiniScrollItem> ItemList = mScrollContainer.LocationScrollItem[box.mScrollItemType];
                    foreach (var item in ItemList)
                    {

                        if (item.itemData.key == GetCurItemDicByType(box.mScrollItemType))
                        {
                            CurColorItem = item;
                            break;
                        }
                    }
                }
                // The chosen key is stored for later visits. The painter takes the item's colour
                // and a size of 6, and the brush is shown with index + 1 (item 0 gives 1).
                SetCurItemDicByType(box.mScrollItemType, CurColorItem.itemData.key);
                
                mPainter.SetBrushColor(GetColor(CurColorItem));
                mPainter.SetBrushSize(6f);
                mBrush.SetActive(true, CurColorItem.index + 1);

            }
        }
        /// <summary>
        /// 设置刷子的parent的位置.
        /// </summary>
        public void SetBrushParent(UIMiniScrollItem item)
        {
            // With an item, the brush is attached to that item's icon and the icon's alpha is set
            // to 0, while raycasts on the brush image are off. With null, the brush returns to its
            // root over 0.5 s, and raycasts and the idle tween are re-enabled only when the move
            // completes.
            if (item != null)
            {
                mBrush.mFingerTip.EnbaleTip = false;
                mBrush.TweenAnimation(false);
                mBrush.mBrush.GetComponent<Image>().raycastTarget = false;
                mBrush.SetParent(item.mIcon.gameObject);
                item.mIcon.GetComponent<Image>().color = new Color(item.mIcon.GetComponent<Image>().color.r, item.mIcon.GetComponent<Image>().color.g, item.mIcon.GetComponent<Image>().color.b, 0);
            }
            else
            {
                mBrush.mBrush.transform.parent = mBrush.mRoot.transform;
                mBrush.mBrush.transform.DOLocalMove(Vector3.zero, 0.5f).OnComplete(() =>
                {
                    mBrush.TweenAnimation(true);
                    mBrush.mBrush.GetComponent<Image>().raycastTarget = true;
                });
            }
        }

        /// <summary>
        /// 切换发型或者皇冠.
        /// </summary>
        public void ChangeHairOrCrown(UIScrollItem sender, bool isNew = true)
        {
            // Fhair items go to ChangeHair; every other type is handled as a crown. If a crown is
            // already worn and isNew is false, the crown is only removed. If no crown is worn, one
            // is added whatever isNew is.
            string type = sender.itemData.Type;
            DressupTemplate tem = DressupTemplate.Tem(sender.itemData.key);
            if (type == "Fhair")
            {
                ChangeHair(sender.itemData.key, isNew);
            }
            else
            {
                Common.PlaySoundEffect("general:017");
                if (mPrincess.MCrown != null)
                {
                    if (isNew)
                    {
                        mPrincess.PlayRandomAnimation(null);
                        Destroy(mPrincess.MCrown);
                        GameObject Location_hair = WJUtils.FindGameObjectByNameInAllChildren(mPrincess._MHair, "location_crown");
                        // The crown's parent is the child of "location_crown" named "_" plus the
                        // third underscore-separated part of ResName, so a name like "A_B_C"
                        // targets "_C". The name needs at least three parts or Split indexing
                        // throws.
                        mPrincess.MCrown = WJUtils.InstantiatePrefab(tem.ResName, WJUtils.FindGameObjectByName(Location_hair, "_" + tem.ResName.Split('_')[2]));
                        mPrincess.MCrown.name = sender.itemData.key;
                        Common.ShowParticles("Particles/p011_Haircut/gfx121_changehair", mArt, -1f).transform.localPosition = new Vector3(0, 1.469f, -0.645f);
                        // The voice line plays only when RandomInt(3) returns 0.
                        if (WJUtils.RandomInt(3) == 0)
                        {
                            Common.PlaySoundEffect("libbyvo:015");
                        }
                    }
                    else
                    {
                        Destroy(mPrincess.MCrown);
                    }
                }
                else
                {
                    mPrincess.PlayRandomAnimation(null);
                    GameObject Location_hair = WJUtils.FindGameObjectByNameInAllChildren(mPrincess._MHair, "location_crown");
                    mPrincess.MCrown = WJUtils.InstantiatePrefab(tem.ResName, WJUtils.FindGameObjectByName(Location_hair, "_" + tem.ResName.Split('_')[2]));
                    mPrincess.MCrown.name = sender.itemData.key;
                    Common.ShowParticles("Particles/p011_Haircut/gfx121_changehair", mArt, -1f).transform.localPosition = new Vector3(0, 1.469f, -0.645f);
                    if (WJUtils.RandomInt(3) == 0)
                    {
                        Common.PlaySoundEffect("libbyvo:015");
                    }
                }
            }
        }


        /// <summary>
        /// 加载人物的时候判断是否需要额外加载皇冠.
        /// </summary>
        protected void AddCrown(string scrollKey)
        {
            // An empty key means no crown was worn before the hair change, so nothing is created.
            if (scrollKey == string.Empty)
            {
                return;
            }

            GameObject Location_hair = WJUtils.FindGameObjectByNameInAllChildren(mPrincess._MHair, "location_crown");
            string ResName = DressupTemplate.Tem(scrollKey).ResName;
            mPrincess.MCrown = WJUtils.InstantiatePrefab(ResName, WJUtils.FindGameObjectByName(Location_hair, "_" + ResName.Split('_')[2]));
            mPrincess.MCrown.name = scrollKey;

        }

        /// <summary>
        /// 改变发型.
        /// </summary>
        public void ChangeHair(string scrollKey, bool isNew = true,bool playParticle = true)
        {
            // The crown lives under the hair's "location_crown" node, so destroying the hair
            // destroys it too; its key is captured first and AddCrown rebuilds it on the new hair.
            string tempCrownKey = string.Empty;
            DressupTemplate tem = DressupTemplate.Tem(scrollKey);
            // When no hair object exists, the method does nothing at all.
            if (mPrincess._MHair != null)
            {

                Common.PlaySoundEffect("general:015");
                if (WJUtils.RandomInt(3) == 0)
                {
                    Common.PlaySoundEffect("libbyvo:015");
                }
                if (isNew)
                {
                    if (mPrincess.MCrown != null)
                    {
                        tempCrownKey = mPrincess.MCrown.name;
                    }
                    Destroy(mPrincess._MHair);

                    // A new haircut clears the partco, colour and crown selections. The crown
                    // object itself is still re-added below from tempCrownKey.
                    SetCurItemDicByType("HairPartco", string.Empty);
                    SetCurItemDicByType("HairColor", string.Empty);
                    SetCurItemDicByType("HairCrown", string.Empty);

                    mPrincess._MHair = WJUtils.InstantiatePrefab(tem.ResName, mPrincess.location_hair);

                    mPrincess._MHair.name = scrollKey;
                    // The draw texture is reset to the base texture of the new hair, built from
                    // the second part of the key; for example "Fhair_03" loads "CH_Hair_03_uv2_d".
                    RenderToTexture(mPainter.drawTexture, Resources.Load<Texture>("Entities/DressUp/Texture/CH_Hair_" + scrollKey.Split('_')[1] + "_uv2_d"));
                    if (playParticle)
                    {
                        Common.ShowParticles("Particles/p011_Haircut/gfx121_changehair_2", mArt, -1f);
                    }

                    mPrincess.PlayRandomAnimation(null);
                    AddCrown(tempCrownKey);
                    
                }
                else
                {
                    // With isNew false the prefab and texture are always those of CH_Hair_01,
                    // whatever scrollKey holds, but the object is still named scrollKey. The
                    // selection dictionary and the princess animation are left alone.
                    if (mPrincess.MCrown != null)
                    {
                        tempCrownKey = mPrincess.MCrown.name;
                    }
                    Destroy(mPrincess._MHair);
                    mPrincess._MHair = WJUtils.InstantiatePrefab("Entities/DressUp/Prefab/CH_Hair_01", mPrincess.location_hair);
                    mPrincess._MHair.name = scrollKey;
                    if (playParticle)
                    {
                        Common.ShowParticles("Particles/p011_Haircut/gfx121_changehair_2", mArt, -1f);
                    }
                    RenderToTexture(mPainter.drawTexture, Resources.Load<Texture>("Entities/DressUp/Texture/CH_Hair_01_uv2_d"));
                    AddCrown(tempCrownKey);
                }
                // The painter is pointed at the replacement hair in both branches, since the
                // previous hair object was destroyed.
                SetTargetForPainter(mPrincess._MHair);
            }
        }
        /// <summary>
        /// 改变头发颜色.
        /// </summary>
        public void ChangeHairColor(UIScrollItem sender)
        {
            Common.PlaySoundEffect("011:008");
            if (WJUtils.RandomInt(3) == 0)
            {
                Common.PlaySoundEffect("libbyvo:015");
            }
            mPrincess.PlayRandomAnimation(null);
            string type = sender.itemData.Type;
            DressupTemplate tem = DressupTemplate.Tem(sender.itemData.key);
            bool isChange = false;
            bool isThird = false;
            // JudgeColorAlpha stages the alpha across repeated picks and reports a new hue through
            // isChange, which releases the draw texture before the colour is applied. Its isThird
            // output is overwritten on the next line, so SetHairColor always gets true.
            Color col = JudgeColorAlpha(GetColor(sender), out isChange, out isThird);
            isThird = true;//特殊处理颜色
            if (isChange)
            {
                mPainter.drawTexture.Release();
            }
            mPainter.SetHairColor(col, isThird);
            string colorName = "Particles/p011_Haircut/gfx122_color" + sender.itemData.key.Split('_')[1];
            // The brush effect index is the key's last character, so a key ending in "4" plays
            // index 4; that character must be a digit or int.Parse throws.
            PlayColorBrush(int.Parse(sender.itemData.key.Substring(sender.itemData.key.Length - 1, 1)));
            Common.ShowParticles(colorName, mUIRoot, 5f);
        }

        /// <summary>
        /// Repeated picks of one colour step alpha through one third, two thirds, then full. With
        /// alpha 0.9: the first pick gives 0.3 and isChange true; the second gives 0.6, since 0.3
        /// &lt; 0.45; the third gives the full 0.9 with isThird true, and later picks stay full.
        /// Only r and g are compared, so a colour differing only in blue counts as the same hue;
        /// any other change restarts at one third with isChange true.
        /// </summary>
        protected Color JudgeColorAlpha(Color originColor, out bool isChange, out bool isThird)
        {
            isThird = false;
            if (oldColor == new Color(0, 0, 0))
            {
                oldColor = originColor;
                oldColor.a = oldColor.a / 3f;
                isChange = true;
                return oldColor;
            }
            else if (originColor.r == oldColor.r && originColor.g == oldColor.g)
            {
                if (oldColor.a < originColor.a * 0.5f)
                {
                    oldColor = originColor;
                    oldColor.a = oldColor.a / 3f * 2f;
                    isChange = false;
                    return oldColor;
                }
                else
                {
                    oldColor = originColor;
                    isChange = false;
                    isThird = true;
                    return oldColor;
                }
            }
            else
            {
                oldColor = originColor;
                oldColor.a = oldColor.a / 3f;
                isChange = true;
                return oldColor;
            }
        }

        //测试按键的回调
        protected void ClickTestButton(GameObject go, PointerEventData data)
        {
            // "TestHair" restores the painter's initial hair colour; any other button name draws
            // the CH_Hair_03 texture through SaveTextureToRenderTexture.
            if (go.name.Equals("TestHair"))
            {
                mPainter.SetHairColor(mPainter.HairInitColor);
            }
            else
            {
                SaveTextureToRenderTexture(mPainter.drawTexture, Resources.Load<Texture>("Entities/DressUp/Texture/CH_Hair_03_uv2_d"));
            }
        }
        //渲染纹理
        protected void RenderToTexture(RenderTexture dest, Texture src)
        {
            // Graphics.Blit copies the whole source texture into the render texture, replacing
            // what was painted there.
            Graphics.Blit(src, dest);
        }

        public void SaveTextureToRenderTexture(RenderTexture mRenderTexture, Texture saveTexture)
        {
            // Creates a render texture the size of the source with a 16-bit depth buffer and makes
            // it active. It sets a pixel matrix with the origin at the top left, draws the source
            // through the "LBShader/CoverDest" shader, and restores the previously active target.
            mRenderTexture = new RenderTexture(saveTexture.width, saveTexture.height, 16);
            mRenderTexture.Create();

            RenderTexture previous = RenderTexture.active;
            RenderTexture.active = mRenderTexture;
            GL.PushMatrix();
            GL.LoadPixelMatrix(0, mRenderTexture.width, mRenderTexture.height, 0);
            var coverDest = new Material(Shader.Find("LBShader/CoverDest"));
            Graphics.DrawTexture(new Rect(0, 0, mRenderTexture.width, mRenderTexture.height), saveTexture, coverDest);
            GL.PopMatrix();
            RenderTexture.active = previous;

        }

        /// <summary>
        /// 检测游戏是否结束.
        /// </summary>
        public void CheckGameFinish(string key, bool isPlayParticle = false)
        {
            // Each key adds progress only once: 0.17 normally, or 0.1 with the finish particles
            // and sound. Six distinct plain keys give 1.02, which the bar receives clamped to 1.
            if (!progressKeyList.Contains(key))
            {
                progressKeyList.Add(key);
                float addValue = 0.17f;
                if (isPlayParticle)
                {
                    addValue = 0.1f;
                    Common.ShowParticles("Particles/p011_Haircut/gfx120_finishhair", mUIRoot, 5f);
                    Common.PlaySoundEffect("general:009");
                }
                progressValue += addValue;
                hearProgressBar.ChangeValue(Mathf.Clamp(progressValue, 0, 1));
            }
        }
        protected void GameFinish()
        {
            nextButton.SetActive(true);
        }
        protected void ClickNextButton()
        {
            // The first click disables touch and the button, saves, and schedules a pose at 2.2 s.
            // At 3.2 s it takes the photo and re-enables the button. Clicks after that hide the
            // button and move to another scene.
            if (isFirst)
            {
                MirrorFlicker();
                WJUtils.FindGameObjectByName(mUIRoot, "Brush").SetActive(false);
                mPrincess.PlayRandomAnimation(1, null);
                nextButton.SetEnable(false);
                SetSceneTouchEnable(false);
                SaveData();
                Common.PlaySoundEffect("libbyvo:014");
                Schedule.scheduleOnce(gameObject, (float a) =>
                {
                    mPrincess.PlayRandomAnimation(photoAniIndex, null);
                    photoAniIndex++;
                    // The pose index cycles 1, 2, 3, then back to 1.
                    if(photoAniIndex > 3)
                    {
                        photoAniIndex = 1;
                    }
                }, 2.2f);
                Schedule.scheduleOnce(gameObject, (float a) =>
                {
                    isFirst = false;
                    OnClickTakePhoto();
                    nextButton.SetEnable(true);
                }, 3.2f);

            }
            else
            {
                nextButton.SetActive(false);
                RandomGotoScene();
                WJUtils.UmengEvent("gameFinishFree", "P011");
            }

        }

        /// <summary>
        /// Static, so the pose cycle is shared by all instances and carries over when the scene is
        /// loaded again.
        /// </summary>
        static int photoAniIndex = 1;
        public override void OnNotifySnapshotClose()
        {
            base.OnNotifySnapshotClose();
            // Once the photo has been taken, closing the snapshot view acts like a second click
            // and leaves the scene.
            if (!isFirst)
            {
                ClickNextButton();
            }
        }

        public override void OnNotifySnapshotBefore()
        {
            base.OnNotifySnapshotBefore();
            if (arrowRotate != null)
            {
                closeArrow = true;
                arrowRotate.HideArrow();
            }
            mToolRoot.SetActive(false);
            // Only circle effects that are active under the current hair are found, since
            // GetComponentsInChildren skips inactive objects by default; these are hidden for the
            // capture and remembered in arr.
            if (mPrincess._MHair.GetComponentsInChildren<CircleEffect>().Length > 0)
            {
                arr = mPrincess._MHair.GetComponentsInChildren<CircleEffect>();
                for (int i = 0; i < arr.Length; i++)
                {
                    arr[i].gameObject.SetActive(false);
                }
            }
        }

        public override void OnNotifySnapshotAfter()
        {
            base.OnNotifySnapshotAfter();
            mToolRoot.SetActive(true);
            if(closeArrow)
            {
                closeArrow = false;
                arrowRotate.ShowArrow();
            }
             // With no circle effects captured before the snapshot there is nothing to restore.
             if (arr == null)
            {
                return;
            }
            if (arr.Length > 0)
            {
                for (int i = 0; i < arr.Length; i++)
                {
                    arr[i].gameObject.SetActive(true);
                }
                arr = null;
            }
        }

        public event ClickGetFree OnClickGetFree;
        /// <summary>
        /// Forwards the lock key of a granted free item to subscribers of OnClickGetFree.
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
        /// Forwards the store's hide notification, with its lock key, to subscribers of
        /// OnClickStoreHide.
        /// </summary>
        protected void OnStoreHide(string _lockKey)
        {
            if (OnClickStoreHide != null)
            {
                OnClickStoreHide(_lockKey);
            }
        }

        protected override void PopHintDialogClickOkEvent()
        {
            base.PopHintDialogClickOkEvent();
            mPrincess.PlayRandomAnimation(null);
        }

        public bool canSaveHair = false;
        /// <summary>
        /// Does nothing until canSaveHair is set. It records the hair name and the crown name, or
        /// an empty crown. It removes any stored textures for keys Fhair_01 to Fhair_08, then saves
        /// the painted texture under the current hair's name.
        /// </summary>
        void SaveData()
        {
            if (!canSaveHair)
            {
                return;
            }
            if (mPrincess._MHair)
            {
                GameProgressData.Instance.SetDress("Fhair", mPrincess._MHair.name);
            }
            if (mPrincess.MCrown)
            {
                GameProgressData.Instance.SetDress("Crown", mPrincess.MCrown.name);
            }
            else
            {
                GameProgressData.Instance.SetDress("Crown", string.Empty);
            }

            //清除无用的发型
            for (int i = 1; i < 9; i++)
            {
                // "Fhair_0" + i yields two-digit names only while i stays below 10, which this
                // loop bound keeps.
                string key = "Fhair_0" + i;
                if (GameUtils.GetTextureForm(key))
                {
                    GameUtils.RemoveTextureToPersistent(key);
                }
            }

            mPainter.SaveDrawTexture(mPrincess._MHair.name);
        }

        public void MirrorFlicker()
        {
            // Plays the "hair" clip with argument 100, then with 1; when that second play
            // completes, the callback plays it with 100 again.
            lightAni.PlayAnimation("hair", 100, null);
            lightAni.PlayAnimation("hair", 1, (CustomAnimator a) =>
            {
                lightAni.PlayAnimation("hair", 100, null);
            });
        }

        public void SetScrollContainerFinger(bool isenable)
        {
            mfinger.EnableTip = isenable;
        }

        public void PlayColorBrush(int index)
        {
            mColorBrush.Play(index);
        }

        public void SetTargetForPainter(GameObject target)
        {
            // A missing renderer is logged here; the painter target is assigned only in the
            // callback scheduled 0.01 s later on the target.
            if(target.GetComponentInChildren<Renderer>() == null)
            {
                Debug.LogError("Target Error");
            }
            Schedule.scheduleOnce(target, (float a) =>
            {
                mPainter.SetDrawTarget(target.GetComponentInChildren<Renderer>().transform);
            },0.01f);
        }

        public static RaycastHit[] GetAllRay(Vector3 collisionPos)
        {
            // Unlike OnBrushMoving, both the point conversion and the ray use the main camera, so
            // collisionPos must be a world position in the 3D scene.
            Ray ray = Camera.main.ScreenPointToRay(Camera.main.WorldToScreenPoint(collisionPos));//根据UI屏幕坐标转换成3d屏幕坐标，构造一条屏幕射线
            RaycastHit[] hitInfoObj = Physics.RaycastAll(ray);//射线检测
            return hitInfoObj;
        }

        public void DestroyObj(GameObject obj)
        {
            // Guards against null so callers can pass objects that may already be gone.
            if (obj != null)
            {
                Destroy(obj);
            }
        }
        protected void ActiveRay()
        {
            canRay = true;
        }
        public void DelayActiveRay()
        {
            // Invoke finds ActiveRay by its name string, so renaming that method would stop canRay
            // from ever being restored after the 0.8 s delay.
            Invoke("ActiveRay", 0.8f);
        }

        protected Dictionary<string, string> mCurItemDic = new Dictionary<string, string>();

        public string GetCurItemDicByType(string typeStr)
        {
            // The indexer throws for any type other than the four seeded in Initialize. The setter
            // below adds or overwrites without that check.
            return mCurItemDic[typeStr];
        }

        public void SetCurItemDicByType(string typeStr, string keyStr)
        {
            mCurItemDic[typeStr] = keyStr;
        }
        public Dictionary<string, string> GetCurItemDic()
        {
            // Returns the live dictionary rather than a copy, so changes made by callers affect
            // the scene's selections.
            return mCurItemDic;
        }
        public Color GetColor(UIScrollItem item)
        {
            // The item's colour comes from the LocationAdjust string of its dressup template.
            return GetColor(DressupTemplate.Tem(item.itemData.key).LocationAdjust);
        }


        /// <summary>
        /// 从目标颜色获取颜色.
        /// </summary>
        public Color GetColor(string stringColor)
        {
            // Expects four underscore-separated components from 0 to 255 in r, g, b, a order;
            // "255_128_0_255" gives (1, 0.502, 0, 1). Fewer than four parts throw on indexing.
            Color col = new Color();
            string[] color = stringColor.Split('_');
            col = new Color(float.Parse(color[0]) / 255, float.Parse(color[1]) / 255, float.Parse(color[2]) / 255, float.Parse(color[3]) / 255);
            return col;
        }
        /// <summary>
        /// 复制数据.
        /// </summary>
        public DTAnimationParam CopyDtAnimationParam(DTAnimationParam newParam, DTAnimationParam originParam)
        {
            // Copies the six fields into newParam and returns that same instance.
            newParam.start = originParam.start;
            newParam.end = originParam.end;
            newParam.keepTime = originParam.keepTime;
            newParam.useAnimationCurve = originParam.useAnimationCurve;
            newParam.curve = originParam.curve;
            newParam.animationType = originParam.animationType;
            return newParam;
        }

        public void PlayToolTweenAnimation(GameObject obj, bool isPlay)
        {
            // The TweenScale's enabled flag works as the state: start only acts when it is
            // disabled, and stop only when it is enabled. Starting shrinks the object to 0.95 over
            // 0.8 s before enabling TweenScale; stopping disables it and scales back to 1 over 0.3
            // s.
            TweenScale tweenScale = obj.GetComponent<TweenScale>();
            if (isPlay)
            {
                if (!tweenScale.enabled)
                {
                    DOTween.Kill(tweenScale.transform, false);
                    DOTween.To(() => { return tweenScale.transform.localScale; }, sc => { tweenScale.transform.localScale = sc; }, 0.95f * Vector3.one, 0.8f).OnComplete(() =>
                    {
                        tweenScale.enabled = true;
                        tweenScale.DoMove(null);
                    });
                }
            }
            else
            {
                if (tweenScale.enabled)
                {
                    tweenScale.enabled = false;
                    DOTween.Kill(tweenScale.transform, false);
                    DOTween.To(() => { return tweenScale.transform.localScale; }, sc => { tweenScale.transform.localScale = sc; }, Vector3.one, 0.3f);
                }
            }
        }

        protected override PageNumber GetPageNum()
        {
            // Identifies this scene as page P011 to the base class.
            return PageNumber.P011;
        }
    }
}
