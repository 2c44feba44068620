/*
 * Drives a dress-up and make-up character. On wake it finds the UI camera and page controller,
 * spawns a shadow and gathers the skeleton, then rebuilds hair, clothing, accessories and painted
 * face layers from keys stored in GameProgressData. Clothing goes through PutonDressUp, which
 * always removes the slot's current piece before loading either the template named by the key or
 * the slot's default, and then records the key in mCurrentDressUp. Face make-up lives on XMCanvas
 * components grouped per make-up type: PaintBrush draws onto them, SavePaint bakes the result into
 * each element's saveTexture, and SaveMakeUp writes baked textures to persistent storage.
 * SaveDressUp and PutonMakeUp push current keys back to GameProgressData, so the next wake
 * restores the same look.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace TORVILOR
{
    public class PrincessRole : AActor
    {
        /// <summary>
        /// Slot values start at 1 and are walked numerically. The init and save loops cover Mask
        /// through Fhair (1 to 6), InitDressUp covers Mask through Crown (1 to 5), and within this
        /// class Wing is only loaded as a side effect of a skirt template.
        /// </summary>
        public enum E_DressUpType
        {
            Mask = 1,
            Necklace = 2,
            Maxiskirt = 3,
            Shoes = 4,
            Crown = 5,
            Fhair = 6,
            Wing = 7
        }

        /// <summary>
        /// Values 0 to 7 are the paintable layers. Count is only a loop bound and never gets an
        /// entry in mCurrentMakeUp or mMakeUpElements, so it is not a valid layer for the lookups
        /// below.
        /// </summary>
        public enum E_MakeUpType
        {
            Eyebrow = 0,
            Eyeshadow = 1,
            Eyeline = 2,
            Eyelash = 3,
            Blusher = 4,
            Facepaint = 5,
            Lipcolor = 6,
            Lipgloss = 7,
            Count = 8
        }

        /// <summary>
        /// Filled in Initialize from the child named "Camera" under "UI Root"; PaintBrush uses it
        /// to project hit points into screen space.
        /// </summary>
        public Camera mUICamera;
        /// <summary>
        /// Page controller found on the "PBase" object; InitDressUp asks it for the current page to
        /// choose crown keys and to hide the mask.
        /// </summary>
        public PBase mPbase;

        /// <summary>
        /// Live instance per dress slot. RemoveDressUp destroys these but leaves the fields
        /// pointing at the destroyed objects, which Unity's overloaded null test reports as null
        /// once destruction completes.
        /// </summary>
        protected GameObject mMask;
        protected GameObject mNecklace;
        protected GameObject mMaxiskirt;
        protected GameObject mShoes;
        protected GameObject mWing;
        protected GameObject mHair;
        protected GameObject mCrown;

        /// <summary>
        /// Particle effects attached by mask and skirt templates; unlike the dress objects,
        /// RemoveDressUp sets these back to null right after destroying them.
        /// </summary>
        protected ParticleSystem mMaxiskirtEffect;
        protected ParticleSystem mMaskEffect;
        protected GameObject mShadow;
        /// <summary>
        /// Every Transform under Bip001, Bip001 itself included, gathered once by InitBones;
        /// skinned skirt and shoe prefabs are rebound to these bones.
        /// </summary>
        protected Transform[] mBoneArray;
        /// <summary>
        /// Skeleton root; LoadDressUp switches it back on whenever it is found inactive.
        /// </summary>
        protected GameObject BonesRoot;
        protected GameObject mRoleRoot;

        protected Dictionary<E_MakeUpType, GameObject> mLocationMaterialObject;

        /// <summary>
        /// Key currently worn per slot. An empty string means either nothing or the slot's default,
        /// because LoadDefaultDress always returns empty; InitDresses seeds every slot except Wing.
        /// </summary>
        protected Dictionary<E_DressUpType, string> mCurrentDressUp = new Dictionary<E_DressUpType, string>();
        /// <summary>
        /// Key per make-up layer, seeded empty for all eight layers by InitDresses and updated by
        /// PutonMakeUp or GetCurMakeUpByType.
        /// </summary>
        protected Dictionary<E_MakeUpType, string> mCurrentMakeUp = new Dictionary<E_MakeUpType, string>();

        /// <summary>
        /// Paintable face targets per layer, built by InitMakeUp; Lipcolor and Lipgloss share one
        /// list, so both address the same Lipstick target.
        /// </summary>
        protected Dictionary<E_MakeUpType, List<MakeUpElement>> mMakeUpElements;
        protected Dictionary<String, GameObject> mEffectPoints = new Dictionary<string, GameObject>();

        public CustomAnimator mCustomAnimator;

        #region Init

        /// <summary>
        /// Order matters. Initialize loads the progress data and PBase that later steps query, and
        /// InitBones must come before any skirt or shoes load that rebinds to mBoneArray.
        /// InitDresses seeds the dictionaries read during hair and crown loading, and InitMakeUp
        /// runs last because it replays saved make-up keys onto canvases it creates.
        /// </summary>
        protected override void SuperAwake()
        {
            base.SuperAwake();

            Initialize();
            InitShadow();
            InitBones();
            InitDresses();
            InitHair();
            InitDressUp();
            InitMakeUp();
        }
        protected override void SuperStart()
        {
            base.SuperStart();
        }
        protected override void SuperDestroy()
        {
            base.SuperDestroy();
        }
        protected void Initialize()
        {
            // GameObject.Find only returns active objects with that exact name, so "UI Root" and
            // "PBase" must be present and active at wake.
            mUICamera = GameObject.Find("UI Root").FindComponent<Camera>("Camera");
            mPbase = GameObject.Find("PBase").GetComponent<PBase>();
            // Loads saved state before any Query call below; every later init step reads dress and
            // make-up keys from this singleton.
            MonoSingleton<GameProgressData>.Instance.InitGameData();
        }
        protected void InitShadow()
        {
            // The shadow sits at the role's origin with an opaque white tint; HideShadow and
            // ShowShadow later tween only its alpha.
            mShadow = WJUtils.InstantiatePrefab("Entities/Items/Prefab/shadow", gameObject);
            mShadow.transform.localPosition = new Vector3(0f, 0f, 0f);
            mShadow.GetComponent<Renderer>().material.color = new Color(1f, 1f, 1f, 1f);
        }

        protected void InitDresses()
        {
            // Enum.ToObject turns 1..6 into Mask..Fhair; Wing (7) is outside the range and gets no
            // dictionary entry here.
            for (int i = 1; i <= (int)E_DressUpType.Fhair; i++)
            {
                E_DressUpType type = (E_DressUpType)System.Enum.ToObject(typeof(E_DressUpType), i);
                mCurrentDressUp[type] = string.Empty;
            }
            // Seeds all eight make-up layers, 0 to 7, with empty keys.
            for (int i = 0; i < (int)E_MakeUpType.Count; i++)
            {
                E_MakeUpType type = (E_MakeUpType)System.Enum.ToObject(typeof(E_MakeUpType), i);
                mCurrentMakeUp[type] = string.Empty;
            }
        }
        protected void InitHair()
        {
            // 加载默认头发
            string dressKey = MonoSingleton<GameProgressData>.Instance.QueryDress(E_DressUpType.Fhair.ToString());


            // An empty key or one containing "P012hair" goes through PutonDressUp, which loads the
            // default or template hair and schedules the crown reload. Any other key is
            // instantiated directly here, so that path skips the removal, the NewHair name and the
            // crown reload.
            if (dressKey.Contains("P012hair") || dressKey == string.Empty)
            {
                PutonDressUp(E_DressUpType.Fhair, dressKey);
            }
            else
            {
                GameObject locationHair = gameObject.FindGameObjectByNameInAllChildren("location_hair");

                // The stored key names both the template that gives the prefab path and the
                // persisted texture applied below.
                mHair = WJUtils.InstantiatePrefab(DressupTemplate.Tem(dressKey).ResName, locationHair);

                // A UnityEngine.Object converts to false when it is null, so the custom _DrawTex
                // is applied only when a texture is stored under this key.
                if (GameUtils.GetTextureForm(dressKey))
                {
                    mHair.GetComponentInChildren<Renderer>().material.SetTexture("_DrawTex", GameUtils.GetTextureForm(dressKey));
                }
                mCurrentDressUp[E_DressUpType.Fhair] = dressKey;
            }
        }

        protected void InitDressUp()
        {
            // 加载衣服配饰
            for (int i = (int)E_DressUpType.Mask; i <= (int)E_DressUpType.Crown; i++)
            {
                E_DressUpType type = (E_DressUpType)System.Enum.ToObject(typeof(E_DressUpType), i);

                Debug.LogFormat("初始化角色时  衣服类型: {0}   衣服保存的Key值: {1}", type.ToString(), MonoSingleton<GameProgressData>.Instance.QueryDress(type.ToString()));

                // Only on page P012 is the stored crown key rewritten to the P012crown prefix,
                // keeping its number: "HairCrown_3" becomes "P012crown_3". Split('_')[1] requires
                // at least one underscore in the key.
                if (type == E_DressUpType.Crown && mPbase.QueryCurrentPage() == "P012")
                {
                    string crownKey = MonoSingleton<GameProgressData>.Instance.QueryDress(type.ToString());

                    if (crownKey != string.Empty)
                    {
                        Debug.Log("<color=red> crownKey  </color>" + crownKey);
                        crownKey = "P012crown_" + crownKey.Split('_')[1];
                    }
                    // An empty key makes PutonDressUp load the crown slot's default instead.
                    PutonDressUp(type, crownKey);
                }
                else
                {
                    PutonDressUp(type, MonoSingleton<GameProgressData>.Instance.QueryDress(type.ToString()));
                }
            }
            // On pages P013 and P002, the mask just loaded is hidden and its effect stopped.
            // mCurrentDressUp still holds the mask's key, so SaveDressUp keeps it.
            if (mPbase.QueryCurrentPage() == "P013" || mPbase.QueryCurrentPage() == "P002")
            {
                if (mMask != null)
                {
                    mMask.SetActive(false);
                }
                if (mMaskEffect != null)
                {
                    mMaskEffect.Stop();
                    mMaskEffect.gameObject.SetActive(false);
                }
            }
        }

        protected void InitMakeUp()
        {
            // Each layer gets its right and left targets, or a single target for Facepaint and the
            // lip layers, looked up by child name.
            mMakeUpElements = new Dictionary<E_MakeUpType, List<MakeUpElement>>();

            List<MakeUpElement> elements = new List<MakeUpElement>();
            elements.Add(new MakeUpElement(gameObject.FindGameObjectByNameInAllChildren("Eyebrow_r")));
            elements.Add(new MakeUpElement(gameObject.FindGameObjectByNameInAllChildren("Eyebrow_l")));

            mMakeUpElements.Add(E_MakeUpType.Eyebrow, elements);

            elements = new List<MakeUpElement>();
            elements.Add(new MakeUpElement(gameObject.FindGameObjectByNameInAllChildren("Eyeline_r")));
            elements.Add(new MakeUpElement(gameObject.FindGameObjectByNameInAllChildren("Eyeline_l")));
            mMakeUpElements.Add(E_MakeUpType.Eyeline, elements);

            elements = new List<MakeUpElement>();
            elements.Add(new MakeUpElement(gameObject.FindGameObjectByNameInAllChildren("Eyeshadow_r")));
            elements.Add(new MakeUpElement(gameObject.FindGameObjectByNameInAllChildren("Eyeshadow_l")));

            mMakeUpElements.Add(E_MakeUpType.Eyeshadow, elements);

            elements = new List<MakeUpElement>();
            elements.Add(new MakeUpElement(gameObject.FindGameObjectByNameInAllChildren("Eyelash_l")));
            elements.Add(new MakeUpElement(gameObject.FindGameObjectByNameInAllChildren("Eyelash_r")));

            mMakeUpElements.Add(E_MakeUpType.Eyelash, elements);

            elements = new List<MakeUpElement>();
            elements.Add(new MakeUpElement(gameObject.FindGameObjectByNameInAllChildren("Blusher_r")));
            elements.Add(new MakeUpElement(gameObject.FindGameObjectByNameInAllChildren("Blusher_l")));
            mMakeUpElements.Add(E_MakeUpType.Blusher, elements);

            elements = new List<MakeUpElement>();
            elements.Add(new MakeUpElement(gameObject.FindGameObjectByNameInAllChildren("Facepaint")));

            mMakeUpElements.Add(E_MakeUpType.Facepaint, elements);

            elements = new List<MakeUpElement>();
            elements.Add(new MakeUpElement(gameObject.FindGameObjectByNameInAllChildren("Lipstick")));

            mMakeUpElements.Add(E_MakeUpType.Lipcolor, elements);

            // Lipgloss reuses the Lipcolor list object itself, so the canvas setup and LoadMakeUp
            // below touch the Lipstick target once per lip layer.
            mMakeUpElements.Add(E_MakeUpType.Lipgloss, elements);

            // Every target gets an XMCanvas (added only if absent), is reset to the default canvas
            // material and is given the shared brush texture from Resources.
            for (int i = 0; i < (int)E_MakeUpType.Count; i++)
            {
                E_MakeUpType type = (E_MakeUpType)System.Enum.ToObject(typeof(E_MakeUpType), i);

                List<MakeUpElement> eles = mMakeUpElements[type];

                for(int j = 0; j < eles.Count; j++)
                {
                    GameObject target = eles[j].target;

                    if (target.GetComponent<XMCanvas>() == null)
                    {
                        target.AddComponent<XMCanvas>();
                    }

                    target.GetComponent<XMCanvas>().SetDefaultCanvasMaterial();

                    target.GetComponent<XMCanvas>().PaintBrush = Resources.Load<Texture>("Effect/Texture/Brush");
                }
            }
            // Replays each saved key. PutonMakeUp also writes the key back to progress data, so an
            // unchanged save round-trips.
            for (int i = 0; i < (int)E_MakeUpType.Count; i++)
            {
                E_MakeUpType type = (E_MakeUpType)System.Enum.ToObject(typeof(E_MakeUpType), i);

                PutonMakeUp(type, MonoSingleton<GameProgressData>.Instance.QueryDress(type.ToString()));
            }
        }
        protected void InitBones()
        {
            BonesRoot = gameObject.FindGameObjectByNameInAllChildren("Bip001");
            mBoneArray = BonesRoot.GetComponentsInChildren<Transform>();
            Debug.Log(" <color=yellow> mBoneArray   </color> " + mBoneArray.Length);

        }
        protected void InitLocationMaterialDic()
        {
            mLocationMaterialObject = new Dictionary<E_MakeUpType, GameObject>();
        }

        #endregion

        #region MakeUp

        /// <summary>
        /// An empty key only clears the in-memory entry and leaves the canvases as they are; a
        /// non-empty key reloads the canvases first. In both cases the key, empty or not, is then
        /// written to GameProgressData.
        /// </summary>
        public virtual void PutonMakeUp(E_MakeUpType makeUpType, string makeUpKey, bool isParticles = false)
        {
            if (makeUpKey == string.Empty)
            {
                mCurrentMakeUp[makeUpType] = string.Empty;
            }
            else
            {
                // Must run before SetDress below: LoadMakeUp checks the stored key to decide
                // whether to fetch a persisted texture, so it sees the value saved before this
                // call.
                LoadNewMakeUp(makeUpType, makeUpKey, isParticles);
                mCurrentMakeUp[makeUpType] = makeUpKey;
            }
            MonoSingleton<GameProgressData>.Instance.SetDress(makeUpType.ToString(), makeUpKey);
        }

        protected void LoadNewMakeUp(E_MakeUpType makeUpType, string makeUpKey, bool isParticles = false)
        {
            // Keys without a template are skipped for loading, yet PutonMakeUp still records them
            // as current.
            DressupTemplate temp = DressupTemplate.Tem(makeUpKey);
            if (temp != null)
            {
                LoadMakeUp(makeUpType, makeUpKey, temp.ResName, temp.LocationAdjust);
            }
        }

        protected void LoadMakeUp(E_MakeUpType makeUpType, string makeUpKey, string resName, string locationAdjust)
        {
            switch (makeUpType)
            {
                case E_MakeUpType.Eyebrow:
                case E_MakeUpType.Eyeshadow:
                case E_MakeUpType.Eyeline:
                case E_MakeUpType.Eyelash:
                case E_MakeUpType.Blusher:
                case E_MakeUpType.Facepaint:
                case E_MakeUpType.Lipcolor:
                case E_MakeUpType.Lipgloss:
                    // For each target a baked saveTexture takes priority. Otherwise, if progress
                    // data holds a key for this layer, the texture persisted under the target's
                    // name becomes _MainTex. After that, the template's resName is set as the
                    // canvas target texture and the canvas is cleared.
                    List<MakeUpElement> eles = mMakeUpElements[makeUpType];
                    for (int i = 0; i < eles.Count; i++)
                    {
                        GameObject target = eles[i].target;

                        XMCanvas mCanvas = target.GetComponent<XMCanvas>();

                        Texture2D tex = null;
                        if (eles[i].isSaved)
                        {
                            tex = eles[i].saveTexture;
                            mCanvas.GetComponent<Renderer>().material.SetTexture("_MainTex", tex);
                        }
                        else
                        {
                            if (MonoSingleton<GameProgressData>.Instance.QueryDress(makeUpType.ToString()) != string.Empty)
                            {
                                tex = GameUtils.GetTextureForm(target.name);
                            }

                            if (tex != null)
                            {
                                mCanvas.GetComponent<Renderer>().material.SetTexture("_MainTex", tex);
                            }
                        }

                        mCanvas.SetTargetTexture(resName);

                        mCanvas.Clear();
                    }
                    break;
            }
        }

        public void RemoveMakeUp(E_MakeUpType makeUpType)
        {
            switch (makeUpType)
            {
                case E_MakeUpType.Eyebrow:

                    break;
                case E_MakeUpType.Eyeshadow:

                    break;
                case E_MakeUpType.Eyeline:

                    break;
                case E_MakeUpType.Eyelash:

                    break;
                case E_MakeUpType.Blusher:

                    break;
                case E_MakeUpType.Facepaint:

                    break;
                case E_MakeUpType.Lipcolor:

                    break;
                case E_MakeUpType.Lipgloss:

                    break;
                case E_MakeUpType.Count:

                    break;
                default:

                    break;
            }
        }

        /// <summary>
        /// Returns true when DrawPoint reports a hit on any target of the layer. The collision
        /// point is treated as a world position seen by the UI camera, converted to screen pixels,
        /// then unprojected through the main camera.
        /// </summary>
        public bool PaintBrush(Vector3 collisionPos, string makeUpTypeStr, string makeUpKey)
        {
            bool isScore = false;

            // Enum.Parse throws on a name that is not an E_MakeUpType member; "Count" parses but
            // matches no case, so the result stays false.
            var makeUpType = ConversionMakeUpToEnum(makeUpTypeStr);
            // Brush size depends on the layer: 3 for eyeshadow, blusher and face paint, 10 for
            // eyeliner, and 6 for brows, lashes and both lip layers.
            switch (makeUpType)
            {


                case E_MakeUpType.Eyeshadow:
                case E_MakeUpType.Blusher:
                case E_MakeUpType.Facepaint:
                    List<MakeUpElement> eles = mMakeUpElements[makeUpType];
                    for (int i = 0; i < eles.Count; i++)
                    {
                        GameObject target = eles[i].target;
                        XMCanvas mCanvas = target.GetComponent<XMCanvas>();
                        // Targets without an XMCanvas are skipped rather than failing.
                        if (mCanvas != null)
                        {
                            Vector3 targetPos = Vector3.zero;

                            targetPos = mUICamera.WorldToScreenPoint(collisionPos);
                            // Depth is fixed to the main camera's near clip plane before
                            // unprojecting, so the draw point lies on that plane whatever the
                            // original hit depth was.
                            targetPos.z = Camera.main.nearClipPlane;
                            targetPos = Camera.main.ScreenToWorldPoint(targetPos);
                            if (mCanvas.DrawPoint(targetPos, Color.red, Vector2.one * 3f))
                            {
                                isScore = true;
                            }
                        }
                    }
                    break;
                case E_MakeUpType.Eyeline:
                    List<MakeUpElement> elesline = mMakeUpElements[makeUpType];
                    for (int i = 0; i < elesline.Count; i++)
                    {
                        GameObject target = elesline[i].target;
                        XMCanvas mCanvas = target.GetComponent<XMCanvas>();
                        if (mCanvas != null)
                        {
                            Vector3 targetPos = Vector3.zero;

                            targetPos = mUICamera.WorldToScreenPoint(collisionPos);
                            targetPos.z = Camera.main.nearClipPlane;
                            targetPos = Camera.main.ScreenToWorldPoint(targetPos);
                            if (mCanvas.DrawPoint(targetPos, Color.red, Vector2.one * 10f))
                            {
                                isScore = true;
                            }
                        }
                    }
                    break;
                case E_MakeUpType.Eyebrow:
                case E_MakeUpType.Eyelash:
                case E_MakeUpType.Lipcolor:
                case E_MakeUpType.Lipgloss:
                    List<MakeUpElement> eles2 = mMakeUpElements[makeUpType];
                    for (int i = 0; i < eles2.Count; i++)
                    {
                        GameObject target = eles2[i].target;
                        XMCanvas mCanvas = target.GetComponent<XMCanvas>();
                        if (mCanvas != null)
                        {
                            Vector3 targetPos = Vector3.zero;

                            targetPos = mUICamera.WorldToScreenPoint(collisionPos);
                            targetPos.z = Camera.main.nearClipPlane;
                            targetPos = Camera.main.ScreenToWorldPoint(targetPos);
                            if (mCanvas.DrawPoint(targetPos, Color.red, Vector2.one * 6f))
                            {
                                isScore = true;
                            }
                        }
                    }
                    break;
            }

            return isScore;
        }

        /// <summary>
        /// Bakes each target's current look into its saveTexture. A temporary material using
        /// Custom/CanvasCleanEffectSave takes the renderer's _MainTex, _TargetTex and _DrawTex, is
        /// drawn into a RenderTexture the size of _MainTex, and the pixels are read back. One
        /// material serves all targets, with its textures overwritten per iteration, and it is
        /// destroyed at the end.
        /// </summary>
        public void SavePaint(string makeUpTypeStr)
        {
            E_MakeUpType makeUpType = ConversionMakeUpToEnum(makeUpTypeStr);
            var elements = mMakeUpElements[makeUpType];

            Material mat = new Material(Shader.Find("Custom/CanvasCleanEffectSave"));

            for (int i = 0; i < elements.Count; i++)
            {
                GameObject target = elements[i].target;

                mat.SetTexture("_MainTex", target.GetComponent<Renderer>().material.GetTexture("_MainTex"));
                mat.SetTexture("_TargetTex", target.GetComponent<Renderer>().material.GetTexture("_TargetTex"));
                mat.SetTexture("_DrawTex", target.GetComponent<Renderer>().material.GetTexture("_DrawTex"));
                mat.SetFloat("_BeginDraw", 1f);

                Texture mainTex = target.GetComponent<Renderer>().material.GetTexture("_MainTex");

                // ReadPixels copies from whichever RenderTexture is active, so the temporary
                // target is made active for the draw and the read, and the previous one is
                // restored afterwards.
                var oldRe = RenderTexture.active;
                var tempRe = new RenderTexture(mainTex.width, mainTex.height, 0, RenderTextureFormat.ARGB32);
                tempRe.Create();
                RenderTexture.active = tempRe;
                GL.PushMatrix();
                // Pixel-space projection with the height as bottom and 0 as top, so the Rect below
                // covers the whole texture in texel units.
                GL.LoadPixelMatrix(0, tempRe.width,tempRe.height, 0);
                Graphics.DrawTexture(new Rect(0,0, mainTex.width, mainTex.height), mainTex, mat);
                GL.PopMatrix();

                Texture2D saveTex = elements[i].saveTexture;
                saveTex.ReadPixels(new Rect(0, 0, tempRe.width, tempRe.height), 0, 0);
                // Apply uploads the read pixels; setting isSaved then makes LoadMakeUp and
                // SaveMakeUp use this texture.
                saveTex.Apply();

                RenderTexture.active = oldRe;

                // The temporary target is released and destroyed for each target, so nothing stays
                // allocated between calls.
                tempRe.Release();

                Destroy(tempRe);

                elements[i].isSaved = true;
            }

            Destroy(mat);
        }

        /// <summary>
        /// Only baked elements are written, each under its target's name, which is the same name
        /// LoadMakeUp and ClearMakeUpSave use. Because of the shared lip list, the Lipstick texture
        /// is written twice.
        /// </summary>
        public void SaveMakeUp()
        {
            foreach (KeyValuePair<E_MakeUpType, List<MakeUpElement>> pair in mMakeUpElements)
            {
                for (int i = 0; i < pair.Value.Count; i++)
                {
                    if (pair.Value[i].isSaved)
                    {
                        GameUtils.SaveTextureToPersistent(pair.Value[i].saveTexture, pair.Value[i].target.name);
                    }
                }

            }
        }

        /// <summary>
        /// When the layer has no key yet, this stores and returns a fallback made of the layer name
        /// plus "_02" ("Blusher" gives "Blusher_02"). The fallback lives only in mCurrentMakeUp and
        /// is not pushed to progress data.
        /// </summary>
        public string GetCurMakeUpByType(string type)
        {
            if (mCurrentMakeUp[ConversionMakeUpToEnum(type)] == string.Empty)
            {
                string makeUpName = type + "_02";
                mCurrentMakeUp[ConversionMakeUpToEnum(type)] = makeUpName;
            }
            return mCurrentMakeUp[ConversionMakeUpToEnum(type)];
        }

        public E_MakeUpType ConversionMakeUpToEnum(string type)
        {
            return (E_MakeUpType)Enum.Parse(typeof(E_MakeUpType), type);
        }

        public string ConversionMakeUpToString(E_MakeUpType type)
        {
            return type.ToString();
        }

        /// <summary>
        /// Clears every layer's stored key and deletes the persisted texture for each target name.
        /// In-memory saveTexture and isSaved are left untouched, so a later LoadMakeUp still
        /// prefers the baked texture.
        /// </summary>
        public void ClearMakeUpSave()
        {
            for (int i = 0; i < (int)E_MakeUpType.Count; i++)
            {
                var type = ConversionMakeUpToString((E_MakeUpType)i);
                MonoSingleton<GameProgressData>.Instance.SetDress(type, string.Empty);
                // Lipstick is removed twice, once per lip layer, because both layers share one
                // list.
                List<MakeUpElement> ele = mMakeUpElements[ConversionMakeUpToEnum(type)];
                for (int j = 0; j < ele.Count; j++)
                {
                    GameObject target = ele[j].target;
                    GameUtils.RemoveTextureToPersistent(target.name);
                }
            }
        }

        #endregion

        #region DressUp

        /// <summary>
        /// Writes slots Mask..Fhair (1 to 6) to progress data; Wing is not saved. Crown keys are
        /// stored under the HairCrown prefix with their number kept, so "P012crown_4" is saved as
        /// "HairCrown_4", which InitDressUp maps back on page P012. Slots showing a default have an
        /// empty key and are saved empty.
        /// </summary>
        public void SaveDressUp()
        {
            for (int i = 1; i <= (int)E_DressUpType.Fhair; i++)
            {
                string dressKey = string.Empty;
                if (i == (int)E_DressUpType.Crown)
                {
                    if (mCurrentDressUp[E_DressUpType.Crown] != string.Empty)
                    {
                        // Split('_')[1] keeps only the second segment, so any parts after a
                        // further underscore are dropped.
                        dressKey = "HairCrown_" + mCurrentDressUp[E_DressUpType.Crown].Split('_')[1];
                    }
                    else
                    {
                        dressKey = string.Empty;
                    }
                }
                else
                {
                    dressKey = mCurrentDressUp[(E_DressUpType)i];
                }


                Debug.LogFormat("<color=yellow> 存Dress  类型{0} ， Key值{1}  </color>", ((E_DressUpType)i).ToString(), dressKey);
                MonoSingleton<GameProgressData>.Instance.SetDress(((E_DressUpType)i).ToString(), dressKey);
            }
        }

        /// <summary>
        /// The slot is always emptied first. An empty key loads the slot's default, if there is
        /// one, and records empty. Otherwise the keyed template is loaded and the key is recorded
        /// even when no template is found.
        /// </summary>
        public void PutonDressUp(E_DressUpType dressUpType, string dressUpKey, bool isParticles = false)
        {
            Debug.LogFormat("换装时  衣服的类型: {0}   衣服的Key值: {1} ", dressUpType.ToString(), dressUpKey);

            RemoveDressUp(dressUpType);
            if (dressUpKey == string.Empty)
            {
                string key = LoadDefaultDress(dressUpType);

                mCurrentDressUp[dressUpType] = key;
            }
            else
            {
                LoadNewDressUp(dressUpType, dressUpKey, isParticles);
                mCurrentDressUp[dressUpType] = dressUpKey;
            }
        }
        /// <summary>
        /// Loads the default only when a template exists with a non-empty ResName. It always
        /// returns empty, so defaults never appear as current keys and are never saved.
        /// </summary>
        protected string LoadDefaultDress(E_DressUpType dressUpType)
        {
            DefaultDressupTemplate temp = DefaultDressupTemplate.Tem(dressUpType.ToString());


            if (temp != null && temp.ResName != string.Empty)
            {
                Debug.Log("默认服饰类型" + dressUpType + " key值 " + temp.DressKey + " 加载路径 " + temp.ResName);
                LoadDressUp(dressUpType, temp.DressKey, temp.ResName, temp.LocationAdjust);
            }
            return string.Empty;
        }

        /// <summary>
        /// Besides the prefab, skirt and mask templates carry an effect. The old effect is
        /// destroyed and a new one is spawned from Particles/p012_Dress at the child named by
        /// EffectPoint, or the old one is just destroyed when EffectName is empty.
        /// </summary>
        protected void LoadNewDressUp(E_DressUpType dressUpType, string dressUpKey, bool isParticles)
        {
            DressupTemplate temp = DressupTemplate.Tem(dressUpKey);
            if (temp != null)
            {
                string resName = temp.ResName;
                string locationAdjust = temp.LocationAdjust;
                if (dressUpType == E_DressUpType.Fhair && dressUpKey.Contains("P012hair"))
                {

                    resName = DressupTemplate.Tem(dressUpKey).ResName;
                    locationAdjust = DressupTemplate.Tem(dressUpKey).LocationAdjust;
                }

                LoadDressUp(dressUpType, dressUpKey, resName, locationAdjust);

                if (dressUpType == E_DressUpType.Maxiskirt)
                {
                    if (temp.EffectName != string.Empty)
                    {
                        if (mMaxiskirtEffect != null)
                        {
                            Destroy(mMaxiskirtEffect.gameObject);
                        }
                        mMaxiskirtEffect = Common.ShowParticles("Particles/p012_Dress/" + temp.EffectName, gameObject.FindGameObjectByNameInAllChildren(temp.EffectPoint), -1, false);
                        mMaxiskirtEffect.name = "NewMaxiskirtEffect";
                    }
                    else
                    {
                        if (mMaxiskirtEffect != null)
                        {
                            Destroy(mMaxiskirtEffect.gameObject);
                        }
                    }

                    // A skirt template also decides the wing. The wing slot is always cleared,
                    // then refilled from WingName using the skirt's own key, so the wing follows
                    // skirt changes; mCurrentDressUp gets no Wing entry from this.
                    if (temp.WingName != string.Empty)
                    {
                        RemoveDressUp(E_DressUpType.Wing);

                        LoadDressUp(E_DressUpType.Wing, temp.key, temp.WingName, temp.LocationAdjust);
                    }
                    else
                    {
                        RemoveDressUp(E_DressUpType.Wing);
                    }
                }

                if (dressUpType == E_DressUpType.Mask)
                {
                    if (temp.EffectName != string.Empty)
                    {
                        if (mMaskEffect != null)
                        {
                            Destroy(mMaskEffect.gameObject);
                        }
                        mMaskEffect = Common.ShowParticles("Particles/p012_Dress/" + temp.EffectName, gameObject.FindGameObjectByNameInAllChildren(temp.EffectPoint), -1, false);
                        mMaskEffect.name = "NewMaskEffect";
                    }
                    else
                    {
                        if (mMaskEffect != null)
                        {
                            Destroy(mMaskEffect.gameObject);
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Each case does nothing on an empty key. Mask, necklace, hair, wing and crown are
        /// parented to named location children. Skirt and shoes are instantiated on the role and
        /// rebound to mBoneArray by Skin2Skeleton, and the field holds the object it returns.
        /// </summary>
        protected void LoadDressUp(E_DressUpType dressType, string dressUpKey, string resName, string loactionAdjust)
        {
            switch (dressType)
            {
                case E_DressUpType.Mask:
                    if (dressUpKey != string.Empty)
                    {
                        GameObject locationMask = gameObject.FindGameObjectByNameInAllChildren("location_mask");

                        mMask = WJUtils.InstantiatePrefab(resName, locationMask);

                        mMask.name = "NewMask";
                    }
                    break;
                case E_DressUpType.Necklace:
                    if (dressUpKey != string.Empty)
                    {
                        GameObject locationNecklace = gameObject.FindGameObjectByNameInAllChildren("location_necklace");

                        mNecklace = WJUtils.InstantiatePrefab(resName, locationNecklace);

                        mNecklace.name = "NewNecklace";
                    }
                    break;
                case E_DressUpType.Maxiskirt:

                    if (dressUpKey != string.Empty)
                    {
                        GameObject gameObj = WJUtils.InstantiatePrefab(resName, gameObject);

                        mMaxiskirt = WJUtils.Skin2Skeleton(gameObj, mBoneArray).gameObject;

                        mMaxiskirt.name = "NewMaxiskirt";

                    }
                    break;
                case E_DressUpType.Shoes:
                    if (dressUpKey != string.Empty)
                    {

                        GameObject gameObj = WJUtils.InstantiatePrefab(resName, gameObject);

                        mShoes = WJUtils.Skin2Skeleton(gameObj, mBoneArray).gameObject;

                        mShoes.name = "NewShoes";
                    }

                    break;
                case E_DressUpType.Fhair:
                    if (dressUpKey != string.Empty)
                    {
                        Debug.LogFormat("<color=yellow> 加载头发 类型{0}, key值{1}, 加载路径{2}  </color>", dressType, dressUpKey, resName);
                        GameObject locationHair = gameObject.FindGameObjectByNameInAllChildren("location_hair");

                        mHair = WJUtils.InstantiatePrefab(resName, locationHair);

                        mHair.name = "NewHair";

                        // Clears pending schedules on the new hair, then re-puts the current crown
                        // 0.02 s later. By then this frame's Destroy calls have taken effect, and
                        // the crown is rebuilt under the location_crown point found at that time.
                        Schedule.stopAllSchedule(mHair);

                        Schedule.scheduleOnce(mHair, (float aa) =>
                        {
                            PutonDressUp(E_DressUpType.Crown, mCurrentDressUp[E_DressUpType.Crown]);
                        }, 0.02f);
                    }
                    break;
                case E_DressUpType.Wing:
                    if (dressUpKey != string.Empty)
                    {

                        GameObject locationBrow = gameObject.FindGameObjectByNameInAllChildren("location_wing");
                        // Wing names are relative; only this slot prefixes
                        // Entities/DressUp/Prefab/.
                        mWing = WJUtils.InstantiatePrefab("Entities/DressUp/Prefab/" + resName, locationBrow);

                        mWing.name = "NewWing";
                    }
                    break;
                case E_DressUpType.Crown:
                    if (dressUpKey != string.Empty)
                    {
                        Debug.LogFormat("<color=yellow> 加载发饰 类型{0}, key值{1}, 加载路径{2}  </color>", dressType, dressUpKey, resName);

                        GameObject locationHair = gameObject.FindGameObjectByNameInAllChildren("location_hair");
                        GameObject locationCrwon = locationHair.FindGameObjectByNameInAllChildren("location_crown");
                        string locationStr = string.Empty;
                        // The crown number picks a mount point: the part after '_' minus one,
                        // zero-padded below 10. "P012crown_3" gives index 2 and child "_02", and
                        // "P012crown_12" gives "_11". A key without '_' or without a numeric
                        // suffix throws here.
                        int index = int.Parse(dressUpKey.Split('_')[1]) - 1;

                        if (index < 10)
                        {
                            locationStr = "_0" + index;
                        }
                        else
                        {
                            locationStr = "_" + index;
                        }

                        GameObject locationCrown_Num = locationCrwon.FindGameObjectByNameInAllChildren(locationStr);
                        Debug.Log("<color=yellow>  resName   </color>" + resName);
                        Debug.Log("<color=yellow>  location 11111111111111  </color>" + locationCrown_Num);
                        mCrown = WJUtils.InstantiatePrefab(resName, locationCrown_Num);
                        Debug.Log("<color=yellow>  location  2222222222222 </color>" + locationCrown_Num);
                        mCrown.name = "NewCrown";

                    }
                    break;
                default:

                    break;
            }

            // Runs after every call, even for an empty key, so loading anything re-enables a
            // hidden skeleton root.
            if (!BonesRoot.gameObject.activeSelf)
            {
                BonesRoot.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Destroys the slot's object, plus the effect for mask and skirt. Unity performs Destroy
        /// at the end of the frame, and removing Maxiskirt here leaves any wing it brought in
        /// place.
        /// </summary>
        protected void RemoveDressUp(E_DressUpType dressType)
        {
            switch (dressType)
            {
                case E_DressUpType.Mask:
                    if (mMaskEffect != null)
                    {
                        Destroy(mMaskEffect.gameObject);
                        mMaskEffect = null;
                    }
                    if (mMask != null)
                    {
                        Destroy(mMask);
                    }
                    break;
                case E_DressUpType.Necklace:
                    if (mNecklace != null)
                    {
                        Destroy(mNecklace);
                    }
                    break;
                case E_DressUpType.Maxiskirt:
                    if (mMaxiskirtEffect != null)
                    {
                        Destroy(mMaxiskirtEffect.gameObject);
                        mMaxiskirtEffect = null;
                    }
                    if (mMaxiskirt != null)
                    {
                        Destroy(mMaxiskirt);
                    }
                    break;
                case E_DressUpType.Shoes:
                    if (mShoes != null)
                    {
                        Destroy(mShoes);
                    }

                    break;
                case E_DressUpType.Fhair:
                    if (mHair != null)
                    {
                        Destroy(mHair);
                    }

                    break;
                case E_DressUpType.Wing:
                    if (mWing != null)
                    {
                        Destroy(mWing);
                    }
                    break;
                case E_DressUpType.Crown:
                    if (mCrown != null)
                    {
                        Destroy(mCrown);
                    }
                    break;
                default:

                    break;
            }
        }

        /// <summary>
        /// Accepts slot names plus the alias "P012hair" for Fhair; any other name that is not an
        /// E_DressUpType member makes Enum.Parse throw.
        /// </summary>
        public string GetCurDressUpByType(string type)
        {
            if (type == "P012hair")
            {
                type = "Fhair";
            }
            return mCurrentDressUp[ConversionDressUpToEnum(type)];
        }

        public E_DressUpType ConversionDressUpToEnum(string type)
        {
            return (E_DressUpType)Enum.Parse(typeof(E_DressUpType), type);
        }

        public string ConversionDressUpToString(E_DressUpType type)
        {
            return type.ToString();
        }



        /// <summary>
        /// DOKill first stops any running fade, so an earlier tween's callback cannot fire late.
        /// The fade to alpha 0 then deactivates the shadow on completion.
        /// </summary>
        public void HideShadow(float duration = 0.3f)
        {
            mShadow.GetComponent<Renderer>().material.DOKill();
            mShadow.GetComponent<Renderer>().material.DOColor(new Color(1f, 1f, 1f, 0f), duration).OnComplete(delegate
            {
                mShadow.SetActive(false);
            });
        }

        /// <summary>
        /// Reactivates the shadow before fading and kills a pending hide, so its OnComplete cannot
        /// switch the shadow off again. The visible alpha here is 0.2, not the opaque value set in
        /// InitShadow.
        /// </summary>
        public void ShowShadow(float duration = 0.3f)
        {
            mShadow.SetActive(true);
            mShadow.GetComponent<Renderer>().material.DOKill();
            mShadow.GetComponent<Renderer>().material.DOColor(new Color(1f, 1f, 1f, 0.2f), duration);
        }

        #endregion
    }
}
