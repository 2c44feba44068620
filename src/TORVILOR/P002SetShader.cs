/*
 * Switches a renderer's materials to one shader with a chosen render queue and later puts them
 * back. Awake records each material's original shader and queue, keyed by the material.
 * SetDinnerMaterial overwrites both on every material, and RecoverDinnerMaterial restores them
 * from that record, so Awake must have run first.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 设置Shader
/// </summary>

public class P002SetShader : MonoBehaviour
{
    protected Material[] mOriginMats;
    protected string selfName = string.Empty;
    protected Dictionary<Material, DinnerMaterial> mDinnerMaterialDic = new Dictionary<Material, DinnerMaterial>();
    private void Awake()
    {
        selfName = this.gameObject.name;
        // Renderer.materials gives this renderer its own material instances, so the changes below
        // touch only this object.
        mOriginMats = this.gameObject.GetComponent<Renderer>().materials;
        for (int i = 0; i < mOriginMats.Length; i++)
        {
            DinnerMaterial material = new DinnerMaterial();
            material.mShader = mOriginMats[i].shader;
            material.mRenderQueue = mOriginMats[i].renderQueue;

            mDinnerMaterialDic.Add(mOriginMats[i], material);
        }
    }

    public void SetDinnerMaterial(int renderQueue)
    {
        for (int i = 0; i < mOriginMats.Length; i++)
        {
            mOriginMats[i].shader = Shader.Find("LBShader/SoftEdge_TopRender");
            mOriginMats[i].renderQueue = renderQueue;
        }
    }
    public void RecoverDinnerMaterial()
    {
        for (int i = 0; i < mOriginMats.Length; i++)
        {
            mOriginMats[i].shader = mDinnerMaterialDic[mOriginMats[i]].mShader;
            mOriginMats[i].renderQueue = mDinnerMaterialDic[mOriginMats[i]].mRenderQueue;
        }
    }

    public string GetSelfName()
    {
        return selfName;
    }
}

/// <summary>
/// Holds one material's shader and render queue as read in Awake.
/// </summary>
public class DinnerMaterial
{
    public Shader mShader;
    public int mRenderQueue;
}

namespace TORVILOR
{
public class DinnerMaterial
{
    public Shader mShader;
    public int mRenderQueue;
}

}
