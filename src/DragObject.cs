/*
 * Makes a UI element or a 3D object draggable by pointer and republishes each pointer phase as its
 * own events. Awake decides between 2D and 3D by looking for a Canvas in the parents. It then
 * records a home transform and subscribes its handlers to the GameObject's shared
 * EventTriggerListener. A press re-records home if the object has moved. A drag eases the object
 * toward the pointer with short DOTween moves. A drag end either tweens the object back home or
 * raises OnSpecialGoBack, and a click plays a scale pulse. While the return tween runs, the
 * raycast target or collider is switched off, and it is switched back on when the tween completes.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;

public class DragObject : MonoBehaviour
{
    public delegate bool EventClick(DragObject sender);
    public delegate bool EventGoBack(DragObject sender);
    public delegate bool EventMoveBegin(DragObject sender);
    public delegate bool EventMoveEnd(DragObject sender);
    public delegate bool EventMoving(DragObject sender, Vector2 delta);
    public delegate bool EventMovingData(DragObject sender, PointerEventData delta);
    public delegate bool EventTouchBegin(DragObject sender);
    public delegate bool EventTouchData(DragObject sender, PointerEventData delta);
    public delegate bool EventTouchEnd(DragObject sender);
    /// <summary>
    /// When true, DoTouchToolEffect returns at once, so clicks still raise their events but produce
    /// no scale pulse.
    /// </summary>
    public bool NoTouchEffect;

    public int Tag = 0;
    /// <summary>
    /// When true, each drag step kills the transform's running tweens before starting its 0.15 s
    /// move, so only the latest target is chased. When false, the moves overlap.
    /// </summary>
    public bool isKillLastDoTween;
    protected Vector3 mStartPos;
    protected Quaternion mStartRotation;
    protected Vector3 mStartScale;
    protected bool mIsGobackEnd;
    public Vector3 TouchEffectPositionBy = new Vector3(0, 0, 0);
    /// <summary>
    /// Added to currentScale at the peak of the click pulse; with the defaults a scale of 1 grows
    /// to 1.1 over 0.15 s and returns over the next 0.15 s.
    /// </summary>
    public Vector3 TouchEffectScaleBy = new Vector3(0.1f, 0.1f, 0.1f);
    public Vector3 TouchEffectRotationBy = new Vector3(0, 0, 0);
    /// <summary>
    /// Used both as the length of the return tween and as the total length of the click pulse,
    /// which is split into two halves.
    /// </summary>
    public float EffectDuration = 0.3f;
    public bool CanDragMove = true;
    public Ease TouchEffectEaseType = Ease.Linear;
    protected EventTriggerListener listener;

    /// <summary>
    /// Taken from localScale in Awake. The click pulse always starts from and ends at this value,
    /// independent of StartScale.
    /// </summary>
    protected Vector3 currentScale = Vector3.one;
    protected bool isGobacking;
    /// <summary>
    /// Chooses what a drag end does: tween home via GoBack, or leave the object where it was
    /// dropped and raise OnSpecialGoBack instead.
    /// </summary>
    public bool haveGoBack = true;
    /// <summary>
    /// Picks the drag math (RectTransform plane versus Camera.main projection) and whether
    /// SetEnabled toggles a MaskableGraphic or a BoxCollider.
    /// </summary>
    protected bool is2D = true;

     #region 开放API
    public Vector3 StartPos
    {
        get
        {
            return this.mStartPos;
        }
        set
        {
            this.mStartPos = value;
        }
    }
    public Quaternion StartRotation
    {
        get
        {
            return this.mStartRotation;
        }
        set
        {
            this.mStartRotation = value;
        }
    }
    public Vector3 StartScale
    {
        get
        {
            return this.mStartScale;
        }
        set
        {
            this.mStartScale = value;
        }
    }
    public EventTriggerListener Listener
    {
        get { return listener; }
    }
    #endregion
    #region 事件
    public event EventTouchBegin OnTouchBegin;
    public event EventTouchData OnTouchBeginData;
    public event EventTouchEnd OnTouchEnd;
    public event EventTouchData OnTouchEndData;
    public event EventMoveBegin OnMoveBegin;
    public event EventTouchData OnMoveBeginData;
    public event EventMoveEnd OnMoveEnd;
    public event EventTouchData OnMoveEndData;
    public event EventMoving OnMoving;
    public event EventMovingData OnMovingData;
    public event EventGoBack OnGoBack;
    public event EventGoBack OnSpecialGoBack;
    public event EventClick OnClick;
    public event EventTouchData OnClickData;

    #endregion

    public virtual void OnClickk(GameObject go, PointerEventData eventData)
    {
        if (OnClick != null) { OnClick(this); }
        if (OnClickData != null) { OnClickData(this, eventData); }
        DoTouchToolEffect();
    }

    /// <summary>
    /// Saving on press means that an object left away from home (for example, after a drop with
    /// haveGoBack false) adopts its current spot as the new home.
    /// </summary>
    public virtual void OnBeginTouch(GameObject go, PointerEventData eventData)
    {
        SaveCurrentTransform();
        if (OnTouchBegin != null) { OnTouchBegin(this); }
        if (OnTouchBeginData != null) { OnTouchBeginData(this, eventData); }
    }

    public virtual void OnEndTouch(GameObject go, PointerEventData eventData)
    {

        if (OnTouchEnd != null) { OnTouchEnd(this); }
        if (OnTouchEndData != null) { OnTouchEndData(this, eventData); }
    }

    public virtual void OnBeginMove(GameObject go, PointerEventData eventData)
    {
        if (OnMoveBegin != null) { OnMoveBegin(this); }
        if (OnMoveBeginData != null) { OnMoveBeginData(this, eventData); }
    }

    public virtual void OnEndMove(GameObject go, PointerEventData eventData)
    {
        if (OnMoveEnd != null) { OnMoveEnd(this); }
        if (OnMoveEndData != null) { OnMoveEndData(this, eventData); }
        if (haveGoBack)
        {
            GoBack(EffectDuration, 0);
        }
        else
        {
            if (OnSpecialGoBack != null) { OnSpecialGoBack(this); }
        }

		
    }

    /// <summary>
    /// Subscribers run before SetTargetPosition, so during their call they still see the position
    /// from before this drag step.
    /// </summary>
    public virtual void OnMoviing(GameObject go, PointerEventData eventData)
    {
        if (OnMoving != null) { OnMoving(this, eventData.delta); }
        if (OnMovingData != null) { OnMovingData(this, eventData); }
        SetTargetPosition(eventData);
    }

    protected virtual void OnGoback(GameObject go)
    {
        if (OnGoBack != null) { OnGoBack(this); }
    }

    #region 相关方法
    void Awake()
    {
        mIsGobackEnd = true;
        mStartPos = Vector3.zero;
        // Starts from the current local rotation. SaveCurrentTransform below replaces it
        // only when the object sits more than 0.1 from the origin.
        mStartRotation = this.transform.localRotation;
        mStartScale = Vector3.one;
        currentScale = this.transform.localScale;
        // GetComponentInParent also checks this GameObject, so a Canvas on the object itself
        // counts as 2D.
        if(GPFUtils.FindInParents<Canvas>(this.gameObject)==null)
        {
            is2D = false;
        }
        if(is2D)
        {
            Debug.Log("This is 2D");
        }
        // Because mStartPos is zero at this point, an object within 0.1 of its local origin keeps
        // Vector3.one as its home scale, whatever its real scale is.
        SaveCurrentTransform();
        InitEvent();
        SuperAwake();
    }

    protected void InitEvent()
    {
        // Get reuses an existing listener, so these handlers join delegates that other components
        // may share. Each call adds them again, so it should follow a removal to keep a single
        // subscription.
        listener = EventTriggerListener.Get(this.gameObject);
        listener.onClick += OnClickk;
        listener.onDown += OnBeginTouch;
        listener.onUp += OnEndTouch;
        listener.onBeginDrag += OnBeginMove;
        listener.onEndDrag += OnEndMove;
        listener.onDrag += OnMoviing;
    }

    /// <summary>
    /// Besides running on destruction, this is also called by SetFalse to detach the handlers while
    /// the object stays alive.
    /// </summary>
    public void OnDestroy()
    {
       

        listener.onClick -= OnClickk;
        listener.onDown -= OnBeginTouch;
        listener.onUp -= OnEndTouch;
        listener.onBeginDrag -= OnBeginMove;
        listener.onEndDrag -= OnEndMove;
        listener.onDrag -= OnMoviing;
    }

    protected virtual void SuperAwake()
    {
        
    }
    /// <summary>
    /// 存常用数据
    /// </summary>
    public void SaveCurrentTransform()
    {
        // The threshold is 0.1 in local units. An object moved from (0,0,0) to (0.05,0,0) keeps
        // its old home; one moved to (0.2,0,0) replaces all three stored values.
        if (Vector3.Distance(this.StartPos, this.gameObject.transform.localPosition) > 0.1f)
        {
            this.StartPos = this.gameObject.transform.localPosition;
            this.StartRotation = this.gameObject.transform.localRotation;
            this.StartScale = this.gameObject.transform.localScale;
        }
    }


    /// <summary>
    /// 设置开始位置
    /// </summary>
    public void SetStartTransform(Vector3 startPos, Quaternion startRotation, Vector3 startScale)
    {
        this.StartPos = startPos;
        this.StartRotation = startRotation;
        this.StartScale = startScale;
    }

    /// <summary>
    /// 回归
    /// </summary>
    public void GoBack()
    {
        GoBack(this.EffectDuration, 0f);
    }

    public void GoBack(float duration,float delay)
    {
        // Stops drag moves and any click pulse still running, so they do not fight the return
        // tweens for the same transform.
        DOTween.Kill(transform);
        // Disables hit-testing so the object cannot be grabbed while it is in flight.
        SetEnabled(false);
        isGobacking = true;
        this.transform.DOLocalMove(mStartPos, duration).SetDelay(delay);
        this.transform.DOLocalRotateQuaternion(mStartRotation, duration).SetDelay(delay);
        // Only the scale tween carries OnComplete. All three tweens share the same duration and
        // delay, so it fires when the whole return finishes, then restores hit-testing and raises
        // OnGoBack.
        DOTween.To(() => this.transform.localScale, sc => this.transform.localScale = sc, mStartScale, duration).SetDelay(delay).OnComplete(
            () =>
            {
                isGobacking = false;
                SetEnabled(true);
                OnGoback(gameObject);
            });
    }

    protected void DoTouchToolEffect()
    {
        if (NoTouchEffect)
        {
            return;
        }
        DOTween.Kill(this.transform);
        // Snapping back to currentScale first keeps rapid clicks from stacking. Without it, a
        // click at scale 1.05 mid-pulse would grow the object to 1.15.
        this.transform.localScale = currentScale;
        // SetEase applies to the growing half only; the shrinking half is created inside
        // OnComplete and uses DOTween's default ease.
        DOTween.To(() => this.transform.localScale, sc => this.transform.localScale = sc, this.transform.localScale + this.TouchEffectScaleBy, EffectDuration / 2).OnComplete(() =>
        {
            DOTween.To(() => this.transform.localScale, sc => this.transform.localScale = sc, currentScale, EffectDuration / 2);
        }).SetEase(TouchEffectEaseType);
    }

    public void SetTargetPosition(PointerEventData eventData)
    {
        if(!CanDragMove)
        {
            return;
        }
        if (is2D)
        {
            RectTransform rectTran = this.gameObject.GetComponent<RectTransform>();
            Vector3 mWorldPos;
            // Projects the screen point onto the rectangle's plane using the press camera. If the
            // projection fails, this step does not move the object.
            if (RectTransformUtility.ScreenPointToWorldPointInRectangle(rectTran, eventData.position, eventData.pressEventCamera, out mWorldPos))
            {
                if(isKillLastDoTween)
                {
                    rectTran.transform.DOKill();
                }
                rectTran.transform.DOMove(mWorldPos, 0.15f);
            }
            
        }
        else
        {
            Transform parent = transform;
            Camera camera = Camera.main;
            Vector3 cameraToObject = parent.position - camera.transform.position;
            // Takes the object's depth along the camera's forward axis, so the drag point stays on
            // a plane through the object parallel to the view. For example, an object 10 units
            // ahead gets z = 10.
            float distance = Vector3.Dot(cameraToObject, camera.transform.forward);
            // This path reads Input.mousePosition rather than eventData.position.
            Vector3 toDrap = camera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, distance));
            if(isKillLastDoTween)
            {
                parent.transform.DOKill();
            }
            parent.transform.DOMove(toDrap, 0.15f);

        }
    }

    /// <summary>
    /// Toggles only hit-testing, not visibility; in 3D only a BoxCollider is affected.
    /// </summary>
    public void SetEnabled(bool enable)
    {
        if (is2D)
        {
            MaskableGraphic g = this.GetComponent<MaskableGraphic>();
            if (g)
            {
                g.raycastTarget = enable;
            }
        }
        else
        {
            BoxCollider b = this.GetComponent<BoxCollider>();
            if (b)
            {
                b.enabled = enable;
            }
        }
    }
    /// <summary>
    /// With true, it detaches the handlers and plays out the end of a drag in order: move-end
    /// events, then the return or OnSpecialGoBack, then touch-end events. With false, it only
    /// re-subscribes the handlers.
    /// </summary>
    public void SetFalse(PointerEventData eventData , bool isFalse = true)
    {
        if(isFalse)
        {
            OnDestroy();
            if (OnMoveEnd != null) { OnMoveEnd(this); }
            if (OnMoveEndData != null) { OnMoveEndData(this, eventData); }
            if (haveGoBack)
            {
                GoBack(EffectDuration, 0);
            }
            else
            {
                if (OnSpecialGoBack != null) { OnSpecialGoBack(this); }
            }

            if (OnTouchEnd != null) { OnTouchEnd(this); }
            if (OnTouchEndData != null) { OnTouchEndData(this, eventData); }
        }
        else
        {
            InitEvent();
        }
    }

    #endregion
}
