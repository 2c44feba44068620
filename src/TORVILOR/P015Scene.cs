/*
 * Runs the spa page, where the prince gets a face treatment and an arm treatment. On awake it
 * finds the UI and art roots, wires tap and drag handlers and builds a state machine of named
 * treatment steps, which SuperUpdate ticks each frame. Without the spa purchase, touch is off
 * until PopuStore turns it back on and shows the lock panel. Once the purchase is in place, either
 * at load or when the store closes, InitBeginObj walks the prince in, fades the screen and shows
 * the bathtub. Tapping a label zooms the face or arm camera and starts a treatment state.
 * CheckBackScreen returns to the body view and, once headFinish and armFinish are both set,
 * GameFinish shows the next button, whose first press takes a photo and whose second loads a
 * random scene.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.AI;
using Utils;

namespace TORVILOR
{
    public class P015Scene : PBase
    {
        /// <summary>
        /// Found by name in Init; nearly every later lookup searches under one of these two roots,
        /// so Init must run before anything else touches the scene.
        /// </summary>
        [HideInInspector] public GameObject UI_Root;
        [HideInInspector] public GameObject Art_Root;

        [HideInInspector] public float delayTime = 1.5f;

        protected NextButton nextButton;

        /// <summary>
        /// Set in InitBathtubDragObject to the same object that bathtubDrag sits on.
        /// </summary>
        public GameObject bathubObj;
        protected DragObject bathtubDrag;
        /// <summary>
        /// Accumulated yaw in degrees, seeded from the tub's starting rotation so the first drag
        /// continues from where the tub already faces.
        /// </summary>
        protected float bathtubAngle;
        protected HeartProgressBar heartProgressBar;

        /// <summary>
        /// Keys already counted by CheckGameFinish, so each key adds progress only once no matter
        /// how often it is reported.
        /// </summary>
        protected List<string> mUsedScrollItemNameList = new List<string>();

        /// <summary>
        /// Label found as P015_PR_Labelface; it opens the face treatment and counts as label 1 in
        /// ShowInfo.
        /// </summary>
        protected DragObject info01;
        /// <summary>
        /// Label found as P015_PR_Labelarm; it opens the arm treatment and counts as label 2 in
        /// ShowInfo.
        /// </summary>
        protected DragObject info02;

        protected Camera mainCamera;
        protected Camera headCamera;
        protected Camera armCamera;

        public GameObject prince;
        public P015Prince mPrince;

        protected CustomAnimator princeAni;
        protected PrinceEye princeEye;

        public enum PrinceState
        {
            body,
            face,
            arm
        }
        protected LiteSM mFSM;
        /// <summary>
        /// Set by RemoveCucumber according to which eye sphere the removed cucumber was parented
        /// to.
        /// </summary>
        public bool leftCucumber;
        public bool rightCucumber;
        /// <summary>
        /// Read by CheckBackScreen and OnClickHeard to choose the next view and voice line.
        /// </summary>
        public bool headFinish;
        public bool armFinish;
        /// <summary>
        /// Running sum of CheckGameFinish values; it is clamped to 0..1 only when passed to the
        /// heart bar, so the field itself may exceed 1.
        /// </summary>
        protected float progress;
        /// <summary>
        /// World positions of four UI marker objects, captured once in Init.
        /// </summary>
        public Vector3 headPoint01 = Vector3.zero;
        public Vector3 headPoint02 = Vector3.zero;
        public Vector3 armPoint01 = Vector3.zero;
        public Vector3 armPoint02 = Vector3.zero;

        public string particlePath = "Particles/p015_SPA/";

        protected GameObject beginObj;
        protected DragObject heardClick;
        protected NavMeshAgent roleAgent;

        protected RandomIdleController randomAni;

        /// <summary>
        /// Which view is active; OnClickHeard and the idle trigger react only while this is body.
        /// </summary>
        protected PrinceState state = PrinceState.body;
        /// <summary>
        /// Suffix for the next 008 voice line, cycling 2, 1, 2, 1... Starting at 2 plays 008_2,
        /// then 3 wraps to 1.
        /// </summary>
        private int soundnum = 2;
        /// <summary>
        /// Last 009 line chosen; it is flipped before playing, so the first one heard is 009_2.
        /// </summary>
        private string soundId = "eyrevo:009_1";
        /// <summary>
        /// True until the first next press has run its photo sequence; afterwards the next button
        /// leaves the scene.
        /// </summary>
        private bool isFirst = true;

        protected override PageNumber GetPageNum()
        {
            return PageNumber.P015;
        }
        protected override void SuperAwake()
        {
            base.SuperAwake();
            // Init must precede the touch check and store wiring because it resolves the roots and
            // subscribes to store events.
            Init();
            InitFSM();

            // 如果没有水疗就不响应点屏幕和按钮 否则点了也有效果
            if (!Common.IsSpaPurchased())
            {
                // Touch stays off until PopuStore, invoked 1.5 seconds after loading, turns it
                // back on to show the lock panel.
                SetSceneTouchEnable(false);
            }
        }

        protected override void SuperStart()
        {
            base.SuperStart();
        }

        protected override void OnFinishLoading()
        {
            base.OnFinishLoading();
            if (Common.IsSpaPurchased())
            {
                // Purchased: go straight to the walk-in sequence.
                InitBeginObj();
            }
            else
            {
                HideAds();
                // 付费
                CustomAnimator princeAnimator = WJUtils.FindComponent<CustomAnimator>(Art_Root, "CH_prince");
                RandomIdleController randomIdle = princeAnimator.GetComponent<RandomIdleController>();
                // Each idle trigger replays a walk of 10 to 15 loops, because Random.Range on ints
                // excludes the maximum, and then keeps walking with a 100-loop repeat.
                randomIdle.OnTrigger += delegate ()
                {
                    princeAnimator.PlayAnimation("walk", UnityEngine.Random.Range(10, 16), delegate (CustomAnimator a)
                    {
                        princeAnimator.PlayAnimation("walk", 100, null);
                    });
                    randomIdle.isEnable = true;
                };
                // The first walk also uses 10 to 15 loops and only then enables the random idle
                // controller, which hooks in the handler above.
                princeAnimator.PlayAnimation("walk", UnityEngine.Random.Range(10, 16), delegate (CustomAnimator a) {
                    randomIdle.isEnable = true;
                });
            }
            Common.PlaySoundEffect("eyrevo:008_1");

            // Invoked by method name, so renaming PopuStore silently breaks this call.
            Invoke("PopuStore", 1.5f);

            // Bakes the current skinned pose into each mesh collider so taps hit the mask and arm
            // stains where they are drawn.
            RefreshMesh(WJUtils.FindGameObjectByNameInAllChildren(prince.gameObject, "P015_PR_Mask"));
            RefreshMesh(WJUtils.FindGameObjectByNameInAllChildren(prince.gameObject, "P015_PR_Stainsarm_r"));
        }
        protected override void SuperUpdate()
        {
            if (mFSM != null)
            {
                // The guard covers frames before InitFSM has built the machine.
                mFSM.Update(Time.deltaTime);
            }
        }
        protected override void SuperDestroy()
        {
            base.SuperDestroy();
            // Store.OnHide and GetFreePanel.OnGetFreeCallback are static events; without these
            // removals they would keep calling into a destroyed scene.
            Store.OnHide -= new Store.EventStoreHide(OnStoreHide);
            GetFreePanel.OnGetFreeCallback -= OnGetfreePanelGet;
        }
        public Camera UICamera
        {
            get { return uiCamera; }
        }
        public Camera HeadCamera
        {
            get { return headCamera; }
        }
        public Camera ArmCamera
        {
            get { return armCamera; }
        }
        public CustomAnimator PrinceAni
        {
            get { return princeAni; }
        }
        public PrinceEye PrinceEye
        {
            get { return princeEye; }
        }
        public LiteSM MFSM
        {
            get { return mFSM; }
        }

        // Private
        protected void PopuStore()
        {
            // Touch is re-enabled here so the lock panel, a scene-level popup, can take taps.
            if (!Common.IsSpaPurchased())
            {
                SetSceneTouchEnable(true);
                SceneLockPanel.Popup("P015", Store.StoreType.Spa);
            }
            else
            {
                WJUtils.UmengEvent("gameInPay", "P015");
            }
        }
        protected void Init()
        {
            GameMenu.AddGameMenu(this);
            UI_Root = GameObject.Find("UI Root");
            Art_Root = GameObject.Find("Art");

            // Paired with the removal in SuperDestroy.
            Store.OnHide += new Store.EventStoreHide(OnStoreHide);
            // 领取免费道具时的监听
            GetFreePanel.OnGetFreeCallback += OnGetfreePanelGet;

            randomAni = GetComponent<RandomIdleController>();
            //知道啦按钮
            heardClick = Art_Root.FindComponent<DragObject>("heardClick");
            // The "got it" tap target; SetClickHeard shows and hides it, and idle loops check
            // whether it is active.
            heardClick.OnClick += OnClickHeard;

            beginObj = Art_Root.FindGameObjectByName("Begin");

            // Stays hidden until GameFinish shows it.
            nextButton = NextButton.CreateNextButton(this, UI_Root, () => OnClickNextButton(), NextButton.E_Strength.Weak);
            nextButton.SetActive(false);
            uiCamera = UI_Root.FindComponent<Camera>("Camera");
            heartProgressBar = HeartProgressBar.AddHeartProgressBar(UI_Root, true);

            InitBathtubDragObject();

            headPoint01 = UI_Root.FindGameObjectByNameInAllChildren("faceleftUp").transform.position;
            headPoint02 = UI_Root.FindGameObjectByNameInAllChildren("facerightDown").transform.position;
            armPoint01 = UI_Root.FindGameObjectByNameInAllChildren("leftUp").transform.position;
            armPoint02 = UI_Root.FindGameObjectByNameInAllChildren("rightDown").transform.position;

            prince = Art_Root.FindGameObjectByNameInAllChildren("princeObj");
            mPrince = prince.GetComponent<P015Prince>();
            mPrince.scene = this;
            princeAni = prince.GetComponent<CustomAnimator>();
            princeEye = prince.GetComponent<PrinceEye>();

            mainCamera = Art_Root.FindGameObjectByNameInAllChildren("MainCamera").GetComponent<Camera>();
            // These cameras sit below the named objects, hence GetComponentInChildren.
            headCamera = Art_Root.FindGameObjectByNameInAllChildren("headCamera").GetComponentInChildren<Camera>();
            armCamera = Art_Root.FindGameObjectByNameInAllChildren("armCamera").GetComponentInChildren<Camera>();

            // Only the main camera starts active; OnClickInfo, CheckBackScreen and GameFinish swap
            // between the three.
            headCamera.gameObject.SetActive(false);
            armCamera.gameObject.SetActive(false);

            info01 = Art_Root.FindComponent<DragObject>("P015_PR_Labelface");
            info02 = Art_Root.FindComponent<DragObject>("P015_PR_Labelarm");
            info01.OnClick += OnClickInfo;
            info02.OnClick += OnClickInfo;

            // The bathtub stays hidden until the InitBeginObj fade reveals it.
            bathtubDrag.gameObject.SetActive(false);
        }

        protected void InitFSM()
        {
            // States are keyed by string; this file sets NextState only to "soap" (face) and
            // "msoap" (arm), so other keys must be reached from inside the states.
            mFSM = new LiteSM();
            mFSM.SetGameObjParam("gameObject", this.gameObject);
            mFSM.Add("soap", new P015_State_Soap());//洗脸
            mFSM.Add("shower", new P015_State_Shower());//洗手
            mFSM.Add("bowl", new P015_State_Bowl());//盆
            mFSM.Add("cucumber", new P015_State_Cucumber());//眼睛加黄瓜
            mFSM.Add("clean", new P015_State_Clean());
            mFSM.Add("msoap", new P015_State_WSoap());
            mFSM.Add("mshower", new P015_State_WShower());
        }
        private void InitBathtubDragObject()
        {
            bathtubDrag = Art_Root.FindComponent<DragObject>("P015_PR_Bathtub");
            bathubObj = bathtubDrag.gameObject;
            bathtubDrag.OnTouchBegin += OnBathtubBegin;
            bathtubDrag.OnMoving += OnBathtubMoving;
            bathtubDrag.OnTouchEnd += OnBathtubEnd;
            bathtubAngle = bathtubDrag.transform.localRotation.eulerAngles.y;
        }

        protected void InitBeginObj()
        {
            // Pauses the prince's random idle so the scripted walk is not interrupted.
            roleAgent = Art_Root.FindGameObjectByNameInAllChildren("CH_prince").GetComponent<NavMeshAgent>();
            roleAgent.GetComponent<RandomIdleController>().isEnable = false;
            int playTime = 100;
            CustomAnimator robitAnimator = roleAgent.GetComponent<CustomAnimator>();
            // If the prince is idling, the first walk runs 10 to 15 loops; otherwise it runs 100.
            if (robitAnimator.IsPlaying("prince_idle"))
            {
                playTime = UnityEngine.Random.Range(10, 16);
            }
            roleAgent.GetComponent<CustomAnimator>().PlayAnimation("walk", playTime, delegate (CustomAnimator a) {
                // After that walk the nav agent takes over, and a single looping walk plays while
                // it heads to targetPos.
                roleAgent.enabled = true;
                roleAgent.GetComponent<CustomAnimator>().PlayAnimation("walk", 1, null);
                roleAgent.SetDestination(Art_Root.FindGameObjectByNameInAllChildren("targetPos").transform.position);

                // 在此处加渐变
                Schedule.scheduleOnce(gameObject, delegate (float f) {
                    ScreenFade.ShowScreenFade(ScreenFade.FadeMode.FadeInOut, Color.white, 3, null);
                    Schedule.scheduleOnce(gameObject, delegate (float f2) {

                        bathtubDrag.gameObject.SetActive(true);
                        beginObj.SetActive(false);

                        // Each idle trigger plays 3 or 4 sap loops only in body view while spa
                        // idle is playing, then keeps looping while the tap target is still shown.
                        randomAni.OnTrigger += delegate ()
                        {
                            randomAni.isEnable = true;
                            if (state == PrinceState.body && princeAni.IsPlaying("prince_spaidle", 0))
                            {
                                princeAni.PlayAnimation("sap", UnityEngine.Random.Range(3, 5), delegate (CustomAnimator b) {
                                    if (heardClick.gameObject.activeSelf)
                                    {
                                        princeAni.PlayAnimation("sap", 100, null);
                                    }
                                });
                            }
                        };
                        randomAni.isEnable = true;
                    }, 1.5f);
                }, 2.5f);
            });

            Schedule.scheduleOnce(gameObject, delegate (float f) {
            }, 1.8f);
        }

        public void CheckBackScreen()
        {
            // Called when a treatment ends. Every branch first returns to body view, and if
            // neither region is finished nothing else changes.
            state = PrinceState.body;
            SetClickHeard(true);
            princeAni.PlayAnimation("sap", 100, null);
            if (headFinish && armFinish)
            {
                GameFinish();
            }
            else if (headFinish && !armFinish)
            {
                // Face done, arm not: back to the main camera, and after 2 s only the arm label
                // (2) is offered.
                mainCamera.gameObject.SetActive(true);
                HeadCamera.gameObject.SetActive(false);
                Schedule.scheduleOnce(gameObject, delegate (float f) {
                    ShowInfo(2, false);
                    prince.GetComponent<P015Prince>().CustomAni.PlayAnimation("sap", UnityEngine.Random.Range(3, 5), delegate (CustomAnimator a) {
                        prince.GetComponent<P015Prince>().CustomAni.PlayAnimation("sap", 100, null);
                    });
                }, 2f);
                ScreenFade.ShowScreenFade(ScreenFade.FadeMode.FadeOut, Color.white, 4f);
            }
            else if (!headFinish && armFinish)
            {
                mainCamera.gameObject.SetActive(true);
                ArmCamera.gameObject.SetActive(false);
                // Arm done, face not: the prince moves back to local z 0.03 over 2 s, reversing
                // the -0.018 shift from entering the arm view, and only the face label (1) is
                // offered.
                mPrince.transform.DOLocalMoveZ(0.03f, 2);
                Schedule.scheduleOnce(gameObject, delegate (float f) {
                    ShowInfo(1, false);
                    prince.GetComponent<P015Prince>().CustomAni.PlayAnimation("sap", UnityEngine.Random.Range(3, 5), delegate (CustomAnimator a) {
                        prince.GetComponent<P015Prince>().CustomAni.PlayAnimation("sap", 100, null);
                    });
                }, 2f);
                ScreenFade.ShowScreenFade(ScreenFade.FadeMode.FadeOut, Color.white, 4f);
            }
        }

        protected bool OnClickInfo(DragObject sender)
        {
            Common.PlaySoundEffect("general:003");
            // Both labels lose their colliders at once, so a second tap cannot start a second
            // treatment during the 1 s delay.
            HideInfo(sender.name, null);
            SetClickHeard(false);
            Schedule.scheduleOnce(gameObject, delegate (float f) {
                if (sender.name == "P015_PR_Labelface")
                {
                    // Face path: head camera on, then after 2 s a particle burst and 1 or 2 sap
                    // loops, after which the FSM enters "soap" and tapping is allowed again.
                    state = PrinceState.face;
                    headCamera.gameObject.SetActive(true);
                    armCamera.gameObject.SetActive(false);
                    mainCamera.gameObject.SetActive(false);
                    princeAni.PlayAnimation("sap", 101, null);
                    Schedule.scheduleOnce(gameObject, delegate (float f2) {
                        Common.ShowParticles("Particles/p001_Photo/gfx108_bgchange02", this.UI_Root, 8, false);
                        Common.PlaySoundEffect("general:006");
                        princeAni.PlayAnimation("sap", UnityEngine.Random.Range(1, 3), delegate (CustomAnimator a) {
                            mFSM.NextState = "soap";
                            princeAni.PlayAnimation("sap", 101, null);
                            SetClickHeard(true);
                        });
                    }, 2f);
                    ScreenFade.ShowScreenFade(ScreenFade.FadeMode.FadeOut, Color.white, 4f, delegate (ScreenFade d) {
                    });
                }
                else
                {
                    state = PrinceState.arm;
                    headCamera.gameObject.SetActive(false);
                    armCamera.gameObject.SetActive(true);
                    mainCamera.gameObject.SetActive(false);
                    // Arm path: the arm mask resets and sap plays 11 loops, then pauses while the
                    // prince slides to z -0.018; it resumes after 2 s.
                    mPrince.ResetArmMask();
                    Common.PlaySoundEffect("015:005");
                    princeAni.PlayAnimation("sap", 11, delegate (CustomAnimator a) {
                        princeAni.PauseAnimation();
                    });
                    mPrince.transform.DOLocalMoveZ(-0.018f, 2);
                    Schedule.scheduleOnce(gameObject, delegate (float f2) {
                        Common.ShowParticles("Particles/p001_Photo/gfx108_bgchange02", this.UI_Root, 8, false);
                        Common.PlaySoundEffect("general:006");
                        princeAni.ResumeAnimation();
                        SetClickHeard(true);
                    }, 2f);
                    ScreenFade.ShowScreenFade(ScreenFade.FadeMode.FadeOut, Color.white, 4f, delegate (ScreenFade g) {
                        // "msoap" starts only when the 4 s fade-out completes.
                        mFSM.NextState = "msoap";
                    });
                }
            }, 1f);
            return false;
        }

        public void SetBodyHideOrShow(bool isHide)
        {
            // Body parts hidden together; any name not found under the prince is skipped.
            string[] bodyName = { "CH_Ayr_L_Foot", "CH_Ayr_L_Thigh", "CH_Ayr_Pelvis", "CH_Ayr_R_Foot", "CH_Ayr_R_Thigh", "CH_Ayr_Spine" };
            for (int i = 0; i < bodyName.Length; i++)
            {
                GameObject target = prince.gameObject.FindGameObjectByNameInAllChildren(bodyName[i]);
                if (target)
                {
                    target.gameObject.SetActive(!isHide);
                }
            }
        }

        protected void ShowInfo(int num = 0, bool isAll = true)
        {
            // Colliders are restored because HideInfo disabled them.
            info01.GetComponent<BoxCollider>().enabled = true;
            info02.GetComponent<BoxCollider>().enabled = true;
            if (isAll)
            {
            }
            else
            {
                // With isAll false, only the numbered label is shown. For example, num 2 hides the
                // face label and shows the arm label.
                info01.gameObject.SetActive(num == 1 ? true : false);
                info02.gameObject.SetActive(num == 2 ? true : false);
            }
        }

        protected void HideInfo(string clickName, ED_Void callBack)
        {
            info01.GetComponent<BoxCollider>().enabled = false;
            info02.GetComponent<BoxCollider>().enabled = false;
            // Any name other than info01's selects info02 and its second timeline.
            GameObject target = clickName == info01.name ? info01.gameObject : info02.gameObject;
            string name = clickName == info01.name ? "P015_PR_Label_clickTimeline" : "P015_PR_Label_click2Timeline";
            Common.ShowParticles(particlePath + "gfx151_clicklabel", target, 4, false);
            target.GetComponent<TimelineManager>().PlayTimeline(name, delegate (TimelineManager a) {
                // Both labels are deactivated once the click timeline finishes, not just the one
                // tapped.
                info01.gameObject.SetActive(false);
                info02.gameObject.SetActive(false);
            });
        }

        protected void ScaleJump(GameObject obj, ED_Void callBack = null)
        {
            // Starts from zero scale so the damped motion grows the object from nothing; x and y
            // use different damping constants, so it wobbles unevenly.
            obj.transform.localScale = Vector3.zero;
            WJAction.stopAllAction(obj.gameObject);
            WJAction action = WJAction.runAction(obj.gameObject, (float time) =>
            {
                float variable = GameUtils.DampMotion(time, 0.309f, 5, 20);
                float variable2 = GameUtils.DampMotion(time, 0.204f, 5, 20);
                obj.transform.localScale = new Vector3(variable, variable2, 1f);
            }, 1f, 0.2f);
            // The callback is attached to the action's step event rather than run once at the end.
            action.step += (float intreval) =>
            {
                if (callBack != null)
                {
                    callBack();
                }
            };
        }


        public Vector3 WorldToScreen(GameObject obj)
        {
            // Projects the object through Camera.main to screen space and back out through the UI
            // camera, giving a UI-space point over a 3D object.
            return UICamera.ScreenToWorldPoint(Camera.main.WorldToScreenPoint(obj.transform.position));
        }

        public Vector3 ScreenToWorld(Transform trans)
        {
            return ScreenToWorld(Camera.main, trans.position);
        }

        public Vector3 ScreenToWorldByCamera(Camera cam, Transform trans)
        {
            return ScreenToWorld(cam, trans.position);
        }

        public Vector3 ScreenToWorld(Camera cam, Vector3 screenPos)
        {
            // Treats the input as a world point seen by the UI camera, finds its screen position,
            // then unprojects through cam at 2 units depth.
            Vector3 pos = RectTransformUtility.WorldToScreenPoint(UI_Root.FindComponent<Camera>("Camera"), screenPos);
            pos = cam.ScreenToWorldPoint(new Vector3(pos.x, pos.y, 2));
            return pos;
        }

        public void RefreshMesh(GameObject target)
        {
            MeshCollider collider = target.GetComponent<MeshCollider>();
            SkinnedMeshRenderer meshRenderer = target.GetComponent<SkinnedMeshRenderer>();
            // A new Mesh is allocated on every call and assigned as the collider's shared mesh.
            Mesh mesh = new Mesh();
            meshRenderer.BakeMesh(mesh);
            collider.sharedMesh = mesh;
        }

        public void DestroyObj(GameObject target)
        {
            if (target != null)
            {
                Destroy(target);
            }
        }

        //移除黄瓜
        public void RemoveCucumber(GameObject target)
        {
            //黄瓜贴布碰撞体销毁
            if (target.transform.parent.name.Equals("Sphere_L(Clone)"))
            {
                leftCucumber = true;
            }
            else if (target.transform.parent.name.Equals("Sphere_R(Clone)"))
            {
                rightCucumber = true;
            }

            // Lifted, given physics so it falls, and destroyed after 0.25 s; the collider is
            // turned off first so it cannot be tapped again.
            target.transform.localPosition = new Vector3(0, 0.5f, 0);
            target.GetComponent<BoxCollider>().enabled = false;
            target.AddComponent<Rigidbody>();
            AutoDestroy d = target.AddComponent<AutoDestroy>();
            d.Delay = 0.25f;
        }

        public void AddCucumberEvent(GameObject cucumber)
        {
            // The parent sphere stops taking hits so taps reach the cucumber's own box collider.
            cucumber.transform.parent.GetComponent<SphereCollider>().enabled = false;
            cucumber.GetComponent<BoxCollider>().enabled = true;
            cucumber.GetComponent<DragObject>().OnClick += OnClickCucumber;
        }

        protected bool OnClickCucumber(DragObject sender)
        {
            // Unsubscribing first means a second tap in the same moment cannot remove the cucumber
            // twice.
            sender.OnClick -= OnClickCucumber;
            RemoveCucumber(sender.gameObject);
            return false;
        }

        protected bool OnClickHeard(DragObject sender)
        {
            // In body view, the prince reacts with 3 or 4 sap loops if idling. Voice lines then
            // depend on progress: after either region is finished the two 009 lines alternate, and
            // before that the 008 lines cycle. A new line starts only when neither line of the
            // pair is playing.
            if (state == PrinceState.body)
            {
                if (princeAni.IsPlaying("prince_spaidle"))
                {
                    princeAni.PlayAnimation("sap", UnityEngine.Random.Range(3, 5), delegate (CustomAnimator a) {
                        if (sender.gameObject.activeSelf)
                        {
                            princeAni.PlayAnimation("sap", 100, null);
                        }
                    });
                }
                if (headFinish || armFinish)
                {
                    if (!Common.IsPlaySoundEffect("eyrevo:009_1") && !Common.IsPlaySoundEffect("eyrevo:009_2"))
                    {
                        soundId = soundId == "eyrevo:009_1" ? "eyrevo:009_2" : "eyrevo:009_1";
                        Common.PlaySoundEffect(soundId);
                    }
                }
                else
                {
                    if (!Common.IsPlaySoundEffect("eyrevo:008_1") && !Common.IsPlaySoundEffect("eyrevo:008_2"))
                    {
                        Common.PlaySoundEffect("eyrevo:008_" + soundnum);
                        soundnum++;
                        if (soundnum > 2)
                        {
                            soundnum = 1;
                        }
                    }
                }
            }
            else
            {
                // Outside body view, only the 008 line cycle runs.
                if (!Common.IsPlaySoundEffect("eyrevo:008_1") && !Common.IsPlaySoundEffect("eyrevo:008_2"))
                {
                    Common.PlaySoundEffect("eyrevo:008_" + soundnum);
                    soundnum++;
                    if (soundnum > 2)
                    {
                        soundnum = 1;
                    }
                }
            }
            return false;
        }

        public void SetClickHeard(bool canClick)
        {
            heardClick.gameObject.SetActive(canClick);
        }

        /// <summary>
        /// 涡轮点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <returns></returns>
        protected bool OnBathtubBegin(DragObject sender)
        {
            return false;
        }
        protected bool OnBathtubMoving(DragObject sender, Vector2 delta)
        {
            // Clamping to ±60 and dividing by 30 caps each drag event at 2 degrees. For example,
            // delta.x 90 clamps to 60 and lowers the yaw by 2, so dragging right turns the tub the
            // other way.
            delta.x = Mathf.Clamp(delta.x, -60, 60);
            bathtubAngle -= delta.x / 30f;
            // Killing the previous "Angle" tween keeps rapid moves from stacking rotations; each
            // new tween eases toward the latest angle over 0.15 s.
            DOTween.Kill("Angle");
            sender.transform.DOLocalRotateQuaternion(Quaternion.Euler(0, bathtubAngle, 0), 0.15f).SetId("Angle");
            return false;
        }
        protected bool OnBathtubEnd(DragObject sender)
        {
            return false;
        }

        //全球通关部分
        protected void GameFinish()
        {
            Camera cam = null;
            // Uses whichever zoom camera is active and falls back to the arm camera otherwise.
            if (headCamera.gameObject.activeSelf)
            {
                cam = headCamera;
            }
            else
            {
                cam = armCamera;
            }
            mainCamera.gameObject.SetActive(true);
            cam.gameObject.SetActive(false);
            mPrince.transform.DOLocalMoveZ(0.03f, 2);
            Schedule.scheduleOnce(gameObject, delegate (float f) {
                PopHintDialog();
                prince.GetComponent<P015Prince>().CustomAni.PlayAnimation("sap", UnityEngine.Random.Range(3, 5), delegate (CustomAnimator a) {
                    prince.GetComponent<P015Prince>().CustomAni.PlayAnimation("sap", 100, null);
                });
            }, 3f);
            ScreenFade.ShowScreenFade(ScreenFade.FadeMode.FadeOut, Color.white, 4f);
            // The next button appears immediately, while the hint dialog waits 3 s.
            nextButton.SetActive(true);
        }
        public void CheckGameFinish(string scrollItemKey, float value = 0.1f)
        {
            if (!mUsedScrollItemNameList.Contains(scrollItemKey))
            {
                Vector3 clickEffectPos = Vector3.zero;
                // The two arm-wash keys place the effect lower (y -157); every other key uses y 0.
                if (scrollItemKey == "wsoap" || scrollItemKey == "wshower")
                {
                    clickEffectPos = new Vector3(-50, -157, 0);
                }
                else
                {
                    clickEffectPos = new Vector3(-50, 0, 0);
                }
                Common.PlaySoundEffect("general:009");
                ParticleSystem particle = Common.ShowParticles("Particles/p000_Main/gfx107_clickgame_02", UI_Root, 5, false);
                particle.transform.localPosition = clickEffectPos;
                mUsedScrollItemNameList.Add(scrollItemKey);
                // With the default of 0.1, five distinct keys give 0.5 on the heart bar.
                progress += value;
                heartProgressBar.ChangeValue(Mathf.Clamp(progress, 0, 1));
                if (heartProgressBar.GetCurProgressBarValue() >= 0.9f)
                {
                }
            }
        }

        protected void OnClickNextButton()
        {
            if (isFirst)
            {
                // First press: the button and touch are locked while two sap bursts play, and at
                // 3.36 s the photo is taken and the button unlocked.
                Common.PlaySoundEffect("eyrevo:009");
                nextButton.SetEnable(false);
                SetSceneTouchEnable(false);
                prince.GetComponent<P015Prince>().CustomAni.PlayAnimation("sap", 4, delegate (CustomAnimator a) {
                    prince.GetComponent<P015Prince>().CustomAni.PlayAnimation("sap", 100, null);
                });
                Schedule.scheduleOnce(gameObject, delegate (float f) {
                    prince.GetComponent<P015Prince>().CustomAni.PlayAnimation("sap", 3, delegate (CustomAnimator a) {
                        prince.GetComponent<P015Prince>().CustomAni.PlayAnimation("sap", 100, null);
                    });
                }, 2.2f);
                Schedule.scheduleOnce(gameObject, delegate (float f) {
                    isFirst = false;
                    OnClickTakePhoto();
                    nextButton.SetEnable(true);
                }, 3.36f);
            }
            else
            {
                // Second press: leave the scene.
                nextButton.SetActive(false);
                RandomGotoScene();
            }
        }

        public override void OnNotifySnapshotClose()
        {
            base.OnNotifySnapshotClose();
            // Once the photo has been taken, closing the snapshot acts as a second next press and
            // leaves the scene.
            if (!isFirst)
            {
                OnClickNextButton();
            }
        }
        protected override void OnNotityPurchased()
        {
            base.OnNotityPurchased();
        }

        protected void OnStoreHide(string _lockKey)
        {
            // Requiring Begin to be active makes the walk-in start only while the intro is still
            // pending.
            if (Common.IsSpaPurchased() && beginObj.activeSelf)
            {
                InitBeginObj();
                ShowAds();
            }
        }
        protected void OnGetfreePanelGet()
        {
            // OnStoreHide ignores its key, so an empty one is enough.
            OnStoreHide(string.Empty);
        }
        protected override void PopHintDialogClickOkEvent()
        {
            base.PopHintDialogClickOkEvent();
            // A new CustomAnimator on layer 1 plays "face" once, then loops it, alongside the
            // prince's existing animation.
            CustomAnimator customAni = mPrince.gameObject.AddComponent<CustomAnimator>();
            customAni.currentLayer = 1;
            customAni.PlayAnimation("face", 1, delegate (CustomAnimator a) {
                customAni.PlayAnimation("face", 100, null);
            });
        }
        protected override void OnNotityStoreHide(string _lockKey)
        {
            // Ads return only if they have not been removed and the spa purchase is present.
            if (!Common.IsAdsRemoved() && Common.IsSpaPurchased())
            {
                Common.ShowAdsLastPos();
            }
        }
    }
}
