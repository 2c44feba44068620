/*
 * Loops a Spine finger hint that slides from its own position to a target point. Setting EnbaleTip
 * to true first captures the start and end points in Init, then SetFingerTipEnable builds an
 * endless DOTween sequence whose id is the transform. Setting it false hides the skeleton, kills
 * that sequence by the same id and snaps the finger back to the start. Start must have run first,
 * since it assigns mFingerTip and animation.
 */
using UnityEngine;
using DG.Tweening;
using Spine.Unity;

public class FingerTip3D : MonoBehaviour
{
    public GameObject targetObj;
    protected bool enableTip;
    protected Transform mFingerTip;
    public bool EnbaleTip
    {
        set
        {
            if (value)
                Init();
            SetFingerTipEnable(value);
            enableTip = value;
        }
        get
        {
            return enableTip;
        }
    }
    protected Vector3 originPos = Vector3.zero;
    protected Vector3 targetPos = Vector3.zero;

    protected SkeletonAnimation animation;

    private void Start()
    {
        mFingerTip = transform;
        animation = GetComponent<SkeletonAnimation>();
        animation.Skeleton.a = 0;
    }

    private void Init()
    {
        // A target object, when set, overrides any point given by SetTarget(Vector3); the z is
        // then copied from the start so the slide stays in the finger's own depth plane.
        if (targetObj)
            targetPos = targetObj.transform.position;
        originPos = transform.position;
        targetPos.z = originPos.z;
    }

    public void SetTarget(GameObject obj)
    {
        targetObj = obj;
    }

    public void SetTarget(Vector3 targetpos)
    {
        targetPos = targetpos;
    }

    public void SetActive(bool enable)
    {
        gameObject.GetComponent<SkeletonAnimation>().Skeleton.a = enable ? 1 : 0;
    }

    public void SetFingerTipEnable(bool isEnable)
    {
        if (isEnable)
        {
            SetActive(false);
            mFingerTip.transform.position = originPos;
            // Killing by the id given in SetId below stops an earlier loop, so re-enabling does
            // not leave two sequences moving the transform.
            DOTween.Kill(mFingerTip);
            var sequence = DOTween.Sequence();
            // One loop lasts 10.4 s: a 2 s hidden wait, then three passes of a 2.5 s slide, each
            // followed by a hide, a jump back to the start and a 0.3 s pause.
            sequence.AppendInterval(2f);
            sequence.AppendCallback(() =>
            {
                SetActive(true);
            });
            sequence.Append(mFingerTip.transform.DOMove(targetPos, 2.5f)).SetEase(Ease.InOutSine);
            sequence.AppendCallback(() =>
            {
                SetActive(false);
                mFingerTip.transform.position = originPos;
            });
            sequence.AppendInterval(0.3f);
            sequence.AppendCallback(() =>
            {
                SetActive(true);
            });
            sequence.Append(mFingerTip.transform.DOMove(targetPos, 2.5f)).SetEase(Ease.InOutSine);
            sequence.AppendCallback(() =>
            {
                SetActive(false);
                mFingerTip.transform.position = originPos;
            });
            sequence.AppendInterval(0.3f);
            sequence.AppendCallback(() =>
            {
                SetActive(true);
            });
            sequence.Append(mFingerTip.transform.DOMove(targetPos, 2.5f)).SetEase(Ease.InOutSine);
            sequence.AppendCallback(() =>
            {
                SetActive(false);
                mFingerTip.transform.position = originPos;
            });
            sequence.AppendInterval(0.3f);
            sequence.SetLoops(-1);
            sequence.SetId(mFingerTip);
        }
        else
        {
            animation.Skeleton.a = 0;
            DOTween.Kill(mFingerTip);
            mFingerTip.transform.position = originPos;
        }
    }
}
