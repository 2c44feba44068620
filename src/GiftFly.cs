/*
 * Flies a gift icon across the UI from an off-screen left marker to an off-screen right marker
 * while it bobs up and down. Tapping it opens the discount store. Awake places the markers and
 * parks the icon at the left one. Setting CanFly to true starts a flight. Fly, the completion
 * callback and Reset share the isFlying flag and the tween ids "Y" and "X". Nothing flies once the
 * in-app purchase is made.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;
using TORVILOR;
public class GiftFly : MonoBehaviour
{
    protected Camera uiCamera;

    public DragObject fly;
    protected GameObject left;
    protected GameObject right;

    private bool isFlying = false;
    protected bool canFly = false;
    [Header("上下浮动的范围")]
    public float upDownValue = 50;
    [Header("上下浮动的时间")]
    public float upDownTime = 1.5f;

    [Header("从左飞到右的总时间")]
    public float grossTime = 15;

    protected Vector3 leftPos = Vector3.zero;
    protected Vector3 rightPos = Vector3.zero;


    public bool CanFly
    {
        // A flight starts only on a change to true, when no flight is running, and when
        // MainScene.canFlyGift allows it. Setting false does not stop a flight in progress.
        set {
            canFly = value;
            if(value && !isFlying && MainScene.canFlyGift)
            {
                Fly();
            }
        }
        get { return canFly; }
    }
    
    void Awake()
    {
        uiCamera = GameObject.Find("UI Root/Camera").GetComponent<Camera>();

        fly = WJUtils.FindComponent<DragObject>(this.gameObject, "Fly");
        left = WJUtils.FindGameObjectByNameInAllChildren(this.gameObject, "left");
        right = WJUtils.FindGameObjectByNameInAllChildren(this.gameObject, "right");


        // The markers sit 200 units beyond each half of the screen. On a 1080-wide screen that
        // gives x = -740 and x = 740.
        float halfScreenWidth = Screen.width / 2f;

        // The left marker is raised by upDownValue, and the Y tween then falls by twice that
        // amount. With the default 50, the icon bobs across 100 units.
        leftPos = new Vector3(-halfScreenWidth - 200, upDownValue, 0);
        rightPos = new Vector3(halfScreenWidth + 200, 0, 0);

        left.GetComponent<RectTransform>().anchoredPosition3D = leftPos;
        right.GetComponent<RectTransform>().anchoredPosition3D = rightPos;

        Reset();
        fly.OnTouchBeginData += new DragObject.EventTouchData(OnClickFly);
    }


    public void Fly()
    {
        if(Common.IsInAppPurchased())
        {
            return;
        }
        Reset();

        float fixedY = fly.transform.localPosition.y;
        isFlying = true;
        // The Y tween loops forever as a yoyo, so it only ends when the X tween's completion kills
        // all tweens on the transform, or when Reset runs.
        fly.transform.DOLocalMoveY(fixedY - upDownValue * 2, upDownTime).SetEase(Ease.InOutSine).SetLoops(-1, LoopType.Yoyo).SetId("Y");

        fly.transform.DOLocalMoveX(right.transform.localPosition.x, grossTime).OnComplete(()=> {
            isFlying = false;
            fly.transform.DOKill();
        }).SetId("X");
    }



    public void Reset()
    {
        // Tweens are killed both by target and by id. Killing by id also stops any other tween in
        // the project that uses the ids "Y" or "X".
        fly.transform.DOKill();
        DOTween.Kill("Y");
        DOTween.Kill("X");
        fly.transform.localPosition = left.transform.localPosition;
        isFlying = false;

    }

   protected bool OnClickFly(DragObject sender, PointerEventData data)
   {
       // The icon is sent back to the start before the purchase check, so a tap always ends the
       // current flight.
       Reset();
        if (Common.IsInAppPurchased() )
        {
            return false;

        }
       DiscountStore.CreateDiscountStore();
       return false;
   }
}
