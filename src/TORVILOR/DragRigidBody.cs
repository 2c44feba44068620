/*
 * Lets the pointer drag a Rigidbody by pulling a grab point toward the pointer with a spring force
 * each physics step. EventTriggerListener drag events drive it: begin saves the body's drag,
 * gravity and material and applies drag-mode values, then, if the object is on the mLayerName
 * layer, fixes a grab point and the depth it is held at; move records the pointer; end restores
 * the saved state. FixedUpdate turns the gap between the projected pointer and the grab point into
 * a force and can damp spinning. Listeners follow each phase through the four events.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace TORVILOR
{
    [RequireComponent(typeof(Rigidbody))]
	public class DragRigidBody : MonoBehaviour
	{
		public delegate void EventDragRigidBody(DragRigidBody sender);
		public event EventDragRigidBody OnTouchBegin; 
		public event EventDragRigidBody OnTouchEnd; 
		public event EventDragRigidBody OnMoving;
		public event EventDragRigidBody OnDragging;
		
		public float Drag = 10f;
		public float AngularDrag = 3f;
        public bool UseGravity;
        public bool IsCenter = true;
		public bool IsMassCenter = true;
		public float Spring = 1f;
		public Vector3 MoveScale = Vector3.one;
		public float AngularLimitRadius = 0.1f;
		public float AngularDamping = 15f;
		public bool OpenAngularLimit;
		public ForceMode DragForceMode = ForceMode.Impulse;

		public string mLayerName = "Food";
		public int Tag;
		public float ApproachDistance;

		public bool IsOpenAntiShake;
		/// <summary>
		/// Created once and shared by all instances: zero friction and bounce with Minimum combine,
		/// so contacts add no friction or bounce while dragging.
		/// </summary>
		private static PhysicMaterial mAntiShakeMaterial = null;
		
		protected float mOldDrag;
		protected bool mOldUseGravity;
		protected float mOldAngularDrag;
		protected PhysicMaterial mOldPhysicMaterial; 
		
		protected int mCurrentTouchID = int.MinValue;
		protected Vector3 mForceAnchorLocal = Vector3.zero;
		protected Vector3 mTargetPointWorld = Vector3.zero;
		protected Vector3 mCurScreenPos= Vector3.zero;
		protected Vector3 mTouchPointWorld = Vector3.zero;
		/// <summary>
		/// Scales a ray from the near plane out to the grab depth; set at touch begin and reused
		/// every step so the object stays at that depth.
		/// </summary>
		protected float mNearPlaneRatio = 1f;
		
		private bool mIsDragging = false;
		public bool MIsDragging {get{return mIsDragging;}set{mIsDragging= value;}}
		protected EventTriggerListener listener;


		void Awake()
		{
			if (mAntiShakeMaterial == null)
			{
				mAntiShakeMaterial = new PhysicMaterial();
				mAntiShakeMaterial.frictionCombine = PhysicMaterialCombine.Minimum;
				mAntiShakeMaterial.bounceCombine = PhysicMaterialCombine.Minimum;
				mAntiShakeMaterial.bounciness = 0;
				mAntiShakeMaterial.staticFriction = 0;
				mAntiShakeMaterial.dynamicFriction = 0;
			}
            listener = EventTriggerListener.Get(this.gameObject);
            listener.onBeginDrag += OnTouchBeginEvent;
            listener.onEndDrag += OnTouchEndEvent;
            listener.onDrag += OnMovingEvent;
        }

        void OnDestroy()
        {
            listener.onBeginDrag -= OnTouchBeginEvent;
            listener.onEndDrag -= OnTouchEndEvent;
            listener.onDrag -= OnMovingEvent;
        }
        
        void FixedUpdate()
		{
			if (mIsDragging)
			{
				Ray ray = Camera.main.ScreenPointToRay(mCurScreenPos);
				
				// Projects the current pointer to the grab depth: the near-plane distance times
				// mNearPlaneRatio along the ray.
				mTargetPointWorld = Camera.main.transform.position + (ray.origin - Camera.main.transform.position).magnitude * mNearPlaneRatio * ray.direction.normalized;
				Vector3 dis = mTargetPointWorld - mTouchPointWorld;
				// Depth change is limited to plus or minus 0.1 units before MoveScale; for example
				// MoveScale (1, 1, 0) keeps the target at the touch depth and allows only x and y
				// motion.
				dis.z = Mathf.Clamp(dis.z, -0.1f, 0.1f);
				mTargetPointWorld = mTouchPointWorld + new Vector3(dis.x * MoveScale.x, dis.y * MoveScale.y, dis.z * MoveScale.z);
				
				Vector3 forceAnchorWorld, deltaVelocity;
				// The anchor is kept in local space, so it follows the body as it turns and moves.
				forceAnchorWorld = this.gameObject.transform.localToWorldMatrix.MultiplyPoint(mForceAnchorLocal);
				deltaVelocity = mTargetPointWorld - forceAnchorWorld;
				
				// Multiplying by mass cancels the mass division in Impulse mode, so a 1-unit gap
				// with Spring 1 changes velocity by 1 unit per second each step whatever the mass.
				GetComponent<Rigidbody>().AddForceAtPosition(deltaVelocity * Spring * (GetComponent<Rigidbody>().mass),forceAnchorWorld,DragForceMode);
				
				// Damps spin only when the anchor is within AngularLimitRadius of the target; with
				// AngularDamping 15 and a 0.02 s step, 30% of the angular velocity is removed per
				// step, and the clamp keeps the fraction between 0 and 1.
				if (OpenAngularLimit && AngularLimitRadius > deltaVelocity.magnitude)
				{
					GetComponent<Rigidbody>().angularVelocity -= GetComponent<Rigidbody>().angularVelocity * Mathf.Clamp(AngularDamping * Time.deltaTime, 0, 1);
				}
				if (OnDragging != null)
				{
					OnDragging(this);
				}
			}
		}
		
		protected void OnTouchBeginEvent(GameObject sender, PointerEventData data)
		{
			// Save must come before Read, or the drag-mode values would overwrite the originals
			// that RestoreRigidbodyState puts back.
			SaveRigidbodyState();	
			ReadRigidbodyState();
			// Reset first so a press on another layer does not start dragging; the physics state
			// is still swapped and OnTouchBegin still fires.
			mIsDragging = false;
			mCurScreenPos = Input.mousePosition;
			mCurScreenPos.z = Camera.main.nearClipPlane;
			if(sender.layer == LayerMask.NameToLayer(mLayerName))
			{
				mIsDragging = true;
			 	
                    if (IsCenter)
                    {
                        mTargetPointWorld = IsMassCenter ? GetComponent<Rigidbody>().worldCenterOfMass : this.transform.position;
                    }
                    else
                    {
                        mTargetPointWorld = this.transform.position;
                    }
			 	
				RaycastHit hitInfo;
				Ray ray = Camera.main.ScreenPointToRay(mCurScreenPos);
				
				Vector3 dir = (Camera.main.transform.position - mTargetPointWorld).normalized;
				
				// Camera-to-grab-point distance (moved ApproachDistance toward the camera) over
				// the camera-to-near-plane-origin distance; for example 10 units away with
				// ApproachDistance 0 and an origin 0.3 away gives about 33.3.
				mNearPlaneRatio = (Camera.main.transform.position - (mTargetPointWorld + dir * ApproachDistance)).magnitude / (Camera.main.transform.position -ray.origin).magnitude;
				
				mForceAnchorLocal = this.gameObject.transform.worldToLocalMatrix.MultiplyPoint(mTargetPointWorld);
				
				// Pointer position at grab depth at press time; FixedUpdate measures later
				// movement from here.
				mTouchPointWorld = Camera.main.transform.position + (ray.origin - Camera.main.transform.position).magnitude * mNearPlaneRatio * ray.direction.normalized;

			}
			if (OnTouchBegin != null)
			{
				OnTouchBegin(this);
			}
		}

        protected void OnTouchEndEvent(GameObject sender, PointerEventData data)
        {
            RestoreRigidbodyState();
            mIsDragging = false;
            if (OnTouchEnd != null)
            {
                OnTouchEnd(this);
            }
        }

        protected void OnMovingEvent(GameObject sender, PointerEventData pointData)
        {
            // Only records the pointer, read from Input.mousePosition rather than the event data;
            // the force is applied in FixedUpdate.
            mCurScreenPos = Input.mousePosition;
            mCurScreenPos.z = Camera.main.nearClipPlane;
            
            if (OnMoving != null)
            {
                OnMoving(this);
            }
        }
        
        protected void ReadRigidbodyState()
		{
			GetComponent<Rigidbody>().drag = Drag;
			GetComponent<Rigidbody>().angularDrag = AngularDrag;
			GetComponent<Rigidbody>().useGravity = UseGravity;
			if(IsOpenAntiShake) GetComponent<Collider>().sharedMaterial = mAntiShakeMaterial;
		}
		
		protected void SaveRigidbodyState()
		{
			mOldDrag = GetComponent<Rigidbody>().drag;
			mOldAngularDrag = GetComponent<Rigidbody>().angularDrag;
			mOldUseGravity = GetComponent<Rigidbody>().useGravity;
			if(IsOpenAntiShake) mOldPhysicMaterial = GetComponent<Collider>().sharedMaterial;
		}
		
		protected void RestoreRigidbodyState()
		{
			GetComponent<Rigidbody>().drag = mOldDrag;
			GetComponent<Rigidbody>().angularDrag = mOldAngularDrag;
			GetComponent<Rigidbody>().useGravity = mOldUseGravity;
			if(IsOpenAntiShake)
			GetComponent<Collider>().sharedMaterial = mOldPhysicMaterial;
		}
		
		/// <summary>
		/// Ends a drag from code, restoring physics without raising OnTouchEnd.
		/// </summary>
		public void RemoveFoucs()
		{
			RestoreRigidbodyState();
			mIsDragging = false;
		}

		/// <summary>
		/// With rayCastAll, go counts as hit anywhere along the ray up to 10000 units; otherwise
		/// only when it is the nearest hit, and hitInfo may then describe another object while
		/// false is returned. layer is passed as the raycast layer mask.
		/// </summary>
		public bool IsScreenPointHitGameObject(Vector3 screenPt, GameObject go, Camera camera, out RaycastHit hitInfo, int layer, bool rayCastAll = false)
		{
			bool retval = false;
			hitInfo = new RaycastHit();
			
			if (camera != null)
			{
				Ray ray = camera.ScreenPointToRay(screenPt);
				if (rayCastAll)
				{
					RaycastHit[] rhits = Physics.RaycastAll(ray, 10000.0f, layer);
					
					foreach (RaycastHit r in rhits)
					{
						if (r.collider.gameObject == go)
						{
							hitInfo = r;
							retval = true;
							Debug.DrawLine(ray.origin, hitInfo.point, Color.red, 1.0f);
							break;
						}
					}
				}
				else
				{
					if (Physics.Raycast(ray, out hitInfo,  10000.0f,layer))
					{
						Debug.DrawLine(ray.origin, hitInfo.point, Color.red, 1.0f);
						retval = hitInfo.collider.gameObject == go;
					}
				}
			}

			return retval;
		}
    }
}
