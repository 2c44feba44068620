/*
 * Sets up up to three brush children, wraps each in a DragObject, and re-raises that object's
 * touch, move, end and return callbacks as this component's own events. Start collects the
 * brushes, attaches particles, wires the drag callbacks and hides the drag objects, then records
 * their start pose. ChangeBrush picks which brush is current and shown. SetOtherParents moves the
 * current brush under another object, or tweens it back home. The recorded pose in
 * originPos/originRot is what every return tween aims at.
 */
using DG.Tweening;
using TORVILOR;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class NailBrush : MonoBehaviour
{
    [Header("显示的位置")] public Vector3 showPos = Vector3.zero;
    [Header("隐藏的位置")] public Vector3 hidePos = Vector3.zero;
    public P014Scene scene;

    /// <summary>
    /// Currently selected brush; ChangeBrush and SetOtherParents act on it.
    /// </summary>
    public BrushData originBrush;

    public float tweenTime;

    private bool haveFinish;

    public bool HaveFinish
    {
        get { return haveFinish; }
        set { haveFinish = value; }
    }


    protected string particlePath;
    public FingerTip3D mfingerTip;

    public delegate void OnTouchBrush(NailBrush sender);

    public event OnTouchBrush ontouchEnd;
    public event OnTouchBrush onReturn;

    public delegate void OnTouchBrushData(NailBrush sender, PointerEventData data);

    public event OnTouchBrushData ontouchBegin;
    public event OnTouchBrushData onMoving;

    protected System.Collections.Generic.List<BrushData> brushList =
        new System.Collections.Generic.List<BrushData>();

    void Start()
    {
        // Chosen from whether the parent is named "Bowl".
        particlePath = transform.parent.name.Equals("Bowl") ? "gfx147_mbrush0" : "gfx148_cream0";
        P015Scene p010 = GameObject.Find("PBase").GetComponent<P015Scene>();
        // Looks up brush01 to brush03; missing ones are skipped, but at least one must exist
        // because brushList[0] is read next.
        for (int i = 1; i < 4; i++)
        {
            var data = GetBrush(i);
            if (data != null)
            {
                brushList.Add(data);
                data.particle =
                    Common.ShowParticles("Particles/p014_Nailshop/gfx141_paperp", data.collisionPos, -1f, false);
            }
        }

        originBrush = brushList[0];
        for (int i = 0; i < brushList.Count; i++)
        {
            DragObject dragObject = brushList[i].brush.GetComponent<DragObject>();
            if (!dragObject)
            {
                dragObject = brushList[i].brush.AddComponent<DragObject>();
            }

            // haveGoBack is turned off here; releases and returns are handled through
            // OnSpecialGoBack and SetOtherParents instead.
            dragObject.haveGoBack = false;
            dragObject.NoTouchEffect = true;

            dragObject.OnTouchBeginData += OnTouchBeginBrush;
            dragObject.OnMovingData += OnTouchMovingBrush;
            dragObject.OnTouchEnd += OnTouchEndBrush;
            dragObject.OnSpecialGoBack += OnReturnBack;

            // Drag objects start hidden; ChangeBrush and SetOtherParents activate the BrushData
            // objects that hold them.
            dragObject.gameObject.SetActive(false);
        }

        // Runs after wiring, so the recorded pose is the one from scene setup.
        GetOriginInfo();

        mfingerTip = gameObject.GetComponentInChildren<FingerTip3D>();
    }

    #region 当笔按下

    /// <summary>
    /// Stops the current brush's idle tween and hides the finger hint before listeners react to the
    /// grab.
    /// </summary>
    protected bool OnTouchBeginBrush(DragObject sender, PointerEventData data)
    {
        originBrush.TweenAnimation(false);
        mfingerTip.EnbaleTip = false;
        if (ontouchBegin != null)
        {
            ontouchBegin(this, data);
        }

        return false;
    }

    #endregion

    #region 当笔离开

    protected bool OnTouchEndBrush(DragObject sender)
    {
        if (ontouchEnd != null)
        {
            ontouchEnd(this);
        }

        return false;
    }

    #endregion

    #region 当笔移动

    protected bool OnTouchMovingBrush(DragObject sender, PointerEventData data)
    {
        if (onMoving != null)
        {
            onMoving(this, data);
        }

        return false;
    }

    #endregion

    #region 当笔回去时

    /// <summary>
    /// Tweens the dragged object's BrushData over 0.5 s toward its recorded pose; onReturn fires
    /// only once the rotation tween completes.
    /// </summary>
    public bool OnReturnBack(DragObject sender)
    {
        var brush = sender.GetComponent<BrushData>();
        brush.transform.DOMove(brush.originPos, 0.5f);
        brush.transform.DOLocalRotate(brush.originRot, 0.5f).OnComplete(() =>
        {
            if (onReturn != null)
            {
                onReturn(this);
            }
        });

        return false;
    }

    #endregion

    #region 显示与隐藏

    /// <summary>
    /// 显示
    /// </summary>
    public void Show(ED_Void callBack = null)
    {
        // Only toggles active state; callBack is not used.
        gameObject.SetActive(true);
    }

    public void Hide(ED_Void callBack = null)
    {
        gameObject.SetActive(false);
    }

    #endregion

    //设置手指提示指向
    public void SetBrushFingerTarget(Vector3 pos)
    {
        mfingerTip.SetTarget(pos);
    }

    #region 更改笔刷

    /// <summary>
    /// Exactly the brush whose index matches is shown and made current; if none matches, all are
    /// hidden and originBrush keeps its old value.
    /// </summary>
    public void ChangeBrush(int index, int iconIndex = 0)
    {
        for (int i = 0; i < brushList.Count; i++)
        {
            if (brushList[i].index == index)
            {
                brushList[i].gameObject.SetActive(true);
                originBrush = brushList[i];
            }
            else
            {
                brushList[i].gameObject.SetActive(false);
            }
        }

        if (index == 1 || index == 2)
        {
            // The sprite name is a prefix plus a two-digit icon number, e.g. index 2 with
            // iconIndex 3 gives "p014_paperp03".
            string ss = index == 1 ? "p014_colorp" : "p014_paperp";
            Image brushIcon = WJUtils.FindComponent<Image>(originBrush.gameObject, "brushCon");
            brushIcon.sprite = GameUtils.GetAtlasByType("NailShop").GetSprite(ss+iconIndex.ToString().PadLeft(2, '0'));
        }
        // The hint and idle tween restart only if the drag object is already active; the hint is
        // shown only when the camera state's name starts with "Hand".
        if (originBrush.brush.activeSelf)
        {
            scene.SetBrushFingerTarget();
            if (scene.GetCameraState().ToString().StartsWith("Hand"))
            {
                mfingerTip.EnbaleTip = true;
            }
            // Kills running tweens first so the restarted idle tween does not stack on an old one.
            originBrush.transform.DOKill();
            originBrush.TweenAnimation(true);
        }
    }

    #endregion

    /// <summary>
    /// A non-null parent attaches the brush there at its origin and disables raycasts so it cannot
    /// be grabbed again. Null returns it home unless it is already a child of this object.
    /// </summary>
    public void SetOtherParents(GameObject parent = null)
    {
        originBrush.gameObject.SetActive(true);
        if (parent)
        {
            mfingerTip.EnbaleTip = false;
            originBrush.TweenAnimation(false);
            originBrush.brush.transform.parent = parent.transform;
            originBrush.brush.transform.localPosition = Vector3.zero;
            originBrush.brush.GetComponent<Image>().raycastTarget = false;
        }
        else if (originBrush.brush.transform.parent != transform)
        {
            originBrush.particle.Stop();
            // Reparenting happens before the world-space DOMove, so the tween targets the recorded
            // world position. Raycasts are re-enabled only when the rotation tween completes.
            originBrush.brush.transform.parent = transform;
            originBrush.brush.transform.DOMove(originBrush.originPos, 0.5f);
            originBrush.brush.transform.DOLocalRotate(originBrush.originRot, 0.5f).OnComplete(() =>
            {
                originBrush.brush.GetComponent<Image>().raycastTarget = true;
                originBrush.transform.DOKill();
                originBrush.TweenAnimation(true);
                if (onReturn != null)
                {
                    onReturn(this);
                }
            });
        }
    }

    /// <summary>
    /// 获取初始化位置信息
    /// </summary>
    public void GetOriginInfo()
    {
        for (int i = 0; i < brushList.Count; i++)
        {
            // Position is stored in world space for DOMove, and rotation in local space for
            // DOLocalRotate.
            brushList[i].originPos = brushList[i].brush.transform.position;
            brushList[i].originRot = brushList[i].brush.transform.localEulerAngles;
        }
    }

    private BrushData GetBrush(int index)
    {
        // Searches all descendants by name, e.g. index 2 looks for "brush02"; the object is kept
        // only if it carries BrushData.
        var brush = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "brush0" + index);
        if (brush != null && brush.GetComponent<BrushData>())
        {
            return brush.GetComponent<BrushData>();
        }

        return null;
    }
}
