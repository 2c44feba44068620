/*
 * Runs the hair-drying step. Entering spawns the dryer at the "blow" fly-in start and tweens it
 * in, and only then hooks its drag events and starts an idle swing. While the dryer is dragged,
 * each move casts a ray through its collision point on screen, and each hit on the hair collider
 * adds to blowerNum, which fades the water material. At 90 the drag is ended, and the return
 * handler flies the dryer out, destroys it and moves to the rollHair state; a return before that
 * resumes the swing.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using System;

namespace TORVILOR{
	public class P011_State_BlowHair : LiteState {

		private P011Scene scene;

		private P011PrincessRole mPrincess;
		private GameObject blowerObject;
		private DTAnimationParam blowerInAnimParam;
		private DTAnimationParam blowerOutAnimParam;
		private HeartProgressBar heartProgress;
		private DragObject blowerDrag;
		protected bool isFinish = false;
		protected ParticleSystem blowerParticle;
		protected Material waterMat;
		private string blowerpoopath = "Entities/Items/Prefab/P011/P011_PR_Dryer";
		protected FingerTip3D mFingerTip;
		protected CustomAnimator hairAni;
		private bool isMoved;
		/// <summary>
		/// Grows by 2 per hair hit per move, and water alpha is 1 - blowerNum/100: for example, 50
		/// gives 0.5, and 90 (alpha 0.1) finishes the step.
		/// </summary>
		private int blowerNum = 0;
		public P011_State_BlowHair(){

		}

		public override void OnNotifyEnter()
		{
			base.OnNotifyEnter ();

			scene = Performer.GetGameObjParam ("gameObject").GetComponent<P011Scene> ();

			mPrincess = scene.mPrincess;

			hairAni = mPrincess._MHair.GetComponent<CustomAnimator> ();

			waterMat = WJUtils.FindComponent<Renderer> (mPrincess._MHair.gameObject,"P011_PR_Water").material;

			// Throws if PointContainer found no blowIn or blowOut markers.
			blowerInAnimParam = scene.mPointContainer.inAniDic["blow"];

			blowerOutAnimParam = scene.mPointContainer.outAniDic["blow"];

			heartProgress = scene.hearProgressBar;

			blowerObject = WJUtils.InstantiatePrefab (blowerpoopath, scene.mToolRoot);
			blowerObject.transform.position = blowerInAnimParam.start.position;

			blowerParticle = Common.ShowParticles ("Particles/p011_Haircut/gfx118_dryer", WJUtils.FindGameObjectByName (blowerObject, "P011_PR_Dryer"), -1f, false);
			blowerParticle.Stop ();
			mFingerTip = blowerObject.GetComponentInChildren<FingerTip3D> ();
			mFingerTip.SetTarget (mPrincess._MHair);
			Common.PlaySoundEffect ("general:014");
			// Drag handlers are attached only after the fly-in completes, so no touch reaches this
			// state during the fly-in.
			DGTweenAnimation.DoMove (blowerObject.transform, blowerInAnimParam, () => {
				BoxCollider shampooCollider = blowerObject.GetComponentInChildren<BoxCollider>();
				blowerDrag = shampooCollider.GetComponent<DragObject>();
				if(blowerDrag == null)
				{
					blowerDrag = shampooCollider.gameObject.AddComponent<DragObject>();
				}
				blowerDrag.NoTouchEffect = true;

				blowerDrag.OnMovingData += OnMovingShampoo;
				blowerDrag.OnTouchBeginData += OnTouchbegin;
				blowerDrag.OnTouchEnd += OnTouchEnd;
				blowerDrag.OnGoBack += OnReturn;
				PlayAni (true);
				mFingerTip.EnbaleTip = true;
			});
		}

		protected bool OnTouchbegin(DragObject sender, PointerEventData data){
			mFingerTip.EnbaleTip = false;
			PlayAni (false);
			scene.CancelSlider (true);
			// Reset so that a release without any move sends the dryer straight back in
			// OnTouchEnd.
			isMoved = false;
			sender.SetTargetPosition (data);
			return false;
		}

		protected bool OnTouchEnd(DragObject sender){
			if (hairAni.animator.GetInteger ("hair") != 100) {
				hairAni.PlayAnimation ("hair", 100);
			}
			if (!isMoved) {
				sender.GoBack ();
			}
			return false;
		}
		
		private bool OnMovingShampoo(DragObject sender, PointerEventData data)
		{
			isMoved = true;
			if (!Common.IsPlaySoundEffect ("011:004")) {
				Common.PlaySoundEffect ("011:004");
			}
			if (!blowerParticle.isPlaying) {
				blowerParticle.Play ();
			}
			Vector3 tp = mPrincess._MHair.transform.position;
			Vector3 sp = sender.transform.position;
			Vector3 fliePos = Vector3.zero;
			float xOffset = sp.x - tp.x;

			tp = Camera.main.WorldToScreenPoint (tp);

			sp = Camera.main.WorldToScreenPoint (sp);

			fliePos.x = sp.y - tp.y;

			fliePos.y = tp.x - sp.x;

			// Yaw follows the world x offset from the hair. On the right, 0 gives 40°, 0.2 gives
			// 20° and 0.4 or more gives 0°; on the left, -0.2 gives 115° and -0.4 or less gives
			// 140°.
			if (xOffset >= 0) {
				float ratio = 1-xOffset/0.4f;
				ratio = Mathf.Clamp01 (ratio);
				DOTween.Kill (sender.transform);
				blowerObject.transform.DOLocalRotate (new Vector3(0,ratio*40,0), 0.25f);
			} else {
				float ratio=-xOffset/0.4f;
				ratio = Mathf.Clamp01 (ratio);
				DOTween.Kill (sender.transform);
				blowerObject.transform.DOLocalRotate (new Vector3(0,90+ratio*50,0), 0.25f);
			}

			Vector3 colliderPos = WJUtils.FindGameObjectByNameInAllChildren (sender.gameObject, "collisionPos").transform.position;

			colliderPos = Camera.main.WorldToScreenPoint (colliderPos);

			// The ray runs from the camera through the collision point's screen position, so it
			// hits whatever lies under that point on screen; every matching hit in one cast adds
			// 2.
			Ray ray = Camera.main.ScreenPointToRay (colliderPos);

			RaycastHit[] hits = Physics.RaycastAll (ray);
			for (int i = 0; i < hits.Length; i++) {
				if (hits [i].collider.name.Equals ("CH_Hair_12_P011")) {
					blowerNum += 2;
					if (hairAni.IsPlaying ("Idle", 0)) {
						hairAni.PlayAnimation ("hair", 4);
					}
				}
			}
			Color waterColor = waterMat.GetColor ("_Color");
			waterColor.a=Mathf.Clamp01 (1 - blowerNum * 1f/ 100);
			waterMat.SetColor ("_Color", waterColor);
			// isFinish makes SetFalse fire only once.
			if (blowerNum >= 90 && !isFinish) {
				isFinish = true;
				sender.SetFalse (data);
			}
			return false;
		}

		protected bool OnReturn(DragObject sender)
		{
			scene.CancelSlider (false);
			blowerParticle.Stop ();
			Common.StopSoundEffect ("011:004");
			if (isFinish) {
				mPrincess.PlayRandomAnimation ();
				scene.CheckGameFinish ("blow", true);
				DGTweenAnimation.DoMove (blowerObject.transform, blowerOutAnimParam, () => {
					scene.DestroyObj (blowerObject);
					Performer.NextState = "rollHair";
				});
			} else {
				PlayAni (true);
				mFingerTip.EnbaleTip = true;
			}
			return false;
		}

		public override void OnNotifyExit ()
		{
			base.OnNotifyExit ();

			GameObject.Destroy(blowerObject);
		}

		protected void PlayAni(bool isEnable){
			if (isEnable) {
				DOTween.Kill ("roa");
				// Loops forever as a yoyo between the current yaw and 40°, 1 s each way, and the
				// shared id lets the kill stop it.
				blowerObject.transform.DOLocalRotate (new Vector3 (0, 40, 0), 1f).SetLoops (-1, LoopType.Yoyo).SetId ("roa");
			} else {
				DOTween.Kill ("roa");
				blowerObject.transform.DOLocalRotate (new Vector3 (0, 0, 0), 0.2f);
			}
		}

		protected Vector3 FaceToPoint(Vector3 vReferPos, Vector3 vObjectPos,Vector2 xPosZone, Vector2 yPosZone, Vector2 xRotateZone, Vector2 yRotateZone){
			Vector3 vNetRot =Vector3.zero;

			vNetRot.x = vObjectPos.y-vReferPos.y;

			vNetRot.y = vReferPos.x-vObjectPos.x;

			float tempZx = Mathf.Abs (xPosZone.x);
			float tempZy = Mathf.Abs (yPosZone.x);
			// Clamps each offset into its zone and divides by twice the magnitude of the zone's
			// lower bound, then maps the result into the rotation range. For example, a
			// reference-minus-object x offset of 1 with zone (-2,2) gives 0.75, and yRotateZone
			// (-30,30) turns that into 15°. The y rotation comes from the x offset, and the x
			// rotation from the y offset.
			vNetRot.y = (Mathf.Clamp (vNetRot.y, xPosZone.x, xPosZone.y)+tempZx)/(tempZx*2);
			vNetRot.x = (Mathf.Clamp (vNetRot.x, yPosZone.x, yPosZone.y)+tempZy)/(tempZy*2);

			float curYangle = 0 -yRotateZone.x +yRotateZone.y;
			float curXangle = 0 -xRotateZone.x +xRotateZone.y;

			vNetRot.y = vNetRot.y * curYangle+yRotateZone.x;
			vNetRot.x = vNetRot.x * curXangle+xRotateZone.x;

			return vNetRot;
		}
	}
}
