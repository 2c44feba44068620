using UnityEngine;
using System;
using DG.Tweening;
using UnityEngine.EventSystems;
using System.Collections.Generic;

namespace TORVILOR{

	/// 分离画笔
	public class P015_State_Bowl : LiteState {

		protected P015Scene curGame;
		protected Camera curCamera;
		protected Camera uiCamera;
		protected XMCanvas faceCanvas;
		protected Texture2D saveTex;

		protected bool haveFinish;

		protected float curTime = 0.8f;
		protected SpaBrush spaBrush;
		protected List<SpaTool> bowlList = new List<SpaTool>();
		protected string texturePath = "Entities/Character/Texture/";
		protected bool havePaint = true;

		private FingerTip3D mfinger;
		private string targetTex = string.Empty;
        /// <summary>
        /// 记录开始拖动碗的起始位置，判断拖动距离
        /// </summary>
        private Vector3 beginPos = Vector3.zero;
        private bool havePlayTip;
		private bool playSound;
		
		public override void OnNotifyEnter(){
			base.OnNotifyEnter();
			Init();
		}

		public override void OnNotifyExit(){
			base.OnNotifyExit();
			faceCanvas.CanvasMaterial.SetTexture("_MainTex", saveTex);
			faceCanvas.Clear();
			curGame.DestroyObj(bowlList[0].transform.parent.gameObject);
		}

		protected void Init(){
			curGame = Performer.GetGameObjParam("gameObject").GetComponent<P015Scene>();
			curCamera = curGame.HeadCamera;
			uiCamera = curGame.UICamera;

			faceCanvas = WJUtils.FindComponent<XMCanvas>(this.curGame.prince, "P015_PR_Mask");
			GameObject canvas = WJUtils.FindGameObjectByNameInAllChildren(this.curGame.UI_Root, "Bowl");


			spaBrush = WJUtils.FindComponent<SpaBrush>(canvas, "Brush");
			spaBrush.ontouchBegin += this.OnBeginBrush;
			spaBrush.onMoving += this.OnMovingBrush;
			spaBrush.ontouchEnd += this.OnTouchEndBrush;
			spaBrush.onReturn += this.OnReturnBrush;

			foreach (Transform child in canvas.transform) {
				if (child.name.StartsWith("bowl") && child.GetComponent<SpaTool>()) {
					bowlList.Add(child.GetComponent<SpaTool>());
				}
			}
			mfinger = bowlList[0].GetComponentInChildren<FingerTip3D>();
			mfinger.SetTarget(curGame.WorldToScreen(curGame.mPrince.facePoint));
			foreach (SpaTool cell in bowlList) {
				SpaTool item = cell;
				item.dragTouchBegin += this.OnDragTouchBegin;
				item.dragMoving += this.OnDragMoving;
				item.dragMoveEnd += this.OnDragTouchEnd;
				item.dragGoBack += this.OnDragGoBack;
				item.Show(()=>{
					item.TweenAnimation(true);
					mfinger.EnbaleTip = true;
				});
			}
			spaBrush.Show(()=>{
				spaBrush.GetOriginInfo();
			});
			this.curGame.RefreshMesh(faceCanvas.gameObject);
		}

        /// <summary>
        /// 开始拖动
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="data"></param>
		protected bool OnDragTouchBegin(SpaTool sender , PointerEventData data){
			Common.PlaySoundEffect("general:004");
			beginPos = data.position;
			mfinger.EnbaleTip = false;
			curGame.mPrince.TipAnimation(true, true);
			curGame.CancelSlider(true);
			//取消碗晃动动画
			PlayTweenAnimation(false);
			//播放泼水效果
			PlayEffect(sender);
			//画笔变大
			spaBrush.ChangeBrush(1);
			MeshRenderer brushMaterial =spaBrush.GetComponentInChildren<MeshRenderer>();
			brushMaterial.material.SetTexture("_MainTex", Resources.Load<Texture>("Entities/Items/Texture/P015_PR_MBrush_0" + sender.index));
			Vector3 pos = sender.drag.GetComponent<RectTransform>().anchoredPosition3D;
			sender.drag.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(pos.x, pos.y, -150);
			curGame.PrinceEye.CloseEye = true;
			if (sender.drag.name.EndsWith("01")) {
				targetTex = "P015_PR_Mask01";
			} else if (sender.drag.name.EndsWith("02")) {
				targetTex = "P015_PR_Mask02";
			} else {
				targetTex = "P015_PR_Mask03";
			}
			//清除对应的涂鸦纹理
			faceCanvas.SetTargetTexture(texturePath + targetTex);
			if (havePaint) {
				if (saveTex != null) {
					//还有之前画过痕迹，存储的path1存起来
					faceCanvas.CanvasMaterial.SetTexture("_MainTex", saveTex);
					faceCanvas.ClearDrawRender();
				} else {
					//当前未画过痕迹，读取原始path1
					Texture curTexture = faceCanvas.CanvasMaterial.GetTexture("_MainTex");
					saveTex = new Texture2D(curTexture.width, curTexture.height);
				}
			}
			
				
			if (spaBrush.originBrush.particle) {
				curGame.DestroyObj(spaBrush.originBrush.particle.gameObject);
			}
			spaBrush.originBrush.particle =Common.ShowParticles(curGame.particlePath + "gfx147_mbrush" + sender.drag.name.Split('_')[1], spaBrush.originBrush.collisionPos, -1, false);
			
			havePaint = false;
			return false;
		}
        /// <summary>
        /// 正在拖动碗
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="data"></param>
        protected bool OnDragMoving(SpaTool sender, PointerEventData data)
        {
            if(Vector3.Distance(beginPos,data.position) < 80)
            {
                return false;
            }
            
			if (!havePlayTip) {
				havePlayTip = true;
				curGame.mPrince.PlayFaceTips(true, texturePath + targetTex);
			}
			spaBrush.SetOtherParents(sender.drag.gameObject);
			if (!spaBrush.originBrush.particle.isPlaying) {

				spaBrush.originBrush.particle.Play();
			}
			Vector3 screenPos = Vector3.zero;
			screenPos = uiCamera.WorldToScreenPoint(spaBrush.originBrush.collisionPos.transform.position);
			screenPos.z = curCamera.nearClipPlane;// 坐标z值要在近裁面和远裁面之间，想象像素所在位置
			screenPos = curCamera.ScreenToWorldPoint(screenPos);
			
			if (faceCanvas.DrawPoint(screenPos, Color.red, 4 * Vector2.one, curCamera)) {
				if (!Common.IsPlaySoundEffect("015:002")) {
					Common.PlaySoundEffect("015:002");
				}
				havePaint = true;
			}			

			if (faceCanvas.IsFinishDraw(0.50f)) {
				haveFinish = true;
				foreach (SpaTool cell in bowlList) {
					//让画笔磁贴碗
					spaBrush.HaveFinish = true;
					cell.drag.SetFalse(data, true);
				}
			}

			return false;
		}
        /// <summary>
        /// 结束拖动
        /// </summary>
        /// <param name="sender"></param>
		protected bool OnDragTouchEnd(SpaTool sender){
			playSound = false;
			havePlayTip = false;
			curGame.mPrince.StopFaceTips();
			curGame.mPrince.TipAnimation(true, false);
			//恢复碗晃动动画
			PlayTweenAnimation(true);
			curGame.CancelSlider(false);
			spaBrush.SetOtherParents(null);
			spaBrush.originBrush.particle.Stop();
			if (havePaint) {
				faceCanvas.SaveResultToTexture(ref saveTex);
			}
			Vector3 pos = sender.drag.GetComponent<RectTransform>().anchoredPosition3D;
			sender.drag.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(pos.x, pos.y, 0);
			sender.drag.StartPos = new Vector3(sender.drag.StartPos.x, sender.drag.StartPos.y, sender.transform.localPosition.z);
			return false;
		}

		protected bool OnDragGoBack(SpaTool sender){
			return false;
		}
        /// <summary>
        /// 开始拖动画笔时，清空之前画面
        /// </summary>
        /// <param name="brush"></param>
        /// <param name="data"></param>
		protected void OnBeginBrush(SpaBrush brush , PointerEventData data){
			Common.PlaySoundEffect("general:004");
			curGame.mPrince.TipAnimation(true, true);
            if (havePaint && saveTex != null)
            {
                faceCanvas.CanvasMaterial.SetTexture("_MainTex", saveTex);
                faceCanvas.ClearDrawRender();
            }
		}
        /// <summary>
        /// 正在拖动画笔
        /// </summary>
        /// <param name="brush"></param>
        /// <param name="data"></param>
		protected void OnMovingBrush(SpaBrush brush, PointerEventData data)
        {
			if (!havePlayTip) {
				havePlayTip = true;
				curGame.mPrince.PlayFaceTips(true, texturePath + targetTex);
			}
			if (!brush.originBrush.particle.isPlaying) {
				brush.originBrush.particle.Play();
			}
			Vector3 screenPos = Vector3.zero;
			screenPos = uiCamera.WorldToScreenPoint(brush.originBrush.collisionPos.transform.position);
			screenPos.z = curCamera.nearClipPlane;// 坐标z值要在近裁面和远裁面之间，想象像素所在位置
			screenPos = curCamera.ScreenToWorldPoint(screenPos);
			
			if (faceCanvas.DrawPoint(screenPos, Color.red, 4 * Vector2.one, curCamera)) {
				if (!Common.IsPlaySoundEffect("015:002")) {
					Common.PlaySoundEffect("015:002");
				}
				havePaint = true;
			}

			if (faceCanvas.IsFinishDraw(0.50f)) {
				haveFinish = true;
				foreach (SpaTool cell in bowlList) {
					cell.drag.SetFalse(data, true);
					//让画笔磁贴碗
					brush.HaveFinish = true;
					brush.originBrush.brush.GetComponent<DragObject>().SetFalse(data, true);
				}
				
			}
		}
        /// <summary>
        /// 结束拖动画笔
        /// </summary>
        /// <param name="brush"></param>
		protected void OnTouchEndBrush(SpaBrush brush){
			havePlayTip = false;
			curGame.mPrince.StopFaceTips();
			curGame.mPrince.TipAnimation(true, false);
			brush.originBrush.particle.Stop();
			
			if (havePaint) {
				faceCanvas.SaveResultToTexture(ref saveTex);
			}
		}
        /// <summary>
        /// 当画笔拖动释放后
        /// </summary>
        /// <param name="brush"></param>
		protected void OnReturnBrush(SpaBrush brush) {
			if (haveFinish) {
				brush.originBrush.gameObject.SetActive(false);
				curGame.CheckGameFinish("bowl" , 0.15f);
				spaBrush.Hide(null);
				foreach (SpaTool cell in bowlList) {
					SpaTool item = cell;
					item.Hide(()=>{
						if (item.index == 3) {
							curGame.MFSM.NextState = "cucumber";
						}
					});
				}
			} else {
				//碗拖动过程中会原始位置归位，需先关掉动作，再执行归位动作
				DOTween.Kill(brush.originBrush.transform);
				brush.originBrush.TweenAnimation(true);
			}
		}
		
		public void PlayTweenAnimation(bool isPlay)
        {
            foreach (SpaTool cell in bowlList)
            {
                cell.TweenAnimation(isPlay);
            }
		}

        /// <summary>
        /// 泼水效果
        /// </summary>
        /// <param name="sender"></param>
		protected void PlayEffect(SpaTool sender){
			GameObject target = sender.bgRoot;
			WJAction.stopAllAction(target.gameObject);
			WJAction.runAction(target.gameObject, (float time)=>{
				float scaleX = GameUtils.DampMotion(time, 0.309f, 5, 20);
				float scaleY = GameUtils.DampMotion(time, 0.204f, 5, 20);
				target.transform.localScale = new Vector3(scaleX, scaleY, 1);
			}, 1, 0.2f);
		}
	}
}
