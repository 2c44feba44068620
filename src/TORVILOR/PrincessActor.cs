/*
 * Swaps dress-up accessories on a character. For hair, crown, necklace, mask and shoes, a Change
 * method reads a name from its parameter, destroys the object held in the matching field, and
 * stores what SwanpPrefab returns for a folder path plus that name along with an anchor transform.
 * ChangeHair also caches the transform of the hair's MeshRenderer, or else its
 * SkinnedMeshRenderer, and SetHairColor reuses it to find the hair material. SetHairColor then
 * binds a temporary render texture to that material's _Draw slot, and ReleseTemporary returns the
 * texture to Unity's pool.
 */
using UnityEngine;

namespace TORVILOR
{
    public class PrincessActor : AActor
    {

        [Header("项链位置")] public Transform  mLocation_Necklace;

        [Header("皇冠位置")] public Transform  mLocation_Crown;

        /// <summary>
        /// Anchor handed to SwanpPrefab along with the hair path in ChangeHair.
        /// </summary>
        public Transform mModelPoint;

        [Header("面具位置")] public Transform  mLocation_Mask;

        [Header("鞋子位置")] public Transform  mLocation_Shoes;

        /// <summary>
        /// 当前服饰对象
        /// </summary>
        [HideInInspector]
        public GameObject mCloth;
        
        /// <summary>
        /// 当前发型对象
        /// </summary>
        [HideInInspector]
        public GameObject mHair;
        /// <summary>
        ///  当前皇冠对象
        /// </summary>
        [HideInInspector]
        public GameObject mCrown;

        /// <summary>
        ///  当前项链对象
        /// </summary>
        [HideInInspector]
        public GameObject mNecklace;

        /// <summary>
        ///  当前面具对象
        /// </summary>
        [HideInInspector]
        public GameObject mMask;

        /// <summary>
        ///  当前鞋子对象
        /// </summary>
        [HideInInspector]
        public GameObject mShoes;

        /// <summary>
        /// Cleared on every ChangeHair and refilled from the new hair, so SetHairColor can search
        /// from this transform instead of from the hair root.
        /// </summary>
        public Transform mRenderHairMeshTrans;

        /// <summary>
        /// Temporary texture owned by this actor and bound to the hair material; ReleseTemporary
        /// hands it back to the pool.
        /// </summary>
        [HideInInspector] public RenderTexture drawTexture;

 



        //服饰目录
        private const string mClothPath = "Entities/DressUp/Prefab/F_Maxskirt/";
        //面具目录
        private const string mMaskPath = "Entities/DressUp/Prefab/F_Masks/";
        //项链目录
        private const string mNecklacePath = "Entities/DressUp/Prefab/F_Necklace/";
        //鞋子目录
        private const string mShoesPath = "Entities/DressUp/Prefab/F_Shoes/";

        
        private const string mPath = "Entities/DressUp/Prefab/F_Necklace/";
        //发型目录
        private const string mHairPath = "Entities/DressUp/Prefab/CH_Hair_";
        //皇冠目录
        private const string mCrownPath = "Entities/DressUp/Prefab/";
        void Awake()
        {
            // The true argument includes inactive children, so an animator on a disabled child is
            // still found and stored in the inherited mAnimator field.
            mAnimator = transform.GetComponentInChildren<Animator>(true);
        }

        public override void Init(object parm)
        {
            base.Init(parm);
        }

        public override void ChangeCloth(object param)
        {
            string clothName = param.ToString();
            if (mCloth != null)
            {
                Destroy(mCloth);
            }
        }

        public override void ChangeHair(object param)
        {
            string hairName = param.ToString();

            if (mHair != null)
            {
                Destroy(mHair);
            }

            // The old hair is destroyed before the new one is fetched; if SwanpPrefab returns
            // null, mHair stays null and the cached transform remains cleared.
            mHair = SwanpPrefab(mHairPath + hairName, mModelPoint);
            mRenderHairMeshTrans = null;
            if (mHair == null)
            {
                return;
            }

            // Prefers a MeshRenderer and falls back to a SkinnedMeshRenderer only when none is
            // found; if neither exists, the cache stays null and SetHairColor searches again.
            var renderMesh = mHair.GetComponentInChildren<MeshRenderer>();
            if (renderMesh != null)
            {
                mRenderHairMeshTrans = renderMesh.transform;
            }
            else
            {
                var skinMesh = mHair.GetComponentInChildren<SkinnedMeshRenderer>();
                if (skinMesh != null)
                {
                    mRenderHairMeshTrans = skinMesh.transform;
                }
            }
        }

        /// <summary>
        /// 根据参数更换皇冠
        /// </summary>
        /// <param name="param">参数</param>
        public void ChangeCrown(object param)
        {
            // Without an anchor the call does nothing and leaves any current crown in place.
            if (mLocation_Crown == null)
            {
                return; 
            }

            string hairName = param.ToString();

            if (mCrown != null)
            {
                Destroy(mCrown);
            }

            // Unity defers Destroy to the end of the frame, so the old crown still exists briefly
            // alongside the new one.
            mCrown = SwanpPrefab(mCrownPath + hairName, mLocation_Crown);
        }

        /// <summary>
        /// 根据参数更换项链
        /// </summary>
        /// <param name="param">参数</param>
        public void ChangeNecklace(object param)
        {
            // Same guard as for the crown: no anchor means no change.
            if (mLocation_Necklace == null)
            {
                return;
            }
        
            string hairName = param.ToString();

            if (mNecklace != null)
            {
                Destroy(mNecklace);
            }

            // Example: the name "N1" resolves to "Entities/DressUp/Prefab/F_Necklace/N1".
            mNecklace = SwanpPrefab(mNecklacePath + hairName, mLocation_Necklace);
        }


        /// <summary>
        /// 根据参数更换面具
        /// </summary>
        /// <param name="param">参数</param>
        public void ChangeMask(object param)
        {
            if (mLocation_Mask == null)
            {
                return;
            }

            string hairName = param.ToString();

            if (mMask != null)
            {
                Destroy(mMask);
            }
            // Example: the name "M2" resolves to "Entities/DressUp/Prefab/F_Masks/M2".
            mMask = SwanpPrefab(mMaskPath+ hairName, mLocation_Mask);
            
        }

        public void ChangeShoes(object param)
        {
            if (mLocation_Shoes == null)
            {
                return;
            }

            string hairName = param.ToString();

            if (mShoes != null)
            {
                Destroy(mShoes);
            }
            // Example: the name "S3" resolves to "Entities/DressUp/Prefab/F_Shoes/S3".
            mShoes = SwanpPrefab(mShoesPath + hairName, mLocation_Shoes);
            
        }

        /// <summary>
        /// 处理发型头发颜色
        /// </summary>
        /// <param name="c"></param>
        public void SetHairColor(Color c)
        {
            Renderer render = null;
            // Does nothing when no hair is loaded.
            if (mHair == null)
            {
                return;
            }
            // Re-derives the renderer in the same MeshRenderer-then-SkinnedMeshRenderer order as
            // ChangeHair and caches its transform for later calls.
            if (mRenderHairMeshTrans == null)
            {
                render = mHair.GetComponentInChildren<MeshRenderer>();
                if (render == null)
                {
                    render = mHair.GetComponentInChildren<SkinnedMeshRenderer>();
                }

                if (render != null)
                {
                    mRenderHairMeshTrans = render.transform;
                }
            }
            else
            {
                // With a cached transform, takes any Renderer on it or its children.
                render = mRenderHairMeshTrans.GetComponentInChildren<Renderer>();
            }

            // Renderer.material gives this renderer its own material instance, so the texture
            // bound below affects only this hair.
            Material mat = render.material;

            // The previous texture is released first, which leaves drawTexture null, so each call
            // allocates a fresh 1024x1024 ARGB32 texture with a 24-bit depth buffer.
            ReleseTemporary();
            if(drawTexture == null)
            {
                drawTexture = RenderTexture.GetTemporary(1024, 1024, 24, RenderTextureFormat.ARGB32);
                drawTexture.name = "drawTexture";
                drawTexture.filterMode = FilterMode.Bilinear;
                drawTexture.wrapMode = TextureWrapMode.Clamp;
                Debug.Log(drawTexture.sRGB);
                // Create allocates the GPU resource now rather than on first use.
                drawTexture.Create();
            }

            mat.SetTexture("_Draw", drawTexture);
        }

        public void ReleseTemporary()
        {
            // Clearing the field after release makes repeated calls do nothing and lets
            // SetHairColor allocate a new texture.
            if(drawTexture != null)
            {
                RenderTexture.ReleaseTemporary(drawTexture);
                drawTexture = null;
            }
        }
    }
}
