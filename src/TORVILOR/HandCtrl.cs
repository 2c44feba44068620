/*
 * Drives a five-finger hand model in a nail-decorating scene. On wake it builds the per-finger
 * nail elements and the blinking tip materials. On request it swaps nail shapes, rings, nail
 * diamonds and a skinned bracelet, paints into per-finger canvases, bakes the strokes into saved
 * textures, and plays hand animations and tweens. The array of five fingernail elements, indexed
 * by finger type, is the shared state most methods read; the wear lists track rings and diamonds
 * placed here, so swipes, fly-outs and collider toggles can find them. Painting runs
 * SelectFingernailCanvas, then repeated PaintBrush calls, then SavePaint, and SaveFingerMakeUp
 * writes the saved textures to disk; RandomWear fills candidate lists through
 * NotFingerListsManager before handing its pick to ChangeFingernailDeco.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace TORVILOR
{
    public class HandCtrl : MonoBehaviour
    {
        public CustomAnimator mCustomAnimator;
        [HideInInspector]
        public FingernailElement[]mFingernailElementArray=new FingernailElement[5];
        public P014Scene scene;
        /// <summary>
        /// The worn bracelet, renamed to its prefab path's fourth segment so later choices can be
        /// compared by prefix; null when none is worn.
        /// </summary>
        protected GameObject mBraceletObj;
        public GameObject BraceletObj{get{return mBraceletObj;}}
        public P001UGUIEventDelegate mUGUIEventDelegate;
        /// <summary>
        /// Set once the type-0 finger passes its finish check during a painting session, so its
        /// draw texture is filled only once; SelectFingernailCanvas resets it.
        /// </summary>
        protected bool isFinish;
        
        /// <summary>
        /// Rings and diamonds placed by ChangeFingernailDeco. Replacement, fly-out and the diamond
        /// OnDelete handler take entries out, and OnMovingDeleteRing only flings rings listed here.
        /// </summary>
        public List<GameObject> mRingWearList=new List<GameObject>();
        public List<GameObject> mDiamondWearList=new List<GameObject>();
        /// <summary>
        /// Candidate slots (0 to 4) rebuilt by NotFingerListsManager for each RandomWear call. The
        /// ring and shape lists hold fingers wearing something different, the NotHaveRing list
        /// holds fingers with no ring, and the NotHaveDiamond list takes both empty fingers and
        /// fingers with a different diamond.
        /// </summary>
        protected List<int> mNotRingFingers = new List<int>();
        protected List<int> mNotShapeFingers = new List<int>();
        protected List<int> mNotHaveRingFingers = new List<int>();
        protected List<int> mNotHaveShapeFingers = new List<int>();
        protected List<int> mNotHaveDiamondFingers = new List<int>();

        /// <summary>
        /// Per-finger materials of the tip highlight objects, faded by MaterialTipAnimation; their
        /// indices line up with the tip object lists filled alongside them in Awake.
        /// </summary>
        protected Material[] mFingerTipMaterials = new Material[5];
        protected Material[] mRingTipMaterials = new Material[5];
        protected List<GameObject> fingerTipList = new List<GameObject>();
        protected List<GameObject> ringTipList = new List<GameObject>();

        private void Awake()
        {
            // An existing animator is reused, otherwise one is added, so later animation calls
            // always have one.
            mCustomAnimator = GetComponent<CustomAnimator>();
            if (mCustomAnimator == null)
            {
                mCustomAnimator = gameObject.AddComponent<CustomAnimator>();
            }

            // Needs a scene object named PBase carrying P014Scene; if none exists the GetComponent
            // call on the null result throws.
            scene = GameObject.Find("PBase").GetComponent<P014Scene>();

            // The manager is initialised on this hand before any ShowFinger call. Each finger
            // starts with the first shape, and a drag delegate on its ring anchor routes swipes to
            // OnMovingDeleteRing.
            FingernailManager.Init(this.gameObject);
            for(int i=0;i<5;i++)
                {
                    mFingernailElementArray[i]=FingernailManager.ShowFinger((FingernailManager.E_FingernailType)i,FingernailManager.E_FingernailShape.eShape1);
                    P001UGUIEventDelegate udt=mFingernailElementArray[i].RingBindObject.AddComponent<P001UGUIEventDelegate>();
                    udt.OnMoving+=OnMovingDeleteRing;
                }

            // Touches on the hand click area reach PlayRandomAni through OnHandTouchBegin, but its
            // BoxCollider starts disabled, so no touch arrives until that collider is enabled.
            mUGUIEventDelegate=GameObject.Find("Art/HandClick").gameObject.AddComponent<P001UGUIEventDelegate>();
            mUGUIEventDelegate.OnTouchBegin+=OnHandTouchBegin;
            mUGUIEventDelegate.OnTouchEnd+=OnHandTouchEnd;
            mUGUIEventDelegate.GetComponent<BoxCollider>().enabled=false;

            for (int i = 0; i < 5; i++)
            {
                // Tip objects are found by a one-based suffix, so i = 2 looks for finger_tip_03
                // and ring_tip_03. Renderer.material returns a per-renderer material instance, so
                // a blink tween changes only this tip.
                GameObject go = WJUtils.FindGameObjectByNameInAllChildren(this.gameObject, "finger_tip_0" + (i + 1));
                fingerTipList.Add(go);
                Material mat = go.GetComponent<Renderer>().material;
                mFingerTipMaterials[i] = mat;
                GameObject _go = WJUtils.FindGameObjectByNameInAllChildren(this.gameObject, "ring_tip_0" + (i + 1));
                ringTipList.Add(_go);
                Material _mat = _go.GetComponent<Renderer>().material;
                mRingTipMaterials[i] = _mat;
                // Both tips of every finger start faded to transparent.
                MaterialTipAnimation(mFingerTipMaterials[i], false);
                MaterialTipAnimation(mRingTipMaterials[i], false);
            }
        }

        /// <summary>
        /// Applies one dressing item and returns true only when a ring was newly placed. fingerType
        /// is one-based for NailShape and NailDiamond, is used directly as a zero-based slot for
        /// Ring, and is ignored for Bracelet. Ring, Bracelet and NailDiamond need resName to have
        /// at least four '/'-separated segments; the fourth is the name prefix that tells items
        /// apart.
        /// </summary>
        public bool ChangeFingernailDeco(string type,int fingerType,GameObject hitObject,DressupTemplate tem)
        {
            string resName=tem.ResName;
            if(type=="NailShape")
            {
                Debug.Log("切换甲型");
                Common.PlaySoundEffect("general:017");
                // The shape mesh name is rebuilt from the first two segments around the one-based
                // finger number, so segments A and B with finger 2 give A2B. If the hit object
                // already has that name, the finger keeps its shape and nothing happens.
                string[] temp=resName.Split('/');  
                string thandName=temp[0]+fingerType.ToString()+temp[1];
                if(hitObject.name!=thandName)
                {
                    if(WJUtils.RandomInt(3)==0) {
                        Common.PlaySoundEffect("libbyvo:015");
                    }

                    // The shape index is the last character of resName minus one, so a name ending
                    // in 3 selects shape value 2; only one trailing digit is read.
                    int lastNum = int.Parse(resName.Substring(resName.Length - 1, 1));
                    int curIndx = lastNum - 1;
                    Texture2D texture = null;
                    // From here on fingerType is the zero-based slot.
                    fingerType--;

                    // ShowFinger below replaces the element, so the saved colour and pattern
                    // textures are held here and the old canvases cleared. The textures and their
                    // saved flags are then put back on the new element's canvases.
                    if(mFingernailElementArray[fingerType].isSaved)
                    {
                        texture=mFingernailElementArray[fingerType].saveTexture;
                        mFingernailElementArray[fingerType].FingerCanvas.ClearDrawRender();                        
                    }

                    Texture2D texture_=null;
                    if(mFingernailElementArray[fingerType]._isSaved)
                    {
                        texture_=mFingernailElementArray[fingerType]._saveTexture;
                        mFingernailElementArray[fingerType].TextureCanvas.ClearDrawRender();                        
                    }

                    mFingernailElementArray[fingerType]=FingernailManager.ShowFinger((FingernailManager.E_FingernailType)fingerType,(FingernailManager.E_FingernailShape)curIndx);
                    if(texture!=null)
                    {
                        mFingernailElementArray[fingerType].FingerCanvas.CanvasMaterial.SetTexture("_MainTex",texture);
                        mFingernailElementArray[fingerType].saveTexture=texture;
                        mFingernailElementArray[fingerType].isSaved=true;
                    }
                    if(texture_!=null)
                    {
                        mFingernailElementArray[fingerType].TextureCanvas.CanvasMaterial.SetTexture("_MainTex",texture_);
                        mFingernailElementArray[fingerType]._saveTexture=texture_;
                        mFingernailElementArray[fingerType]._isSaved=true;
                    }

                    Common.ShowParticles("Particles/p014_Nailshop/gfx139_changenail",mFingernailElementArray[fingerType].ParticleObject,3);
                }
            }
            else if(type=="Ring")
            {
                GameObject ringBind=mFingernailElementArray[fingerType].RingBindObject;
                GameObject ring=null;
                // If several children match, the last one whose name starts with CH_Ring counts as
                // the worn ring.
                foreach(Transform child in ringBind.transform)
                {
                    if(child.name.StartsWith("CH_Ring")){
                        ring=child.gameObject;
                    }
                }

                if(ring!=null)
                {
                    // If a ring is present and resName is empty, the method returns false at once.
                    // An identical ring (same fourth-segment prefix) falls through to the final
                    // return false with no change.
                    if(resName!=string.Empty)
                    {
                        string[] temp=resName.Split('/');   
                        if(!ring.name.StartsWith(temp[3]))
                        {
                            // The old ring leaves the wear list before it is destroyed, so the
                            // list never holds it afterwards. Progress data records the new ring
                            // under the zero-based slot, the same index RingFlyOut clears.
                            mRingWearList.Remove(ring);
                            GameObject.Destroy(ring);
                            ring=WJUtils.InstantiatePrefab(resName,ringBind);
                            Common.PlaySoundEffect("014:003");
                            ring.transform.localPosition=Vector3.zero;
                            mRingWearList.Add(ring);
                            GameProgressData.Instance.SetHands("Ring", fingerType, temp[3]);
                            if(tem.EffectName!=string.Empty)
                            {
                                Common.ShowParticles("Particles/p014_Nailshop/"+tem.EffectName,ring);
                            }
                            Common.ShowParticles("Particles/p014_Nailshop/gfx139_changering",ring);
                            if(WJUtils.RandomInt(3)==0)
                            {
                                Common.PlaySoundEffect("libbyvo:015");
                            }
                            return true;
                        }
                    }
                    else
                    {
                        return false;
                    }
                    
                }
                else
                {
                    // A finger with no ring gets the item placed directly, without the empty-name
                    // check used above.
                    ring=WJUtils.InstantiatePrefab(resName,ringBind);
                    Common.PlaySoundEffect("014:003");
                    ring.transform.localPosition=Vector3.zero;
                    mRingWearList.Add(ring);
                    GameProgressData.Instance.SetHands("Ring", fingerType, resName.Split('/')[3]);
                    if(tem.EffectName!=string.Empty)
                    {
                        Common.ShowParticles("Particles/p014_Nailshop/"+tem.EffectName,ring);
                    }
                    Common.ShowParticles("Particles/p014_Nailshop/gfx139_changering",ring);
                    if(WJUtils.RandomInt(3)==0)
                    {
                        Common.PlaySoundEffect("libbyvo:015");
                    }
                    return true;
                }
            }
            else if(type=="Bracelet")
            {
                Common.PlaySoundEffect("014:005");
                // Choosing the worn bracelet again works as a toggle. The current one is always
                // destroyed, and a new one is made only when the prefix differs; otherwise the
                // scene's current bracelet entry is set to the string null.
                if(mBraceletObj)
                {
                    string[] temp=resName.Split('/');
                    string nowBracelet=mBraceletObj.name;
                    GameObject.Destroy(mBraceletObj);
                    mBraceletObj=null;
                    if(!nowBracelet.StartsWith(temp[3]))
                    {
                        // The camera is sent to the hand view and CameraIsMoving is cleared, which
                        // leaves PaintBrush free to start a finger zoom on its next stroke.
                        scene.CameraMove("HandCameraPos");
                        scene.CameraIsMoving=false;
                        //抠出骨骼
                        GameObject BoneRoot=WJUtils.FindGameObjectByName(this.gameObject,"Bone001");
                        // The prefab is instantiated under the hand and rebound to every transform
                        // under Bone001 so it follows the arm bones. The returned object replaces
                        // the reference and is renamed to the fourth path segment for the toggle
                        // test above.
                        Transform[] RightArmBone=BoneRoot.GetComponentsInChildren<Transform>();

                        mBraceletObj=WJUtils.InstantiatePrefab(resName,this.gameObject);
                        mBraceletObj=WJUtils.Skin2Skeleton(mBraceletObj,RightArmBone).gameObject;
                        mBraceletObj.name=resName.Split('/')[3];

                        Common.ShowParticles("Particles/p014_Nailshop/gfx145_changebrace",mBraceletObj);
                        scene.SetCurItemDicByType("Bracelet",string.Empty);
                        if(tem.EffectName!=string.Empty)
                        {
                            Common.ShowParticles("Particles/p014_Nailshop/"+tem.EffectName,mBraceletObj);
                        }
                        if(WJUtils.RandomInt(3)==0)
                        {
                            Common.PlaySoundEffect("libbyvo:015");
                        }
                    }
                    else
                    {
                        scene.SetCurItemDicByType("Bracelet","null");                        
                    }

                }
                else
                {
                    // Same creation path as above, for a hand with no bracelet.
                    scene.CameraMove("HandCameraPos");
                    scene.CameraIsMoving=false;
                    //抠出骨骼
                    GameObject BoneRoot=WJUtils.FindGameObjectByName(this.gameObject,"Bone001");
                    Transform[] RightArmBone=BoneRoot.GetComponentsInChildren<Transform>();

                    mBraceletObj=WJUtils.InstantiatePrefab(resName,this.gameObject);
                    mBraceletObj=WJUtils.Skin2Skeleton(mBraceletObj,RightArmBone).gameObject;
                    mBraceletObj.name=resName.Split('/')[3];
                    
                    Common.ShowParticles("Particles/p014_Nailshop/gfx145_changebrace",mBraceletObj);
                    scene.SetCurItemDicByType("Bracelet",string.Empty);
                    if(tem.EffectName!=string.Empty)
                    {
                        Common.ShowParticles("Particles/p014_Nailshop/"+tem.EffectName,mBraceletObj);
                    }
                    if(WJUtils.RandomInt(3)==0)
                    {
                        Common.PlaySoundEffect("libbyvo:015");
                    }
                }

            }
            else if(type=="NailDiamond")
            {
                Common.PlaySoundEffect("014:003");
                // fingerType is one-based here, so finger 1 uses slot 0.
                GameObject diamondBind=mFingernailElementArray[(fingerType-1)].DiamondBindObject;
                GameObject diamond=null;
                foreach(Transform child in diamondBind.transform)
                {
                    if(child.name.StartsWith("CH_Diamond")){
                        diamond=child.gameObject;
                    }
                }

                if(diamond!=null)
                {
                    // Whenever a diamond is already worn, any DiamondDeco named Deco(Clone) under
                    // the UI root is destroyed, even when the same diamond is chosen again and
                    // nothing else changes.
                    DiamondDeco deco=WJUtils.FindComponent<DiamondDeco>(scene.mUIRoot,"Deco(Clone)");
                    if(deco!=null)
                    {
                        GameObject.Destroy(deco.gameObject);
                    }
                    if(!diamond.name.StartsWith(resName.Split('/')[3]))
                    {
                        mDiamondWearList.Remove(diamond);
                        GameObject.Destroy(diamond);
                        // The new diamond is selected at once when the camera is zoomed on a
                        // finger (index 0 or above). Its OnDelete handler removes it from the wear
                        // list and destroys it, so a deletion started from DiamondData keeps the
                        // list consistent.
                        diamond=WJUtils.InstantiatePrefab(resName,diamondBind);
                        if(scene.CameraFingerIndex>=0)
                        {
                            diamond.GetComponent<DiamondData>().ClickSelf();
                        }
                        diamond.GetComponent<DiamondData>().OnDelete+=(dia)=>{
                            mDiamondWearList.Remove(diamond);
                            GameObject.Destroy(diamond);
                        };
                        diamond.transform.localPosition=Vector3.zero;
                        // PlayAniQ pops the diamond in from zero scale.
                        PlayAniQ(diamond);
                        mDiamondWearList.Add(diamond);
                        Common.ShowParticles("Particles/p014_Nailshop/gfx139_changenail",diamond);
                        if(tem.EffectName!=string.Empty)
                        {
                            Common.ShowParticles("Particles/p014_Nailshop/"+tem.EffectName,diamond);
                        }
                        if(WJUtils.RandomInt(3)==0)
                        {
                            Common.PlaySoundEffect("libbyvo:015");
                        }
                    }
                }
                else
                {
                    // A finger with no diamond gets the same placement, selection and delete
                    // wiring as the replacement path.
                    diamond=WJUtils.InstantiatePrefab(resName,diamondBind);
                    if(scene.CameraFingerIndex>=0)
                    {
                        diamond.GetComponent<DiamondData>().ClickSelf();
                    }
                    diamond.GetComponent<DiamondData>().OnDelete+=(dia)=>{
                        mDiamondWearList.Remove(diamond);
                        GameObject.Destroy(diamond);
                    };
                    diamond.transform.localPosition=Vector3.zero;
                    PlayAniQ(diamond);
                    mDiamondWearList.Add(diamond);
                    Common.ShowParticles("Particles/p014_Nailshop/gfx139_changenail",diamond);
                    if(tem.EffectName!=string.Empty)
                    {
                        Common.ShowParticles("Particles/p014_Nailshop/"+tem.EffectName,diamond);
                    }
                    if(WJUtils.RandomInt(3)==0)
                    {
                        Common.PlaySoundEffect("libbyvo:015");
                    }
                }
            }
            // Progress rises by 0.1 here for Bracelet, NailDiamond and any unmatched type.
            // NailShape and Ring are left to the caller, and a Ring that was placed has already
            // returned.
            if (type != "NailShape" && type != "Ring")
            {
                //更新换装进度
                scene.HeartProgressBarChangeValue(tem.key, 0.1f);
            }
            return false;
        }

        /// <summary>
        /// Prepares all five fingers for a painting session, on the colour canvas for NailColor and
        /// on the pattern canvas for any other type. A saved texture is put back as the canvas base
        /// so earlier strokes survive, then the target texture comes from resName and the draw
        /// layer is cleared.
        /// </summary>
        public void SelectFingernailCanvas(string resName,string paintType)
        {
            isFinish = false;
            for (int i=0;i<5;i++)
            {
                // Dirty flags restart with isFinish, so only fingers touched in this session end
                // up marked.
                mFingernailElementArray[i].isDirty=false;
                Texture2D texture=null;//缓存图片
                if(paintType == "NailColor")
                {
                    if(mFingernailElementArray[i].isSaved)
                    {
                        texture=mFingernailElementArray[i].saveTexture;
                        mFingernailElementArray[i].FingerCanvas.CanvasMaterial.SetTexture("_MainTex",texture);
                    }

                    mFingernailElementArray[i].FingerCanvas.SetTargetTexture(resName);
                    mFingernailElementArray[i].FingerCanvas.Clear();
                }
                else
                {
                    if(mFingernailElementArray[i]._isSaved)
                    {
                        texture=mFingernailElementArray[i]._saveTexture;
                        mFingernailElementArray[i].TextureCanvas.CanvasMaterial.SetTexture("_MainTex",texture);
                    }
                    
                    mFingernailElementArray[i].TextureCanvas.SetTargetTexture(resName);
                    mFingernailElementArray[i].TextureCanvas.Clear();
                }


            }
        }
        /// <summary>
        /// Tests one brush ray against every finger's canvas of the chosen kind and returns true if
        /// any canvas took a point. A hit zooms the camera to that finger when no zoom is under
        /// way: the canvas parent's name is split on '_' and its second part minus one picks the
        /// camera enum, so a parent named X_3 gives value 2. CameraIsMoving then blocks further
        /// zooms until it is cleared.
        /// </summary>
        public bool PaintBrush(Ray ray,string paintType)
        {
            bool drawBrush=false;//是否在画刷状态里
            for(int i=0;i<5;i++)
            {
                XMCanvas xmc;
                if(paintType=="NailColor")
                {
                    xmc=mFingernailElementArray[i].FingerCanvas;
                }
                else
                {
                    xmc=mFingernailElementArray[i].TextureCanvas;
                }

                if (xmc.DrawPoint(ray, Color.red, Vector2.one * 4.0f))
                {
                    scene.CameraGoBack=true;
                    if(!scene.CameraIsMoving)
                    {
                        scene.CameraIsMoving=true;
                        scene.CameraMove(((P014Scene.E_CameraFingerAniType)(int.Parse(xmc.transform.parent.name.Split('_')[1])-1)).ToString());
                    }
                    drawBrush=true;
                    mFingernailElementArray[i].isDirty=true;
                }
                // Only the type-0 finger is checked for completion. Once IsFinishDraw(0.4) reports
                // true, its draw texture is filled with red, and isFinish stops the check for the
                // rest of the session.
                if((int)mFingernailElementArray[i].FingerType==0)
                {
                    if(xmc.IsFinishDraw(.4f) && !isFinish)
                    {
                        xmc.ClearTexture(xmc.CanvasMaterial.GetTexture("_DrawTex") as RenderTexture, Color.red);
                        isFinish=true;
                    }
                }
            }
            return drawBrush;
        }

        /// <summary>
        /// Same as the ray overload but takes a world-space hit point, with the same zoom, dirty
        /// and finish rules.
        /// </summary>
        public bool PaintBrush(Vector3 collisionWorldPos, string paintType) {
            bool drawBrush = false;//是否在画刷状态里
            for (int i = 0; i < 5; i++) {
                XMCanvas xmc;
                if (paintType == "NailColor")
                {
                    xmc = mFingernailElementArray[i].FingerCanvas;
                }
                else {
                    xmc = mFingernailElementArray[i].TextureCanvas;
                }

                if (xmc.DrawPoint(collisionWorldPos, Color.red, Vector2.one * 4.0f)) {
                    scene.CameraGoBack = true;
                    if(!scene.CameraIsMoving)
                    {
                        scene.CameraIsMoving=true;
                        scene.CameraMove(((P014Scene.E_CameraFingerAniType)(int.Parse(xmc.transform.parent.name.Split('_')[1])-1)).ToString());
                    }
                    drawBrush=true;
                    mFingernailElementArray[i].isDirty=true;
                }
                if((int)mFingernailElementArray[i].FingerType==0)
                {
                    if(xmc.IsFinishDraw(.4f) && !isFinish)
                    {
                        xmc.ClearTexture(xmc.CanvasMaterial.GetTexture("_DrawTex") as RenderTexture, Color.red);
                        isFinish=true;
                    }
                }
            }
            return drawBrush;
        }

        /// <summary>
        /// Bakes each finger's canvas into its saved texture. A CanvasCleanEffectSave material
        /// combines the base, target and draw textures and is drawn into a temporary render texture
        /// of the base's size. The result is read back into saveTexture or _saveTexture, which must
        /// already exist because ReadPixels writes into it rather than creating one.
        /// </summary>
        public void SavePaint(string dressTypeStr, string paintType)
        {
            var isNailColor = paintType == "NailColor";
            Material tarMat = new Material(Shader.Find("Custom/CanvasCleanEffectSave"));

            for (int i = 0; i < 5; i++) {
                XMCanvas xmc=isNailColor?mFingernailElementArray[i].FingerCanvas : mFingernailElementArray[i].TextureCanvas;
                tarMat.SetTexture("_MainTex",xmc.CanvasMaterial.GetTexture("_MainTex"));
                tarMat.SetTexture("_TargetTex",xmc.CanvasMaterial.GetTexture("_TargetTex"));
                tarMat.SetTexture("_DrawTex",xmc.CanvasMaterial.GetTexture("_DrawTex"));
                tarMat.SetFloat("_BeginDraw",1.0f);

                Texture source=xmc.CanvasMaterial.GetTexture("_MainTex");

                // ReadPixels reads from the active render texture, so the temporary one is made
                // active for the draw and the read, and the previous target is restored
                // afterwards.
                RenderTexture currentActiveRT=RenderTexture.active;
                RenderTexture tempRT=RenderTexture.GetTemporary(source.width,source.height,0,RenderTextureFormat.Default);
                RenderTexture.active=tempRT;
                GL.PushMatrix();
                // The pixel matrix puts y = 0 at the top, letting DrawTexture cover the whole
                // target at source size.
                GL.LoadPixelMatrix(0, (float)tempRT.width, tempRT.height, 0);
                Graphics.DrawTexture(new Rect(0, 0, source.width, source.height), source, tarMat);
                GL.PopMatrix();

                Texture2D CurTexture=isNailColor?
                    mFingernailElementArray[i].saveTexture:
                    mFingernailElementArray[i]._saveTexture;
                CurTexture.ReadPixels(new Rect(0,0,tempRT.width,tempRT.height),0,0);
                CurTexture.Apply();
                RenderTexture.active=currentActiveRT;
                tempRT.Release();
                GameObject.Destroy(tempRT);

                // Setting this flag makes SelectFingernailCanvas, ChangeFingernailDeco and
                // SaveFingerMakeUp treat the texture as saved.
                if (isNailColor)
                {
                    mFingernailElementArray[i].isSaved = true;
                }
                else {
                    mFingernailElementArray[i]._isSaved = true;
                }
            }
            // One material served all five passes and is destroyed once at the end.
            GameObject.Destroy(tarMat);
        }
        /// <summary>
        /// Writes only textures flagged as saved, under names numbered by slot; slot 0 gives
        /// Fingernail0 and NailTexture0.
        /// </summary>
        public void SaveFingerMakeUp()
        {
            for(int i=0;i<5;i++)
            {
                if(mFingernailElementArray[i].isSaved)
                {
                    GameUtils.SaveTextureToPersistent(mFingernailElementArray[i].saveTexture , "Fingernail"+(i));//把指甲画布保存到本地
                }
                if(mFingernailElementArray[i]._isSaved)
                {
                    GameUtils.SaveTextureToPersistent(mFingernailElementArray[i]._saveTexture , "NailTexture"+(i));//把指甲画布保存到本地
                }
            }
        }
        /// <summary>
        /// Plays hand animation 100, the same value PlayRandomAni returns to after its random clip.
        /// </summary>
        public void PlayIdleHandAni()
        {
            mCustomAnimator.PlayAnimation("hand",100);
        }
        /// <summary>
        /// Runs only while hand_idle_b is playing, so touches during another clip are ignored. Nail
        /// colliders are off while animation RandomInt(2)+1 plays. When it ends, the callback runs,
        /// the colliders come back, and animation 100 plays, with the manager's mesh colliders
        /// refreshed once it finishes.
        /// </summary>
        public void PlayRandomAni(ED_Void callBack=null)
        {
            if(mCustomAnimator.IsPlaying("hand_idle_b"))
            {
                SetMeshCollider(false);
                mCustomAnimator.PlayAnimation("hand",(WJUtils.RandomInt(2)+1),(CustomAnimator a)=>{
                    if (callBack != null) {
                        callBack();
                    }
                    SetMeshCollider(true);
                    mCustomAnimator.PlayAnimation("hand", 100, ani => {
                        FingernailManager.RefreshMeshCollider();
                    });
                });
            }
        }



        /// <summary>
        /// Detaches a ring or diamond with a fling. The item first leaves its wear list, and a ring
        /// also clears the progress entry for the slot whose ring anchor is its parent.
        /// </summary>
        public void RingFlyOut(GameObject ringGo)
        {
            bool _isRing = ringGo.name.StartsWith("CH_Ring") ? true : false;
            if (_isRing)
            {
                mRingWearList.Remove(ringGo);
                GameProgressData.Instance.SetHands("Ring", Array.FindIndex(mFingernailElementArray, e => e.RingBindObject == ringGo.transform.parent.gameObject), string.Empty);
            }
            else
            {
                mDiamondWearList.Remove(ringGo);
            }

            Common.PlaySoundEffect("general:007");
            // After a 0.2 s delay the item moves over 0.5 s to a local offset, back along z for
            // rings and along negative x for diamonds. It then spins 1080 degrees around y over 1
            // s while moving to three times that offset in 0.5 s, after which it is hidden and
            // destroyed.
            Vector3 targetPos = _isRing?new Vector3(0,0,-.3f): new Vector3(-.4f, 0, 0);
            Transform ringTrans = ringGo.transform;
            ringTrans.DOLocalMove(targetPos, .5f).SetDelay(0.2f).OnComplete(()=> {
                DOTween.To(() => ringTrans.transform.localEulerAngles, aa => ringTrans.transform.localEulerAngles = aa,
                    ringTrans.transform.localEulerAngles + new Vector3(0, 1080, 0), 1f).OnComplete(() => { 
                });
                ringTrans.DOLocalMove(3*targetPos, .5f).OnComplete(()=> {
                    ringTrans.gameObject.SetActive(false);
                    GameObject.Destroy(ringTrans.gameObject);
                });
            });
        }
        
        /// <summary>
        /// Pops an object in from zero scale. Any WJAction already running on it is stopped first
        /// so two pops do not overlap; for 0.8 s the action then sets x and y from DampMotion with
        /// different targets, while z stays 1.
        /// </summary>
        public void PlayAniQ(GameObject target) {
            WJAction.stopAllAction(target);
            target.transform.localScale = Vector3.zero;
            WJAction action = WJAction.runAction(target.gameObject, (time) => {
                float scaleX = GameUtils.DampMotion(time, .309f, 5, 20);
                float scaleY = GameUtils.DampMotion(time, .204f, 5, 20);
                target.transform.localScale = new Vector3(scaleX, scaleY, 1);
            }, .8f);
        }

        /// <summary>
        /// Toggles the mesh collider on each finger's shape object; PlayRandomAni switches them off
        /// so nail taps are ignored during its clip.
        /// </summary>
        public void SetMeshCollider(bool isEnable)
        {
            for (int i = 0; i < 5; i++)
            {
                mFingernailElementArray[i].ShapeObject.GetComponent<MeshCollider>().enabled = isEnable;
            }
        }
        /// <summary>
        /// Swipe handler on a ring anchor. A drag counts only if its squared length exceeds 20: a
        /// delta of (3, 4) gives 25 and flings the ring, while (3, 3) gives 18 and is ignored. The
        /// prefix checked here is CH_Ring_, and only rings recorded in mRingWearList can fly out.
        /// </summary>
        protected void OnMovingDeleteRing(P001UGUIEventDelegate sender, Vector2 delta)
        {
            if (delta.sqrMagnitude > 20)
            {
                GameObject ringGo = null;
                foreach (Transform child in sender.transform)
                {
                    if (child.name.StartsWith("CH_Ring_"))
                    {
                        ringGo = child.gameObject;
                    }
                }

                if (ringGo&&mRingWearList.Contains(ringGo))
                {
                    RingFlyOut(ringGo);
                }
            }
        }
        /// <summary>
        /// Entries destroyed elsewhere test false in Unity and are skipped; live entries must carry
        /// a BoxCollider.
        /// </summary>
        public void SetDiamondWearListEnable(bool isEnable)
        {
            if(mDiamondWearList.Count<=0){
                return;
            }
            foreach(GameObject go in mDiamondWearList)
            {
                if(go)
                {
                    go.GetComponent<BoxCollider>().enabled=isEnable;                    
                }
            }
        }
        /// <summary>
        /// Tapping the hand tries a random hand clip, subject to PlayRandomAni's idle check.
        /// </summary>
        protected void OnHandTouchBegin(P001UGUIEventDelegate sender)
        {
            PlayRandomAni();
        }

        protected void OnHandTouchEnd(P001UGUIEventDelegate sender)
        {
        }

        /// <summary>
        /// 未显示的道具管理 外部调用 传进来的的item是外部的 不是这里的
        /// </summary>
        /// <param name="sender"></param>
        public void NotFingerListsManager(UIMiniScrollItem sender)
        {
            // All candidate lists are rebuilt for the item in sender, and the checks for slots 0
            // to 4 depend on its Type. Ring splits fingers into no ring and a different ring.
            // NailShape collects shapes whose name does not end with the second path segment.
            // NailDiamond collects fingers with no diamond or a different one.
            mNotRingFingers.Clear();
            mNotShapeFingers.Clear();
            mNotHaveRingFingers.Clear();
            mNotHaveShapeFingers.Clear();
            mNotHaveDiamondFingers.Clear();
            DressupTemplate tem = DressupTemplate.Tem(sender.itemData.key);
            string resName = tem.ResName;
            for (int i = 0; i < 5; i++)
            {
                int index = i;
                if (sender.itemData.Type == "Ring")
                {
                    GameObject ringBind = mFingernailElementArray[index].RingBindObject;
                    GameObject ring = null;

                    foreach (Transform child in ringBind.transform)
                    {
                        if (child.name.StartsWith("CH_Ring"))
                        {
                            ring = child.gameObject;
                        }
                    }
                    if (ring == null)
                    {
                        mNotHaveRingFingers.Add(index);
                    }
                    else if (!ring.name.StartsWith(tem.ResName.Split('/')[3]))
                    {
                        mNotRingFingers.Add(index);
                    }
                }
                if (sender.itemData.Type == "NailShape" && !mFingernailElementArray[index].ShapeObject.name.EndsWith(resName.Split('/')[1]))
                {
                    mNotShapeFingers.Add(index);
                }
                if (sender.itemData.Type=="NailDiamond")
                {
                    GameObject diamondBind=mFingernailElementArray[index].DiamondBindObject;
                    GameObject diamond=null;

                    foreach(Transform child in diamondBind.transform){
                        if(child.name.StartsWith("CH_Diamond_")){
                            diamond=child.gameObject;
                        }
                    }

                    if(diamond==null)
                    {
                        mNotHaveDiamondFingers.Add(index);
                    }
                    else if(!diamond.name.StartsWith(resName.Split('/')[3]))
                    {
                        mNotHaveDiamondFingers.Add(index);
                    }
                }
            }
        }
        /// <summary>
        /// Puts the chosen item on a finger picked at random, preferring fingers that lack it.
        /// NailShape and NailDiamond use the zoomed finger when CameraFingerIndex is not -1;
        /// otherwise they take a random candidate, or any of the five if there is none, and pass
        /// the slot plus one. Ring always picks at random, trying empty fingers before differently
        /// ringed ones, and passes the zero-based slot its branch expects.
        /// </summary>
        public void RandomWear(UIMiniScrollItem sender)
        {
            NotFingerListsManager(sender);
            int index;
            int key;
            string type = sender.itemData.Type;
            DressupTemplate tem = DressupTemplate.Tem(sender.itemData.key);
            switch (type)
            {
                case "NailShape":
                    if (scene.CameraFingerIndex == -1)
                    {
                        if (mNotShapeFingers.Count > 0)
                        {
                            index = WJUtils.RandomInt(mNotShapeFingers.Count);
                            key = mNotShapeFingers[index];
                        }
                        else
                        {
                            index = WJUtils.RandomInt(5);
                            key = index;
                        }
                        ChangeFingernailDeco(type, key + 1, mFingernailElementArray[key].ShapeObject, tem);

                    }
                    else
                    {
                        ChangeFingernailDeco(type, scene.CameraFingerIndex + 1, mFingernailElementArray[scene.CameraFingerIndex].ShapeObject, tem);
                    }
                    // NailShape and Ring raise progress here because ChangeFingernailDeco skips
                    // them; NailDiamond gets its raise inside that call.
                    scene.HeartProgressBarChangeValue(sender.itemData.key, 0.1f);
                    break;
                case "Ring":
                    if (mNotHaveRingFingers.Count > 0) {
                        index = WJUtils.RandomInt(mNotHaveRingFingers.Count);
                        key = mNotHaveRingFingers[index];
                    }else if(mNotRingFingers.Count>0)
                    {
                        index = WJUtils.RandomInt(mNotRingFingers.Count);
                        key = mNotRingFingers[index];
                    }
                    else
                    {
                        index = WJUtils.RandomInt(5);
                        key = index;
                    }
                    ChangeFingernailDeco(type, key, mFingernailElementArray[key].ShapeObject, tem);
                    scene.HeartProgressBarChangeValue(sender.itemData.key, 0.1f);
                    break;
                case "NailDiamond":
                    if (scene.CameraFingerIndex == -1)
                    {
                        if (mNotHaveDiamondFingers.Count > 0)
                        {
                            index = WJUtils.RandomInt(mNotHaveDiamondFingers.Count);
                            key = mNotHaveDiamondFingers[index];
                        }
                        else
                        {
                            index = WJUtils.RandomInt(5);
                            key = index;
                        }
                        ChangeFingernailDeco(type, key + 1, mFingernailElementArray[key].ShapeObject, tem);
                    }
                    else
                    {
                        ChangeFingernailDeco(type, scene.CameraFingerIndex + 1, mFingernailElementArray[scene.CameraFingerIndex].ShapeObject, tem);
                    }
                    break;
            }

        }
        /// <summary>
        /// Slides the hand to a fixed local position over 0.8 s and the main camera to
        /// HandCameraPos's local position over 1 s, then tries a random hand clip.
        /// </summary>
        public void MoveUp()
        {
            transform.DOLocalMove(new Vector3(2.83f,-0.109f,-7.159f), 0.8f);
            Camera.main.transform.DOLocalMove(WJUtils.FindGameObjectByNameInAllChildren(scene.mArt,"HandCameraPos").transform.localPosition, 1.0f);
            PlayRandomAni();
        }

        /// <summary>
        /// Starts or stops the blinking highlight on each finger, using ring tips for rings and
        /// finger tips for diamonds. When enabled, only anchors with exactly one child blink; the
        /// rest are faded out.
        /// </summary>
        public void TipAnimation(bool _isRing, bool _isEnable)
        {
            if (_isRing)
            {
                for (int i = 0; i < 5; i++)
                {
                    GameObject ringBind = mFingernailElementArray[i].RingBindObject;
                    //存在戒指才出现动画
                    if (ringBind.transform.childCount == 1){
                        MaterialTipAnimation(mRingTipMaterials[i], _isEnable);
                    }
                    else
                    {
                        MaterialTipAnimation(mRingTipMaterials[i],false);
                    }
                }
            }
            else
            {
                for (int i = 0; i < 5; i++)
                {
                    GameObject diamondBind = mFingernailElementArray[i].DiamondBindObject;
                    //存在钻石才出现动画
                    if (diamondBind.transform.childCount == 1)
                    {
                        MaterialTipAnimation(mFingerTipMaterials[i], _isEnable);
                    }
                    else
                    {
                        MaterialTipAnimation(mFingerTipMaterials[i], false);
                    }
                }
            }
        }

        /// <summary>
        /// Tweens are tagged with the material as id, so Kill stops earlier tweens on it before a
        /// new one starts. Enabled, the alpha blinks between 1 and 0 three times (six 0.3 s fades
        /// with five 0.3 s holds, 3.3 s per loop) and repeats forever. Disabled, it fades to 0 over
        /// 0.3 s.
        /// </summary>
        protected void MaterialTipAnimation(Material material, bool isEnable)
        {
            if (isEnable)
            {
                DOTween.Kill(material);
                Sequence sequence = DOTween.Sequence();
                sequence.Append(material.DOColor(new Color(1, 1, 1, 1), .3f))
                    .AppendInterval(.3f)
                    .Append(material.DOColor(new Color(1, 1, 1, 0), .3f))
                    .AppendInterval(.3f)
                    .Append(material.DOColor(new Color(1, 1, 1, 1), .3f))
                    .AppendInterval(.3f)
                    .Append(material.DOColor(new Color(1, 1, 1, 0), .3f))
                    .AppendInterval(.3f)
                    .Append(material.DOColor(new Color(1, 1, 1, 1), .3f))
                    .AppendInterval(.3f)
                    .Append(material.DOColor(new Color(1, 1, 1, 0), .3f))
                    .SetLoops(-1)
                    .SetId(material);
            }
            else
            {
                DOTween.Kill(material);
                material.DOColor(new Color(1, 1, 1, 0), .3f).SetId(material);
            }
        }

        /// <summary>
        /// Relies on ringTipList having at least as many entries as fingerTipList, which holds
        /// because Awake fills both lists together.
        /// </summary>
        public void SetTipActive(bool isEnable)
        {
            for (int i = 0; i < fingerTipList.Count; i++)
            {
                fingerTipList[i].SetActive(isEnable);
                ringTipList[i].SetActive(isEnable);
            }
        }

        /// <summary>
        /// Maps a diamond into UI-camera world space. The screen point's z is the diamond's depth
        /// from the main camera, and the UI camera uses that value as its distance when converting
        /// back.
        /// </summary>
        protected Vector3 FirstDiamondPos(GameObject diamond)
        {
            Vector3 mousePos = Camera.main.WorldToScreenPoint(diamond.transform.position);
            mousePos = scene.mUICamera.ScreenToWorldPoint(mousePos);
            return mousePos;
        }

        /// <summary>
        /// In the hand view, the click marker hides while the camera moves to the diamond's finger,
        /// then reappears over the diamond when the move's callback runs. In any other camera
        /// state, the finger helper hides and the click goes straight to the diamond's
        /// OnClickDiamond along with its drag object.
        /// </summary>
        protected void ClickFirstDiamondFinger(DiamonFinger diamondFinger, UnityEngine.EventSystems.PointerEventData data)
        {
            if (scene.GetCameraState() == P014Scene.E_SelectedCameraState.HandCamera)
            {
                diamondFinger.click.gameObject.SetActive(false);

                scene.CameraMove(((P014Scene.E_CameraFingerAniType)diamondFinger.fingerIndex).ToString(), new ED_Void(() =>
                {
                    diamondFinger.click.transform.position = FirstDiamondPos(diamondFinger.diamond);
                    diamondFinger.click.gameObject.SetActive(true);
                }));
            }
            else
            {
                diamondFinger.gameObject.SetActive(false);
                DiamondData diamondData = diamondFinger.diamond.GetComponent<DiamondData>();
                diamondData.OnClickDiamond(diamondData.drag, data);
            }
        }
    }
}
