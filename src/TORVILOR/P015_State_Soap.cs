/*
 * A game state in which the player rubs soap tools over the prince's face to cover it with foam.
 * Init collects each child of the Soap UI object whose name starts with soap and has a SpaTool,
 * and InitDragObject hooks the same handlers on all of them. While a soap is dragged, OnDragMoving
 * tilts it by its position between two head points, raycasts from it into the head camera's scene
 * and reveals each foam mesh it hits with a texture chosen by the soap's index. When every
 * PR_Foam_ child under bubbleRoot is visible, all soaps are disabled and the return callback hides
 * them and sets the next state to "shower".
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;
using System.Collections.Generic;

namespace TORVILOR
{
	public class P015_State_Soap : LiteState
	{
		protected P015Scene scene;
		protected Camera curCamera;
		protected Camera uiCamera;
		protected GameObject soapRoot;

		protected GameObject faceMask;
		private int mBubbleCount;
		private int mBubbleMaxNum = 30;
		private float mLastTime;

		protected List<SpaTool> soapList = new List<SpaTool>();
		protected bool haveEnd;
		protected float curTime = 0.8f;
		protected float originZ;
		protected FingerTip3D mfinger;

		/// <summary>
		/// Lets OnDragTouchEnd tell a tap from a drag: cleared at touch begin, set on the first
		/// move event.
		/// </summary>
		private bool haveMove;
		public override void OnNotifyEnter ()
		{
			base.OnNotifyEnter ();
			Init ();
			InitDragObject ();
		}

		public override void OnNotifyExit ()
		{
			base.OnNotifyExit ();
			// All soaps are children of the same Soap object, so destroying the first one's parent
			// removes the whole group; soapList must not be empty.
			scene.DestroyObj (soapList [0].transform.parent.gameObject);
		}

		protected void Init(){
			scene = Performer.GetGameObjParam ("gameObject").GetComponent<P015Scene> ();
			curCamera = scene.HeadCamera;
			uiCamera = scene.UICamera;
			faceMask = WJUtils.FindGameObjectByNameInAllChildren (scene.prince, "P015_PR_Mask");
			soapRoot = WJUtils.FindGameObjectByNameInAllChildren (scene.mPrince.gameObject, "bubbleRoot");
			GameObject UI_Root = GameObject.Find("UI Root");
			GameObject soap = WJUtils.FindGameObjectByName (UI_Root, "Soap");
			foreach (Transform item in soap.transform) {
				if (item.name.StartsWith ("soap") && item.GetComponent<SpaTool> ()) {
					soapList.Add (item.GetComponent<SpaTool> ());
				}
			}
			// Only the first soap's finger hint is used, aimed at the face; this fails if no soap
			// was found.
			mfinger = soapList [0].GetComponentInChildren<FingerTip3D> ();
			mfinger.SetTarget (scene.WorldToScreen (scene.mPrince.facePoint));
		}

		protected void InitDragObject(){
			
			foreach (SpaTool item in soapList) {
				// The return home is handled through specialGobak by OnDragGoBack, which tweens
				// the tool back itself.
				item.drag.haveGoBack = false;
				item.dragTouchBegin += OnDragTouchBegin;
				item.dragMoving += OnDragMoving;
				item.dragTouchEnd += OnDragTouchEnd;
				item.specialGobak += OnDragGoBack;
				item.Show (() => {
					item.TweenAnimation (true);
					mfinger.EnbaleTip = true;
				});
			}
			scene.RefreshMesh (faceMask);
		}

		/// <summary>
		/// Stops the idle tweens on every soap, closes the prince's eyes, turns the soap to (0, 10,
		/// -90) over curTime and sets anchored z to -100; the particle named from the sender's
		/// index is added only if none is already under the drag object.
		/// </summary>
		protected bool OnDragTouchBegin(SpaTool sender,PointerEventData data){
			if (!Common.IsPlaySoundEffect("general:004")) {
				Common.PlaySoundEffect ("general:004");
			}

			mfinger.EnbaleTip = false;
			haveMove = false;
			scene.CancelSlider (true);
			PlayTweenAnimation (false);
			scene.PrinceEye.CloseEye = true;

			sender.drag.transform.DOLocalRotate (new Vector3 (0,10,-90),curTime);

			var rt = sender.drag.GetComponent<RectTransform> ();
			var pos = rt.anchoredPosition3D;
			originZ = pos.z;
			rt.anchoredPosition3D = new Vector3 (pos.x, pos.y, -100);
			ParticleSystem item = sender.drag.GetComponentInChildren<ParticleSystem> ();
			if (!item) {
				item = Common.ShowParticles (scene.particlePath + "gfx146_soap0"+sender.index, sender.drag.gameObject, -1);
			}

			return false;
		}

		protected bool OnDragMoving(SpaTool sender,PointerEventData data){
			haveMove = true;
			// The tilt follows position: the y angle ranges from 10 to 80 and the z angle from -60
			// to -120 as the soap moves across the head.
			Vector3 rotate = RotateCalculate(80,45,10,-60,-89,-120,sender.drag.transform.position);

			sender.drag.transform.DOLocalRotate(rotate,0.2f);
			var rt = sender.drag.GetComponent<RectTransform> ();
			var pos = rt.anchoredPosition3D;
			rt.anchoredPosition3D = new Vector3 (pos.x, pos.y, -100);
			Vector3 bubblePos = Vector3.zero;
			bubblePos = uiCamera.WorldToScreenPoint (sender.drag.transform.position);
			bubblePos.z = curCamera.nearClipPlane;

			bubblePos = curCamera.ScreenToWorldPoint (bubblePos);
			RaycastHit[] hits;

			// A ray from the head camera through the soap's projected point on the near plane
			// collects all colliders behind it.
			Ray ray = new Ray (curCamera.transform.position, (bubblePos - curCamera.transform.position).normalized);
						
			ray = ray;
			hits = Physics.RaycastAll (ray);
						
						
			for (int i = 0; i < hits.Length; i++) {
				// Each hit foam mesh is revealed: its MeshCollider is turned off, it gets the
				// texture for index 1, 2 or any other value, grows from zero to a random 0.8–0.95
				// scale over 0.8 s, then pulses forever between that scale and 90–95 % of it.
				if (hits [i].collider.tag.Equals("foam")) {
					mLastTime = Time.time;
					if (!Common.IsPlaySoundEffect("015:001")) {
						Common.PlaySoundEffect ("015:001");
					}
					mBubbleCount++;
					GameObject bubble = hits [i].collider.gameObject;
					string textureName = string.Empty;
					if (sender.index == 1) {
						textureName = "Entities/Items/Texture/PR_Foam_d_4";
					} else if (sender.index == 2) {
						textureName = "Entities/Items/Texture/PR_Foam_d_2";
					} else {
						textureName = "Entities/Items/Texture/PR_Foam_d_5";
					}

					bubble.GetComponent<MeshCollider> ().enabled = false;
					bubble.GetComponent<Renderer> ().material.SetTexture ("_MainTex", Resources.Load(textureName) as Texture);
					bubble.transform.localScale = Vector3.zero;
					bubble.GetComponent<MeshRenderer> ().enabled = true;

					Vector3 bubbleScale = Vector3.one * Random.Range (0.8f, 0.95f);
					DOTween.To (
						() => bubble.transform.localScale 
						, (Vector3 scale) => bubble.transform.localScale = scale
						, bubbleScale
						, 0.8f)
						.OnComplete(() => {
							DOTween.To(() => bubble.transform.localScale
								, (Vector3 scale) => bubble.transform.localScale = scale 
								, bubble.transform.localScale*Random.Range(0.9f,0.95f),1).SetLoops(-1,LoopType.Yoyo);
						});
				}
			}
			// Stays true only if every PR_Foam_ child under soapRoot has its MeshRenderer on; a
			// root with no such children counts as complete.
			bool flag = true;
			foreach (Transform item in soapRoot.transform) {
				if (item.name.StartsWith ("PR_Foam_")) {
					if (!item.gameObject.GetComponent<MeshRenderer> ().enabled) {
						flag = false;
					}
				}
			}
			if (flag) {
				sender.drag.SetFalse (data, true);
				haveEnd = true;
				SetDragEnable (false);
			}

			return false;
		}

		protected bool OnDragTouchEnd(SpaTool sender){
			//回到原位
			if (!haveMove) {
				DOTween.Kill (sender.drag.transform);
				sender.drag.transform.localEulerAngles = Vector3.zero;
				var rt = sender.drag.GetComponent<RectTransform> ();
				var pos = rt.anchoredPosition3D;
				rt.anchoredPosition3D = new Vector3 (pos.x, pos.y, 100);
				PlayTweenAnimation (true);

			}

			scene.CancelSlider (false);
			ParticleSystem item = sender.drag.GetComponentInChildren<ParticleSystem> ();
			scene.DestroyObj (item.gameObject);
			return false;
		}

		protected bool OnDragGoBack(SpaTool sender){
			// Kills running tweens so the return rotation and move don't compete with drag tweens;
			// the rest waits for the 0.5 s move to finish.
			DOTween.Kill (sender.drag.transform);
			sender.drag.transform.DOLocalRotate (Vector3.zero, 0.5f);
			sender.drag.transform.DOLocalMove (sender.originPos, 0.5f).OnComplete (() => {
				var rt = sender.drag.GetComponent<RectTransform> ();
				var pos = rt.anchoredPosition3D;
				rt.anchoredPosition3D = new Vector3 (pos.x, pos.y, 100);
				originZ = 0;
				// On completion, re-enables each foam BoxCollider, resets the face mask, reports
				// "soap" and hides every soap; only the hide callback of the soap with index 3
				// sets the next state.
				if (haveEnd) {
					foreach (Transform item in soapRoot.transform) {
						if (item.name.StartsWith ("PR_Foam_")) {
							item.GetComponent<BoxCollider>().enabled = true;
						}
					}
					scene.mPrince.ResetFaceMask();
					scene.CheckGameFinish ("soap");
					haveEnd = false;
					foreach (SpaTool item in soapList) {
						item.Hide (() => {
							if (item.index == 3) {
								scene.MFSM.NextState = "shower";
							}
						});
					}
				} else {
					PlayTweenAnimation (true);
				}
			});
			return false;
		}

		/// <summary>
		/// Piecewise-linear map using headPoint01, headPoint02 and their midpoint: x is xMax left
		/// of the first point, xMid at the midpoint and xMin past the second; y is yMax above the
		/// first point, yMid at the midpoint and yMin below the second. With points at x 0 and 10,
		/// pos.x 7.5 gives (10-7.5)/(10-5)*(45-10)+10 = 27.5. The two values are returned as the y
		/// and z angles.
		/// </summary>
		protected Vector3 RotateCalculate(float xMax,float xMid,float xMin,float yMax,float yMid,float yMin,Vector3 pos){
			Vector3 firPoint = scene.headPoint01; //左上角的点
			Vector3 secPoint = scene.headPoint02;  //最右边的点
			Vector3 midPoint = new Vector3 ((secPoint.x - firPoint.x) * 0.5f + firPoint.x , (firPoint.y - secPoint.y) * 0.5f + secPoint.y,0); //中间的点
			float x = xMin;
			float y = yMid;
			if (pos.x > secPoint.x) {
				x = xMin;
			} else if (pos.x > midPoint.x) {
				x = (secPoint.x - pos.x) * 1.0f / (secPoint.x - midPoint.x) * (xMid - xMin) + xMin;
			} else if (pos.x > firPoint.x) {
				x = (midPoint.x - pos.x) * 1.0f / (midPoint.x - firPoint.x) * (xMax - xMid) + xMid;
			} else {
				x = xMax;
			}

			if (pos.y > firPoint.y) {
				y = yMax;
			} else if (pos.y > midPoint.y) {
				y = yMax - (firPoint.y - pos.y) * 1.0f / (firPoint.y - midPoint.y) * (yMax - yMid);
			} else if (pos.y > secPoint.y) {
				y = yMid - (midPoint.y - pos.y) * 1.0f / (midPoint.y - secPoint.y) * (yMid - yMin);
			} else {
				y = yMin;
			}
			return new Vector3 (0, x, y);
		}

		public void PlayTweenAnimation(bool isPlay){
			for (int i = 0; i < soapList.Count; i++) {
				soapList [i].TweenAnimation (isPlay);
			}
		}

		public void SetDragEnable(bool isEnable){
			for (int i = 0; i < soapList.Count; i++) {
				soapList [i].SetEnable (isEnable);
			}
		}
	}
}
