/*
 * Plays an animation on start, then turns horizontal drag movement into a short tweened rotation
 * of the target about its local Y axis.
 */
using UnityEngine;
using DG.Tweening;
using TORVILOR;
using UnityEngine.EventSystems;

public class P015Test : MonoBehaviour
{
    /// <summary>
    /// 旋转的目标控件
    /// </summary>
    public GameObject target;
    public DragObject bathObj;
    public CustomAnimator mAni;
    /// <summary>
    /// 当前欧拉值
    /// </summary>
    private float bathtubAngle;

    void Start ()
    {
        mAni.PlayAnimation("sap", 11, null);

        bathObj.OnMoving += OnDragMoving;
        bathtubAngle = target.transform.localRotation.eulerAngles.y;
    }

    private bool OnDragMoving(DragObject sender, Vector2 delta)
    {
        // Steps are clamped to ±60 and divided by 4, so one step turns at most 15 degrees, and
        // dragging right lowers the angle.
        delta.x = Mathf.Clamp(delta.x, -60, 60) ;

        bathtubAngle -= delta.x / 4;
        DOTween.Kill("Angle");
        target.transform.DOLocalRotateQuaternion(Quaternion.Euler(0, bathtubAngle, 0), 0.15f).SetId("Angle");
        return false;
    }
}
