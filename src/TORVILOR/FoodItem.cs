/*
 * Makes a food object draggable and lets a princess or prince character eat it. SuperAwake wires
 * the drag callbacks and the physics. While the food is dragged, a ray through its "Collision"
 * child looks for a character on the Player layer. If that character can eat, the food loses its
 * drag and physics components, is handed to the character and is moved onto the character's plate.
 * EatFoodAnimation shrinks it there, and EatFoodEnd or a first landing on the floor hands it back
 * to the scene through AutoPadding.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

namespace TORVILOR
{
    public class FoodItem : MonoBehaviour
    {
        public enum FoodType
        {
            Fruits,
            Cakes,
            Juice
        }
        public FoodType foodType;
        public float time = 5.833f;
        public P002Scene mCurScene;
        public Camera mUICamera;

        public float eatTime;

        protected DragRigidBody mDragRigidBody;
        protected Vector3 mOriginPos;
        protected Vector3 mOriginScale;
        protected Quaternion mOringinRoate;
        protected string mCurRole = string.Empty;
        protected GameObject mPlate;
        /// <summary>
        /// Set when a character accepts the food, and cleared again at the start of each drag.
        /// </summary>
        protected bool isEat;
        protected float currentFoodTime=4;
        protected Shader mOringinShader;
        /// <summary>
        /// Captured after SuperAwake, before any move onto a plate, and passed to the scene in
        /// AutoPadding.
        /// </summary>
        protected Transform originParent;
        /// <summary>
        /// 标记碰撞检测 是否第一次
        /// </summary>
        private bool isFirstCollisionEnter = true;

        private void Awake()
        {
            SuperAwake();
            originParent = transform.parent;
        }

        private void OnDestroy()
        {
        }

        protected virtual void OnDragBegin(DragRigidBody sender)
        {
            isEat = false;
            mCurScene.StopFingerTip();
        }

        protected virtual void OnDragMoving(DragRigidBody sender)
        {
            // The ray is cast through the screen point of the child named Collision rather than
            // the object's pivot, and the 1 << layer mask limits hits to the Player layer.
            Vector3 handPoint = WJUtils.FindGameObjectByName(sender.gameObject, "Collision").transform.position;
            Ray ray = Camera.main.ScreenPointToRay(Camera.main.WorldToScreenPoint(handPoint));
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit, 10000f, 1 << LayerMask.NameToLayer("Player")))
            {
                if (hit.collider.name.Equals("PrincessRoot"))
                {
                    P002PrincessRole princessRole = hit.collider.gameObject.GetComponentInChildren<P002PrincessRole>();
                    if (princessRole.CanEat)
                    {
                        isEat = true;
                        mPlate = princessRole.plate;

                        princessRole.CancleInvokePlayRandomAni();
                        
                        // Removing DragRigidBody and Rigidbody ends the drag and gravity so the
                        // food can rest on the plate; Unity destroys them at the end of the frame.
                        Destroy(gameObject.GetComponent<DragRigidBody>());
                        Destroy(gameObject.GetComponent<Rigidbody>());

                        princessRole.Eat(sender.GetComponent<FoodItem>());

                        transform.localEulerAngles = Vector3.zero;
                        // Kept at zero scale until SetFoodToPlate regrows it on the plate 0.2
                        // seconds later.
                        transform.localScale = Vector3.zero;

                        StartCoroutine(SetFoodToPlate());

                        gameObject.GetComponent<MeshCollider>().enabled = false;


                    }
                }
                else if (hit.collider.name.Equals("PrinceRoot"))
                {
                    P002PrinceRole princeRole = hit.collider.gameObject.GetComponentInChildren<P002PrinceRole>();
                    if (princeRole.CanEat)
                    {
                        isEat = true;
                        mPlate = princeRole.plate;
                        
                        princeRole.CancleInvokePlayRandomAni();
                        
                        Destroy(gameObject.GetComponent<DragRigidBody>());
                        Destroy(gameObject.GetComponent<Rigidbody>());

                        princeRole.Eat(sender.GetComponent<FoodItem>());

                        transform.localEulerAngles = Vector3.zero;
                        transform.localScale = Vector3.zero;

                        StartCoroutine(SetFoodToPlate());

                        gameObject.GetComponent<MeshCollider>().enabled = false;

                    }
                }
            }
        }

        protected virtual void OnDragEnd(DragRigidBody sender)
        {

        }

        /// <summary>
        /// 碰撞的检测
        /// </summary>
        /// <param name="collision"></param>
        private void OnCollisionEnter(Collision collision)
        {
            // Only the first contact with the floor counts, so a dropped item reaches AutoPadding
            // once even if it bounces.
            if (collision.gameObject.name.Equals("Floor") && isFirstCollisionEnter)
            {
                isFirstCollisionEnter = false;
                StartCoroutine(AutoPadding());
            }
        }

        public IEnumerator SetFoodToPlate()
        {
            yield return new WaitForSeconds(0.2f);
            Debug.Log(" <color=yellow>          SetFoodToPlate    </color> ");
            // Moved under the plate and reset to the plate's origin with no rotation, and DOKill
            // stops any tweens still running on this transform.
            this.transform.parent = mPlate.transform;
            this.transform.localScale = Vector3.zero;
            this.gameObject.transform.localPosition = Vector3.zero;
            this.transform.localEulerAngles = Vector3.zero;
            this.transform.DOKill();

            /**  food scale =1/plate.local sacle,
           *   the food scale =  1 inside the plate.
           * */
            float scale = 1f / mPlate.transform.localScale.x;

            // For example, a plate with local X scale 0.5 gives a scale of 2, reached over 0.1
            // seconds; the tween id is this GameObject.
            transform.DOScale(Vector3.one * scale, 0.1F).SetId(this.gameObject).OnComplete(delegate ()
            {
            });
        }

        public void EatFoodAnimation(ED_Void callBack)
        {
            Debug.Log("食物放大缩小");

            // Starts from the same size that offsets the plate's scale, then shrinks to zero after
            // a 0.5 second delay. The callback runs only after the shrink and is skipped when
            // null. mPlate must still be set, so this must run before EatFoodEnd.
            float scale = 1 / mPlate.transform.localScale.x;
            transform.localScale = Vector3.one * scale;
            transform.DOScale(Vector3.zero, currentFoodTime).SetDelay(0.5f).OnStart(delegate () {    })
              .OnComplete(delegate ()
              {
                  this.transform.localScale = Vector3.zero;
                  if (callBack!=null)
                  {
                      callBack();
                  }
              });

        }

        public void EatFoodEnd()
        {
            // Clears the link to the plate and, as a floor landing does, hands the item back
            // through AutoPadding.
            mPlate = null;

            StartCoroutine(AutoPadding());
        }

        public IEnumerator AutoPadding()
        {
            // After 0.2 seconds the item is hidden, and the scene receives its name, its original
            // parent and the object itself.
            yield return new WaitForSeconds(0.2f);
            transform.localScale = Vector3.zero;
            Debug.Log("<color=yellow>   AutoPadding  ############################## </color >");
            mCurScene.AutoPadding(gameObject.name, originParent.gameObject, gameObject);
        }

        protected virtual void SuperAwake()
        {
            // Needs a GameObject named PBase that carries a P002Scene, and a DragRigidBody on this
            // object; Awake throws if either is missing.
            mCurScene = GameObject.Find("PBase").GetComponent<P002Scene>();
            mUICamera = mCurScene.mUICamera;

            mDragRigidBody = this.gameObject.GetComponent<DragRigidBody>();
            mDragRigidBody.OnTouchBegin += OnDragBegin;
            mDragRigidBody.OnMoving += OnDragMoving;
            mDragRigidBody.OnTouchEnd += OnDragEnd;

            // Sets how the drag feels: spring pull, drag and angular drag, centring, a 1.1 move
            // scale on X and Y, and the layer name Food.
            mDragRigidBody.Spring = 3f;
            mDragRigidBody.Drag = 10f;
            mDragRigidBody.AngularDrag = 3f;
            mDragRigidBody.IsCenter = true;
            mDragRigidBody.MoveScale = new Vector3(1.1f, 1.1f, 1.0f);
            mDragRigidBody.IsOpenAntiShake = true;
            mDragRigidBody.mLayerName = "Food";

            mOriginPos = this.transform.localPosition;
            mOriginScale = this.transform.localScale;
            mOringinRoate = this.transform.localRotation;

            // Adds a Rigidbody if there is none so the food falls under gravity, with mass 100 and
            // drag 3.
            Rigidbody rigid = gameObject.GetComponent<Rigidbody>();
            if (rigid == null)
            {
                rigid = gameObject.AddComponent<Rigidbody>();
            }

            rigid.collisionDetectionMode = CollisionDetectionMode.Discrete;
            rigid.mass = 100;
            rigid.drag = 3;
            rigid.angularDrag = 0.05f;
            rigid.useGravity = true;
        }

    }
}
