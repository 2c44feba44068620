/*
 * Dresses the prince model slot by slot. mCurrentDressUp records the current dress key for each
 * E_DressUpType slot. PutonDressUp clears a slot, then loads either the slot's default template or
 * the template for a requested key: meshes are instantiated and rebound to the model's bones, skin
 * is applied as textures, and the cloth template decides which shirt parts stay visible. Awake
 * looks up the UI camera and scene, and Start adds a shadow, collects bones, gives every slot an
 * empty key, puts on the saved outfit and picks which body meshes show. SaveMDressUp writes the
 * record back, and the shadow can be faded in or out.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

namespace TORVILOR
{
    public class PrinceRole : AActor
    {
        public enum E_BodyParts_ColliderType
        {
            MHair,      
            MSkin,      
            Mcravat,    
            Mshirt,     
            Mcloth,    
            Mtrousers,  
            Mshoes,     
        }

        /// <summary>
        /// Slots in loading order: the loops in InitDresses, IntiDressUp and SaveMDressUp run from
        /// 0 to Count-1, so Count must stay last. Mshirt precedes Mcloth, so a cloth loaded at
        /// start finds the shirt already there and can trim it. The names double as
        /// default-template keys and save keys.
        /// </summary>
        public enum E_DressUpType
        {
            Mskin,
            Mhair,
            Mcravat,
            Mshirt,
            Mcloth,
            Mtrousers,
            Mshoes,
            Count,
        }

        public CustomAnimator mCustomAnimator;

        // 当前着装
        protected Dictionary<E_DressUpType, string> mCurrentDressUp = new Dictionary<E_DressUpType, string>();
        // 着装特效点
        protected Dictionary<string, GameObject> mEffectPoints = new Dictionary<string, GameObject>();
        // 太子身体部份列表
        protected List<GameObject> mBodyList = new List<GameObject>();

        /// <summary>
        /// Current instance for each mesh slot; RemoveDressUp destroys the slot's instance before a
        /// new one is assigned.
        /// </summary>
        protected GameObject mSkin = null;
        protected GameObject mHair = null;
        protected GameObject mCravat = null;
        protected GameObject mShirt = null;
        protected GameObject mCloth = null;
        protected GameObject mTrousers = null;
        protected GameObject mShoes = null;
        /// <summary>
        /// Particle effect for the current cloth, present only when that cloth's template names
        /// one.
        /// </summary>
        protected ParticleSystem mClothEffect = null;

        /// <summary>
        /// Created in InitShadow, so HideShadow and ShowShadow need Start to have run.
        /// </summary>
        protected GameObject mShadow = null;


        //骨骼节点数组
        protected Transform[] mBoneArray = null;
        /// <summary>
        /// Skeleton root found by the name Bip002; mBoneArray holds it and every transform beneath,
        /// and Skin2Skeleton binds each new mesh to those bones.
        /// </summary>
        protected GameObject BonesRoot = null;

        public Camera mUICamera = null;


        protected PBase mScene = null;

        protected override void SuperAwake()
        {
            base.SuperAwake();
            Initialize();
        }

        /// <summary>
        /// Order matters here. Bones must exist before the outfit loads, because mesh slots rebind
        /// to mBoneArray. Every slot needs a key before PutonDressUp runs, because the shirt branch
        /// reads mCurrentDressUp[Mcloth] through the indexer, which throws on a missing key.
        /// </summary>
        protected override void SuperStart()
        {
            base.SuperStart();
            InitShadow();
            InitBones();
            InitDresses();
            IntiDressUp();
            InitBody();
        }

        protected override void SuperDestroy()
        {
            base.SuperDestroy();
        }

        /// <summary>
        /// Requires scene objects named UI Root, with a Camera child, and PBase.
        /// </summary>
        protected void Initialize()
        {
            mUICamera = WJUtils.FindComponent<Camera>(GameObject.Find("UI Root"), "Camera");
            MonoSingleton<GameProgressData>.Instance.InitGameData();
            mScene = GameObject.Find("PBase").GetComponent<PBase>();
        }


        protected void InitShadow()
        {
            // Spawned as a child at the actor's origin at full opacity; the fade methods later
            // tween only its alpha.
            mShadow = WJUtils.InstantiatePrefab("Entities/Items/Prefab/shadow",gameObject);
            mShadow.transform.localPosition = new Vector3(0, 0, 0);
            mShadow.GetComponent<Renderer>().material.color = new Color(1, 1, 1, 1);
        }

        protected void InitDresses()
        {
            // Gives every slot an empty key so lookups by slot never miss, and so the first shirt
            // load sees no cloth.
            for (int i = 0; i < (int)E_DressUpType.Count; i++)
            {
                E_DressUpType type = (E_DressUpType)i;
                mCurrentDressUp[type] = string.Empty;
            }
        }

        protected void IntiDressUp()
        {
            // An empty saved key makes PutonDressUp fall back to the slot's default.
            for (int i = 0; i < (int)E_DressUpType.Count; i++)
            {
                E_DressUpType type = (E_DressUpType)i;
                PutonDressUp(type, MonoSingleton<GameProgressData>.Instance.QueryDress(type.ToString()));
            }
        }

        protected void InitBones()
        {
            BonesRoot = WJUtils.FindGameObjectByNameInAllChildren(this.gameObject, "Bip002");
            mBoneArray = BonesRoot.GetComponentsInChildren<Transform>();
        }

        /// <summary>
        /// Leaves only the head, hand and foot meshes under CH_Ayr active and hides every other
        /// child of that object.
        /// </summary>
        protected void InitBody()
        {
            GameObject body = WJUtils.FindGameObjectByName(this.gameObject, "CH_Ayr");
            for (int i = 0; i < body.transform.childCount; i++)
            {
                Transform child = body.transform.GetChild(i);
                if (child.name == "CH_Ayr_head" || child.name == "CH_Ayr_L_Foot" || child.name == "CH_Ayr_L_Hand" || child.name == "CH_Ayr_R_Foot" || child.name == "CH_Ayr_R_Hand")
                {
                    child.gameObject.SetActive(true);
                }
                else
                {
                    child.gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// 换装入口
        /// </summary>
        /// <param name="dressType">Dress type.</param>
        /// <param name="dressKey">Dress key.</param>
        public void PutonDressUp(E_DressUpType dressType, string dressKey, bool isParticles = false)
        {
            // Clearing first makes each call replace the slot rather than stack on it. An empty
            // key loads the default and records the default's key. The key nullKey loads nothing
            // and records an empty key, which leaves the slot bare; for Mskin, the removal has
            // already restored the base textures. Any other key is recorded even when no template
            // matches it.
            RemoveDressUp(dressType);
            if (dressKey == string.Empty || dressKey == "nullKey")
            {
                // 如果为空则 使用初始默认记录
                string defKey = LoadDefaultDress(dressType, dressKey);
                mCurrentDressUp[dressType] = defKey;
            }
            else
            {
                LoadNewDressUp(dressType, dressKey, isParticles);
                mCurrentDressUp[dressType] = dressKey;
            }
        }

        /// <summary>
        /// 赋值初始衣服
        /// </summary>
        /// <returns>The default dress.</returns>
        /// <param name="dressType">Dress type.</param>
        /// <param name="dressKey">Dress key.</param>
        protected string LoadDefaultDress(E_DressUpType dressType, string dressKey)
        {
            // Only nullKey is tested; from PutonDressUp the other value is the empty key, which
            // looks up the default by slot name (for example Mhair). The default loads only when
            // it names a resource, and its own key is returned for recording.
            if (dressKey == "nullKey")
            {
                return string.Empty;
            }
            else
            {
                DefaultDressupTemplate dressup = DefaultDressupTemplate.Tem(dressType.ToString());
                if (dressup != null && dressup.ResName != string.Empty)
                {
                    Debug.Log("默认服饰类型" + dressType + " key值 " + dressup.DressKey + " 加载路径 " + dressup.ResName);
                    LoadDressUp(dressType, dressup.DressKey, dressup.ResName, dressup.LocationAdjust);
                    return dressup.DressKey;
                }
            }
            return string.Empty;
        }

        protected void LoadNewDressUp(E_DressUpType dressType, string dressKey, bool isParticles)
        {
            // A key with no template loads nothing. For Mcloth, a named effect is spawned under
            // the child found by the template's effect point. On the PutonDressUp path,
            // RemoveDressUp has already destroyed the previous effect.
            DressupTemplate dressup = DressupTemplate.Tem(dressKey);
            if (dressup != null)
            {
                LoadDressUp(dressType, dressKey, dressup.ResName, dressup.LocationAdjust);
                if (dressType == E_DressUpType.Mcloth)
                {
                    if (dressup.EffectName != string.Empty)
                    {
                        if (mClothEffect != null)
                        {
                            Destroy(mClothEffect.gameObject);
                        }
                        Debug.Log("              加载Mcloth上的特效     ");
                        mClothEffect = Common.ShowParticles("Particles/p016_Mdress/" + dressup.EffectName, WJUtils.FindGameObjectByNameInAllChildren(gameObject, dressup.EffectPoint), -1, false);
                        mClothEffect.name = "NewClothEffect";
                    }
                    else
                    {
                        if (mClothEffect != null)
                        {
                            Destroy(mClothEffect.gameObject);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 加载服饰
        /// </summary>
        /// <param name="dressType">Dress type.</param>
        /// <param name="dressKey">Dress key.</param>
        /// <param name="resName">资源模型路径</param>
        /// <param name="locationAdjust">挂点位置</param>
        protected virtual void LoadDressUp(E_DressUpType dressType, string dressKey, string resName, string locationAdjust)
        {
            // Mesh slots instantiate resName on this object and rebind it to mBoneArray; hair is
            // instead parented to location_hair. Hair, cravat, shirt, cloth and trousers load
            // nothing for an empty key.
            switch (dressType)
            {
                case E_DressUpType.Mskin:
                    // For skin, resName holds two texture names split on '|'. With "A|B", A goes
                    // to material slots 1 and 2 of the head mesh, and B goes to its slot 0 and to
                    // every other child's material. The head renderer needs at least three
                    // materials.
                    string skinName = "Entities/Character/Texture/" + resName.Split('|')[0];
                    string headName = "Entities/Character/Texture/" + resName.Split('|')[1];
                    GameObject body = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "CH_Ayr");
                    for (int i = 0; i < body.transform.childCount; i++)
                    {
                        if (body.transform.GetChild(i).name == "CH_Ayr_head")
                        {
                            Material[] bodyMats = body.transform.GetChild(i).GetComponent<Renderer>().materials;
                            Debug.Log("男主 CH_Ayr_head  bodyMats  " + bodyMats.Length);
                            bodyMats[0].mainTexture = Resources.Load<Texture>(headName);
                            bodyMats[1].mainTexture = Resources.Load<Texture>(skinName);
                            bodyMats[2].mainTexture = Resources.Load<Texture>(skinName);
                        }
                        else
                        {
                            Material bodyMat = body.transform.GetChild(i).GetComponent<Renderer>().material;
                            bodyMat.mainTexture = Resources.Load<Texture>(headName);
                        }
                    }                                                
                    break;
                case E_DressUpType.Mhair:
                    if (dressKey != string.Empty)
                    {
                        GameObject hairTarget = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "location_hair");
                        mHair = WJUtils.InstantiatePrefab(resName, hairTarget);
                        mHair.name = "NewHair";
                    }
                    break;
                case E_DressUpType.Mcravat:
                    if (dressKey != string.Empty)
                    {
                        GameObject mcravatObj = WJUtils.InstantiatePrefab(resName, gameObject);
                        mCravat = WJUtils.Skin2Skeleton(mcravatObj, mBoneArray).gameObject;
                        mCravat.name = "NewMcravat";
                    }
                    break;
                case E_DressUpType.Mshirt:
                    if (dressKey != string.Empty)
                    {
                        GameObject mshirtObj = WJUtils.InstantiatePrefab(resName, gameObject);
                        mShirt = GameUtils.Skin2Skeleton(mshirtObj, mBoneArray).gameObject;
                        mShirt.name = "NewShirt";
                        // Trims the new shirt to the cloth already worn, so the result matches
                        // whichever of the two went on last.
                        if (mCloth != null && mCurrentDressUp[E_DressUpType.Mcloth] != string.Empty)
                        {
                            //显示衣服时   需要把隐藏的部分关闭
                            DressupTemplate clothup = DressupTemplate.Tem(mCurrentDressUp[E_DressUpType.Mcloth]);
                            for (int i = 0; i < mShirt.transform.childCount; i++)
                            {
                                // Branches are tried in order and the first match wins. Spine1 is
                                // tested separately because its name also contains Spine: Spine1
                                // follows IsShowPit, other Spine names follow IsShowBelly, and
                                // children matching no name keep their state.
                                if (mShirt.transform.GetChild(i).gameObject.name.Contains("Body"))
                                {
                                    mShirt.transform.GetChild(i).gameObject.SetActive(clothup.IsShowArm);
                                }
                                else if (mShirt.transform.GetChild(i).gameObject.name.Contains("L_Hand"))
                                {
                                    mShirt.transform.GetChild(i).gameObject.SetActive(clothup.IsShowLeftHand);
                                }
                                else if (mShirt.transform.GetChild(i).gameObject.name.Contains("R_Hand"))
                                {
                                    mShirt.transform.GetChild(i).gameObject.SetActive(clothup.IsShowRightHand);
                                }
                                else if (mShirt.transform.GetChild(i).gameObject.name.Contains("Spine") && !mShirt.transform.GetChild(i).gameObject.name.Contains("Spine1"))
                                {
                                    mShirt.transform.GetChild(i).gameObject.SetActive(clothup.IsShowBelly);
                                }
                                else if (mShirt.transform.GetChild(i).gameObject.name.Contains("Spine1"))
                                {
                                    mShirt.transform.GetChild(i).gameObject.SetActive(clothup.IsShowPit);
                                }
                            }
                        }
                    }
                    break;
                case E_DressUpType.Mcloth:
                    if (dressKey != string.Empty)
                    {
                        GameObject mclothObj = WJUtils.InstantiatePrefab(resName, gameObject);
                        mCloth = WJUtils.Skin2Skeleton(mclothObj, mBoneArray).gameObject;
                        mCloth.name = "NewCloth";
                        // Same trimming, using the incoming cloth's template; at start the shirt
                        // loaded first, so the saved outfit is trimmed here.
                        if (mShirt != null)
                        {
                            DressupTemplate clothup = DressupTemplate.Tem(dressKey);
                            for (int i = 0; i < mShirt.transform.childCount; i++)
                            {
                                if (mShirt.transform.GetChild(i).gameObject.name.Contains("Body"))
                                {
                                    mShirt.transform.GetChild(i).gameObject.SetActive(clothup.IsShowArm);
                                }
                                else if (mShirt.transform.GetChild(i).gameObject.name.Contains("L_Hand"))
                                {
                                    mShirt.transform.GetChild(i).gameObject.SetActive(clothup.IsShowLeftHand);
                                }
                                else if (mShirt.transform.GetChild(i).gameObject.name.Contains("R_Hand"))
                                {
                                    mShirt.transform.GetChild(i).gameObject.SetActive(clothup.IsShowRightHand);
                                }
                                else if (mShirt.transform.GetChild(i).gameObject.name.Contains("Spine") && !mShirt.transform.GetChild(i).gameObject.name.Contains("Spine1"))
                                {
                                    mShirt.transform.GetChild(i).gameObject.SetActive(clothup.IsShowBelly);
                                }
                                else if (mShirt.transform.GetChild(i).gameObject.name.Contains("Spine1"))
                                {
                                    mShirt.transform.GetChild(i).gameObject.SetActive(clothup.IsShowPit);
                                }
                            }
                        }
                    }

                    break;
                case E_DressUpType.Mtrousers:
                    if (dressKey != string.Empty)
                    {
                        GameObject mtrousersObj = WJUtils.InstantiatePrefab(resName, gameObject);
                        mTrousers = WJUtils.Skin2Skeleton(mtrousersObj, mBoneArray).gameObject;
                        mTrousers.name = "NewTrousers";
                    }
                    break;
                case E_DressUpType.Mshoes:
                    GameObject mshoesObj = WJUtils.InstantiatePrefab(resName, gameObject);
                    mShoes = WJUtils.Skin2Skeleton(mshoesObj, mBoneArray).gameObject;
                    mShoes.name = "NewShoes";
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 移除着装
        /// </summary>
        /// <param name="dressType">Dress type.</param>
        protected void RemoveDressUp(E_DressUpType dressType)
        {
            // Mesh slots destroy their current object, while Mskin resets the head and body
            // textures to the fixed base textures, using the same material layout as LoadDressUp.
            switch (dressType)
            {
                case E_DressUpType.Mskin:
                    GameObject body = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "CH_Ayr");
                    for (int i = 0; i < body.transform.childCount; i++)
                    {
                        if (body.transform.GetChild(i).name == "CH_Ayr_head")
                        {
                            Material[] bodyMats = body.transform.GetChild(i).GetComponent<Renderer>().materials;
                            Debug.Log("男主 CH_Ayr_head  bodyMats  " + bodyMats.Length);
                            bodyMats[0].mainTexture = Resources.Load<Texture>("Entities/Character/Texture/CH_Ayr_02_d");
                            bodyMats[1].mainTexture = Resources.Load<Texture>("Entities/Character/Texture/CH_Ayr_01_d");
                            bodyMats[2].mainTexture = Resources.Load<Texture>("Entities/Character/Texture/CH_Ayr_01_d");
                        }
                        else
                        {
                            Material bodyMat = body.transform.GetChild(i).GetComponent<Renderer>().material;
                            bodyMat.mainTexture = Resources.Load<Texture>("Entities/Character/Texture/CH_Ayr_02_d");
                        }
                    }
                    break;
                case E_DressUpType.Mhair:
                    if (mHair != null)
                    {
                        Destroy(mHair);
                    }
                    break;
                case E_DressUpType.Mcravat:
                    if (mCravat != null)
                    {
                        Destroy(mCravat);
                    }
                    break;
                case E_DressUpType.Mshirt:
                    if (mShirt != null)
                    {
                        Destroy(mShirt);
                    }
                    break;
                case E_DressUpType.Mcloth:
                    if (mClothEffect != null)
                    {
                        Destroy(mClothEffect.gameObject);
                        mClothEffect = null;
                    }
                    // Turns every shirt child back on, undoing the cloth's trimming so a shirt
                    // worn alone is whole.
                    if (mCloth != null)
                    {
                        Destroy(mCloth);
                        if (mShirt != null)
                        {
                            for (int i = 0; i < mShirt.transform.childCount; i++)
                            {
                                mShirt.transform.GetChild(i).gameObject.SetActive(true);
                            }
                        }
                    }
                    break;
                case E_DressUpType.Mtrousers:
                    if (mTrousers != null)
                    {
                        Destroy(mTrousers);
                    }
                    break;
                case E_DressUpType.Mshoes:
                    if (mShoes != null)
                    {
                        Destroy(mShoes);
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 获取当前类型的着装
        /// </summary>
        /// <returns>The current dress up.</returns>
        /// <param name="type">Type.</param>
        public string GetCurDressUpByType(string type)
        {
            // Enum.Parse is case-sensitive and throws ArgumentException for a name that is not a
            // slot; Count parses but has no record, so the lookup throws.
            E_DressUpType curType = ConversionDressUpToEnum(type);
            return mCurrentDressUp[curType];
        }

        /// <summary>
        /// 将着装的string类型转为枚举
        /// </summary>
        /// <returns>The dress up to enum.</returns>
        /// <param name="type">Type.</param>
        public E_DressUpType ConversionDressUpToEnum(string type)
        {
            return (E_DressUpType)System.Enum.Parse(typeof(E_DressUpType), type);
        }

        /// <summary>
        /// 将着装枚举转为字符类型
        /// </summary>
        /// <returns>The dress up to string.</returns>
        /// <param name="type">Type.</param>
        public string ConversionDressUpToString(E_DressUpType type)
        {
            return type.ToString();
        }

        /// <summary>
        /// 持久化男主着装
        /// </summary>
        public void SaveMDressUp()
        {
            // Each slot is stored under its enum name, the same name IntiDressUp passes to
            // QueryDress.
            for (int i = 0; i < (int)E_DressUpType.Count; i++)
            {
                E_DressUpType type = (E_DressUpType)i;
                MonoSingleton<GameProgressData>.Instance.SetDress(type.ToString(), mCurrentDressUp[type]);
            }
        }

        //隐藏阴影
        public void HideShadow(float duration = 0.3f)
        {
            // Killing running tweens first keeps an earlier fade from fighting this one; the
            // object is deactivated only after the fade to alpha 0 completes.
            mShadow.GetComponent<Renderer>().material.DOKill();
            mShadow.GetComponent<Renderer>().material.DOColor(new Color(1, 1, 1, 0), duration).OnComplete(() =>
            {
                mShadow.SetActive(false);
            });
        }
        //显示阴影
        public void ShowShadow(float duration = 0.3f)
        {
            // Killing first also cancels an unfinished hide, whose completion callback would
            // otherwise deactivate the shadow after it is shown. The target alpha is 0.2, below
            // the full opacity set in InitShadow.
            mShadow.SetActive(true);
            mShadow.GetComponent<Renderer>().material.DOKill();
            mShadow.GetComponent<Renderer>().material.DOColor(new Color(1, 1, 1, 0.2f), 0.3f);
        }
     

    }
}
