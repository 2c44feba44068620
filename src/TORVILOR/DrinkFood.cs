/*
 * Lets a draggable drink be handed to a prince or princess role, then drunk and put back. While it
 * is dragged, OnDragMoving raycasts from the cup toward the Player layer. On a hit on a role that
 * CanEat, the cup hides, takes that role's hand and water anchors, passes itself to the role's
 * Drink and tears down its DragRigidBody. DrinkJuice then moves the location_food child onto the
 * water anchor and starts the drink animation. SetDrinkOrigin rebuilds dragging, returns
 * location_food to the pose cached in SuperAwake and plays the return animation before disabling
 * the Animator.
 */
using UnityEngine;
using System;
using DG.Tweening;

namespace TORVILOR
{
    public class DrinkFood : FoodItem 
    {

        protected GameObject mLeftHand;
        protected GameObject mRightHand;
        protected GameObject mWaterLocation;
        protected GameObject mLocationFood;

        /// <summary>
        /// Local pose of location_food, captured once in SuperAwake; SetDrinkOrigin restores it
        /// after DrinkJuice has moved the child.
        /// </summary>
        protected Vector3 mDrinkOringinPos;
        protected Quaternion mDrinkOriginQuaternion;
        protected Vector3 mDrinkOriginScale;
        protected Transform mDrinkOriginParent;

        /// <summary>
        /// Local position at the start of the drag, used by ResetTransParent as the spot the cup
        /// returns to.
        /// </summary>
        protected Vector3 mDragBeignPos;
        protected bool isDrink = false;
        protected bool isPrincess = false;

        protected Transform mOriginParent;

        protected Material[] drinkMats;
        public int mChangeMatIndex;
        protected Material mChangeMat;

        protected Animator mAnimator;
        protected CustomAnimator mCustomAnimator;

        protected override void SuperAwake()
        {
            base.SuperAwake();
            mOriginParent = transform.parent;

            // location_food must exist, its first child must have a Renderer, and mChangeMatIndex
            // must be within that renderer's material count, or this method throws.
            mLocationFood = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "location_food");
            mDrinkOriginParent = mLocationFood.transform.parent;
            mDrinkOringinPos = mLocationFood.transform.localPosition;
            mDrinkOriginQuaternion = mLocationFood.transform.localRotation;
            mDrinkOriginScale = mLocationFood.transform.localScale;
            drinkMats = mLocationFood.transform.GetChild(0).GetComponent<Renderer>().materials;
            mChangeMat = drinkMats[mChangeMatIndex];
            mAnimator = gameObject.GetComponent<Animator>();
            mCustomAnimator = gameObject.AddComponent<CustomAnimator>();
        }

        protected override void OnDragBegin (DragRigidBody sender)
		{
			base.OnDragBegin (sender);
            // isDrink is cleared on every new drag, so only a hit during this drag counts.
            mDragBeignPos = sender.transform.localPosition;
            isDrink = false; 
		}

        protected override void OnDragMoving (DragRigidBody sender)
        {
            GameObject collision = WJUtils.FindGameObjectByNameInAllChildren( sender.gameObject,"Collision");
            Vector3 pos = collision.transform.position;
            // The Collision child's world position is turned into a screen point and back into a
            // camera ray, so the test asks which role is under the cup on screen, not what it
            // touches in 3D.
            Ray ray = Camera.main.ScreenPointToRay(Camera.main.WorldToScreenPoint(pos));
            RaycastHit hit;
            // Only colliders on the Player layer within 10000 units are hit, and only those named
            // PrincessRoot or PrinceRoot are acted on.
            if (Physics.Raycast(ray, out hit, 10000f, (1 << LayerMask.NameToLayer("Player"))))
            {
                if (hit.collider.name.Equals("PrincessRoot"))
                {
                    P002PrincessRole prince = hit.collider.gameObject.GetComponentInChildren<P002PrincessRole>();
                    if (prince.CanEat)
                    {
                        isDrink = true;
                        isPrincess = true;
                        prince.CancleInvokePlayRandomAni();
                        mLeftHand = prince.mLeftHand;
                        mRightHand = prince.mRightHand;
                        mWaterLocation = prince.mWaterLocation;
                        // Scale zero hides the cup in place; SetDrinkToOriginPos tweens it back to
                        // full size.
                        transform.localScale = Vector3.zero;
                        prince.Drink(sender.GetComponent<DrinkFood>()); 
                        gameObject.GetComponent<Rigidbody>().useGravity = false;
                        // Unhooking the handlers and destroying the DragRigidBody ends this drag,
                        // so the hand-off cannot fire twice; ResetTransParent builds a new one
                        // later.
                        mDragRigidBody.OnTouchBegin -= OnDragBegin;
                        mDragRigidBody.OnMoving -= OnDragMoving;
                        Destroy(GetComponent<DragRigidBody>());
                    }
                }
                else if(hit.collider.name.Equals("PrinceRoot"))
                {
                    P002PrinceRole prince = hit.collider.gameObject.GetComponentInChildren<P002PrinceRole>();
                    if (prince.CanEat)
                    {
                        isDrink = true;
                        isPrincess = false;
                        prince.CancleInvokePlayRandomAni();
                        mLeftHand = prince.mLeftHand;
                        mRightHand = prince.mRightHand;
                        mWaterLocation = prince.mWaterLocation;
                        transform.localScale = Vector3.zero;
                        prince.Drink(sender.GetComponent<DrinkFood>());
                        gameObject.GetComponent<Rigidbody>().useGravity = false;
                        mDragRigidBody.OnTouchBegin -= OnDragBegin;
                        mDragRigidBody.OnMoving -= OnDragMoving;
                        Destroy(GetComponent<DragRigidBody>());
                    }
                }
            } 
        }

        private void ResetTransParent()
        {
            // Returns the cup to the parent it had at Awake and to where the last drag began, and
            // restores the physics settings of a free-falling food item.
            transform.parent = mOriginParent;
            transform.localPosition = mDragBeignPos;
            Rigidbody rigidbody = gameObject.GetComponent<Rigidbody>();
            rigidbody.mass = 100;
            rigidbody.drag = 3f;
            rigidbody.angularDrag = 0.05f;
            rigidbody.useGravity = true;
            mDragRigidBody = null;
            // A new DragRigidBody is added because the previous one was destroyed on hand-off; the
            // handlers must be attached to it again or drag events would no longer reach this
            // class.
            mDragRigidBody = gameObject.AddComponent<DragRigidBody>();
            mDragRigidBody.OnTouchBegin += OnDragBegin;
            mDragRigidBody.OnMoving += OnDragMoving;
            mDragRigidBody.Drag = 10f;
            mDragRigidBody.AngularDrag = 3f;
            mDragRigidBody.MoveScale = new Vector3(1.1f, 1.1f, 1f);
            mDragRigidBody.IsOpenAntiShake = true;
            mDragRigidBody.mLayerName = "Food";
        }

		protected override void OnDragEnd (DragRigidBody sender)
		{
            // Once handed to a role the cup must not fall, so a drag that ends while drinking
            // turns gravity back off.
            if(sender.GetComponent<Rigidbody>().useGravity && isDrink)
            {
                sender.GetComponent<Rigidbody>().useGravity = false;
            }
		}

        protected void JuiceAutoFull()
        {

        }

        public void SetDrinkToOriginPos()
        {
            // Expects a DragRigidBody on the object, so this belongs after ResetTransParent has
            // rebuilt one.
            transform.DOKill(false);
            transform.DOScale(Vector3.one, 0.3f);
            if (!transform.GetComponent<DragRigidBody>().enabled)
            {
                transform.GetComponent<DragRigidBody>().enabled = true;
            }
            if (!gameObject.GetComponent<Rigidbody>().useGravity)
            {
                gameObject.GetComponent<Rigidbody>().useGravity = true;
            }
        }

        public void DrinkJuice()
        {
            Debug.Log("喝饮料");
            // The current parent is read again here, so SetDrinkOrigin puts location_food back
            // under the parent it had just before drinking.
            mDrinkOriginParent = mLocationFood.transform.parent;
            mLocationFood.transform.parent = mWaterLocation.transform;
            mLocationFood.transform.localPosition = Vector3.zero;
            mLocationFood.transform.localRotation = Quaternion.Euler(Vector3.zero);
            mLocationFood.transform.localScale = Vector3.one;
            mAnimator.enabled = true;

            // The Animator is enabled first, and PlayAnimation("Drink", 2) runs 0.3 s later.
            Schedule.scheduleOnce(gameObject, delegate (float aa)
            {
                mCustomAnimator.PlayAnimation("Drink", 2);
            }, 0.3f);
        }

        public void SetDrinkOrigin()
        {
            ResetTransParent();
            mLocationFood.transform.parent = mDrinkOriginParent;
            mLocationFood.transform.localPosition = mDrinkOringinPos;
            mLocationFood.transform.localRotation = mDrinkOriginQuaternion;
            mLocationFood.transform.localScale = mDrinkOriginScale;

            // The Animator stays enabled until the Drink animation with 1 reports completion; it
            // is then switched off until the next DrinkJuice.
            mCustomAnimator.PlayAnimation("Drink", 1, delegate (CustomAnimator anim)
            {
                mAnimator.enabled = false;
            });
        }    
	}
}
