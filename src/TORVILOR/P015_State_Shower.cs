/*
 * A game state in which the player drags a shower tool over the prince's head to wash away foam
 * bubbles. Init finds the scene objects, hooks the four drag callbacks on the SpaTool and shows
 * the tool. While the tool is dragged, OnDragMoving casts rays from its collisionPos children into
 * the head camera's scene and shrinks any foam they hit, and OnNotifyUpdate keeps the shower
 * particle on the shower plane. After the finger lifts, OnNotifyUpdate removes one remaining
 * bubble every 0.4 s. When soapRoot has no children left the drag is ended, and the go-back
 * callback hides the tool and sets the next state to "bowl".
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

namespace TORVILOR
{
	public class P015_State_Shower : LiteState
	{
		protected P015Scene curGame;
		protected Camera curCamera;
		protected Camera uiCamera;
		protected SpaTool mShower;
		protected GameObject soapRoot;

		protected bool haveEnd;
		protected GameObject planePoint;
		protected bool showParticle;
		private FingerTip3D mfinger;

		protected bool autoShower;
		protected float curTime = 0.8f;
		/// <summary>
		/// Vertical screen limits for the drag, set for a 768-pixel-high screen and rescaled in
		/// Init; x is the lower bound and y the upper.
		/// </summary>
		protected Vector2 range = new Vector2 (545, 680);

		private float mLastTime;
		private float lastTime;

		protected GameObject bubbleRoot;

		public override void OnNotifyEnter ()
		{
			base.OnNotifyEnter ();
			Init ();
		}

		public override void OnNotifyExit ()
		{
			base.OnNotifyExit ();
			curGame.DestroyObj (mShower.gameObject);
		}

		public override void OnNotifyUpdate ()
		{
			base.OnNotifyUpdate ();
			// Projects the tool's first child from the UI camera into the head camera's view and
			// moves planePoint to where that ray meets the collider named showerPlane; the
			// particle is spawned only while planePoint has no child, so it is created once.
			if (showParticle && planePoint != null) {
				GameObject three01 = mShower.drag.transform.GetChild (0).gameObject;
				var pos01 = uiCamera.WorldToScreenPoint (three01.transform.position);
				var ray = curCamera.ScreenPointToRay (pos01);
				RaycastHit[] hits = Physics.RaycastAll (ray);
				for (int i = 0; i < hits.Length; i++) {
					if (hits [i].collider.name.Equals ("showerPlane")) {
						planePoint.transform.position = hits [i].point;
					}
				}
				if (planePoint.transform.childCount == 0) {
					Common.ShowParticles("Particles/p015_SPA/gfx146_shower",planePoint,-1);
				}
			}
			// After touch end, one random bubble is removed per 0.4 s: it is reparented to
			// Art_Root, so bubbleRoot's child count drops at once, then it scales to zero over 1.5
			// s and is destroyed.
			if (autoShower && bubbleRoot && bubbleRoot.transform.childCount > 0) {
				if (Time.time - mLastTime < 0.4f) {
					return;
				}
				mLastTime = Time.time;
				var bubble = bubbleRoot.transform.GetChild (Random.Range (0, bubbleRoot.transform.childCount)).gameObject;
				bubble.transform.parent = curGame.Art_Root.transform;
				DOTween.To (() => bubble.transform.localScale
					, (Vector3 scale) => bubble.transform.localScale = scale
					, Vector3.zero, 1.5f).OnComplete(() => {
						curGame.DestroyObj (bubble);
					});
			}
		}

		protected void Init(){
			curGame = Performer.GetGameObjParam ("gameObject").GetComponent<P015Scene> ();
			curCamera = curGame.HeadCamera;
			uiCamera = curGame.UICamera;
			GameObject UI_Root = curGame.UI_Root;
			// Scales the limits by the real screen height; on a 1536-pixel-high screen (545, 680)
			// becomes (1090, 1360).
			range = range / 768.0f * Screen.height;
			bubbleRoot = WJUtils.FindGameObjectByNameInAllChildren (curGame.mPrince.gameObject, "bubbleRoot");
			planePoint = WJUtils.FindGameObjectByNameInAllChildren (curGame.Art_Root, "showerPoint");
			// Enables the collider on planePoint's parent for the raycasts; OnDragGoBack disables
			// it again when the step finishes.
			planePoint.transform.parent.GetComponent<MeshCollider> ().enabled = true;
			Vector3 parentScale = planePoint.transform.parent.localScale;
			// Cancels the parent's scale so the particle spawned under planePoint is not stretched
			// with the plane; a zero parent axis would give an infinite scale.
			planePoint.transform.localScale = new Vector3 (1/ parentScale.x,1/parentScale.y,1/parentScale.z);
			soapRoot = WJUtils.FindGameObjectByNameInAllChildren (curGame.mPrince.gameObject, "bubbleRoot");
			mShower = WJUtils.FindComponent<SpaTool>(UI_Root, "shower");
			mfinger = mShower.GetComponentInChildren<FingerTip3D> ();
			mfinger.SetTarget (curGame.WorldToScreen (curGame.mPrince.facePoint));			
			mShower.drag.CanDragMove = false;
			mShower.dragTouchBegin += OnDragTouchBegin;
			mShower.dragMoving += OnDragMoving;
			mShower.dragTouchEnd += OnDragTouchEnd;
			mShower.dragGoBack += OnDragGoBack;
			mShower.Show (() => {
				mShower.TweenAnimation(true);
				mfinger.EnbaleTip = true;
			});
		}

		/// <summary>
		/// Stops the timed removal, hides the finger hint, calls CancelSlider(true) until touch end
		/// and turns on the shower particle; the sound starts only if it is not already playing.
		/// </summary>
		protected bool OnDragTouchBegin(SpaTool sender,PointerEventData data){
			autoShower = false;
			mfinger.EnbaleTip = false;
			curGame.CancelSlider (true);
			sender.TweenAnimation (false);
			showParticle = true;

			if (!Common.IsPlaySoundEffect("011:003")) {
				Common.PlaySoundEffect ("011:003");
			}
			return false;
		}

		protected bool OnDragMoving(SpaTool sender,PointerEventData data){
			autoShower = false;
			Vector3 currentPos = data.position;
			// Only y is clamped, so the tool follows the finger sideways but stays inside the
			// scaled vertical band.
			currentPos.y = Mathf.Clamp (currentPos.y, range.x, range.y);
			RectTransform rt = sender.drag.GetComponent<RectTransform> ();
			Vector3 worldPos;
			// The pointer becomes a world point on the tool's own rectangle plane, and the tool
			// eases there over 0.15 s instead of jumping.
			if(RectTransformUtility.ScreenPointToWorldPointInRectangle(rt,currentPos,data.pressEventCamera,out worldPos)){
				sender.drag.transform.DOMove(worldPos,0.15f);

			}
			// Each active child whose name starts with collisionPos is a sampling point: its
			// UI-camera screen position is placed on the head camera's near plane, and a ray from
			// the camera through it collects every hit.
			foreach (Transform item in sender.drag.transform) {
				if (item.name.StartsWith ("collisionPos") && item.gameObject.activeSelf) {
					Vector3 pos = Vector3.zero;
					pos = uiCamera.WorldToScreenPoint (item.position);
					pos.z = curCamera.nearClipPlane;

					pos = curCamera.ScreenToWorldPoint (pos);
					RaycastHit[] hits;

					Ray ray = new Ray (curCamera.transform.position, (pos - curCamera.transform.position).normalized);
								
					ray = ray;
					hits = Physics.RaycastAll (ray);
						
						
					for (int i = 0; i < hits.Length; i++) {
						if (hits [i].collider.gameObject.tag.Equals ("foam")) {
							// Throttles removal to one bubble per 0.05 s; break only leaves this
							// point's hit list, so the other collisionPos children are still
							// checked in the same call.
							if (Time.time - lastTime < 0.05f) {
								break;
							}
							lastTime = Time.time;
							var bubble = hits [i].collider.gameObject;
							bubble.transform.parent = curGame.Art_Root.transform;
							DOTween.To (() => bubble.transform.localScale
								, (Vector3 scale) => bubble.transform.localScale = scale
								, Vector3.zero, 1.5f).OnComplete(() => {
									curGame.DestroyObj (bubble);
								});
						}
					}
				}
			}

			// With no child left under soapRoot, the drag is forced to end, haveEnd is set for
			// OnDragGoBack, and the particle anchor is hidden.
			if (soapRoot.transform.childCount <= 0) {
				sender.drag.SetFalse (data,true);
				haveEnd = true;
				planePoint.SetActive (false);
				Common.StopSoundEffect("011:003");
			}
			return false;
		}

		protected bool OnDragTouchEnd(SpaTool sender){
			autoShower = true;
			curGame.CancelSlider (false);

			var rt = sender.drag.GetComponent<RectTransform> ();
			var pos = rt.anchoredPosition3D;
			rt.anchoredPosition3D = new Vector3 (pos.x, pos.y, 0);
			return false;
		}

		/// <summary>
		/// With haveEnd set, disables the plane collider, opens the prince's eyes, reports "shower"
		/// and changes state only after the hide animation; otherwise restarts the idle tween so
		/// the player can try again.
		/// </summary>
		protected bool OnDragGoBack(SpaTool sender){
			if (haveEnd) {
				Common.StopSoundEffect("011:003");
				planePoint.transform.parent.GetComponent<MeshCollider> ().enabled = false;
				curGame.PrinceEye.CloseEye = false;
				curGame.CheckGameFinish ("shower");
				haveEnd = false;
				mShower.Hide (() => {
					curGame.MFSM.NextState = "bowl";
				});
			} else {
				sender.TweenAnimation (true);
			}

			return false;
		}
	}
}
