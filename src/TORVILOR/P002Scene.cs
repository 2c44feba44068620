/*
 * Runs a dinner scene. The art camera starts at a sitting position while both roles sit and speak
 * in turn. Four seconds later the roles move under a second root, the table and dishes get their
 * normal materials back and the emotion box opens. Picking an emotion starts one of several
 * scripted exchanges that move the camera, pair princess and prince voice lines with animations,
 * and lock food dragging and role taps until the exchange ends. Dishes are grouped by type and
 * polled to refill a type that runs low. A full heart bar shows the next button, which leads
 * through random ending animations and a snapshot back to the P000 scene.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using System;

namespace TORVILOR
{
    public class P002Scene : PBase
    {
        /// <summary>
        /// Length in seconds of every camera tween started by ArtCameraMove, including position,
        /// rotation and field of view.
        /// </summary>
        [Header("相机移动时间")]
        public float mArtCameraDuration = 1.0f;
        /// <summary>
        /// Easing applied only to the camera position tween in ArtCameraMove; the rotation and
        /// field-of-view tweens use DOTween's default ease.
        /// </summary>
        public AnimationCurve mCurve;
        public Camera mUICamera;

        /// <summary>
        /// Overwritten in InitRole with the P002PrincessRole found under Role1, so any value set in
        /// the inspector is replaced at wake-up.
        /// </summary>
        public P002PrincessRole mPrincess;//公主

        public P002PrinceRole mPrince;

        /// <summary>
        /// Replaced in Initialize by the "Camera" child of Art; this is the camera that
        /// ArtCameraMove and the interaction branches move around.
        /// </summary>
        public Camera mArtCamera;
        public GameObject mArt;
        public GameObject mUIRoot;
        public GameObject mFoodRoot;

        /// <summary>
        /// Role1 holds the roles during the sitting intro and Role2 holds them while eating;
        /// DinnerBegin hides Role1, shows Role2 and reparents both roles into Role2.
        /// </summary>
        protected GameObject mRole1;
        protected GameObject mRole2;
        [HideInInspector]
        public EmotionBox mEmotionBox;
        protected GameObject mPrincessPlate;
        protected GameObject mPrincessFork;
        protected GameObject mPrincePlate;
        protected GameObject mPrinceFork;
        protected HeartProgressBar mHearProgressBar;

        /// <summary>
        /// Running fill of the heart bar, raised by progressAddValue on each AddHeartValue call and
        /// never lowered in this class.
        /// </summary>
        protected float progressValue = 0.0f;

        [Header("进度条每次增长")]
        public float progressAddValue = 0.16666667f;
        protected NextButton mNextButton;
        protected GameObject mCurrentUI;
        protected GameObject mTable;
        /// <summary>
        /// Latches once progressValue reaches 1.0, so OnProgerssFull runs a single time even if
        /// more hearts are added afterwards.
        /// </summary>
        protected bool isFull = false;
        /// <summary>
        /// Keyed by the string form of FoodItem.foodType. Each list holds the dishes of that type,
        /// and AutoPadding swaps a replacement dish into the same slot.
        /// </summary>
        protected Dictionary<string, List<FoodItem>> FoodTypeDic = new Dictionary<string, List<FoodItem>>();
        protected P002SetShader[] mP002SetShader;
        protected Dictionary<Transform, DinnerMaterial> mOringinMaterialDic = new Dictionary<Transform, DinnerMaterial>();
        protected FingerTip mEmotionFingerTip;
        protected FingerTip3D mFingerTip3D;
        /// <summary>
        /// Set by the first next-button click, so closing the snapshot window only leaves the scene
        /// after that click has happened.
        /// </summary>
        protected bool isClickNextBtn;
        /// <summary>
        /// UI anchors under UI Root where the heart particles of the fallback interaction are
        /// spawned; point02 is used only when the prince plays animation 1.
        /// </summary>
        protected GameObject point01;
        protected GameObject point02;
        /// <summary>
        /// Remembers that OnNotifySnapshotBefore hid the 3D finger tip, so OnNotifySnapshotAfter
        /// shows it again only in that case.
        /// </summary>
        bool closeFinger3D = false;
        protected override PageNumber GetPageNum()
        {
            return PageNumber.P002;
        }

        protected override void SuperAwake()
        {
            // Initialize must run before InitRole, because InitRole reads mRole1, which Initialize
            // looks up.
            base.SuperAwake();

            Initialize();

            InitRole();

            //无爱心不可点
            if (GameProgressData.Instance.GetHeart() < 3)
            {
                SetSceneTouchEnable(false);
            }
        }

        protected override void SuperStart()
        {
            base.SuperStart();

            // The intro materials must be set before the intro starts, because the scheduled
            // DinnerBegin call is what restores them.
            SetEnterDinnerAniShader();

            PlayEnterDinnerAni();

        }

        protected override void OnFinishLoading()
        {
            base.OnFinishLoading();

            // Refill polling starts only after loading, once every 0.1 s; SuperDestroy cancels it.
            // Popu follows 1.5 s later to check hearts.
            InvokeRepeating("CheckFood", 0.1f, 0.1f);
            Invoke("Popu", 1.5f);
        }

        protected override void SuperDestroy()
        {
            // Stops the CheckFood polling first, so it cannot run against dishes being torn down
            // with the scene.
            CancelInvoke("CheckFood");

            // Empties the shared Scheduler's schedule and action lists before the base teardown
            // runs.
            Scheduler.Instance.scheduleList.Clear();
            Scheduler.Instance.actionList.Clear();
            base.SuperDestroy();

            // Undoes the Store.OnHide subscription made in Initialize, so the store no longer
            // calls back into this destroyed scene.
            Store.OnHide -= OnStoreHide;
        }
        protected void Popu()
        {
            // Touch is switched back on here whatever the heart count; with fewer than three
            // hearts the store dialog is then created on top of the scene.
            SetSceneTouchEnable(true);
            if (GameProgressData.Instance.GetHeart() < 3)
            {
                HintDialog_Store.CreateDialog(this, GameObject.Find("UI Root"),() => {
                    RandomGotoScene();
                }, () => { GotoScene("P000", "LoadingScene"); });

                // heartEnough false makes OnStoreHide reopen the store dialog whenever the store
                // closes, until OnNotityPurchased sets it to true.
                heartEnough = false;
            }
            else
            {
                heartEnough = true;
                // One heart is spent only on this path, when the scene is actually played, and the
                // play event is logged with the page name.
                SpendHeart();
                WJUtils.UmengEvent("gameInPlay", new string[] { "P002" });
            }
        }
        protected void Initialize()
        {
            // Art and UI Root must be found first, because every later lookup in this method
            // searches beneath one of them.
            mArt = GameObject.Find("Art");
            mUIRoot = GameObject.Find("UI Root");

            point01 = WJUtils.FindGameObjectByNameInAllChildren(mUIRoot, "point01");
            point02 = WJUtils.FindGameObjectByNameInAllChildren(mUIRoot, "point02");

            mFoodRoot = WJUtils.FindGameObjectByName(mArt, "Food");
            // Passing true includes inactive dishes, so hidden dishes are also grouped and
            // CheckFood can later reactivate them.
            foreach (FoodItem food in mFoodRoot.GetComponentsInChildren<FoodItem>(true))
            {
                string foodType = food.foodType.ToString();
                if (!FoodTypeDic.ContainsKey(foodType))
                {
                    FoodTypeDic[foodType] = new List<FoodItem>();
                }
                FoodTypeDic[foodType].Add(food);
            }

            mUICamera = WJUtils.FindComponent<Camera>(mUIRoot, "Camera");
            mArtCamera = WJUtils.FindGameObjectByName(mArt, "Camera").GetComponent<Camera>();

            mRole1 = WJUtils.FindGameObjectByName(mArt, "Role1");
            mRole2 = WJUtils.FindGameObjectByName(mArt, "Role2");
            mTable = WJUtils.FindGameObjectByNameInAllChildren(mArt, "P002_BU_Dininghall_Table");

            mEmotionBox = WJUtils.FindGameObjectByNameInAllChildren(mUIRoot, "EmotionBox").GetComponent<EmotionBox>();
            // Every emotion click goes to PlayInteractAni with the chosen index, which selects the
            // scripted exchange.
            mEmotionBox.clickCall += PlayInteractAni;
            // The button is created hidden and is shown only by OnProgerssFull. Its first handler
            // is OnClickFirstNextButton, which later gives way to OnClickSecondNextButton.
            mNextButton = NextButton.CreateNextButton(this, mUIRoot, OnClickFirstNextButton,NextButton.E_Strength.Weak);
            mNextButton.gameObject.SetActive(false);
            mCurrentUI = WJUtils.FindGameObjectByName(mUIRoot, "CurrentUI");

            GameMenu.AddGameMenu(this);

            mHearProgressBar = HeartProgressBar.AddHeartProgressBar(GameObject.Find("UI Root"), false);
            mHearProgressBar.SetCrownAndHeartActiveFalse();

            //相机位置
            mArtCamera.transform.localPosition = WJUtils.FindGameObjectByNameInAllChildren(mArt, "SitCameraPos").transform.localPosition;
            mArtCamera.transform.localRotation = WJUtils.FindGameObjectByNameInAllChildren(mArt, "SitCameraPos").transform.localRotation;

            mP002SetShader = mArt.GetComponentsInChildren<P002SetShader>();

            Debug.Log("<color=yellow>  mP002SetShader </color> " + mP002SetShader.Length);

            mEmotionFingerTip = WJUtils.FindComponent<FingerTip>(mEmotionBox.gameObject, "finger");//第一个手指提示

            // The 3D finger tip is made active here, and PlayFingerTip and StopFingerTip then
            // drive it.
            mFingerTip3D = WJUtils.FindComponent<FingerTip3D>(mArt.gameObject, "finger3D");//第二个手指提示
            mFingerTip3D.gameObject.SetActive(true);

            Store.OnHide += OnStoreHide;
        }

        protected void InitRole()
        {
            // Both roots are looked up under Role1, so the roles start parented for the sitting
            // intro.
            GameObject princessRoot = WJUtils.FindGameObjectByName(mRole1, "PrincessRoot");
            GameObject PrinceRoot = WJUtils.FindGameObjectByName(mRole1, "PrinceRoot");
            mPrincess = WJUtils.FindGameObjectByName(princessRoot, "Princess").GetComponent<P002PrincessRole>();
            mPrincess.transform.SetParent(princessRoot.transform);

            mPrince = WJUtils.FindGameObjectByName(PrinceRoot, "Prince").GetComponent<P002PrinceRole>();
            mPrince.transform.SetParent(PrinceRoot.transform);
        }
        protected void SetEnterDinnerAniShader()
        {
            // Dishes cannot be dragged during the intro; DinnerBegin turns dragging back on.
            SetAllFoodEnable(false);

            // A higher render queue draws later. The table gets 3100, plates 3199 and other tagged
            // items 3200, so plates draw over the table and other items over the plates.
            mTable.GetComponent<Renderer>().material.shader = Shader.Find("LBShader/SoftEdge_TopRender");
            mTable.GetComponent<Renderer>().material.renderQueue = 3100;

            for (int i = 0; i < mP002SetShader.Length; i++)
            {
                // The queue is chosen from whether the item's own name contains "Plate", so the
                // split depends on object naming in the scene.
                if (mP002SetShader[i].GetSelfName().Contains("Plate"))
                {
                    mP002SetShader[i].SetDinnerMaterial(3199);
                }
                else
                {
                    mP002SetShader[i].SetDinnerMaterial(3200);
                }
            }
        }

        protected void PlayEnterDinnerAni()
        {
            // The 4 s timer runs on its own and is not tied to the voice lines, so DinnerBegin and
            // the fade start at 4 s even if the dialogue is still playing.
            Schedule.scheduleOnce(this.gameObject, (aa) => {
                DinnerBegin();

                ScreenFade.ShowScreenFade(ScreenFade.FadeMode.FadeOut, new Color(0.0f, 0.0f, 0.0f), 1.0f);
            }, 4.0f);

            mPrince.PlaySitAni();
            mPrincess.PlaySitAni();


            // The prince speaks first. The princess line starts after the prince key's measured
            // length, and her talk animation stops after her own key's length.
            Common.PlaySoundEffect("eyrevo:003");
            mPrince.PlayTalkAni();
            Schedule.scheduleOnce(this.gameObject, (aa) => {
                mPrince.StopTalkAni();
                Common.PlaySoundEffect("libbyvo:004");
                mPrincess.PlayTalkAni();
                Schedule.scheduleOnce(this.gameObject, (bb) => {
                    mPrincess.StopTalkAni();
                }, Common.GetSoundLength("libbyvo:004"));
            }, Common.GetSoundLength("eyrevo:003"));


        }
        protected void DinnerBegin()
        {
            // Undoes everything SetEnterDinnerAniShader did: dragging is back on, and the table
            // returns to Unlit/Transparent at queue 3000 with tagged materials recovered.
            SetAllFoodEnable(true);

            //出现吃饭immmm
            mRole1.SetActive(false);
            mRole2.SetActive(true);
            mTable.GetComponent<Renderer>().material.shader = Shader.Find("Unlit/Transparent");
            mTable.GetComponent<Renderer>().material.renderQueue = 3000;
            for (int i = 0; i < mP002SetShader.Length; i++)
            {
                mP002SetShader[i].RecoverDinnerMaterial();
            }
            mArtCamera.transform.localPosition = WJUtils.FindGameObjectByNameInAllChildren(mArt, "NormalPos").transform.localPosition;
            mArtCamera.transform.localRotation = WJUtils.FindGameObjectByNameInAllChildren(mArt, "NormalPos").transform.localRotation;

            // Opens the emotion box so the player can pick an interaction as soon as eating
            // starts.
            mEmotionBox.ForceOpen();

            GameObject princessRoot = WJUtils.FindGameObjectByName(mRole2, "PrincessRoot");
            // The roles move into Role2's roots with zero offset and a 180° turn about Y, facing
            // the opposite way to their root's forward.
            mPrincess.transform.SetParent(princessRoot.transform);
            mPrincess.transform.localPosition = Vector3.zero;
            mPrincess.transform.localRotation = Quaternion.Euler(0, 180, 0);
            mPrincess.PlayEatAni();

            GameObject PrinceRoot = WJUtils.FindGameObjectByName(mRole2, "PrinceRoot");
            mPrince.transform.SetParent(PrinceRoot.transform);
            mPrince.transform.localPosition = Vector3.zero;
            mPrince.transform.localRotation = Quaternion.Euler(0, 180, 0);
            mPrince.PlayEatAni();

            // The hint cycle repeats every 20 s from 0.1 s after eating starts, until
            // StopFingerTip cancels it on the first interaction.
            InvokeRepeating("PlayFingerTip", 0.1f, 20.0f);

        }
        protected void PlayInteractAni(int index)
        {
             
            Common.PlaySoundEffect("general:003");

            // Hints are stopped for good here, the emotion box is closed, and dragging and role
            // taps are locked; each branch below unlocks them when its animation ends.
            StopFingerTip();
            mEmotionBox.ForceClose();

            SetAllFoodEnable(false);
            SetRoleTouchEnable(false);
            mPrincess.StopTalkAni();
            mPrince.StopTalkAni();
            // The exchange starts 0.1 s later in a coroutine, after the talk animations have been
            // stopped.
            StartCoroutine(PlayInteractAniDelay(index));
        }
        protected IEnumerator PlayInteractAniDelay(int index)
        {
            yield return new WaitForSeconds(0.1f);
            SetRoleTouchEnable(false);
            // Index 3 is the photo exchange. The princess starts her photo animation, and 1.5 s
            // later the camera moves to TakePhotoPos with a field of view of 22.
            if (index == 3)
            {
                SetRoleTouchEnable(false);
                mPrincess.PlayTakePhotoIneractAni(index, () => { });
                Schedule.scheduleOnce(this.gameObject, (aa) =>
                {
                    ArtCameraMove(WJUtils.FindGameObjectByNameInAllChildren(mArt, "TakePhotoPos"), () =>
                    {
                        Common.PlaySoundEffect("libbyvo:003_1");
                        Schedule.scheduleOnce(this.gameObject, (bb) =>
                        {
                            Common.PlaySoundEffect("eyrevo:014");
                            mPrince.PlayTalkAni();
                            Schedule.scheduleOnce(this.gameObject, (cc) =>
                            {
                                mPrince.StopTalkAni();
                            }, Common.GetSoundLength("eyrevo:014"));
                        }, Common.GetSoundLength("libbyvo:003_1"));
                        // When the prince's photo animation ends, the princess returns to idle, a
                        // 0.5 s white fade plays, and the camera heads back to NormalPos. Touch
                        // comes back only after the prince has sat down again.
                        mPrince.PlayTakePhotoIneractAni(index, () =>
                        {
                            mPrincess.PlayIneractToIdleAni();
                            ScreenFade.ShowScreenFade(ScreenFade.FadeMode.FadeOut, new Color(1.0f, 1.0f, 1.0f), 0.5f);
                            mPrince.PlayTakePhotoToSitAni(() => 
                            {
                                mPrince.PlayIneractToIdleAni();
                                SetRoleTouchEnable(true);
                                SetAllFoodEnable(true);
                            });
                            ArtCameraMove(WJUtils.FindGameObjectByNameInAllChildren(mArt, "NormalPos"), () => { });

                        });
                    });
                }, 1.5f);
            }
            else if (index == 4)
            {
                SetRoleTouchEnable(false);
                ArtCameraMove(WJUtils.FindGameObjectByNameInAllChildren(mArt, "NormalPos"), () => {

                    // One draw picks a matching pair of keys: 0 gives libbyvo:006 with eyrevo:005,
                    // and 1 gives libbyvo:006_1 with eyrevo:019.
                    int libbyIndex = WJUtils.RandomInt(2);
                    string libbySoundKey = libbyIndex == 0 ? "libbyvo:006" : "libbyvo:006_1";
                    string eyreSoundKey = libbyIndex == 0 ? "eyrevo:005" : "eyrevo:019";
                    Common.PlaySoundEffect(libbySoundKey);
                    mPrincess.PlayTalkAni();
                    Schedule.scheduleOnce(this.gameObject, (aa) =>
                    {
                        mPrincess.StopTalkAni();
                        Common.PlaySoundEffect(eyreSoundKey);
                    }, Common.GetSoundLength(libbySoundKey));
                    mPrincess.PlayCheersIneractAni(() => 
                    {
                        mPrincess.PlayIneractToIdleAni();
                    });
                    // Only the prince's cheers callback unlocks food and role touch, so the
                    // exchange ends when his animation ends, whatever the princess's timing.
                    mPrince.PlayCheersIneractAni(() => 
                    {
                        mPrince.PlayIneractToIdleAni();
                        SetAllFoodEnable(true);
                        SetRoleTouchEnable(true);
                        ArtCameraMove(WJUtils.FindGameObjectByNameInAllChildren(mArt, "NormalPos"), () => { });
                    });
                });
            }
            else if (index == 1)
            {
                SetRoleTouchEnable(false);
                // The princess animation is 1 or 6, and a separate draw picks her line. The
                // prince's reply is tied to the same draw: 023 pairs with 015 and 024 with 016.
                int libbyAniIndex = WJUtils.RandomInt(2) == 0 ? 1 : 6;
                int soundIndex = WJUtils.RandomInt(2);
                string libbySoundKey = string.Empty;
                if (soundIndex == 0)
                {
                    libbySoundKey = "libbyvo:023";
                }
                else
                {
                    libbySoundKey = "libbyvo:024";
                }
                ArtCameraMove(WJUtils.FindGameObjectByNameInAllChildren(mArt, "PrincessPos"), () => {
                    Common.PlaySoundEffect(libbySoundKey);
                    // With animation 1 the talk loop starts together with the voice line; with
                    // animation 6 it starts only when the interact animation ends.
                    if (libbyAniIndex == 1) {
                        mPrincess.PlayTalkAni();
                    }

                    mPrincess.PlayInteractAni(libbyAniIndex, () =>
                    {
                        if (libbyAniIndex == 6)
                        {
                            mPrincess.PlayTalkAni();
                        }
                        // This delay counts from the end of her animation, at the sound length
                        // minus 3 s. For a 5 s line, the prince's reply starts 2 s after her
                        // animation finishes.
                        Schedule.scheduleOnce(this.gameObject, (aa) =>
                        {
                            mPrincess.StopTalkAni();
                            int eyreAniIndex = WJUtils.RandomInt(2) == 0 ? 1 : 6;
                            ArtCameraMove(WJUtils.FindGameObjectByNameInAllChildren(mArt, "NormalPos"), () =>
                            {
                                mPrince.PlayIneractAni(eyreAniIndex, () =>
                                {
                                    SetAllFoodEnable(true);
                                    SetRoleTouchEnable(true);

                                });
                            });
                            // The prince's voice starts together with the camera tween back, while
                            // his interact animation (1 or 6) waits for the tween to finish.
                            string eyreSoundKey = soundIndex == 0 ? "eyrevo:015" : "eyrevo:016";
                            Common.PlaySoundEffect(eyreSoundKey);
                            mPrince.PlayTalkAni();
                            Schedule.scheduleOnce(this.gameObject, (bb) =>
                            {
                                mPrince.StopTalkAni();
                            }, Common.GetSoundLength(eyreSoundKey));
                        }, Common.GetSoundLength(libbySoundKey)-3f);

                    });

                });

            }
            else if (index == 2)
            {
                SetRoleTouchEnable(false);
                ArtCameraMove(WJUtils.FindGameObjectByNameInAllChildren(mArt, "PrincessPos"), () => {
                    int soundIndex = WJUtils.RandomInt(3);
                    string libbySoundKey = string.Empty;
                    switch (soundIndex)
                    {
                        case 0:

                            libbySoundKey = "libbyvo:025";
                            break;

                        case 1:

                            libbySoundKey = "libbyvo:026";
                            break;

                        case 2:

                            libbySoundKey = "libbyvo:005";
                            break;

                    }

                    Common.PlaySoundEffect(libbySoundKey);
                    mPrincess.PlayTalkAni();

                    // The princess plays interact animation 2 itself, the index that was clicked,
                    // while the prince later plays 2 or 5 at random.
                    mPrincess.PlayInteractAni(index, () =>
                    {
                        // The reply waits the princess key's length minus 1.3 s, counted from the
                        // end of her interact animation.
                        Schedule.scheduleOnce(this.gameObject, (aa) =>
                        {
                            mPrincess.StopTalkAni();
                            ArtCameraMove(WJUtils.FindGameObjectByNameInAllChildren(mArt, "NormalPos"), () =>
                            {
                                int eyreAniIndex = WJUtils.RandomInt(2) == 0 ? 2 : 5;
                                mPrince.PlayIneractAni(eyreAniIndex, () =>
                                {
                                    SetAllFoodEnable(true);
                                    SetRoleTouchEnable(true);

                                });
                            });
                            string eyreSoundKey = string.Empty;
                            switch (soundIndex)
                            {
                                case 0:

                                    eyreSoundKey = "eyrevo:017";
                                    break;

                                case 1:

                                    eyreSoundKey = "eyrevo:018";
                                    break;

                                case 2:

                                    eyreSoundKey = "eyrevo:004";
                                    break;

                            }
                            Common.PlaySoundEffect(eyreSoundKey);
                            mPrince.PlayTalkAni();
                            Schedule.scheduleOnce(this.gameObject, (bb) =>
                            {
                                mPrince.StopTalkAni();
                            }, Common.GetSoundLength(eyreSoundKey));
                        }, Common.GetSoundLength(libbySoundKey)-1.3f);
                    });

                });
            }
            else if (index == 6)
            {
                SetRoleTouchEnable(false);
                int aniIndex = 7;
                int soundIndex = WJUtils.RandomInt(2);
                string libbySoundKey = string.Empty;
                if (soundIndex == 0)
                {
                    libbySoundKey = "libbyvo:022";
                }
                else
                {
                    libbySoundKey = "libbyvo:007";
                }
                ArtCameraMove(WJUtils.FindGameObjectByNameInAllChildren(mArt, "PrincessPos"), () => {
                    Common.PlaySoundEffect(libbySoundKey);
                    mPrincess.PlayInteractAni(aniIndex, () => {
                        mPrincess.PlayTalkAni();
                        Schedule.scheduleOnce(this.gameObject, (aa) =>
                        {
                            mPrincess.StopTalkAni();
                            ArtCameraMove(WJUtils.FindGameObjectByNameInAllChildren(mArt, "NormalPos"), () =>
                            {
                                string eyreSoundKey = soundIndex == 0 ? "eyrevo:006" : "eyrevo:020";
                                Common.PlaySoundEffect(eyreSoundKey);
                                // The prince's voice starts before his animation, but his talk
                                // loop starts only when the animation ends and stops after the key
                                // length minus 2.625 s.
                                mPrince.PlayIneractAni(aniIndex, () =>
                                {
                                    mPrince.PlayTalkAni();
                                    Schedule.scheduleOnce(this.gameObject, (bb) =>
                                    {
                                        mPrince.StopTalkAni();
                                    }, Common.GetSoundLength(eyreSoundKey) - 2.625f);
                                    // Touch returns as soon as the prince's animation ends,
                                    // without waiting for his talk loop to stop.
                                    SetAllFoodEnable(true);
                                    SetRoleTouchEnable(true);
                                });
                            });
                        }, Common.GetSoundLength(libbySoundKey)-2.58f);
                    });
                });
            }
            else
            {
                // Every other index ends up here. The princess plays the clicked index while two
                // sounds start at once and a heart effect is due at point01 2.56 s later.
                SetRoleTouchEnable(false);
                ArtCameraMove(WJUtils.FindGameObjectByNameInAllChildren(mArt, "PrincessPos"), () => {
                    Common.PlaySoundEffect("libbyvo:025");
                    Common.PlaySoundEffect("002:001");
                    // The particle timers are scheduled on point01 and point02, not on the finger
                    // tip, so PlayFingerTip's and StopFingerTip's stopAllSchedule calls on the
                    // finger tip do not cancel them.
                    Schedule.scheduleOnce(point01, (a) =>
                    {
                        Common.ShowParticles("Particles/p002_Restaurant/gfx111_loveheart01", point01, -1f);
                    }, 2.56f);
                    mPrincess.PlayInteractAni(index, () => {
                        mPrincess.PlayTalkAni();
                        Schedule.scheduleOnce(this.gameObject, (aa) =>
                        {
                            mPrincess.StopTalkAni();
                            Common.PlaySoundEffect("eyrevo:017");
                            mPrince.PlayTalkAni();

                            Schedule.scheduleOnce(this.gameObject, (bb) =>
                            {
                                mPrince.StopTalkAni();
                            }, Common.GetSoundLength("eyrevo:017"));
                            ArtCameraMove(WJUtils.FindGameObjectByNameInAllChildren(mArt, "NormalPos"), () =>
                            {
                                // The prince plays 1 or 5. Only animation 1 gets the second heart
                                // effect at point02, 3.61 s after the camera arrives back at
                                // NormalPos.
                                int eyreAniIndex = WJUtils.RandomInt(2) == 0 ? 1 : 5;
                                if (eyreAniIndex == 1)
                                {
                                    Schedule.scheduleOnce(point02, (a) =>
                                    {
                                        Common.ShowParticles("Particles/p002_Restaurant/gfx111_loveheart01", point02, -1f);
                                    }, 3.61f);
                                }
                                mPrince.PlayIneractAni(eyreAniIndex, () =>
                                {
                                    SetAllFoodEnable(true);
                                    SetRoleTouchEnable(true);

                                });
                            });
                        }, Common.GetSoundLength("libbyvo:025")-3.3f);
                    });
                });

            }
        }
        protected void OnProgerssFull()
        {
            // Showing the button is the only effect; its click handler was attached when it was
            // created in Initialize.
            mNextButton.gameObject.SetActive(true);
        }
        protected void OnClickFirstNextButton()
        {
            // Kills the camera transform's move and rotate tweens, then snaps the camera to
            // NormalPos with field of view 20, the same values ArtCameraMove uses for that pose.
            mArtCamera.transform.DOKill();
            mArtCamera.fieldOfView = 20;
            mArtCamera.transform.localPosition = WJUtils.FindGameObjectByNameInAllChildren(mArt, "NormalPos").transform.localPosition;
            mArtCamera.transform.localRotation = WJUtils.FindGameObjectByNameInAllChildren(mArt, "NormalPos").transform.localRotation;

            // The two stop coroutines wait one frame, and the ending animation waits 0.5 s, so the
            // roles are finished before the ending poses start.
            StartCoroutine(StopAPrinceAni());
            StartCoroutine(StopPrincessAni());
            StartCoroutine(PlayEndAni());

            isClickNextBtn = true;
            // Clearing the listeners stops a second click from restarting the ending;
            // DelaySnapshot attaches OnClickSecondNextButton once the snapshot is taken.
            mNextButton.GetComponentInChildren<UnityEngine.UI.Button>().onClick.RemoveAllListeners();
            SetSceneTouchEnable(false);
        }
        /// <summary>
        /// Closes and hides the emotion box and ends every prince action that could still be
        /// running, then marks him finished.
        /// </summary>
        protected IEnumerator StopAPrinceAni()
        {
            yield return null;
            mEmotionBox.ForceClose();
            mEmotionBox.gameObject.SetActive(false);
            mPrince.OnDrinkEnd();
            mPrince.EatEnd();
            mPrince.OnPlayCheersAniEnd();
            mPrince.IsFinish = true;
        }
        /// <summary>
        /// Same as StopAPrinceAni for the princess, who also hides the camera held in her hand from
        /// the photo exchange.
        /// </summary>
        protected IEnumerator StopPrincessAni()
        {
            yield return null;
            mPrincess.OnDrinkEnd();
            mPrincess.EatEnd();
            mPrincess.OnPlayCheersAniEnd();
            mPrincess.OnCameraInHandHide();
            mPrincess.IsFinish = true;
        }
        protected IEnumerator PlayEndAni()
        {
            yield return new WaitForSeconds(0.5f);

            // The redraw loops throw out 3 and 4, the photo and cheers indices, so neither ending
            // pose ever uses them; the first round draws from RandomInt(7) plus 1.
            int randomIndex1 = WJUtils.RandomInt(7) + 1;
            while (randomIndex1 == 3 || randomIndex1 == 4)
            {
                randomIndex1 = WJUtils.RandomInt(7) + 1;
            }
            int randomIndex2 = WJUtils.RandomInt(7) + 1;
            while (randomIndex2 == 3 || randomIndex2 == 4)
            {
                randomIndex2 = WJUtils.RandomInt(7) + 1;
            }
            Debug.Log("randomIndex1 " + randomIndex1);
            Debug.Log("randomIndex2 " + randomIndex2);
            mPrince.PlayEndInteractAni(randomIndex1, null);
            mPrincess.PlayEndInteractAni(randomIndex2, null);

            yield return new WaitForSeconds(2.5f);

            // The second round draws from RandomInt(6) plus 1, so its upper value is one lower
            // than the first round's, and 3 and 4 are still rejected.
            randomIndex1 = WJUtils.RandomInt(6) + 1;
            while (randomIndex1 == 3 || randomIndex1 == 4)
            {
                randomIndex1 = WJUtils.RandomInt(6) + 1;
            }
            randomIndex2 = WJUtils.RandomInt(6) + 1;
            while (randomIndex2 == 3 || randomIndex2 == 4)
            {
                randomIndex2 = WJUtils.RandomInt(6) + 1;
            }
            Debug.Log("randomIndex1 " + randomIndex1);
            Debug.Log("randomIndex2 " + randomIndex2);
            mPrince.PlayEndInteractAni(randomIndex1, null);
            mPrincess.PlayEndInteractAni(randomIndex2, null);

            // A coin flip plays one closing line, either the princess key libbyvo:005 or the
            // prince key eyrevo:004, and the snapshot follows 2 s later.
            int rondom = WJUtils.RandomInt(2);
            if (rondom == 0)
            {
                Common.PlaySoundEffect("libbyvo:005");
            }
            else
            {
                Common.PlaySoundEffect("eyrevo:004");

            }
            Invoke("DelaySnapshot", 2.0f);
        }
        protected void DelaySnapshot()
        {
            DoSnapshot();
            // The button's second handler is attached only after the snapshot, so the player
            // cannot leave before it is taken.
            mNextButton.GetComponentInChildren<UnityEngine.UI.Button>().onClick.AddListener(OnClickSecondNextButton);
        }
        public override void OnNotifySnapshotClose()
        {
            base.OnNotifySnapshotClose();

            // Closing the snapshot leaves the scene only after the first next click, and it takes
            // the same path as the second click.
            if (isClickNextBtn)
            {
                OnClickSecondNextButton();
            }
        }
        protected void OnClickSecondNextButton()
        {
            // Removes the listener and disables touch before loading, so a repeated click or tap
            // does nothing during the scene change.
            mNextButton.GetComponentInChildren<UnityEngine.UI.Button>().onClick.RemoveAllListeners();
            SetSceneTouchEnable(false);
            DelayGotoScene();
        }
        protected void DelayGotoScene()
        {
            // Loads P000 through LoadingScene straight away, then logs the finish event.
            GotoScene("P000", "LoadingScene");
            WJUtils.UmengEvent("gameFinishPlay", new string[] { "P002" });
        }

        /// <summary>
        /// Polled every 0.1 s from OnFinishLoading. Reads FoodTypeDic, filled in Initialize with the
        /// FoodItems under "Food" grouped by their foodType.
        /// </summary>
        public void CheckFood()
        {
            foreach (var item in FoodTypeDic)
            {
                List<FoodItem> listFood = item.Value;
                int activeNum = 0;
                for (int i = 0; i < listFood.Count; i++)
                {
                    if (listFood[i].gameObject.activeSelf)
                    {
                        activeNum++;
                    }
                }

                // A type is refilled when one or no dish of it is active. For example, with three
                // dishes of a type and two hidden, both hidden dishes are switched on again and
                // each runs its own AutoPadding coroutine.
                if (activeNum <= 1)
                {
                    for (int i = 0; i < listFood.Count; i++)
                    {
                        if (!listFood[i].gameObject.activeSelf)
                        {
                            listFood[i].gameObject.SetActive(true);
                            StartCoroutine(listFood[i].AutoPadding());
                        }
                    }
                }
            }
        }
        public override void OnNotifySnapshotBefore()
        {
            base.OnNotifySnapshotBefore();
            // Hides the 3D finger tip only if it is currently showing, so it does not appear in
            // the snapshot.
            if (mFingerTip3D.gameObject!=null && mFingerTip3D.gameObject.activeSelf)
            {
                closeFinger3D = true;
                mFingerTip3D.gameObject.SetActive(false);
            }
        }
        public override void OnNotifySnapshotAfter()
        {
            base.OnNotifySnapshotAfter();
            if (closeFinger3D)
            {
                closeFinger3D = false;
                mFingerTip3D.gameObject.SetActive(true);
            }
            
        }
        protected override void OnNotityPurchased()
        {
            base.OnNotityPurchased();

            // Either purchase flag counts as enough hearts, so OnStoreHide stops reopening the
            // dialog and the play event is logged. No heart is spent on this path.
            if (Common.IsInAppPurchased() || Common.IsDatePurchased())
            {
                heartEnough = true;
                WJUtils.UmengEvent("gameInPlay", new string[] { "P002" });
            }
        }
       protected void OnStoreHide(string _lockKey)
        {
            GameObject go = GameObject.Find("UI Root");
            // Shows the dialog only when no copy is shown, found (active only) by its instantiated
            // "(Clone)" name; renaming that prefab would let dialogs stack.
            if (!heartEnough && GameObject.Find("UI Root/HintDialog_ayr_2(Clone)") == null)
            {
                HintDialog_Store.CreateDialog(this, go,() => {
                    RandomGotoScene();
                }, () => { GotoScene("P000", "LoadingScene"); });
            }
        }
        public void ArtCameraMove(GameObject cameraPosGo, ED_Void call)
        {
            // The field of view is picked from the target's name: 22 for TakePhotoPos, 25 for
            // PrincessPos and 20 for NormalPos or SitCameraPos. Any other name leaves it
            // unchanged.
            if (cameraPosGo.name == "TakePhotoPos")
            {
                DOTween.To(() => { return mArtCamera.fieldOfView; }, aa => { mArtCamera.fieldOfView = aa; }, 22f, mArtCameraDuration);
            }
            else if (cameraPosGo.name == "PrincessPos")
            {
                DOTween.To(() => { return mArtCamera.fieldOfView; }, aa => { mArtCamera.fieldOfView = aa; }, 25f, mArtCameraDuration);
            }
            else if (cameraPosGo.name == "NormalPos" || cameraPosGo.name == "SitCameraPos")
            {
                DOTween.To(() => { return mArtCamera.fieldOfView; }, aa => { mArtCamera.fieldOfView = aa; }, 20.0f, mArtCameraDuration);
            }

            // The camera moves to the target's world position but takes the target's local
            // rotation angles. Only the position tween's completion invokes the callback, which
            // may be null.
            mArtCamera.transform.DOMove(cameraPosGo.transform.position, mArtCameraDuration).OnComplete(delegate ()
            {
                if (call != null)
                {
                    call();
                }
            }).SetEase(mCurve);
            mArtCamera.transform.DOLocalRotate(cameraPosGo.transform.localEulerAngles, mArtCameraDuration, RotateMode.Fast);
        }
        public void SetAllFoodEnable(bool _isEnable)
        {
            // The search includes only active objects, so hidden dishes keep their previous
            // enabled state until they are shown again.
            DragRigidBody[] items = mFoodRoot.GetComponentsInChildren<DragRigidBody>();
            for (int i = 0; i < items.Length; i++)
            {
                items[i].enabled = _isEnable;
            }
        }

     
        public void AddHeartValue()
        {
            progressValue += progressAddValue;
            // The bar gets the raw sum, which can go past 1.0 after extra calls; the isFull check
            // only stops the button from being shown again.
            mHearProgressBar.ChangeValue(progressValue);
            if (progressValue >= 1.0f && !isFull)
            {
                isFull = true;
                OnProgerssFull();
            }
        }
        public void SetRoleTouchEnable(bool _isEnable)
        {
            // Toggles only the Role2 colliders, the roots the roles sit under after DinnerBegin; a
            // root without a BoxCollider is skipped.
            if (WJUtils.FindGameObjectByName(mRole2, "PrincessRoot").gameObject.GetComponent<BoxCollider>() != null)
            {
                WJUtils.FindGameObjectByName(mRole2, "PrincessRoot").gameObject.GetComponent<BoxCollider>().enabled = _isEnable;
            }

            if (WJUtils.FindGameObjectByName(mRole2, "PrinceRoot").gameObject.GetComponent<BoxCollider>() != null)
            {
                WJUtils.FindGameObjectByName(mRole2, "PrinceRoot").gameObject.GetComponent<BoxCollider>().enabled = _isEnable;
            }
        }

        public void PlayFingerTip()
        {
            mEmotionFingerTip.EnableTip = true;
            // Cancels the previous round's pending steps, then shows the emotion hint for 9 s, the
            // 3D hint for the next 9 s, and then neither, leaving 2 s of the 20 s cycle with no
            // hint.
            Schedule.stopAllSchedule(mFingerTip3D.gameObject);        
            Schedule.scheduleOnce(mFingerTip3D.gameObject, (aa)=> 
            {
                mEmotionFingerTip.EnableTip = false;
                mFingerTip3D.EnbaleTip = true;
                Schedule.scheduleOnce(mFingerTip3D.gameObject, (bb) =>
                {
                    mEmotionFingerTip.EnableTip = false;
                    mFingerTip3D.EnbaleTip = false;
                }, 9.0f);
            },9.0f);
        }
        public void StopFingerTip()
        {
            // Cancels the repeating cycle and deactivates both tip objects. The 3D tip is only
            // handled when the emotion tip reference is not null.
            CancelInvoke("PlayFingerTip");
            if (mEmotionFingerTip!=null)
            {
                mEmotionFingerTip.EnableTip = false;
                mEmotionFingerTip.gameObject.SetActive(false);
                if (mFingerTip3D!=null)
                {
                    Schedule.stopAllSchedule(mFingerTip3D.gameObject);
                    mFingerTip3D.SetFingerTipEnable(false);
                    mFingerTip3D.gameObject.SetActive(false);
                }        
            }
        }
        public void AutoPadding(string prefabname, GameObject parent, GameObject foodGo)
        {
            GameObject go = WJUtils.InstantiatePrefab("Entities/Items/Prefab/P002/" + prefabname, parent);
            // Switching the new dish off and on again makes Unity run its disable and enable
            // callbacks once more after it is placed under the parent.
            go.gameObject.SetActive(false);
            go.gameObject.SetActive(true);
            go.name = prefabname;
            // The new dish takes the old one's place in FoodTypeDic (in its type's list), so CheckFood
            // never reads a destroyed one.
            FoodItem oldFood = foodGo.GetComponent<FoodItem>();
            List<FoodItem> list;
            if (FoodTypeDic.TryGetValue(oldFood.foodType.ToString(), out list))
            {
                int i = list.IndexOf(oldFood);
                if (i >= 0)
                {
                    list[i] = go.GetComponent<FoodItem>();
                }
            }
            // Clears any tweens on the new dish, then scales it to one over 0.2 s. The old dish is
            // destroyed only when that scale tween completes.
            go.transform.DOKill(false);
            go.transform.DOScale(Vector3.one, 0.2f).OnComplete(() =>
            {
                Destroy(foodGo);
            });
        }
    }
}
