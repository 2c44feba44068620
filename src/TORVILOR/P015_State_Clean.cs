using UnityEngine;
using System;
using DG.Tweening;
using UnityEngine.EventSystems;

namespace TORVILOR
{
    /// <summary>
    /// 擦拭
    /// </summary>
    public class P015_State_Clean : LiteState
    {
		protected P015Scene curGame;
		protected Camera curCamera;
		protected Camera uiCamera;
		protected XMCanvas faceCanvas;

		protected float curTime = 0.8f;
		protected SpaTool mClean;
		protected bool HaveFinish;

		protected string cleanTexPath = "Entities/Character/Texture/Clean";
		FingerTip3D mfinger;
		bool isMoved;

		public override void OnNotifyEnter() {
			base.OnNotifyEnter();
			Init();
		}

        public override void OnNotifyExit()
        {
			base.OnNotifyExit();
			curGame.DestroyObj(mClean.gameObject);
        }

		protected void Init() {
			curGame = Performer.GetGameObjParam("gameObject").GetComponent<P015Scene>();
			curCamera = curGame.HeadCamera;
			uiCamera = curGame.UICamera;

			faceCanvas = WJUtils.FindComponent<XMCanvas>(this.curGame.prince, "P015_PR_Mask");
			faceCanvas.SetTargetTexture(cleanTexPath);

			mClean = WJUtils.FindComponent<SpaTool>(this.curGame.UI_Root, "clean");
			mfinger = mClean.GetComponentInChildren<FingerTip3D>();
			mfinger.SetTarget(curGame.WorldToScreen(curGame.mPrince.facePoint));
			mClean.dragTouchBegin += this.OnDragTouchBegin;
			mClean.dragMoving += this.OnDragMoving;
			mClean.dragTouchEnd += this.OnDragTouchEnd;
			mClean.dragGoBack += this.OnDragGoBack;
			mClean.Show(()=>{
				mClean.TweenAnimation(true);
				mfinger.EnbaleTip = true;
			});
			this.curGame.RefreshMesh(faceCanvas.gameObject);
		}
		
		protected bool OnDragTouchBegin(SpaTool sender, PointerEventData data){
			mfinger.EnbaleTip = false;
			curGame.CancelSlider(true);
			sender.TweenAnimation(false);
			Vector3 pos = sender.drag.GetComponent<RectTransform>().anchoredPosition3D;
			sender.drag.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(pos.x, pos.y, -150);
			ParticleSystem particle = sender.drag.GetComponentInChildren<ParticleSystem>();
			if (!particle) {
				 particle = Common.ShowParticles(curGame.particlePath + "gfx149_handkerchief", sender.drag.gameObject, -1, false);
			}
			isMoved = false;
			sender.drag.SetTargetPosition(data);
			return false;
		}

		protected bool OnDragMoving(SpaTool sender, PointerEventData data){
			isMoved = true;
			Vector3 screenPos = Vector3.zero;
			screenPos = uiCamera.WorldToScreenPoint(sender.drag.transform.position);
			screenPos.z = curCamera.nearClipPlane;// 坐标z值要在近裁面和远裁面之间，想象像素所在位置
			screenPos = curCamera.ScreenToWorldPoint(screenPos);
			Ray ray;
			ray = new Ray(curCamera.transform.position, (screenPos - curCamera.transform.position).normalized);
			RaycastHit[] hits;
			hits = Physics.RaycastAll(ray);
			for (int i = 0; i < hits.Length; i++) {
				if (hits[i].collider.gameObject.name.StartsWith("P015_PR_Cucumber")) {
					curGame.RemoveCucumber(hits[i].collider.gameObject);
				}
			}
			if (faceCanvas.DrawPoint(screenPos, Color.red, 3.5f * Vector2.one, curCamera)) {
				if (!Common.IsPlaySoundEffect("015:004")) {
					Common.PlaySoundEffect("015:004");
				}
			}

			if (curGame.leftCucumber && curGame.rightCucumber && faceCanvas.IsFinishDraw(0.3f)) {
				faceCanvas.CanvasMaterial.DOFade(0, 1);
				HaveFinish = true;
				sender.drag.SetFalse(data, true);
			}
			return false;
		}

		protected bool OnDragTouchEnd(SpaTool sender){
			curGame.CancelSlider(false);
			Vector3 pos = sender.drag.GetComponent<RectTransform>().anchoredPosition3D;
			sender.drag.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(pos.x, pos.y, 0);
			ParticleSystem particle = sender.drag.GetComponentInChildren<ParticleSystem>();
			curGame.DestroyObj(particle.gameObject);
			if (!isMoved) {
				sender.drag.GoBack();
			}
			return false;
		}

		protected bool OnDragGoBack(SpaTool sender){
			if (HaveFinish) {
				curGame.PrinceEye.CloseEye = false;
				curGame.CheckGameFinish("clean" , 0.15f);
				mClean.Hide(() =>
				{
					curGame.headFinish = true;
                    curGame.MFSM.NextState = "None";
                    Common.ShowParticles("Particles/p001_Photo/gfx108_bgchange02", curGame.UI_Root, 6 , false);
                    Common.PlaySoundEffect("015:005");
					Common.PlaySoundEffect("general:006");

                    curGame.PrinceAni.PlayAnimation("sap", UnityEngine.Random.Range(1, 3), (CustomAnimator a) =>
                    {
						curGame.CheckBackScreen();
					});
					
				});



			} else {
				sender.TweenAnimation(true);
			}
			return false;
		}
	}
}
