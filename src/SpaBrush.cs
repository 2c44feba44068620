/*
 * Manages a panel of up to three brush variants found among its children: it shows one at a time,
 * forwards their drag events, and slides the panel between a shown and a hidden position. Start
 * collects the brushes, attaches a stopped particle to each and deactivates their drag objects.
 * ChangeBrush activates the chosen brush and makes it the current brush, which SetOtherParents and
 * the touch handlers act on. Returns tween to positions recorded by GetOriginInfo, so that must
 * run before any brush is sent back.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using TORVILOR;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SpaBrush : MonoBehaviour 
{	
    [Header("显示的位置")]
    public Vector3 showPos = Vector3.zero;
    [Header("隐藏的位置")]
    public Vector3 hidePos = Vector3.zero;

    public BrushData originBrush;
    public float tweenTime;

    /// <summary>
    /// 已经抹完
    /// </summary>
    private bool haveFinish;
    /// <summary>
    /// 跟随在刷子后面的粒子路径
    /// </summary>
    protected string particlePath;

    /// <summary>
    /// 已经完成物体移动
    /// </summary>
    private bool isMoved;

    public bool HaveFinish
    {
        get { return this.haveFinish; }
        set { this.haveFinish = value; }
    }

    public delegate void OnTouch(SpaBrush sender);
    public event OnTouchData ontouchBegin;
    public event OnTouch ontouchEnd;
    public event OnTouch onReturn;
    protected List<BrushData> brushList = new List<BrushData>();

	public delegate void OnTouchData(SpaBrush sender, PointerEventData data);
	public event OnTouchData onMoving;

    private void Start()
    {
        // On iPhone X series devices the shown position moves 50 units along negative x, e.g.
        // (300,0,0) becomes (250,0,0).
        if (PBase.IsIphoneXSeries())
        {
            showPos -= new Vector3(50, 0, 0);
        }
        // The particle name prefix depends on whether the parent is named Bowl; the scene's
        // particle path goes in front and the brush index 1 to 3 is appended below.
        particlePath = transform.parent.name.Equals("Bowl") ? "gfx147_mbrush0" : "gfx148_cream0";
        var scene = GameObject.Find("PBase").GetComponent<P015Scene>();
        // Only children named brush01 to brush03 that carry BrushData are collected; missing ones
        // are skipped, so the list may hold fewer than three.
        for (int i = 1; i < 4; i++)
        {
            BrushData data = GetBrush(i);
            if (data != null)
            {
                brushList.Add(data);
                data.particle = Common.ShowParticles(scene.particlePath + particlePath + i, data.collisionPos);
                data.particle.Stop();
            }
        }


        // At least one brush must be found, because the first collected brush becomes the default
        // current brush.
        originBrush = brushList[0];
        for (int i = 0; i < brushList.Count; i++)
        {
            var drag = brushList[i].brush.GetComponent<DragObject>();
            drag.OnTouchBeginData += OnTouchBeginBrush;
            drag.OnMovingData += OnTouchMovingBrush;
            drag.OnTouchEnd += OnTouchEndBrush;
            drag.OnSpecialGoBack += OnReturnBack;

            // Each drag object starts inactive.
            drag.gameObject.SetActive(false);
        }
    }

    protected bool OnTouchBeginBrush(DragObject sender, PointerEventData data)
    {
        if (ontouchBegin != null)
        {
            ontouchBegin(this, data);
        }
        // Cleared here and set by any move, so OnTouchEndBrush can tell a tap from a drag.
        isMoved = false;
        sender.SetTargetPosition(data);
        return false;
    }

    protected bool OnTouchEndBrush(DragObject sender)
    {
        if (ontouchEnd != null)
        {
            ontouchEnd(this);
        }
        // A touch with no move sends the current brush back to its origin through
        // SetOtherParents(null).
        if (!isMoved)
        {
            SetOtherParents(null);
        }
        return false;
    }

    protected bool OnTouchMovingBrush(DragObject sender, PointerEventData data)
    {
        isMoved = true;
        if (onMoving != null)
        {
            onMoving(this, data);
        }
        return false;
    }

    /// <summary>
    /// Tweens the dragged brush back to its recorded origin over 0.5 s; onReturn fires when the
    /// rotation tween completes.
    /// </summary>
    protected bool OnReturnBack(DragObject sender)
    {
        var data = sender.GetComponent<BrushData>();
        data.transform.DOLocalMove(data.originPos, 0.5f);
        data.transform.DOLocalRotate(data.originRot, 0.5f).OnComplete(delegate()
        {
            if (onReturn != null)
            {
                onReturn(this);
            }
        });
        return false;
    }

    /// <summary>
    /// Tweens the panel's anchored position to showPos over tweenTime with InBack easing, then runs
    /// the optional callback; Hide mirrors this with hidePos and OutBack.
    /// </summary>
    public void Show(ED_Void callBack = null)
    {
        RectTransform trans = gameObject.GetComponent<RectTransform>();
        DOTween.To(() => trans.anchoredPosition3D, (Vector3 pos) => trans.anchoredPosition3D = pos, showPos, tweenTime).SetEase(Ease.InBack).OnComplete(delegate()
        {
            if (callBack != null)
            {
                callBack();
            }
        });
    }

    public void Hide(ED_Void callBack = null)
    {
        RectTransform trans = gameObject.GetComponent<RectTransform>();
        DOTween.To(() => trans.anchoredPosition3D, (Vector3 pos) => trans.anchoredPosition3D = pos, hidePos, tweenTime).SetEase(Ease.OutBack).OnComplete(delegate()
        {
            if (callBack != null)
            {
                callBack();
            }
        });
    }

    /// <summary>
    /// Activates the brush whose index matches and deactivates the rest; if none matches, all are
    /// hidden and the previous current brush stays current. Its transform tweens are killed before
    /// its animation restarts.
    /// </summary>
    public void ChangeBrush(int index)
    {
        foreach (BrushData data in brushList)
        {
            if (data.index == index)
            {
                data.gameObject.SetActive(true);
                originBrush = data;
            }
            else
            {
                data.gameObject.SetActive(false);
            }
        }
        DOTween.Kill(originBrush.transform);
        originBrush.TweenAnimation(true);
    }

    /// <summary>
    /// With a parent, the current brush stops animating, moves under the parent, snaps to its
    /// centre and stops taking raycasts. With null, it moves back under this object and tweens home
    /// over 0.3 s, regaining raycasts and firing onReturn when the move completes.
    /// </summary>
    public void SetOtherParents(GameObject parent = null)
    {
        originBrush.gameObject.SetActive(true);
        if (parent)
        {
            originBrush.TweenAnimation(false);
            originBrush.brush.transform.parent = parent.transform;
            // Killing transform tweens before snapping keeps a running return tween from pulling
            // the brush away again.
            DOTween.Kill(originBrush.brush.transform);
            originBrush.brush.transform.localPosition = Vector3.zero;
            originBrush.brush.GetComponent<Image>().raycastTarget = false;
        }
        else
        {
            originBrush.brush.transform.parent = transform;
            DOTween.Kill(originBrush.brush.transform);
            originBrush.brush.transform.DOLocalRotate(originBrush.originRot, 0.3f);
            originBrush.brush.transform.DOLocalMove(originBrush.originPos, 0.3f).OnComplete(delegate()
            {
                originBrush.brush.GetComponent<Image>().raycastTarget = true;
                if (onReturn != null)
                {
                    onReturn(this);
                }
            });
        }
    }

    /// <summary>
    /// Records each brush's current local position and rotation as the targets that OnReturnBack
    /// and SetOtherParents later tween back to.
    /// </summary>
    public void GetOriginInfo()
    {
        for (int i = 0; i < brushList.Count; i++)
        {
            brushList[i].originPos = brushList[i].brush.transform.localPosition;
            brushList[i].originRot = brushList[i].brush.transform.localEulerAngles;
        }
    }

    private BrushData GetBrush(int index)
    {
        // The index is appended to brush0, so 2 searches for brush02.
        var brush = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "brush0" + index);
        if (brush != null && brush.GetComponent<BrushData>())
        {
            return brush.GetComponent<BrushData>();
        }
        return null;
    }
}
