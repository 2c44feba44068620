/*
 * Wraps a draggable control found under a ControlRoot child and re-raises its touch, move, end and
 * return callbacks as events that carry this tool, so listeners know which tool was used. Awake
 * finds the roots, hooks each drag callback and records the control's starting local position; the
 * other members rely on that setup. Show and Hide slide the whole tool between two anchored
 * positions, and TweenAnimation switches a TweenScale animation on or off.
 */
using UnityEngine;
using DG.Tweening;
using TORVILOR;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace TORVILOR
{
    public class SpaTool : MonoBehaviour 
    {
    	public GameObject bgRoot;
    	public GameObject controlRoot;

        public int index;

        [HideInInspector]
    	public DragObject drag;///<拖动的脚本
    	/// <summary>
    	/// Duration in seconds used by Show and Hide.
    	/// </summary>
    	protected float tweenTime = 1.2f; // 动画过渡时间
        public ParticleSystem particle; // 跟随的粒子

        /// <summary>
        /// Only tools marked as right-side get the iPhone X shift of showPos in Awake.
        /// </summary>
        public bool isRight = true;

        [Header("显示的位置")]
        public Vector3 showPos = Vector3.zero;
        [Header("隐藏的位置")]
        public Vector3 hidePos = Vector3.zero;
        [HideInInspector]
        public Vector3 originPos = Vector3.zero;

    	public delegate bool EventTouch(SpaTool item);
        public delegate bool Eventmoving(SpaTool item, PointerEventData data);
    	public event Eventmoving dragTouchBegin;
    	public event Eventmoving dragMoving;
    	public event EventTouch dragMoveEnd;
    	public event EventTouch dragTouchEnd;
    	public event EventTouch dragGoBack;
        public event EventTouch specialGobak;

        private void Awake()
        {
            // On iPhone X series devices showPos.x drops by 50, e.g. 200 becomes 150; hidePos is
            // unchanged.
            if (isRight && PBase.IsIphoneXSeries())
            {
                showPos -= new Vector3(50, 0, 0);
            }
            bgRoot = WJUtils.FindGameObjectByName(gameObject, "BgRoot");
            controlRoot = WJUtils.FindGameObjectByName(gameObject, "ControlRoot");
    		// Awake needs a ControlRoot with a DragObject beneath it; only the first DragObject
    		// found is wired.
    		drag = controlRoot.GetComponentInChildren<DragObject>();
    		drag.NoTouchEffect = true;
    		drag.OnTouchBeginData += OnDragBegin;
    		drag.OnMovingData += OnDragMoving;
    		drag.OnMoveEnd += OnDragMoveEnd;
    		drag.OnTouchEnd += OnDragEnd;
    		drag.OnGoBack += OnGoback;
            drag.OnSpecialGoBack += OnReturnBack;
            // Captured in Awake, before any drag can move the control.
            originPos = drag.transform.localPosition;
        }

        /// <summary>
        /// Blocks or allows input by toggling raycasts on the drag's graphic while leaving it
        /// visible; nothing happens if it has no MaskableGraphic.
        /// </summary>
        public void SetEnable(bool isEnable)
        {
            if (drag.GetComponent<MaskableGraphic>())
            {
                drag.GetComponent<MaskableGraphic>().raycastTarget = isEnable;
            }
        }

    	/// <summary>
    	/// Each handler returns false whatever the listeners return, and their return values are
    	/// discarded.
    	/// </summary>
    	protected bool OnDragBegin(DragObject sender, PointerEventData data)
    	{
    		if (dragTouchBegin != null)
    		{
    			dragTouchBegin(this, data);
    		}
    		return false;
    	}

        protected bool OnDragMoving(DragObject sender, PointerEventData delta)
    	{
    		if (dragMoving != null)
    		{
    			dragMoving(this, delta);
    		}
    		return false;
    	}

    	protected bool OnDragMoveEnd(DragObject sender)
    	{
    		if (dragMoveEnd != null)
    		{
    			dragMoveEnd(this);
    		}
    		return false;
    	}

    	protected bool OnDragEnd(DragObject sender)
    	{
    		if (dragTouchEnd != null)
    		{
    			dragTouchEnd(this);
    		}
    		return false;
    	}

    	protected bool OnGoback(DragObject sender)
    	{
    		if (dragGoBack != null)
    		{
    			dragGoBack(this);
    		}
            return false;
    	}

        protected bool OnReturnBack(DragObject sender)
        {
            if (specialGobak != null)
            {
                specialGobak(this);
            }
            return false;
        }

        /// <summary>视图移动到显示位置</summary>
        public void Show(ED_Void callBack = null)
        {
            // The sound starts only if it is not already playing, so repeated Show calls do not
            // stack it.
            if (!Common.IsPlaySoundEffect("general:014"))
            {
                Common.PlaySoundEffect("general:014");
            }
            RectTransform trans = gameObject.GetComponent<RectTransform>();
            DOTween.To(() => trans.anchoredPosition3D, (Vector3 pos) => trans.anchoredPosition3D = pos, showPos, tweenTime).SetEase(Ease.InBack).OnComplete(delegate()
            {
                if (callBack != null)
                {
                    callBack();
                }
            });
        }
        /// <summary>视图移动到隐藏位置</summary>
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
        /// 播放道具动画
        /// </summary>
        public void TweenAnimation(bool isPlay)
        {
            // Needs a TweenScale on this object. Starting first tweens the scale to the TweenScale
            // start value over 0.5 s, then enables the TweenScale so its animation begins from
            // there.
            TweenScale scale = gameObject.GetComponent<TweenScale>();
            if (isPlay)
            {
                if (!scale.enabled)
                {
                    // The tween's id is the object name, so a second start or a stop can kill the
                    // pending scale tween.
                    DOTween.Kill(gameObject.name);
                    DOTween.To(() => transform.localScale, (Vector3 sc) => transform.localScale = sc, scale.from, 0.5f).OnComplete(delegate()
                    {
                        scale.enabled = true;
                        scale.DoMove(null);
                    }).SetId(gameObject.name);
                }
            }
            else
            {
                // Stopping acts only while TweenScale is enabled: it is disabled and stopped, the
                // named tween is killed and the scale resets to one.
                if (scale.enabled)
                {
                    scale.enabled = false;
                    scale.Stop();
                    DOTween.Kill(gameObject.name);
                    transform.localScale = Vector3.one;
                }
            }
        }
    }
}
