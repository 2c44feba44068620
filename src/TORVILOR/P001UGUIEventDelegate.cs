/*
 * Turns EventTriggerListener callbacks on this GameObject (click, pointer down, pointer up and
 * drag) into C# events whose sender is this component. Awake subscribes the four handlers and
 * OnDestroy removes the same four, so subscribers never touch the listener themselves. Each
 * handler null-checks its event, so raising it with no subscribers does nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace TORVILOR
{
    public class P001UGUIEventDelegate : MonoBehaviour
    {
        #region Callback

        public delegate void EventParams(P001UGUIEventDelegate sender);
        public delegate void EventMoving(P001UGUIEventDelegate sender, Vector2 delta);

        #endregion

        #region events
        public event EventParams OnTouchBegin;
        public event EventParams OnTouchEnd;
        public event EventMoving OnMoving;
        public event EventParams OnClick;
        #endregion

        #region Private Field

        protected EventTriggerListener listener;

        protected bool IsDragOut;

        protected float mMiniDragDistance = 20f;

        #endregion

        #region Lifecycle method
        void Awake()
        {
            // Kept in a field so OnDestroy can detach exactly these handlers.
            listener = EventTriggerListener.Get(this.gameObject);
                listener.onClick += OnClickEvent;
                listener.onDown += OnBeginTouchEvent;
                listener.onUp += OnEndTouchEvnet;
                listener.onDrag += OnMovingEvent;

        }
        #endregion

        /// <summary>
        /// Relies on Awake having assigned listener.
        /// </summary>
        void OnDestroy()
        {
                listener.onClick -= OnClickEvent;
                listener.onDown -= OnBeginTouchEvent;
                listener.onUp -= OnEndTouchEvnet;
                listener.onDrag -= OnMovingEvent;
        }

        protected void OnClickEvent(GameObject go, PointerEventData data)
        {
            if (OnClick != null)
            {
                OnClick(this);
            }
        }

        protected void OnBeginTouchEvent(GameObject go, PointerEventData data)
        {
            if (OnTouchBegin != null)
            {
                OnTouchBegin(this);
            }
        }

        protected void OnEndTouchEvnet(GameObject go, PointerEventData data)
        {
            if (OnTouchEnd != null)
            {
                OnTouchEnd(this);
            }
        }

        protected void OnMovingEvent(GameObject go, PointerEventData eventData)
        {

            if (OnMoving != null)
            {
                // Only this event's pointer delta is passed on; a subscriber that wants the total
                // displacement must add the deltas itself.
                OnMoving(this,eventData.delta);
            }
        }
    }
}
