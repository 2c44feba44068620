/*
 * Sets up and drives the P015 prince. SuperStart destroys the inherited clothing objects, shows
 * every child of the CH_Ayr body, caches effect points, gives the stain masks their start textures
 * and caches the hint materials. Two blink effects then run on those materials: PlayFaceTips loops
 * a slow half-opacity pulse on the face or arm hint under the shared id "TipAnimation", which
 * StopFaceTips clears. TipAnimation flashes the face_tip or arm_tip material at full opacity and
 * uses the material itself as the tween id, so the two flashes start and stop independently.
 */
using UnityEngine;
using TORVILOR;

using DG.Tweening;

/// <summary>
/// P015 角色
/// </summary>
public class P015Prince : PrinceRole
{
    protected CustomAnimator customAni;                                    // 主角动画
    public GameObject facePoint;                                           // 卸妆巾移动位置
    public GameObject eyePoint;                                            // 眼睛特效点
    public GameObject armPoint;                                            // 手臂特效点
    public P015Scene scene;                                                // 场景变量

    protected GameObject faceMask;                                         // 面部笔画遮罩(整体)
    protected GameObject armMask_R;                                        // 手臂笔画遮罩(R)
    protected GameObject armMask_L;                                        // 手臂笔画遮罩(L)

    protected Material faceMat;                                            // 面部材质球
    protected Material armMat;                                             // 手臂材质球
    protected Material faceTipMat;
    protected Material armTipMat;
    protected Sequence mTipTweenSequence;

    protected override void SuperAwake()
    {
        base.SuperAwake();
    }

    protected override void SuperStart()
    {
        base.SuperStart();

        SetDestroy(mCravat);
        SetDestroy(mShirt);
        SetDestroy(mCloth);
        SetDestroy(mTrousers);
        SetDestroy(mShoes);

        GameObject mBody = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "CH_Ayr");
        foreach (Transform trans in mBody.transform)
        {
            trans.gameObject.SetActive(true);
        }
        scene.SetBodyHideOrShow(true);

        customAni = GetComponent<CustomAnimator>();
        InitPoint();

        faceMask = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "P015_PR_Mask");
        armMask_R = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "P015_PR_Stainsarm_r");
        armMask_L = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "P015_PR_Stainsarm_l");
        // Start state: the face mask and left arm show stain textures and the right arm shows the
        // clean texture; Renderer.material makes a per-renderer copy, so other users of the asset
        // are unaffected.
        faceMask.GetComponent<Renderer>().material.SetTexture("_MainTex", Resources.Load<Texture>("Entities/Character/Texture/P015_PR_Mask04"));
        armMask_R.GetComponent<Renderer>().material.SetTexture("_MainTex", Resources.Load<Texture>("Entities/Character/Texture/Clean"));
        armMask_L.GetComponent<Renderer>().material.SetTexture("_MainTex", Resources.Load<Texture>("Entities/Character/Texture/P015_PR_Stainsarm04"));
        // These "(1)" renderers hold the hint images that PlayFaceTips fades in and out, separate
        // from the stain masks set above.
        faceMat = WJUtils.FindComponent<Renderer>(gameObject, "P015_PR_Mask (1)").material;
        armMat = WJUtils.FindComponent<Renderer>(gameObject, "P015_PR_Stainsarm_r (1)").material;
        faceTipMat = WJUtils.FindComponent<Renderer>(gameObject, "face_tip").material;
        armTipMat = WJUtils.FindComponent<Renderer>(gameObject, "arm_tip").material;

        // Both flash materials start by fading to fully transparent over 0.3 s, which also kills
        // any flash already running on them.
        TipAnimation(true, false);
        TipAnimation(false, false);
    }

    public CustomAnimator CustomAni
    {
        get
        {
            return customAni;
        }
    }

    protected void InitPoint()
    {
        facePoint = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "location_hair");
        eyePoint = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "Bip002_eye_l");
        armPoint = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "Bip002_R_Forearm");
    }

    /// <summary>
    /// 点击王子后播放随机动画
    /// </summary>
    public void PlayRandomAnimation(ED_Void callBack = null)
    {
        Common.PlaySoundEffect("015:005");
        // A reaction starts only while prince_spaidle is playing; otherwise only the sound plays
        // and callBack is never called.
        if (customAni.IsPlaying("prince_spaidle", 0))
        {
            // Random.Range with int bounds excludes the maximum, so the clip id is 3 or 4; when it
            // ends, callBack runs before "sap" 100 is played.
            customAni.PlayAnimation("sap", 3 + UnityEngine.Random.Range(0, 2), a =>
            {
                if (callBack != null)
                {
                    callBack();
                }
                customAni.PlayAnimation("sap", 100, null);
            });
        }
    }

    /// <summary>
    /// 重置面部遮罩
    /// </summary>
    public void ResetFaceMask()
    {
        faceMask.GetComponent<Renderer>().material.SetTexture("_MainTex", Resources.Load<Texture>("Entities/Character/Texture/Clean"));
    }
    /// <summary>
    /// 重置手臂遮罩
    /// </summary>
    public void ResetArmMask()
    {
        // Gives the right arm mask the stain texture and the left arm mask the clean one, loading
        // both from Resources on each call.
        armMask_R.GetComponent<Renderer>().material.SetTexture("_MainTex", Resources.Load<Texture>("Entities/Character/Texture/P015_PR_Stainsarm04"));
        armMask_L.GetComponent<Renderer>().material.SetTexture("_MainTex", Resources.Load<Texture>("Entities/Character/Texture/Clean"));
    }

    public void PlayFaceTips(bool isface, string path)
    {
        // Arm hints always use the material taken from the right arm's hint renderer.
        Material tipMat = isface ? faceMat : armMat;
        tipMat.SetTexture("_MainTex", Resources.Load<Texture>(path));

        mTipTweenSequence = DOTween.Sequence();
        // Each of the six steps fades for 0.8 s and then holds for 0.8 s, alternating alpha 0.5
        // and 0, so one cycle lasts 9.6 s and shows three pulses before it loops forever.
        mTipTweenSequence = mTipTweenSequence.Append(tipMat.DOColor(new Color(1, 1, 1, 0.5f), 0.8f)).AppendInterval(0.8f);
        mTipTweenSequence = mTipTweenSequence.Append(tipMat.DOColor(new Color(1, 1, 1, 0), 0.8f)).AppendInterval(0.8f);
        mTipTweenSequence = mTipTweenSequence.Append(tipMat.DOColor(new Color(1, 1, 1, 0.5f), 0.8f)).AppendInterval(0.8f);
        mTipTweenSequence = mTipTweenSequence.Append(tipMat.DOColor(new Color(1, 1, 1, 0f), 0.8f)).AppendInterval(0.8f);
        mTipTweenSequence = mTipTweenSequence.Append(tipMat.DOColor(new Color(1, 1, 1, 0.5f), 0.8f)).AppendInterval(0.8f);
        mTipTweenSequence = mTipTweenSequence.Append(tipMat.DOColor(new Color(1, 1, 1, 0f), 0.8f)).AppendInterval(0.8f);

        mTipTweenSequence.SetLoops(-1).SetId("TipAnimation");
    }

    public void StopFaceTips()
    {
        // Kills the loop by its string id, then forces both hint materials to transparent, because
        // killing a tween leaves the colour wherever it stopped.
        DOTween.Kill("TipAnimation");
        faceMat.color = new Color(1, 1, 1, 0);
        armMat.color = new Color(1, 1, 1, 0);
    }


    public void TipAnimation(bool isFace, bool _isEnable)
    {
        MaterialTipAnimation(isFace ? faceTipMat : armTipMat, _isEnable);
    }

    protected void MaterialTipAnimation(Material material, bool isEnable)
    {
        if (isEnable)
        {
            // Killing the tweens keyed by this material first keeps a second call from stacking
            // two loops on the same colour.
            DOTween.Kill(material);
            Sequence sequence = DOTween.Sequence();
            // Alpha alternates between 1 and 0 over six 0.3 s fades, with 0.3 s holds between them
            // and none after the last, giving a 3.3 s cycle of three flashes.
            sequence = sequence.Append(material.DOColor(new Color(1, 1, 1, 1), 0.3f)).AppendInterval(0.3f);
            sequence = sequence.Append(material.DOColor(new Color(1, 1, 1, 0f), 0.3f)).AppendInterval(0.3f);
            sequence = sequence.Append(material.DOColor(new Color(1, 1, 1, 1), 0.3f)).AppendInterval(0.3f);
            sequence = sequence.Append(material.DOColor(new Color(1, 1, 1, 0f), 0.3f)).AppendInterval(0.3f);
            sequence = sequence.Append(material.DOColor(new Color(1, 1, 1, 1), 0.3f)).AppendInterval(0.3f);
            sequence = sequence.Append(material.DOColor(new Color(1, 1, 1, 0f), 0.3f));
            sequence.SetLoops(-1).SetId(material);
        }
        else
        {
            DOTween.Kill(material);
            // The fade-out keeps the material as its id, so a later enable cancels it mid-fade.
            material.DOColor(new Color(1, 1, 1, 0f), 0.3f).SetId(material);
        }
    }

    public void SetDestroy(GameObject obj)
    {
        // Unity's bool conversion is false for null and for destroyed objects, so missing clothing
        // is skipped; Destroy takes effect at the end of the frame.
        if (obj)
        {
            Destroy(obj);
        }
    }

}
