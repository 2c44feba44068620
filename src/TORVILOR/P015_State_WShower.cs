/*
 * A game state in which the player drags a shower tool along the prince's arm to fade out a stain
 * material. Init wires the SpaTool callbacks and shows the tool, and OnNotifyUpdate keeps the
 * shower particle on the mshowerPlane hit point. A counter num, starting at 100, caps the
 * material's alpha at num/100. Dragging between armPoint01 and armPoint02 lowers it by one per
 * move event, and after touch end OnNotifyUpdate lowers it every 0.1 s while alpha is positive. At
 * alpha 0.01 or less the drag ends, and the return callback hides the tool, plays the finish
 * effects and sets the next state to "None".
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

namespace TORVILOR
{
	public class P015_State_WShower : LiteState
	{
		protected P015Scene scene;
		protected Camera curCamera;
		protected Camera uiCamera;
		protected SpaTool mShower;
		protected bool haveEnd;
		protected Material armMat;
		protected GameObject planePoint;
		protected bool showParticle;
		private FingerTip3D mfinger;

		protected bool autoShower;
		protected float curTime = 0.8f;
		protected Vector2 range = new Vector2 (545, 680);
		protected float mLastTime;

		/// <summary>
		/// Alpha cap in hundredths; at num 40 alpha can be at most 0.4.
		/// </summary>
		private int num = 100;
		public override void OnNotifyEnter ()
		{
			base.OnNotifyEnter ();
			Init ();
		}

		public override void OnNotifyExit ()
		{
			base.OnNotifyExit ();
			scene.DestroyObj (mShower.gameObject);
		}

		public override void OnNotifyUpdate ()
		{
			base.OnNotifyUpdate ();
			if (showParticle && planePoint != null) {
				GameObject three01 = mShower.drag.transform.GetChild (0).gameObject;
				var pos01 = uiCamera.WorldToScreenPoint (three01.transform.position);
				var ray = curCamera.ScreenPointToRay (pos01);
				RaycastHit[] hits = Physics.RaycastAll (ray);
				for (int i = 0; i < hits.Length; i++) {
					if (hits [i].collider.name.Equals ("mshowerPlane")) {
						planePoint.transform.position = hits [i].point;
					}
				}
				if (planePoint.transform.childCount == 0) {
					Common.ShowParticles("Particles/p015_SPA/gfx146_shower",planePoint,-1);
				}
			}

			// The timed fade runs only while alpha is positive; between 0.1 s ticks the return
			// leaves OnNotifyUpdate early.
			if (autoShower && armMat) {
				Color color = armMat.GetColor ("_Color");
				if (color.a > 0) {
					if (Time.time - mLastTime < 0.1f) {
						return;
					}
					mLastTime = Time.time;
					num--;
					// Clamp can only lower alpha to the cap, never raise it above its current
					// value.
					color.a = Mathf.Clamp (color.a, 0, num * 1.0f / 100);
					armMat.SetColor ("_Color", color);
				}
			}


		}

		protected void Init(){
			scene = Performer.GetGameObjParam ("gameObject").GetComponent<P015Scene> ();
			curCamera = scene.ArmCamera;
			uiCamera = scene.UICamera;
			GameObject UI_Root = scene.UI_Root;
			range = range / 768.0f * Screen.height;
			// Reading .material gives this renderer its own material instance, so the fade affects
			// only this object.
			armMat = WJUtils.FindComponent<Renderer> (scene.prince.gameObject, "P015_PR_Stainsarm_r").material;
			planePoint = WJUtils.FindGameObjectByNameInAllChildren (scene.Art_Root, "mshowerPoint");
			planePoint.transform.parent.GetComponent<MeshCollider> ().enabled = true;
			Vector3 parentScale = planePoint.transform.parent.localScale;
			planePoint.transform.localScale = new Vector3 (1/ parentScale.x,1/parentScale.y,1/parentScale.z);
			mShower = WJUtils.FindComponent<SpaTool>(UI_Root, "mshower");
			mfinger = mShower.GetComponentInChildren<FingerTip3D> ();
			mfinger.SetTarget (scene.WorldToScreen (scene.mPrince.armPoint));			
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

		protected bool OnDragTouchBegin(SpaTool sender,PointerEventData data){
			autoShower = false;
			mfinger.EnbaleTip = false;
			scene.CancelSlider (true);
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
			currentPos.y = Mathf.Clamp (currentPos.y, range.x, range.y);
			RectTransform rt = sender.drag.GetComponent<RectTransform> ();
			Vector3 worldPos;
			if(RectTransformUtility.ScreenPointToWorldPointInRectangle(rt,currentPos,data.pressEventCamera,out worldPos)){
				sender.drag.transform.DOMove(worldPos,0.15f);
			}
			// Only moves with the tool's world x strictly between armPoint01.x and armPoint02.x
			// wash the arm; from full alpha, 99 such events with no timed fade bring the cap to
			// 0.01 and end the step.
			if (sender.drag.transform.position.x > scene.armPoint01.x) {
				if (sender.drag.transform.position.x < scene.armPoint02.x) {
					num--;
				}
			}
			Color color01 = armMat.GetColor ("_Color");
			color01.a = Mathf.Clamp (color01.a, 0, num * 1.0f / 100);
			armMat.SetColor ("_Color", color01);

			if (color01.a <= 0.01f) {
				Common.StopSoundEffect("011:003");
					sender.drag.SetFalse(data,true);
					haveEnd = true;
				planePoint.SetActive (false);
				Common.StopSoundEffect("011:003");

			}
			return false;
		}

		/// <summary>
		/// Releasing the tool hands the fade to OnNotifyUpdate until the next touch begin or move
		/// stops it.
		/// </summary>
		protected bool OnDragTouchEnd(SpaTool sender){
			autoShower = true;
			scene.CancelSlider (false);
			return false;
		}

		/// <summary>
		/// With haveEnd set, turns off the plane collider, reports "wshower", and after the hide
		/// marks armFinish, shows a particle, plays a sound and the sap animation; when that
		/// animation calls back, a 1.2 s delay runs CheckBackScreen, replays sap and sets the state
		/// to None. Otherwise the idle tween restarts.
		/// </summary>
		protected bool OnDragGoBack(SpaTool sender){
			if (haveEnd) {
				Common.StopSoundEffect("011:003");
				planePoint.transform.parent.GetComponent<MeshCollider> ().enabled = false;
				scene.CheckGameFinish ("wshower");
				haveEnd = false;
				mShower.Hide (() => {
					scene.armFinish = true;
					Common.ShowParticles("Particles/p001_Photo/gfx108_bgchange02",scene.UI_Root,6);
					Common.PlaySoundEffect ("general:006");
					scene.PrinceAni.PlayAnimation("sap",12, (a) => {
						Schedule.scheduleOnce (scene.gameObject,delegate (float obj) {
							scene.CheckBackScreen();
							scene.PrinceAni.PlayAnimation("sap",100);
							scene.MFSM.NextState = "None";
						}, 1.2f);
					});
				});
			} else {
				sender.TweenAnimation (true);
			}

			return false;
		}

	}
}
