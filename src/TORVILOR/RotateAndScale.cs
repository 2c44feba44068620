/*
 * A drag handle that scales and rotates its grandparent (mDeco). Scale is measured from the
 * ScaleAnchor child, and rotation is measured around mDeco's position. OnBeginDrag records the
 * start pointer, scale and Z angle, and each OnDrag then derives an absolute scale and angle from
 * those baselines instead of adding per-frame steps. The Close button found under mDeco raises
 * onCloseCallback with the UIPicIconDragIcon's GameObject. Empty virtual hooks let subclasses run
 * code after each stage.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace TORVILOR
{
    public class RotateAndScale : MonoBehaviour, IPointerClickHandler,IBeginDragHandler,IDragHandler,IEndDragHandler
    {
        public delegate void OnCloseCallback(GameObject piciconGo);
		public event OnCloseCallback onCloseCallback;
        
        protected Vector2 lastMousePos;

        [SerializeField]
        protected Transform mDeco;
        protected UIPicIconDragIcon mPiciconDragIcon;

         protected GameObject mScaleBox;

         protected Camera mUICamera;
         protected Button mCloseBtn;

         protected Vector2 mBeginDragMousePos;

         protected Vector2 mStartDecoScale;

         protected float lastDegrees;


        private void Awake()
        {
            // Overwrites the serialized mDeco, so this handle must sit exactly two levels below
            // it.
            mDeco = transform.parent.parent;
            mPiciconDragIcon = mDeco.GetComponent<UIPicIconDragIcon>();
            mScaleBox = WJUtils.FindGameObjectByNameInAllChildren(mDeco.gameObject,"ScaleAnchor");
            mUICamera = WJUtils.FindGameObjectByName(GameObject.Find("UI Root"),"Camera").GetComponent<Camera>();
            mCloseBtn = WJUtils.FindGameObjectByNameInAllChildren(mDeco.gameObject,"Close").GetComponent<Button>();
            mCloseBtn.onClick.AddListener(OnButtonClose);
            OnAwake();
        }

        private void Start()
        {
            OnStart();
        }

        protected void OnButtonClose()
        {
            if (onCloseCallback != null)
            {
                onCloseCallback(mPiciconDragIcon.gameObject);			
            }
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            Debug.Log("<color=red> OnPointerClick </color>"+eventData.position);

        }

        public void OnBeginDrag(PointerEventData eventData)
        {
            Debug.Log("<color=red> OnBeginDrag </color>");
            //最后一次触碰的位置
            lastMousePos = eventData.position;

            mBeginDragMousePos = eventData.position;

            Debug.Log("<color=red> mBeginDragMousePos       </color>"+mBeginDragMousePos);

            mStartDecoScale = mDeco.localScale;

            lastDegrees = mDeco.localEulerAngles.z;

            OnBeginDragEvent(eventData);
        }


        //每帧发生OnDrag，它是一直被调用的，直到玩家的手指离开屏幕。
        public void OnDrag(PointerEventData eventData)
        {
            if (eventData.position != lastMousePos)
            {
                var centerPos =  mScaleBox.transform.position;//world

                var decoPos = mDeco.transform.position;//world

                // The Vector3 arguments convert to Vector2, so only x and y count. If the pointer
                // started 100 units from the anchor and is now 150 away, the ratio is 1.5 and a
                // start scale of 0.5 becomes 0.75.
                var mPointer1 = Vector2.Distance(mUICamera.ScreenToWorldPoint(mBeginDragMousePos),centerPos );
                var mPointer2 = Vector2.Distance(mUICamera.ScreenToWorldPoint(eventData.position),centerPos );

                var 角度 =  mPointer2 / mPointer1;

                var newScale= mStartDecoScale * 角度;

                var scaleX = newScale.x;

                // Scales outside 0.4 to 1 are not clamped: the frame is skipped and the last
                // accepted scale stays. For example, a start of 0.8 at ratio 1.5 gives 1.2 and
                // changes nothing. Only x is used, which keeps the scale uniform.
                if(!(scaleX > 1.0f || scaleX < 0.4f))
                {
                    mDeco.localScale = new Vector3(scaleX,scaleX,1);
                }

                //第二次点的坐标
                var pos =mUICamera.ScreenToWorldPoint(eventData.position) - decoPos;

                // Z is dropped before normalizing so the direction lies in the screen plane.
                pos.z = 0;
                pos.Normalize();

                var pos1 =mUICamera.ScreenToWorldPoint( mBeginDragMousePos)  - decoPos;

                pos1.z = 0;

                pos1.Normalize();

                //根据公式得到角度值
                float angle = Mathf.Atan2(pos.y, pos.x) * Mathf.Rad2Deg;

                float angle1 = Mathf.Atan2(pos1.y, pos1.x) * Mathf.Rad2Deg;

                // The angle swept since the drag started is added to the starting angle, and the
                // extra 360 leaves the rotation unchanged. A start pointer at 0°, a current
                // pointer at 30° and a start angle of 10 give 400, which is 40°.
                var deg= 360 - (angle1 - angle) + lastDegrees;

                mDeco.rotation = Quaternion.Euler(0.0f, 0.0f, deg);

                lastMousePos =  eventData.position;

            }

            OnDragEvent(eventData);

        }

        public void OnEndDrag(PointerEventData eventData)
        {
             OnEndDragEvent(eventData);

        }

        protected virtual void OnStart()
        {

        }

        protected virtual void OnAwake()
        {

        }

        protected virtual void OnBeginDragEvent(PointerEventData eventData)
        {

        }

        protected virtual void OnDragEvent(PointerEventData eventData)
        {

        }

        protected virtual void OnEndDragEvent(PointerEventData eventData)
        {

        }

    }

}
