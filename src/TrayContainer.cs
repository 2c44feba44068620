/*
 * A draggable tray that slides between a hidden and a shown local position with DOTween. It raises
 * its own events when any of its draggable parts is touched, moved, released or sent back.
 * SuperAwake finds an optional finger child, hides it and slides the tray in at once. Dragging is
 * enabled only after the slide-in finishes, and it is disabled as soon as the tray slides out.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

using DG.Tweening;

public class TrayContainer : DragObject
{
    public GameObject mTargetFingerPosObj;

    [Header("显示的位置")]
    public Vector3 showPos = Vector3.zero;
    [Header("隐藏的位置")]
    public Vector3 hidePos = Vector3.zero;

    private List<GameObject> mControlItems;

    //用作头发颜色拖拽的手指按钮
    [HideInInspector]
    public GameObject mFingerTip;

    public bool isPlaySound = true;

    public event EventTouchBegin    OnTouchBegin;
    public event EventTouchEnd      OnTouchEnd;
    public event EventMoving        OnMoving;
    public event EventGoBack        OnGoBack;

    private Vector3 mFingerOriginPos = Vector3.zero;
    protected override void SuperAwake()
    {
        base.SuperAwake();

        mControlItems = new List<GameObject>();

        mFingerTip = WJUtils.FindGameObjectByName(gameObject, "finger");

        if (mFingerTip)
        {
            mFingerTip.SetActive(false);
            mFingerOriginPos = mFingerTip.transform.position;
        }

        MoveIn();
    }



    public override void OnBeginTouch(GameObject sender, PointerEventData data)
    {
        base.OnBeginTouch(sender, data);
        // Each handler runs the DragObject behaviour first, then passes the sender's DragObject
        // component to subscribers.
        if (OnTouchBegin != null) OnTouchBegin(sender.GetComponent<DragObject>());
    }

    public override void OnEndTouch(GameObject sender, PointerEventData data)
    {
        base.OnEndTouch(sender, data);
        if(OnTouchEnd!=null) OnTouchEnd(sender.GetComponent<DragObject>());
    }

    public override void OnMoviing(GameObject sender, PointerEventData eventData)
    {
        base.OnMoviing(sender, eventData);
        if (OnMoving != null) OnMoving(sender.GetComponent<DragObject>(), eventData.position);
    }

    protected override void OnGoback(GameObject sender)
    {
        base.OnGoback(sender);
        if (OnGoBack != null) OnGoBack(sender.GetComponent<DragObject>());
    }

    public void MoveIn(ED_Void callback = null,float delay = 0)
    {
        // The sound is scheduled with the same delay as the tween, so both start together.
        if (isPlaySound)
            Schedule.scheduleOnce(gameObject, a => { Common.PlaySoundEffect(string.Empty); }, delay);

        transform.DOLocalMove(showPos, 0.5f).SetEase(Ease.InOutBack).OnComplete(() =>
        {
            SetEnabled(true);
            // This position is the base that SetFloat bobs around and returns to.
            oldPosition = transform.localPosition; //记录一下初始位置

            if (callback != null) callback();
        }).SetDelay(delay);
    }

    public void MoveOut(ED_Void callback = null, float delay = 0)
    {
        // Dragging is disabled before the tween starts, so the tray cannot be dragged while it
        // leaves.
        SetEnabled(false);
        transform.DOLocalMove(hidePos, 0.5f).SetEase(Ease.InOutBack).OnComplete(() =>
        {
            if (callback != null) callback();
        }).SetDelay(delay);
    }

    public void SetFingerTipEnable(bool isEnable)
    {
        if (isEnable)
        {
        }
        else if (mFingerTip)
        {
            mFingerTip.SetActive(false);
            // Tweens on the finger are stopped before its start position is put back.
            DOTween.Kill(mFingerTip);
            mFingerTip.transform.position = mFingerOriginPos;
        }
    }

    Vector3 oldPosition = Vector3.zero;
    public void SetFloat(bool isFloat)
    {
        if (isFloat)
        {
            DOTween.Kill(transform);
            // Loops forever (-1), each leg taking 1.2 seconds. With oldPosition.y at 100, the tray
            // moves between its current y and 130.
            transform.DOLocalMoveY(oldPosition.y + 30, 1.2f).SetEase(Ease.InOutQuad).SetLoops(-1, LoopType.Yoyo);
        }
        else
        {
            // The looping tween is not killed first, so both tweens run until this 0.3 second
            // return completes. Then every tween on the transform is killed.
            transform.DOLocalMoveY(oldPosition.y, 0.3f).OnComplete(() =>
            {
                DOTween.Kill(transform);
            });
        }
    }
}
