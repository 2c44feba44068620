/*
 * Holds a body part collider type on MDressColliderType, and drives the prince in the dress-up
 * scene through P016PrinceRole. On awake it loads the DressUp animator controller, adds a
 * CustomAnimator, and puts a DragObject on the parent that turns the prince on horizontal drags
 * and plays a random animation on a tap. Start repeats PlayRandomDressUpAni every 10 seconds. The
 * animation helpers go back to state 101 when they finish. LoadDressUp creates each garment, skins
 * most of them onto mBoneArray, and shows or hides shirt parts based on the current cloth's
 * DressupTemplate.
 */
using DG.Tweening;
using UnityEngine;

namespace TORVILOR
{
    /// <summary>
    /// Holds a body part collider type for the object it is attached to.
    /// </summary>
    public class MDressColliderType : MonoBehaviour
    {
        public PrinceRole.E_BodyParts_ColliderType colliderType;
    }

    public class P016PrinceRole : PrinceRole
    {
        protected P016Scene mCurScene;
        protected GameObject mPrinceRoot;
        /// <summary>
        /// Counter used by IsNeedPlayAni.
        /// </summary>
        protected float mChangeDressCount = 0;
        protected bool isMoved = false;
        /// <summary>
        /// Counter used by IsNeedPlaySound; only every third call returns true.
        /// </summary>
        protected int mClickEyreCount = 0;
        /// <summary>
        /// Prince yaw in degrees; it starts at 180 and drags lower or raise it.
        /// </summary>
        protected float mRoleAngle = 180;

        protected override void SuperAwake()
        {
            base.SuperAwake();
            InitRole();
        }

        protected override void SuperStart()
        {
            base.SuperStart();
            // First call after 2 seconds, then every 10; PlayRandomDressUpAni plays only while
            // "prince_idle" is playing, so ticks during other clips do nothing.
            InvokeRepeating("PlayRandomDressUpAni", 2f, 10f);
            // On the first entry into dress-up, any existing cloth is hidden and dropped, so the
            // shirt checks in LoadDressUp see no cloth.
            if (MonoSingleton<GameProgressData>.Instance.IsFirstInFDressUp() && mCloth)
            {
                mCloth.gameObject.SetActive(false);
                mCloth = null;
            }
        }

        protected override void SuperDestroy()
        {
            base.SuperDestroy();
        }

        protected void InitRole()
        {
            // The scene is found through an object named "PBase"; without it, GetComponent is
            // called on null and throws.
            mCurScene = GameObject.Find("PBase").GetComponent<P016Scene>();
            mAnimator = this.gameObject.GetComponent<Animator>();
            mAnimator.runtimeAnimatorController = GameUtils.ResourcesLoadAnimatorController("Entities/Character/Animation/PrinceDressUp");
            mCustomAnimator = mAnimator.gameObject.AddComponent<CustomAnimator>();
            mPrinceRoot = this.transform.parent.gameObject;
            // The DragObject sits on the parent so the whole prince root takes touches;
            // CanDragMove is false, so dragging only turns this transform and never moves the
            // root.
            var dragRoot = mPrinceRoot.AddComponent<DragObject>();
            dragRoot.CanDragMove = false;
            dragRoot.NoTouchEffect = true;
            dragRoot.haveGoBack = false;
            dragRoot.OnTouchBegin += OnDragPrinceRootBegin;
            dragRoot.OnMoving += OnDragPrinceRootMoving;
            dragRoot.OnTouchEnd += OnDragPrincessRootEnd;
        }
        protected bool OnDragPrinceRootBegin(DragObject sender)
        {
            this.isMoved = false;
            return false;
        }

        protected bool OnDragPrinceRootMoving(DragObject sender, Vector2 delta)
        {
            this.mCurScene.ArrowHide();
            isMoved = true;
            // Each move event turns by at most 15 degrees: a delta.x of 100 is clamped to 60, and
            // 60/4 takes the angle from 180 to 165.
            delta.x = Mathf.Clamp(delta.x, -60, 60);
            mRoleAngle -= delta.x / 4;
            // The previous turn tween, tagged with this transform as its id, is killed first so
            // only the newest 0.15 second turn runs.
            DG.Tweening.DOTween.Kill(this.gameObject.transform);
            transform.DOLocalRotateQuaternion(Quaternion.Euler(0f, mRoleAngle, 0f), 0.15f)
                 .SetId(this.gameObject.transform);
            return false;
        }

        protected bool OnDragPrincessRootEnd(DragObject sender)
        {
            // A touch that ended without any move event counts as a tap.
            if (!isMoved)
            {
                PlayRandomDressUpAni();
            }
            return false;
        }

        public void ClickOkRandomAni()
        {
            int num = WJUtils.RandomInt(4) + 1;
            // Unlike PlayRandomDressUpAni, this plays whatever clip is running.
            mCustomAnimator.PlayAnimation("DressUp", num, (aa) =>
            {
                mCustomAnimator.PlayAnimation("DressUp", 101);//待机动作
            });
        }

        public void PlayRandomDressUpAni()
        {
            int aniIndex = WJUtils.RandomInt(4) + 1;
            if (mCustomAnimator.IsPlaying("prince_idle"))
            {
                mCustomAnimator.PlayAnimation("DressUp", aniIndex, (aa) =>
                {
                    mCustomAnimator.PlayAnimation("DressUp", 101);//待机动作
                });
            }
        }

        public void PlayRandomMDressUpAni()
        {
            // Adding 301 picks from a separate block of DressUp states than the +1 variants.
            int aniIndex = WJUtils.RandomInt(6) + 301;
            mCustomAnimator.PlayAnimation("DressUp", aniIndex, (aa) =>
            {
                mCustomAnimator.PlayAnimation("DressUp", 101);//待机动作
            });
        }

        public void PlayExchangeAni()
        {
            // The repeating timer is stopped first. It restarts with a 5 second delay only when
            // the exchange animation ends, so if no idle clip is playing here, the timer stays
            // stopped.
            CancelInvoke("PlayRandomDressUpAni");
            int num = WJUtils.RandomInt(4) + 1;
            if (isPlayIdleAnimation())
            {
                mCustomAnimator.PlayAnimation("DressUp", num, (aa) =>
                {
                    InvokeRepeating("PlayRandomDressUpAni", 5f, 10f);
                    mCustomAnimator.PlayAnimation("DressUp", 101);//待机动作
                });
            }
        }

        public void PlayIdleAni()
        {
            // Skips the restart when idle is already playing, so the idle loop is not reset.
            if (!mCustomAnimator.IsPlaying("prince_idle"))
            {
                mCustomAnimator.PlayAnimation("DressUp", 101);//待机动作
            }
        }

        public bool IsNeedPlayAni()
        {
            // The counter starts at 0 and is reset to 0, so it reads 1 at this check and every
            // call returns true.
            mChangeDressCount += 1;
            if (mChangeDressCount >= 0)
            {
                mChangeDressCount = 0;
                return true;
            }
            return false;
        }

        public bool isPlayIdleAnimation()
        {
            // Checks layer 0 for the idle clip and the three spec clips; any one of them counts as
            // idle.
            if (mCustomAnimator.IsPlaying("prince_idle", 0) || mCustomAnimator.IsPlaying("prince_spec01", 0) || mCustomAnimator.IsPlaying("prince_spec02", 0) || mCustomAnimator.IsPlaying("prince_spec03", 0))
            {
                return true;
            }
            return false;
        }

        public bool IsNeedPlaySound()
        {
            // Calls 1 and 2 return false; call 3 returns true and resets the counter.
            mClickEyreCount += 1;
            if (mClickEyreCount >= 3)
            {
                mClickEyreCount = 0;
                return true;
            }
            return false;
        }

        public void OnPlayEffect()
        {

        }

        public void OnStopEffect()
        {

        }

        protected void StopSingleEffect()
        {

        }

        protected override void LoadDressUp(E_DressUpType dressType, string dressKey, string resName, string locationAdjust)
        {
            switch (dressType)
            {
                case E_DressUpType.Mskin:
                    // resName holds the face and body texture names split by '|'. "A|B" gives face
                    // ".../A" and body ".../B"; a name with no '|' makes index 1 throw.
                    string facePath = "Entities/Character/Texture/" + resName.Split('|')[0];
                    string bodyPath = "Entities/Character/Texture/" + resName.Split('|')[1];
                    GameObject body = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "CH_Ayr");
                    // The head renderer takes the body texture on material 0 and the face texture
                    // on materials 1 and 2. Every other child of CH_Ayr gets the body texture.
                    // Using Renderer.materials or .material gives per-renderer material instances.
                    for (int i = 0; i < body.transform.childCount; i++)
                    {
                        if (body.transform.GetChild(i).name == "CH_Ayr_head")
                        {//男主身体表现不一致
                            Material[] bodyMats = body.transform.GetChild(i).GetComponent<Renderer>().materials;
                            Debug.Log("男主 CH_Ayr_head  bodyMats  " + bodyMats.Length);
                            bodyMats[0].mainTexture = Resources.Load<Texture>(bodyPath);
                            bodyMats[1].mainTexture = Resources.Load<Texture>(facePath);
                            bodyMats[2].mainTexture = Resources.Load<Texture>(facePath);
                        }
                        else
                        {
                            Material bodyMat = body.transform.GetChild(i).GetComponent<Renderer>().material;
                            bodyMat.mainTexture = Resources.Load<Texture>(bodyPath);
                        }
                    }
                    break;
                case E_DressUpType.Mhair:
                    // An empty key skips loading, so no new item is created for that slot.
                    if (dressKey != string.Empty)
                    {
                        GameObject location_hair = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "location_hair");
                        // Hair is placed under location_hair as a child and is not skinned to the
                        // bones.
                        mHair = resName.InstantiatePrefab(location_hair);
                        mHair.name = "NewHair";
                    }
                    break;
                case E_DressUpType.Mcravat:
                    if (dressKey != string.Empty)
                    {
                        GameObject hair = resName.InstantiatePrefab(gameObject);
                        mCravat = WJUtils.Skin2Skeleton(hair, mBoneArray).gameObject;
                        mCravat.name = "NewMcravat";
                    }
                    break;
                case E_DressUpType.Mshirt:
                    if (dressKey != string.Empty)
                    {
                        GameObject shirt = resName.InstantiatePrefab(gameObject);
                        mShirt = GameUtils.Skin2Skeleton(shirt, mBoneArray).gameObject;
                        mShirt.name = "NewShirt";
                        // With a cloth on and past the first entry, shirt parts follow the worn
                        // cloth's template. "Body" maps to IsShowArm and the hand names map to the
                        // hand flags. "Spine1" maps to IsShowPit. Any other "Spine" maps to
                        // IsShowBelly, which needs the Spine1 exclusion since "Spine1" also
                        // contains "Spine".
                        if (mCloth != null && mCurrentDressUp[E_DressUpType.Mcloth] != string.Empty && !MonoSingleton<GameProgressData>.Instance.IsFirstInFDressUp())
                        {
                            DressupTemplate temp = DressupTemplate.Tem(mCurrentDressUp[E_DressUpType.Mcloth]);
                            for (int i = 0; i < mShirt.transform.childCount; i++)
                            {
                                if (mShirt.transform.GetChild(i).gameObject.name.Contains("Body"))
                                {
                                    mShirt.transform.GetChild(i).gameObject.SetActive(temp.IsShowArm);
                                }
                                else if (mShirt.transform.GetChild(i).gameObject.name.Contains("L_Hand"))
                                {
                                    mShirt.transform.GetChild(i).gameObject.SetActive(temp.IsShowLeftHand);
                                }
                                else if (mShirt.transform.GetChild(i).gameObject.name.Contains("R_Hand"))
                                {
                                    mShirt.transform.GetChild(i).gameObject.SetActive(temp.IsShowRightHand);
                                }
                                else if (mShirt.transform.GetChild(i).gameObject.name.Contains("Spine") && !mShirt.transform.GetChild(i).gameObject.name.Contains("Spine1"))
                                {
                                    mShirt.transform.GetChild(i).gameObject.SetActive(temp.IsShowBelly);
                                }
                                else if (mShirt.transform.GetChild(i).gameObject.name.Contains("Spine1"))
                                {
                                    mShirt.transform.GetChild(i).gameObject.SetActive(temp.IsShowPit);
                                }
                            }
                        }
                    }
                    break;
                case E_DressUpType.Mcloth:
                    if (dressKey != string.Empty)
                    {
                        GameObject mcloth = resName.InstantiatePrefab(gameObject);
                        mCloth = WJUtils.Skin2Skeleton(mcloth, mBoneArray).gameObject;
                        mCloth.name = "NewCloth";
                        // Applies the same part mapping to an existing shirt, but with the
                        // template of the cloth now being loaded, so whichever of shirt or cloth
                        // loads second sets the visibility.
                        if (mShirt != null && !MonoSingleton<GameProgressData>.Instance.IsFirstInFDressUp())
                        {
                            DressupTemplate temp = DressupTemplate.Tem(dressKey);
                            for (int i = 0; i < mShirt.transform.childCount; i++)
                            {
                                if (mShirt.transform.GetChild(i).gameObject.name.Contains("Body"))
                                {
                                    mShirt.transform.GetChild(i).gameObject.SetActive(temp.IsShowArm);
                                }
                                else if (mShirt.transform.GetChild(i).gameObject.name.Contains("L_Hand"))
                                {
                                    mShirt.transform.GetChild(i).gameObject.SetActive(temp.IsShowLeftHand);
                                }
                                else if (mShirt.transform.GetChild(i).gameObject.name.Contains("R_Hand"))
                                {
                                    mShirt.transform.GetChild(i).gameObject.SetActive(temp.IsShowRightHand);
                                }
                                else if (mShirt.transform.GetChild(i).gameObject.name.Contains("Spine") && !mShirt.transform.GetChild(i).gameObject.name.Contains("Spine1"))
                                {
                                    mShirt.transform.GetChild(i).gameObject.SetActive(temp.IsShowBelly);
                                }
                                else if (mShirt.transform.GetChild(i).gameObject.name.Contains("Spine1"))
                                {
                                    mShirt.transform.GetChild(i).gameObject.SetActive(temp.IsShowPit);
                                }
                            }
                        }
                    }
                    break;
                case E_DressUpType.Mtrousers:
                    if (dressKey != string.Empty)
                    {
                        GameObject trousers = resName.InstantiatePrefab(gameObject);
                        mTrousers = WJUtils.Skin2Skeleton(trousers, mBoneArray).gameObject;
                        mTrousers.name = "NewTrousers";
                    }
                    break;
                case E_DressUpType.Mshoes:
                    // Shoes have no empty-key check, so they are always created from resName.
                    GameObject shoes = resName.InstantiatePrefab(gameObject);
                    mShoes = WJUtils.Skin2Skeleton(shoes, mBoneArray).gameObject;
                    mShoes.name = "NewShoes";
                    break;

            }
        }
    }
}
