/*
 * Wobbles this object's Z rotation with three chained linear DOTween tweens, and each stage reads
 * its end angle from the rotation at the moment it starts. Starting from z = 10, it turns to 8
 * over 0.2 s, back to 10 over 0.4 s, then holds 10 for 0.2 s. Only the first stage carries the
 * transform as its id.
 */
using UnityEngine;
using DG.Tweening;

public class PiciconShow : MonoBehaviour
{
    //旋转动画
    public void RotateShow()
    {
        // Stops an earlier tagged wobble so repeated calls do not pile up.
        DOTween.Kill(transform); 
        DOTween.To
            (
              () => transform.localRotation, //toGetter
              angle => transform.localRotation = angle,//toSetter
              transform.localEulerAngles+ new Vector3 (0,0,-2),//endValue 动画结束时要达到的值  DOTween初始值是自动获取的起点
              0.2f                   //coundown
            ).SetEase(Ease.Linear).OnComplete(()=>
            {
               DOTween.To
                  (
                    () => transform.localRotation, //toGetter
                    angle => transform.localRotation = angle,//toSetter
                    transform.localEulerAngles+ new Vector3 (0,0,2),//endValue 动画结束时要达到的值  DOTween初始值是自动获取的起点
                    0.4f                   //coundown
                  ).SetEase(Ease.Linear).OnComplete(()=>
                  {
                     DOTween.To
                        (
                          () => transform.localRotation, //toGetter
                          angle => transform.localRotation = angle,//toSetter
                          transform.localEulerAngles+ new Vector3 (0,0,0),//endValue 动画结束时要达到的值  DOTween初始值是自动获取的起点
                          0.2f                   //coundown
                        ).SetEase(Ease.Linear);
                  });
            }).SetId(transform);
    }

    public void DoKillSelf()
    {
      DOTween.Kill(transform); 
    }
}
