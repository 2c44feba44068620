/*
 * Sets up one shampoo item that slides between two points. SetAniParam builds its entry and exit
 * motion from template parameters, so the item keeps the template's speed over its own path. It
 * then parks the item at outPoint and attaches a stopped particle effect, picked by index, under
 * its first child.
 */
using UnityEngine;
using TORVILOR;
using DG.Tweening;
using UnityEngine.EventSystems;

public class ShampooItem : MonoBehaviour
{
    public int index;
    public BoxCollider drag;
    public GameObject collisionPos;

    public DTAnimationParam inAniParam;
    public DTAnimationParam outAniParam;

    public ParticleSystem particle;

    /// <summary>
    /// 赋值泡泡出场,入场动画参数
    /// </summary>
    public void SetAniParam(P011Scene scene, GameObject inPoint,GameObject outPoint, DTAnimationParam teseParam, DTAnimationParam outParam)
    {
        // The duration is scaled so the item moves at the template's speed. For example, if the
        // template covers 2 units in 1 s and this path is 4 units long, the duration is 4 / 2 * 1
        // = 2 s. Both tweens below use this same duration.
        float floatTieme = Vector3.Distance(inPoint.transform.position, outPoint.transform.position) * 1f / Vector3.Distance(teseParam.start.position, teseParam.end.position) * teseParam.keepTime;

        outAniParam = new DTAnimationParam();
        outAniParam = scene.CopyDtAnimationParam(inAniParam,outParam);
        outAniParam.start = inPoint.transform;
        outAniParam.end = outPoint.transform;
        outAniParam.keepTime = floatTieme;

        inAniParam = new DTAnimationParam();
        inAniParam = scene.CopyDtAnimationParam(inAniParam,teseParam);
        inAniParam.start = outPoint.transform;
        inAniParam.end = inPoint.transform;
        inAniParam.keepTime = floatTieme;
        // The item starts at outPoint, which is where inAniParam begins.
        transform.position = outPoint.transform.position;
        particle = Common.ShowParticles("Particles/p011_Haircut/gfx116_shampoo0" + index, transform.GetChild(0).gameObject);
        particle.Stop();
    }


}
