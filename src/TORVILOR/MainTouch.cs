/*
 * Turns a full-screen UI surface into a world input layer. Awake finds the "UI Root" canvas and
 * subscribes to this object's shared EventTriggerListener, then moves the surface to first
 * sibling. A tap is ray-cast into the physics scene from the main camera. Ground hits report their
 * world point through _OnTouchGround, while other hits are sent the OnMainTouchClick message.
 * mIsMoved is cleared on press and set on drag, so a drag does not count as a click on an object.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
namespace TORVILOR
{
    public class MainTouch : MonoBehaviour
    {
        public delegate void EventTouch();
        public delegate void EventTouchGround(Vector3 touchPosInWorld);
        public delegate void EventMoving(Vector2 deltaInUgui);

        public event EventTouch _OnTouchEnd;
        public event EventTouch _OnTouchBegin;
        public event EventTouchGround _OnTouchGround;
        public event EventMoving _OnMoving;
        protected Canvas mRoot;
        protected bool mIsMoved;



        void Awake()
        {
            Init();
            OpenPage();
        }

        public void Init(params object[] parmas)
        {
            // Needs a GameObject named "UI Root" with a Canvas in the scene; its
            // referencePixelsPerUnit later scales drag deltas.
            mRoot = GameObject.Find("UI Root").GetComponent<Canvas>();
            EventTriggerListener listen = EventTriggerListener.Get(gameObject);
            listen.onClickData += OnClick;
            listen.onDown += OnTouchBegin;
            listen.onUp += OnTouchEnd;
            listen.onDrag += OnMoving;
        }

        public void OpenPage(params object[] parmas)
        {
            // As first sibling the surface sits behind its siblings, so their UI receives raycasts
            // before it does.
            GetComponent<RectTransform>().SetAsFirstSibling();
        }

        public void Enable(bool b)
        {
            MaskableGraphic g = this.GetComponent<MaskableGraphic>();
            if (g)
            {
                g.raycastTarget = b;
            }
        }

        protected bool Ray2Go(Vector3 point, out RaycastHit hit)
        {
            var ray = Camera.main.ScreenPointToRay(point);
            return Physics.Raycast(ray, out hit);
        }


        protected void OnClick(GameObject go, PointerEventData eventData)
        {
            RaycastHit hit;
            if (Ray2Go(eventData.position, out hit))
            {
                // The layer is matched by its name "Ground". Only ground taps report the world hit
                // point, and they fire even after a drag.
                if (LayerMask.LayerToName(hit.collider.gameObject.layer).Equals("Ground"))
                {
                    if (_OnTouchGround != null)
                    {
                        _OnTouchGround(hit.point);
                    }
                }
                else
                {
                    if (!mIsMoved)
                    {
                        // The message goes to the hit collider's GameObject, where
                        // MainTouchEventDelegate relays it. DontRequireReceiver lets objects
                        // without a handler be hit silently.
                        hit.collider.gameObject.SendMessage("OnMainTouchClick", SendMessageOptions.DontRequireReceiver);
                    }
                }
            }
        }

        protected void OnTouchBegin(GameObject go, PointerEventData data)
        {
            mIsMoved = false;
            if (_OnTouchBegin != null)
            {
                _OnTouchBegin();
            }
        }

        protected void OnTouchEnd(GameObject go, PointerEventData data)
        {
            if (_OnTouchEnd != null)
            {
                _OnTouchEnd();
            }
        }

        protected void OnMoving(GameObject go, PointerEventData eventData)
        {
            mIsMoved = true;
            if (_OnMoving != null)
            {
                // A delta of (2, 0) pixels with referencePixelsPerUnit 100 is reported as (200,
                // 0).
                _OnMoving(eventData.delta * mRoot.referencePixelsPerUnit);
            }
        }
    }
}
