/*
 * Drives the princess character at the dinner table. On awake it finds her hand bones and the
 * spoon and plate under the scene's Food object, and spawns a display-only drink prop and a hidden
 * camera prop in her hands. PlayEatAni switches to the dinner controller, where Dinner state 101
 * is the idle that every one-shot clip returns to, and starts a repeating PlayRandomAni timer that
 * the interaction methods cancel and later restart. Eat and Drink clear CanEat and set
 * IsPrincessPlayAni until their clip's completion callback. The public EatBegin/EatEnd,
 * OnPlayCheers*, OnDrink* and OnCameraInHand* hooks are not called within this class; they move,
 * show or hide props while those clips run.
 */
using System;
using DG.Tweening;
using UnityEngine;
using Random = UnityEngine.Random;

namespace TORVILOR {
    public class P002PrincessRole : PrincessRole {
        protected P002Scene mCurScene;
        protected GameObject mArt;
        protected GameObject mFoodRoot;

        public GameObject plate;

        public GameObject mPrincessSpoon;
        public GameObject mSpoon;
        public GameObject mPrincessDrink;

        public GameObject mLeftHand;
        public GameObject mRightHand;
        public GameObject mFoodInHand;

        public GameObject mSpoonLocation;
        public GameObject mWaterLocation;
        public GameObject mWaterCheerLocation;

        protected FoodItem mCurrentFoodItem;
        protected DrinkFood mCurrentDrinkItem;

        protected Vector3 mDrinkOriginPos;
        protected Quaternion mDrinkOriginRotate;
        protected Vector3 mDrinkOriginScale;
        /// <summary>
        /// Holds the root of the drink prop that InitRole instantiates in the left hand, not a
        /// parent of the scene drink; OnPlayCheersAniEnd reparents mDrinkInHand back under it.
        /// </summary>
        protected GameObject mDrinkOriginParent;

        /// <summary>
        /// mSpoonOriginPos, mSpoonOriginRotate and mSpoonOriginScale are filled by EatBegin just
        /// before the spoon moves to the hand, and EatEnd restores them.
        /// </summary>
        protected Transform mSpoonOriginParent;
        protected Vector3 mSpoonOriginPos;
        protected Quaternion mSpoonOriginRotate;
        protected Vector3 mSpoonOriginScale;

        /// <summary>
        /// Set by OnPlayCheersAniBegin. OnPlayCheersDrinkAni and OnPlayCheersAniEnd act only while
        /// it is true, and the end hook clears it, so its restore runs once per cheers.
        /// </summary>
        protected bool isPlayCheerAni = false;

        protected DragObject mRoleDragObject;
        protected GameObject mCameraInHand;
        protected GameObject mDrinkInHand;

        protected BlinkEye mBlinkEye;
        protected CustomAnimator mDrinkInHandCusomANimator;

        public bool CanEat {
            get {
                return canEat;
            }
            set {
                canEat = value;
            }
        }

        /// <summary>
        /// Starts true. Eat and Drink set it false, and DelayCanEat sets it true again 0.2 s after
        /// their clip ends.
        /// </summary>
        private bool canEat = true;

        private bool isPrincessPlayAni = false;

        public bool IsPrincessPlayAni {
            get {
                return isPrincessPlayAni;
            }
            set {
                isPrincessPlayAni = value;
            }
        }

        /// <summary>
        /// While true it blocks EatEnd, both cheers hooks after the begin hook, and OnDrinkEnd's
        /// reset of the drink; nothing in this class sets it.
        /// </summary>
        private bool isFinish = false;

        public bool IsFinish {
            get {
                return isFinish;
            }
            set {
                isFinish = value;
            }
        }

        protected override void SuperAwake() {
            base.SuperAwake();

            InitRole();
        }

        protected override void SuperStart() {
            base.SuperStart();
        }

        protected override void SuperDestroy() {
            base.SuperDestroy();
        }

        /// <summary>
        /// Depends on scene objects named Art (holding Food) and PBase (carrying P002Scene).
        /// mFoodRoot must be found before plate and PrincessSpoon, and the hands before the
        /// locations searched beneath them.
        /// </summary>
        protected void InitRole() {
            mArt = GameObject.Find("Art");

            mAnimator = gameObject.GetComponent<Animator>();

            mAnimator.runtimeAnimatorController =
            GameUtils.ResourcesLoadAnimatorController("Entities/Character/Animation/PrincessToSit");

            mCustomAnimator = gameObject.AddComponent<CustomAnimator>();

            mCurScene = GameObject.Find("PBase").GetComponent<P002Scene>();

            mFoodRoot = WJUtils.FindGameObjectByNameInAllChildren(mArt, "Food");
            plate = WJUtils.FindGameObjectByNameInAllChildren(mFoodRoot, "PrincessPlate");
            mLeftHand = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "Bip001_L_Hand");
            mRightHand = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "Bip001_R_Hand");
            mSpoonLocation = WJUtils.FindGameObjectByNameInAllChildren(mRightHand, "location_spoon");
            mWaterCheerLocation = WJUtils.FindGameObjectByName(mLeftHand, "location_water");
            mWaterLocation = WJUtils.FindGameObjectByName(mRightHand, "location_water01");
            mPrincessSpoon = WJUtils.FindGameObjectByNameInAllChildren(mFoodRoot, "PrincessSpoon");
            mSpoon = WJUtils.FindGameObjectByNameInAllChildren(mPrincessSpoon, "location_spoon");

            // The spawned drink loses its DragRigidBody, Rigidbody and DrinkFood components, so it
            // stays a display-only copy. Its CustomAnimator and Animator are still used for the
            // Drink clips during cheers.
            mDrinkOriginParent = WJUtils.InstantiatePrefab("Entities/Items/Prefab/P002/P002_PR_Food_01", mWaterCheerLocation);

            if (mDrinkOriginParent.GetComponent<DragRigidBody>() != null) {
                Destroy(mDrinkOriginParent.GetComponent<DragRigidBody>());
            }
            if (mDrinkOriginParent.GetComponent<Rigidbody>() != null) {
                Destroy(mDrinkOriginParent.GetComponent<Rigidbody>());
            }
            if (mDrinkOriginParent.GetComponent<DrinkFood>() != null) {
                Destroy(mDrinkOriginParent.GetComponent<DrinkFood>());
            }

            mDrinkInHandCusomANimator = mDrinkOriginParent.GetComponent<CustomAnimator>();
            mDrinkInHandCusomANimator.GetComponent<Animator>().enabled = true;

            // Only the location_food child is shown during a cheers; it stays inactive until
            // OnPlayCheersAniBegin.
            mDrinkInHand = WJUtils.FindGameObjectByNameInAllChildren(mDrinkOriginParent, "location_food");
            mDrinkInHand.SetActive(false);

            // The camera sits under the right hand's location_water01 at a fixed local offset,
            // turned 180 degrees about Y, and stays hidden until OnCameraInHandShow.
            mCameraInHand =
            WJUtils.InstantiatePrefab("Entities/Items/Prefab/P002_PR_Camera", mWaterLocation.gameObject);
            mCameraInHand.gameObject.SetActive(false);
            mCameraInHand.transform.localPosition = new Vector3(0.052f, -0.059f, -0.009f);
            mCameraInHand.transform.localEulerAngles = new Vector3(0, 180, 0);

            mBlinkEye = gameObject.GetComponent<BlinkEye>();

            // Captured once, before any eat animation reparents the spoon. EatEnd returns mSpoon
            // to this parent, and Eat's callback puts it back there if EatEnd did not.
            mSpoonOriginParent = mSpoon.transform.parent;
        }

        /// <summary>
        /// OnTouchEnd handler for the DragObject added in PlayEatAni. A tap only has an effect if
        /// PlayRandomAni finds the residle clip playing.
        /// </summary>
        protected bool OnClickRole(DragObject sender) {
            PlayRandomAni();
            return false;
        }

        public void PlayAnimation(string name, ED_Void callBack = null) {
            mCustomAnimator.Play(name, delegate (CustomAnimator aa) {
                if (callBack != null) {
                    callBack();
                }
            });

        }

        public void PlaySitAni() {
            mCustomAnimator.PlayAnimation("Sit", 1);
        }

        /// <summary>
        /// The Dinner state indices used by every later method refer to this controller, so it must
        /// be running before they are played.
        /// </summary>
        public void PlayEatAni() {
            mAnimator.runtimeAnimatorController =
            GameUtils.ResourcesLoadAnimatorController("Entities/Character/Animation/PrincessDinner");
            mCustomAnimator.PlayAnimation("Dinner", 101);

            mBlinkEye.EnableTip = true;

            // The DragObject goes on the parent object with movement, touch effect and go-back all
            // off, so it serves only as a tap detector.
            mRoleDragObject = transform.parent.gameObject.AddComponent<DragObject>();
            mRoleDragObject.CanDragMove = false;
            mRoleDragObject.NoTouchEffect = true;
            mRoleDragObject.haveGoBack = false;
            mRoleDragObject.OnTouchEnd += OnClickRole;

            Debug.Log("去除头发 MeshCollider  1111111111111111111111");
            // mHair comes from the base class. Both its own MeshCollider and the first one among
            // its children are disabled, if present.
            if (mHair != null) {
                Debug.Log("去除头发 MeshCollider  2222222222222222222");

                if (mHair.GetComponent<MeshCollider>() != null) {
                    Debug.Log("去除头发 MeshCollider");
                    mHair.GetComponent<MeshCollider>().enabled = false;
                }

                if (mHair.GetComponentInChildren<MeshCollider>() != null) {
                    Debug.Log("去除头发 MeshCollider");
                    mHair.GetComponentInChildren<MeshCollider>().enabled = false;
                }
            }

            // First random idle variation after 6 s, then every 9 s.
            InvokeRepeating("PlayRandomAni", 6, 9);
        }

        /// <summary>
        /// Stops the random-idle timers on both the prince and the princess.
        /// CancleInvokePlayRandomAni also starts idle 101, which the clip at index then replaces.
        /// When the clip ends she returns to 101 before call runs. The timer is not restarted here;
        /// PlayIneractToIdleAni, EatEnd and OnDrinkEnd restart it.
        /// </summary>
        public void PlayInteractAni(int index, ED_Void call) {
            CancelInvoke("PlayRandomAni");
            mCurScene.AddHeartValue();
            mBlinkEye.EnableTip = false;

            mCurScene.mPrince.CancleInvokePlayRandomAni();
            CancleInvokePlayRandomAni();

            mCustomAnimator.PlayAnimation("Dinner", index,
                delegate (CustomAnimator aa) {
                    mCustomAnimator.PlayAnimation("Dinner", 101);
                    if (call != null) {
                        call();
                    }
                });
        }

        /// <summary>
        /// Same as PlayInteractAni, except it adds no heart value and leaves the prince's timer
        /// running.
        /// </summary>
        public void PlayEndInteractAni(int index, ED_Void call) {
            CancelInvoke("PlayRandomAni");
            mBlinkEye.EnableTip = false;

            mCustomAnimator.PlayAnimation("Dinner", index,
                delegate (CustomAnimator aa) {
                    mCustomAnimator.PlayAnimation("Dinner", 101);
                    if (call != null) {
                        call();
                    }
                });
        }

        /// <summary>
        /// Unlike PlayInteractAni, the callback does not return to idle 101, so the pose after the
        /// clip is up to the caller, for example PlayIneractToIdleAni.
        /// </summary>
        public void PlayTakePhotoIneractAni(int index, ED_Void callback = null) {
            mBlinkEye.EnableTip = false;
            mCurScene.AddHeartValue();
            CancleInvokePlayRandomAni();

            mCustomAnimator.PlayAnimation("Dinner", index,
                delegate (CustomAnimator aa) {
                    if (callback != null) {
                        callback();
                    }
                });
        }

        /// <summary>
        /// Plays the fixed cheers clip, Dinner index 4. OnPlayCheersAniBegin, OnPlayCheersDrinkAni
        /// and OnPlayCheersAniEnd manage the hand-held glass during it.
        /// </summary>
        public void PlayCheersIneractAni(ED_Void callback = null) {
            mBlinkEye.EnableTip = false;
            Debug.Log("   PlayCheersIneractAni  女主播放碰杯动画    ");
            CancleInvokePlayRandomAni();

            mCustomAnimator.PlayAnimation("Dinner", 4,
                delegate (CustomAnimator aa) {
                    Debug.Log("-------------------------------");

                    if (callback != null) {
                        callback();
                    }
                });
        }

        public void PlayIneractToIdleAni() {
            mBlinkEye.EnableTip = false;
            PlayRandomAniInvokeRepeating();
            mBlinkEye.EnableTip = true;
            mCustomAnimator.PlayAnimation("Dinner", 101);
        }

        /// <summary>
        /// Acts only when princess_residle is playing on layer 0, so timer ticks during other clips
        /// are skipped rather than interrupting them. The clip index is 301 plus
        /// WJUtils.RandomInt(2); if that returns 1, clip 302 plays, then idle 101.
        /// </summary>
        public void PlayRandomAni() {
            if (mCustomAnimator.IsPlaying("princess_residle", 0)) {
                Debug.Log("<color=yellow> PlayRandomAni  </color>   ");
                mBlinkEye.EnableTip = false;

                var index = WJUtils.RandomInt(2) + 301;
                mCustomAnimator.PlayAnimation("Dinner", index,
                    delegate (CustomAnimator aa) {
                        mBlinkEye.EnableTip = true;
                        mCustomAnimator.PlayAnimation("Dinner", 101);
                    });

            }
        }

        public void CancleInvokePlayRandomAni() {
            CancelInvoke("PlayRandomAni");
            mCustomAnimator.PlayAnimation("Dinner", 101);
        }

        /// <summary>
        /// Cancelling first keeps repeated calls from stacking several PlayRandomAni timers.
        /// </summary>
        public void PlayRandomAniInvokeRepeating() {
            CancelInvoke("PlayRandomAni");
            InvokeRepeating("PlayRandomAni", 6, 9);
        }

        public void PlayTalkAni() {
            // Drives talking only through the Talk layer's weight (1 on, 0 off), written only when
            // it differs.
            if (mAnimator.GetLayerWeight(mAnimator.GetLayerIndex("Talk")) != 1) {
                mAnimator.SetLayerWeight(mAnimator.GetLayerIndex("Talk"), 1);
            }
        }

        public void StopTalkAni() {
            if (mAnimator.GetLayerWeight(mAnimator.GetLayerIndex("Talk")) != 0) {
                mAnimator.SetLayerWeight(mAnimator.GetLayerIndex("Talk"), 0);
            }
        }

        public void PlayIdleAni() {
            mBlinkEye.EnableTip = false;
            mBlinkEye.EnableTip = true;
            mCustomAnimator.PlayAnimation("Dinner", 101);
        }

        /// <summary>
        /// A null food is ignored without touching CanEat. Otherwise the food is hidden by scaling
        /// to zero, and the emotion box stays closed until the clip ends.
        /// </summary>
        public void Eat(FoodItem food) {
            if (food == null) {
                return;
            }

            CanEat = false;
            mCurScene.mEmotionBox.ForceClose();

            Debug.Log("<color=red> 公主吃食物</color>");

            mCurrentFoodItem = food;

            food.transform.localScale = Vector3.zero;

            IsPrincessPlayAni = true;

            if (!mBlinkEye.EnableTip) {
                mBlinkEye.EnableTip = true;
            }
            // Dinner 202 is the eating clip. EatBegin and EatEnd, called while it plays, move the
            // spoon and drive the food's own animation.
            mCustomAnimator.PlayAnimation("Dinner", 202,
                delegate (CustomAnimator aa) {
                    Invoke("DelayCanEat", 0.2f);
                    IsPrincessPlayAni = false;
                    mCurScene.AddHeartValue();

                    Common.PlaySoundEffect("general:009");

                    // Fallback in case EatEnd skipped its restore (for example while isFinish is
                    // set), so the spoon is not left attached to the hand.
                    if (mSpoon.transform.parent != mSpoonOriginParent) {
                        mSpoon.transform.SetParent(mSpoonOriginParent);
                    }

                    mCustomAnimator.PlayAnimation("Dinner", 101);

                    // The emotion box reopens only if the prince is not animating either.
                    if (!mCurScene.mPrince.IsPrincePlayAni) {
                        mCurScene.mEmotionBox.ForceOpen();
                    }
                });
        }

        public void Drink(DrinkFood drink) {
            if (drink == null) {
                return;
            }

            CanEat = false;
            mCurScene.mEmotionBox.ForceClose();
            IsPrincessPlayAni = true;
            mCurrentDrinkItem = drink;
            // Dinner 201 is the drinking clip. mCurrentDrinkItem is cleared when it ends, so
            // OnDrinkBegin and OnDrinkEnd must run during the clip to reach the item.
            mCustomAnimator.PlayAnimation("Dinner", 201,
                delegate (CustomAnimator aa) {
                    Invoke("DelayCanEat", 0.2f);
                    IsPrincessPlayAni = false;
                    mCurScene.AddHeartValue();
                    Common.PlaySoundEffect("general:009");
                    mCurrentDrinkItem = null;
                    mCustomAnimator.PlayAnimation("Dinner", 101);

                    // Uses the drink captured from the parameter, so the reset still happens after
                    // mCurrentDrinkItem has been cleared.
                    drink.SetDrinkToOriginPos();

                    if (!mCurScene.mPrince.IsPrincePlayAni) {
                        mCurScene.mEmotionBox.ForceOpen();
                    }
                });

        }

        public void SetPlateAndForkEnable(bool _enable) {
        }

        protected void DelayCanEat() {
            CanEat = true;
        }

        /// <summary>
        /// Does nothing unless Eat set mCurrentFoodItem. It saves the spoon's local transform, then
        /// snaps the spoon onto the right-hand location with a zero offset and unit scale.
        /// </summary>
        public void EatBegin() {
            if (mCurrentFoodItem != null) {
                mSpoonOriginPos = mSpoon.transform.localPosition;
                mSpoonOriginRotate = mSpoon.transform.localRotation;
                mSpoonOriginScale = mSpoon.transform.localScale;

                mSpoon.transform.SetParent(mSpoonLocation.transform);
                mSpoon.transform.localPosition = Vector3.zero;
                mSpoon.transform.localRotation = Quaternion.Euler(Vector3.zero);
                mSpoon.transform.localScale = Vector3.one;

                Debug.LogFormat("<color=green> 公主 EatBegin ++++++++  </color>" + mCurrentFoodItem);
                mCurrentFoodItem.EatFoodAnimation(null);
            }
        }

        /// <summary>
        /// Restores the spoon to what EatBegin saved, restarts the random-idle timer and finishes
        /// the food. Clearing mCurrentFoodItem makes a second call a no-op.
        /// </summary>
        public void EatEnd() {
            if (mCurrentFoodItem != null && !isFinish) {
                mSpoon.transform.SetParent(mSpoonOriginParent);
                mSpoon.transform.localPosition = mSpoonOriginPos;
                mSpoon.transform.localRotation = mSpoonOriginRotate;
                mSpoon.transform.localScale = mSpoonOriginScale;

                Debug.LogFormat("<color=green> 公主 EatEnd ++++++++  </color>" + mCurrentFoodItem);

                PlayRandomAniInvokeRepeating();
                if (mCurrentFoodItem != null) {
                    mCurrentFoodItem.EatFoodEnd();
                }

                mCurrentFoodItem = null;
            }
        }

        /// <summary>
        /// The table drink is found by name under the scene food root and hidden by zero scale,
        /// while the hand copy is shown in the left-hand cheers location.
        /// </summary>
        public void OnPlayCheersAniBegin() {
            isPlayCheerAni = true;

            mPrincessDrink = WJUtils.FindGameObjectByNameInAllChildren(mCurScene.mFoodRoot, "P002_PR_Food_01");
            mPrincessDrink = WJUtils.FindGameObjectByNameInAllChildren(mPrincessDrink, "location_food");

            if (mPrincessDrink != null) {
                mPrincessDrink.transform.localScale = Vector3.zero;
            }

            mDrinkInHand.gameObject.SetActive(true);
            mDrinkInHand.transform.SetParent(mWaterCheerLocation.transform);
            mDrinkInHand.transform.localPosition = Vector3.zero;
            mDrinkInHand.transform.localRotation = Quaternion.Euler(Vector3.zero);
            mDrinkInHand.transform.localScale = Vector3.zero;

            // Kills any earlier scale tween so the new grow, 0 to 1 over 0.1 s after a 0.05 s
            // delay, starts from zero.
            mDrinkInHand.transform.DOKill();

            if (mDrinkInHandCusomANimator != null) {
                mDrinkInHandCusomANimator.GetComponent<Animator>().enabled = true;
                mDrinkInHandCusomANimator.PlayAnimation("Drink", 1);
            }

            mDrinkInHand.transform.DOScale(Vector3.one, 0.1f).SetDelay(0.05f).OnComplete(delegate () {
                mDrinkInHand.transform.localScale = Vector3.one;
            });
        }

        /// <summary>
        /// Drink state 2 on the hand copy is the sip, played only between the cheers begin and end
        /// hooks.
        /// </summary>
        public void OnPlayCheersDrinkAni() {
            if (!isFinish && isPlayCheerAni && mDrinkInHand != null && mDrinkInHandCusomANimator != null) {
                Debug.Log("<color=red> OnPlayCheersDrinkAni  !!!!!!!!!!!!!!!!!!!!!!!!!!!!!!   </color>");
                mDrinkInHandCusomANimator.PlayAnimation("Drink", 2);
            }
        }

        /// <summary>
        /// Shows the table drink again, plays Drink state 1 on the hand copy and then disables its
        /// Animator, and puts the copy back under its prop root, hidden.
        /// </summary>
        public void OnPlayCheersAniEnd() {
            Debug.Log("<color=yellow>OnPlayCheersAniEnd  111111111111111111111    </color>");
            if (!isFinish && isPlayCheerAni) {
                Debug.Log("<color=yellow>OnPlayCheersAniEnd  22222222222222222222222222    </color>");
                isPlayCheerAni = false;
                if (mPrincessDrink != null) {
                    mPrincessDrink.transform.localScale = Vector3.one;
                    mPrincessDrink.gameObject.SetActive(true);
                }

                if (mDrinkInHandCusomANimator != null) {
                    mDrinkInHandCusomANimator.PlayAnimation("Drink", 1,
                        delegate (CustomAnimator aa) {
                            mDrinkInHandCusomANimator.GetComponent<Animator>().enabled = false;
                        });
                }

                mDrinkInHand.transform.SetParent(mDrinkOriginParent.transform);
                mDrinkInHand.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Assumes Drink has set mCurrentDrinkItem, i.e. it is called while clip 201 is playing.
        /// </summary>
        public void OnDrinkBegin() {
            mCurrentDrinkItem.DrinkJuice();
        }

        /// <summary>
        /// Restarts the random-idle timer even when the drink reset is skipped.
        /// </summary>
        public void OnDrinkEnd() {
            if (!isFinish && mCurrentDrinkItem != null) {
                mCurrentDrinkItem.SetDrinkOrigin();
            }

            PlayRandomAniInvokeRepeating();
        }

        /// <summary>
        /// The camera prop is only shown or hidden here; its placement was fixed in InitRole.
        /// </summary>
        public void OnCameraInHandShow() {
            mCameraInHand.gameObject.SetActive(true);
        }

        public void OnCameraInHandHide() {
            mCameraInHand.gameObject.SetActive(false);
        }
    }
}
