// Stand-in for UnityEngine.UI's ScrollRect: drags move the content inside the viewport (clamped), normalized positions computed from the rects.
using System;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ScrollRect : UIBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        private RectTransform m_Content;
        private RectTransform m_Viewport;
        private bool m_Dragging;
        private Vector2 m_DragStartCursor;
        private Vector2 m_DragStartContentMin;

        public RectTransform content
        {
            get { return m_Content; }
            set { m_Content = value; }
        }

        public RectTransform viewport
        {
            get { return m_Viewport; }
            set { m_Viewport = value; }
        }

        // Content moves horizontally always, vertically only while this is on.
        public bool vertical { get; set; } = true;

        // The rect the content scrolls in: the viewport, or the scroll rect's own rect without one.
        protected RectTransform viewRect
        {
            get
            {
                if (m_Viewport != null)
                {
                    return m_Viewport;
                }
                return transform as RectTransform;
            }
        }

        // (0,0) shows the content's bottom-left corner, (1,1) its top-right.
        public Vector2 normalizedPosition
        {
            get { return new Vector2(GetNormalized(0), GetNormalized(1)); }
            set
            {
                SetNormalized(0, value.x);
                SetNormalized(1, value.y);
            }
        }

        public float horizontalNormalizedPosition
        {
            get { return GetNormalized(0); }
            set { SetNormalized(0, value); }
        }

        public float verticalNormalizedPosition
        {
            get { return GetNormalized(1); }
            set { SetNormalized(1, value); }
        }

        public virtual void OnBeginDrag(PointerEventData eventData)
        {
            if (!IsActive() || m_Content == null)
            {
                return;
            }
            Vector2 cursor;
            if (!RectTransformUtility.ScreenPointToLocalPointInRectangle(viewRect, eventData.position, eventData.pressEventCamera, out cursor))
            {
                return;
            }
            Vector2 min, max;
            ContentBounds(out min, out max);
            m_DragStartCursor = cursor;
            m_DragStartContentMin = min;
            m_Dragging = true;
        }

        // Moves the content with the pointer (on the enabled axes), keeping the viewport covered.
        public virtual void OnDrag(PointerEventData eventData)
        {
            if (!m_Dragging || !IsActive() || m_Content == null)
            {
                return;
            }
            Vector2 cursor;
            if (!RectTransformUtility.ScreenPointToLocalPointInRectangle(viewRect, eventData.position, eventData.pressEventCamera, out cursor))
            {
                return;
            }
            Vector2 moved = cursor - m_DragStartCursor;
            Vector2 min, max, viewMin, viewMax;
            ContentBounds(out min, out max);
            ViewBounds(out viewMin, out viewMax);
            Vector2 step = Vector2.zero;
            step.x = ClampedMin(m_DragStartContentMin.x + moved.x, min.x, max.x - min.x, viewMin.x, viewMax.x) - min.x;
            if (vertical)
            {
                step.y = ClampedMin(m_DragStartContentMin.y + moved.y, min.y, max.y - min.y, viewMin.y, viewMax.y) - min.y;
            }
            MoveContent(step);
        }

        public virtual void OnEndDrag(PointerEventData eventData)
        {
            m_Dragging = false;
        }

        // Where the content's low edge may go: anywhere that keeps the view covered; content no
        // larger than the view stays where it is.
        private static float ClampedMin(float wanted, float current, float size, float viewLo, float viewHi)
        {
            if (size <= viewHi - viewLo)
            {
                return current;
            }
            return Math.Clamp(wanted, viewHi - size, viewLo);
        }

        private float GetNormalized(int axis)
        {
            float lo, viewLo;
            float hidden = Hidden(axis, out lo, out viewLo);
            if (hidden <= 0f)
            {
                return 0f;
            }
            return (viewLo - lo) / hidden;
        }

        private void SetNormalized(int axis, float value)
        {
            float lo, viewLo;
            float hidden = Hidden(axis, out lo, out viewLo);
            if (hidden <= 0f)
            {
                return;
            }
            float shift = (viewLo - value * hidden) - lo;
            if (Math.Abs(shift) < 0.001f)
            {
                return;
            }
            MoveContent(axis == 0 ? new Vector2(shift, 0f) : new Vector2(0f, shift));
        }

        // How much of the content the view leaves out on an axis (none without content), with the
        // low edges of the content and of the view.
        private float Hidden(int axis, out float lo, out float viewLo)
        {
            lo = viewLo = 0f;
            if (m_Content == null)
            {
                return 0f;
            }
            Vector2 min, max, viewMin, viewMax;
            ContentBounds(out min, out max);
            ViewBounds(out viewMin, out viewMax);
            lo = Get(min, axis);
            viewLo = Get(viewMin, axis);
            return (Get(max, axis) - lo) - (Get(viewMax, axis) - viewLo);
        }

        private static float Get(Vector2 v, int axis)
        {
            return axis == 0 ? v.x : v.y;
        }

        private void ViewBounds(out Vector2 min, out Vector2 max)
        {
            Rect r = viewRect.rect;
            min = new Vector2(r.x, r.y);
            max = new Vector2(r.x + r.width, r.y + r.height);
        }

        // The content's corners in the view rect's local space.
        private void ContentBounds(out Vector2 min, out Vector2 max)
        {
            Vector3[] corners = new Vector3[4];
            m_Content.GetWorldCorners(corners);
            RectTransform view = viewRect;
            min = new Vector2(float.MaxValue, float.MaxValue);
            max = new Vector2(float.MinValue, float.MinValue);
            foreach (Vector3 corner in corners)
            {
                Vector3 p = view.InverseTransformPoint(corner);
                min = new Vector2(Math.Min(min.x, p.x), Math.Min(min.y, p.y));
                max = new Vector2(Math.Max(max.x, p.x), Math.Max(max.y, p.y));
            }
        }

        // Moves the content by a step given in the view rect's local space.
        private void MoveContent(Vector2 step)
        {
            if (step.x == 0f && step.y == 0f)
            {
                return;
            }
            RectTransform view = viewRect;
            Vector3 from = view.TransformPoint(Vector3.zero);
            Vector3 to = view.TransformPoint(new Vector3(step.x, step.y, 0f));
            Transform parent = m_Content.parent;
            Vector3 d = parent != null ? parent.InverseTransformPoint(to) - parent.InverseTransformPoint(from) : to - from;
            m_Content.localPosition += new Vector3(d.x, d.y, 0f);
        }
    }
}
