/*
 * Drives one draggable image inside a container of such images. Dropping it on the collider named
 * Photo records the texture coordinate it landed on, while dropping it on BackCollider or pressing
 * its close button makes it fly off screen. Awake caches scene objects, ensures a DragObject,
 * subscribes its callbacks and hooks RotateAndScale's close event to PiciconFlyOut. Drag start
 * stops the wobble, flags the scene as dragging, enables the back collider and shows only this
 * image's rotate/scale box. Drag end raycasts, clears those flags and reopens filter changes 0.2 s
 * later; dragging itself is allowed only 0.5 s after Start.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;

namespace TORVILOR
{
    public class UIPicIconDragIcon : MonoBehaviour
    {
        protected GameObject picIconGo;

        protected DragObject picIconDragObj;

        public Canvas mUIRoot; //UIroot

        public Camera m_UICamera; //UICamera

        public Vector2 hitPos;

        public GameObject mRotateAndScaleBox;

        public RotateAndScale mRotateAndScale;

        public P001Scene mCurScene;

        public AnimationCurve mPiciconAnimationCurve;

        protected PiciconShow mPicionShow;

        protected GameObject mUIPiciconContainer;

        void Awake()
        {
            // Needs objects named PBase and UI Root in the scene; if either is missing, Find
            // returns null and the GetComponent call throws.
            mCurScene = GameObject.Find("PBase").GetComponent<P001Scene>();
            picIconGo = gameObject;
            mUIRoot = GameObject.Find("UI Root").GetComponent<Canvas>();

            m_UICamera = WJUtils.FindComponent<Camera>(mUIRoot.gameObject,"Camera");

            // The parent holds every such image, and SetRotateAndScaleBoxEnable walks its
            // children.
            mUIPiciconContainer = transform.parent.gameObject;

            picIconDragObj = picIconGo.GetComponent<DragObject>();
            if (picIconDragObj == null)
            {
                picIconDragObj = picIconGo.AddComponent<DragObject>();
            }
            picIconDragObj.NoTouchEffect = true;

            // Dragging stays off until DelayCanDragMove runs; Invoke finds that method by name, so
            // renaming it means updating the string too.
            picIconDragObj.CanDragMove = false;

            picIconDragObj.OnTouchBegin += OnDragBegin;
            picIconDragObj.OnMoving += OnDragMoving;
            picIconDragObj.OnTouchEnd += OnDragEnd;  
            picIconDragObj.OnGoBack += OnReturnBack; 

            mRotateAndScaleBox = WJUtils.FindGameObjectByName(gameObject,"RotateAndScaleBox");
            mRotateAndScale = WJUtils.FindComponent<RotateAndScale>(gameObject,"Scale");

            mRotateAndScale.onCloseCallback += PiciconFlyOut;

            mPicionShow = gameObject.GetComponent<PiciconShow>();
        }

        void Start()
        {
            Invoke("DelayCanDragMove",0.5f);

            SetRotateAndScaleBoxSize();

        }


        protected void DelayCanDragMove()
        {
            picIconDragObj.CanDragMove = true;
        }



        protected bool OnDragBegin(DragObject sender)
        {
         
            mPicionShow.DoKillSelf();
            mCurScene.SetIsDragScrollOrDragpic(true);

            // Enabled so the raycast at drag end can hit BackCollider and trigger the fly-out.
            mCurScene.SetBackColliderEnable(true);

            SetRotateAndScaleBoxEnable();

             // Filter changes stay blocked until DelayIsCanChangeFilter runs after the drag ends.
             mCurScene.isCanChangeFilter = false;
            return false;
        }

        protected bool OnDragMoving(DragObject sender, Vector2 delta)
        {
            return false;
        }

        protected bool OnDragEnd(DragObject sender)
        {
            //如果碰撞到物体的话
            Ray ray = m_UICamera.ScreenPointToRay(m_UICamera.WorldToScreenPoint(sender.transform.position));

            RaycastHit hitInfo;
            
            // The ray goes from the camera through the screen point of the image's pivot, not the
            // finger, and only the first 3D collider hit decides the outcome.
            if (Physics.Raycast(ray, out hitInfo))
            {
                Debug.Log("<color=red>检测到碰撞的物体   </color>" + hitInfo.collider.name);
                if (hitInfo.collider.name.Equals("Photo"))
                {
                    // textureCoord is only meaningful for a MeshCollider hit; other colliders
                    // report zero. This local shadows the field, which SetHitTexCoord sets.
                    Vector2 hitPos = hitInfo.textureCoord;
                    SetHitTexCoord(hitPos);
                    mCurScene.mPiciconHadDic[this.gameObject.name] = hitPos;
                }
                else if (hitInfo.collider.name.Equals("BackCollider"))
                {
                    PiciconFlyOut(sender.gameObject);
                }

            }

            // These resets run whether or not anything was hit.
            mCurScene.SetIsDragScrollOrDragpic(false);

            mCurScene.SetBackColliderEnable(false);

            if(!mCurScene.isCanChangeFilter)
            {
                Invoke("DelayIsCanChangeFilter",0.2f);
            }
            sender.haveGoBack = false;

            return false;
        }


        protected void DelayIsCanChangeFilter()
        {
            mCurScene.isCanChangeFilter = true;
        }


        protected bool OnReturnBack(DragObject sender)
        {
            return false;
        }


        //设置贴纸的碰撞点
        public void SetHitTexCoord(Vector2 _hitpos)
        {
            // The box is resized to the sprite on every drop recorded on the photo, as well as
            // once in Start.
            SetRotateAndScaleBoxSize();
            hitPos = _hitpos;
        }


        //控制贴纸飞出的方法
        public void PiciconFlyOut(GameObject sender)
        {
            Common.PlaySoundEffect("general:007");
            sender.GetComponent<UIPicIconDragIcon>().enabled = false;
            mRotateAndScaleBox.gameObject.SetActive(false);

            // Images left of the container's origin exit to the left point, and all others,
            // including x = 0, exit to the right. The list entry is removed when the path starts
            // and the object is destroyed when it completes, while a parallel tween spins it 360
            // degrees over the same time.
            if(sender.transform.localPosition.x < 0)
            {
                                transform
                                    .DOPath(GetPathPoint(mCurScene.mLeftFlyOutPos.transform.position, sender.transform.position), mCurScene.mFlyOutTime, PathType.Linear, PathMode.Full3D, 10)
                                    .OnStart(() =>
                {
                    mCurScene.RemovePiciconListItem(sender.gameObject);


                    DOTween.To
                        (
                          () => sender.transform.localEulerAngles, //toGetter
                          angle => sender.transform.localEulerAngles = angle,//toSetter
                          sender.transform.localEulerAngles+ new Vector3 (0,0,360),//endValue 动画结束时要达到的值  DOTween初始值是自动获取的起点
                          mCurScene.mFlyOutTime                   //coundown
                        );

                })
                    .OnComplete(() =>
                    {
                         mCurScene.DestroyUIPiciconListItem(sender.gameObject);
                    });
            }
            else
            {
                transform
                                    .DOPath(GetPathPoint(mCurScene.mRightFlyOutPos.transform.position, sender.transform.position), mCurScene.mFlyOutTime, PathType.Linear, PathMode.Full3D, 10)
                                    .OnStart(() =>
                {
                    mCurScene.RemovePiciconListItem(sender.gameObject);


                    DOTween.To
                        (
                          () => sender.transform.localEulerAngles, //toGetter
                          angle => sender.transform.localEulerAngles = angle,//toSetter
                          sender.transform.localEulerAngles+ new Vector3 (0,0,360),//endValue 动画结束时要达到的值  DOTween初始值是自动获取的起点
                          mCurScene.mFlyOutTime                   //coundown
                        );

                })
                    .OnComplete(() =>
                    {
                         mCurScene.DestroyUIPiciconListItem(sender.gameObject);
                    });
            }

        }


        //计算贴纸飞出去的曲线路径点
        public Vector3[] GetPathPoint(Vector3 mTargetPos,Vector3 mCurrentPos)
        {
            Vector3[] posArray = new Vector3[10];
            Vector3 targetPos = Vector3.zero;

            float restA = 0;  //计算抛物线参数a的变量
            // The parabola y = a(x - tx)² + ty has its vertex at the target and passes through the
            // current point. From (0, 4) to (10, 0): a = 4 / 100 = 0.04 and the step is 1, giving
            // y = 4 at x = 0, 1 at x = 5 and 0.04 at x = 9. Equal x values make the divisor zero,
            // and float division then gives infinity or NaN.
            restA = (mCurrentPos.y - mTargetPos.y) / Mathf.Pow((mCurrentPos.x - mTargetPos.x), 2);

            float mYinterval = (mTargetPos.x - mCurrentPos.x) / 10;    //抛物线之间的间距

            // i runs from 0 to 9, so the first point is the current position and the last lies
            // nine tenths of the way; the target itself is not in the array.
            for (int i = 0; i < 10; i++)
            {
                float yPos = restA * Mathf.Pow(((mCurrentPos.x + mYinterval * i) - mTargetPos.x), 2) + mTargetPos.y;
                targetPos.x = mCurrentPos.x + mYinterval * i;
                targetPos.y = yPos;
                targetPos.z = 0;
                posArray[i] = targetPos;
            }
            return posArray;
        }


        public void SetRotateAndScaleBoxSize()
        {
            RectTransform boxRectTransform = mRotateAndScaleBox.GetComponent<RectTransform>();

            // With both anchors at the centre, the sizes set below become the box's width and
            // height directly, matching the sprite's rect in pixels; this object needs an Image
            // with a sprite.
            boxRectTransform.anchorMax = Vector2.one * 0.5f;
            boxRectTransform.anchorMin = Vector2.one * 0.5f;
            Debug.Log("<color=yellow>  gameObject.GetComponent<Image>().sprite.texture.width  </color>"+gameObject.GetComponent<Image>().sprite.rect.width);
            Debug.Log("<color=yellow>  gameObject.GetComponent<Image>().sprite.texture.height </color>"+gameObject.GetComponent<Image>().sprite.rect.height);

            boxRectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal,
                                                                                            gameObject.GetComponent<Image>().sprite.rect.width);
            boxRectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical,
                                                                                            gameObject.GetComponent<Image>().sprite.rect.height);
        }   

        public void SetRotateAndScaleBoxEnable()
        {
            if(mUIPiciconContainer.transform.childCount > 0)
            {
                for(int i = 0; i< mUIPiciconContainer.transform.childCount;i++)
                {
                    // Every child of the container must carry UIPicIconDragIcon, or this lookup
                    // throws.
                    mUIPiciconContainer.transform.GetChild(i).GetComponent<UIPicIconDragIcon>().mRotateAndScaleBox.gameObject.SetActive(false);   
                }

                for(int i = 0; i < mUIPiciconContainer.transform.childCount;i++)
                {
                    if(mUIPiciconContainer.transform.GetChild(i) == transform)
                    {
                        // Moving this image last draws it above its siblings; with children A, B,
                        // C and A dragged, the order becomes B, C, A.
                        mUIPiciconContainer.transform.GetChild(i).SetAsLastSibling();
                    }
                } 
                // The last child is now this image, so only its box ends up visible.
                mUIPiciconContainer.transform.GetChild(mUIPiciconContainer.transform.childCount-1).GetComponent<UIPicIconDragIcon>().mRotateAndScaleBox.gameObject.SetActive(true);          
            }
            
        }

    }
}
