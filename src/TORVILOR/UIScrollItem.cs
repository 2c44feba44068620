/*
 * Base component for items inside a ScrollRect that handle clicks and drags. Extra touches are
 * ignored unless multi-touch is enabled. Drag events can also be forwarded to the scroll view, so
 * the list keeps scrolling while an item is dragged. Subclasses react through the empty virtual
 * hooks, which run after this filtering and forwarding.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace TORVILOR
{
    public abstract class UIScrollItem:MonoBehaviour,IPointerClickHandler,IBeginDragHandler,IDragHandler,IEndDragHandler
    {
        protected bool isMultiTouch;
        protected ScrollRect mScrollView;
        public ScrollItemTemplate itemData;
        protected RectTransform dragChild;
        protected Transform rootparent;
        protected Canvas uiRoot;
        public RectTransform rootRectTransform;
        protected int hId;
        protected bool mCanDragItem = false;
        protected bool mCanWhenDragItemUpdateScrollView = false;

        protected Vector3 moveThresholdEXC = Vector3.up;
        protected float angle = 30.0f;
     

        private CanvasGroup groupEvent;
        Vector3 startPosition = Vector3.zero;
       

        private void Awake()
        {
            // Expects the ScrollRect three levels up, as in a content-inside-viewport layout. Any
            // Init overload replaces the reference found here.
            mScrollView = transform.parent.parent.parent.GetComponent<ScrollRect>();
            // Reads the first child's RectTransform for subclasses. An item with no children
            // throws here.
            dragChild = transform.GetChild(0).GetComponent<RectTransform>();
            OnAwake();
        }

        private void Start()
        {
            OnStart();
        }

        public void Init(ScrollRect _scrollView)
        {
            mScrollView = _scrollView;
        }
        /// <summary>
        /// arrParam is ignored; only the scroll view is stored.
        /// </summary>
        public void Init(ScrollRect _scrollView, params object[] arrParam)
        {
            Init(_scrollView);
        }
        public void Init(ScrollRect _scrollView,ScrollItemTemplate _data)
        {
            Init(_scrollView);
            itemData = _data;
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            // Touches use pointerId 0 and up, and the mouse uses negative ids. With multi-touch
            // off, only the first finger and the mouse get through.
            if (!isMultiTouch && eventData.pointerId > 0)
                return;
            OnClickEvent(eventData);
        }

        public void OnBeginDrag(PointerEventData eventData)
        {
            if (!isMultiTouch && eventData.pointerId > 0)
                return;

            // When this flag is set, the ScrollRect gets the same begin, drag and end events. The
            // flag should not change in the middle of a drag, or the scroll view will see an
            // unbalanced sequence.
            if (mCanWhenDragItemUpdateScrollView)
                mScrollView.OnBeginDrag(eventData);

            OnBeginDragEvent(eventData);
        }

        public void OnDrag(PointerEventData eventData)
        {
            if (!isMultiTouch && eventData.pointerId > 0)
                return;

            if (mCanWhenDragItemUpdateScrollView)
                mScrollView.OnDrag(eventData);

            OnDragEvent(eventData);
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            if(!isMultiTouch && eventData.pointerId > 0)
                return;

            if (mCanWhenDragItemUpdateScrollView)
                mScrollView.OnEndDrag(eventData);

            OnEndDragEvent(eventData);
        }
        
       
        protected virtual void OnAwake() { }
        protected virtual void OnStart() { }

        public virtual void OnHideCatch(){}
        protected virtual void OnClickEvent(PointerEventData eventData) { }
        protected virtual void OnBeginDragEvent(PointerEventData eventData) { }
        protected virtual void OnDragEvent(PointerEventData eventData) { }
        protected virtual void OnEndDragEvent(PointerEventData eventData) { }

    }
}
