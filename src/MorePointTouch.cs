/*
 * Pinch-zooms this scroll view while keeping single-finger panning from fighting the pinch. Drag
 * callbacks are dropped while more than one touch is down. The first single-touch drag after a
 * pinch restarts the drag. Update reads two-finger spread each frame, rescales this object's
 * RectTransform within (1, 2.5) and clamps its position to the zoomed content.
 */
using DG.Tweening;
using TORVILOR;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class MorePointTouch : ScrollRect
{

    /// <summary>
    /// Touch count seen during the last multi-touch drag; a value above 1 means a pinch just ended.
    /// </summary>
    int touchNum = 0;
    /// <summary>
    /// Finger separation on each axis from the previous frame, used as the pinch baseline.
    /// </summary>
    float preX, preY;


    public override void OnBeginDrag(PointerEventData eventData)
    {
        if (Input.touchCount > 1)
        {
            return;
        }
        base.OnBeginDrag(eventData);
    }

    public override void OnDrag(PointerEventData eventData)
    {
        if (Input.touchCount > 1)
        {
            touchNum = Input.touchCount;
            return;
        }
        // Restarting the drag here resets the drag origin, so panning does not jump by however far
        // the finger travelled during the pinch.
        if (Input.touchCount == 1 && touchNum > 1)
        {
            touchNum = Input.touchCount;
            base.OnBeginDrag(eventData);
            return;
        }
        base.OnDrag(eventData);
    }

    void Update()
    {
        // 如果触点数量为2
        if (Input.touchCount == 2)
        {
            Touch touch0 = Input.GetTouch(0);
            Touch touch1 = Input.GetTouch(1);

            Vector3 vt0 = touch0.position;
            Vector3 vt1 = touch1.position;

            // 触点距
            float tmpX = Mathf.Abs(vt0.x - vt1.x);
            float tmpY = Mathf.Abs(vt0.y - vt1.y);

            // A newly landed finger only sets the baseline, so no delta is measured against stale
            // separation.
            if (touch0.phase == TouchPhase.Began ||
                touch1.phase == TouchPhase.Began)
            {
                preX = tmpX;
                preY = tmpY;
                return;
            }

            if (touch0.phase == TouchPhase.Moved &&
                touch1.phase == TouchPhase.Moved)
            {
                // Spread change is normalised by a quarter of the width. For example, width 800
                // gives 200, so a 40 px wider spread adds 0.2, and scale 1.2 becomes 1.4.
                RectTransform currectTra = gameObject.GetComponent<RectTransform>();
                // 倍率
                float magnification = (tmpX + tmpY - preX - preY) / (currectTra.rect.width * 0.25f)
                     + currectTra.localScale.x;

                // Out-of-range scales are rejected, but the baseline still advances so the next
                // frame's delta stays small.
                if (magnification <= 1 || magnification >= 2.5f)
                {
                    preX = tmpX;
                    preY = tmpY;
                    return;
                }

                // With 1.2 to 1.4, the ratio is about 1.167; the position is scaled by it so the
                // offset grows with the zoom.
                float changeTimes = magnification / currectTra.localScale.x;
                currectTra.localScale = new Vector3(magnification, magnification, 0);

                // 设置位置
                float limitX = content.rect.width * magnification / 2f - viewRect.rect.width / 2f;
                // Content 1000 wide at 1.4 in an 800 viewport gives a limit of 700 − 400 = 300, so
                // x is clamped to [-300, 300].
                float minMoveX = -limitX;
                float limitY = content.rect.height * magnification / 2f - viewRect.rect.height / 2f;
                float minMoveY = -limitY;
                Vector3 pos = currectTra.localPosition * changeTimes;

                if (pos.x > limitX)
                    pos.x = limitX;
                else if (pos.x < minMoveX)
                    pos.x = minMoveX;

                if (pos.y > limitY)
                    pos.y = limitY;
                else if (pos.y < minMoveY)
                    pos.y = minMoveY;

                currectTra.localPosition = pos;
            }

            preX = tmpX;
            preY = tmpY;
        }
    }
}
