using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace TORVILOR{
	/// <summary>
	/// 黄瓜片贴眼睛
	/// </summary>
	public class P015_State_Cucumber : LiteState {

		protected P015Scene curGame;
		protected Camera curCamera;
		protected Camera uiCamera;
		protected GameObject eye_l;
		protected GameObject eye_R;
		protected float curTime = 0.8f;
		protected float originZ;

		protected bool left;
		protected bool right;
		protected SpaTool mCucumber_01;
		protected SpaTool mCucumber_02;
		protected bool haveEnd;

		protected bool needReset;
		FingerTip3D mfinger;
		bool isMoved;

		public override void OnNotifyEnter() {
			base.OnNotifyEnter();
			Init();
		}

		public override void OnNotifyExit(){
			base.OnNotifyExit();
			curGame.DestroyObj(mCucumber_01.transform.parent.gameObject);
		}

		protected void Init() {
			curGame = Performer.GetGameObjParam("gameObject").GetComponent<P015Scene>();
			curCamera = curGame.HeadCamera;
			uiCamera = curGame.UICamera;
			GameObject canvas = this.curGame.UI_Root;

			eye_l = WJUtils.FindGameObjectByNameInAllChildren(this.curGame.prince, "Bip002_eye_l");
			eye_R = WJUtils.FindGameObjectByNameInAllChildren(this.curGame.prince, "Bip002_eye_r");

			WJUtils.InstantiatePrefab("UI/P015/Sphere_L", eye_l);
			WJUtils.InstantiatePrefab("UI/P015/Sphere_R", eye_R);
			mCucumber_01 = WJUtils.FindComponent<SpaTool>(canvas, "cucumber_01");
			mfinger = mCucumber_01.GetComponentInChildren<FingerTip3D>();
			mfinger.SetTarget(curGame.WorldToScreen(curGame.mPrince.eyePoint));
			mCucumber_01.dragTouchBegin += this.OnDragTouchBegin;
			mCucumber_01.dragMoving += this.OnDragMoving;
			mCucumber_01.dragTouchEnd += this.OnDragTouchEnd;
			mCucumber_01.dragGoBack += this.OnDragGoBack;
			mCucumber_01.Show(()=>{
				mCucumber_01.TweenAnimation(true);
				mfinger.EnbaleTip = true;
			});

			mCucumber_02 = WJUtils.FindComponent<SpaTool>(canvas, "cucumber_02");
			mCucumber_02.dragTouchBegin += this.OnDragTouchBegin;
			mCucumber_02.dragMoving += this.OnDragMoving;
			mCucumber_02.dragTouchEnd += this.OnDragTouchEnd;
			mCucumber_02.dragGoBack += this.OnDragGoBack;
			mCucumber_02.Show(()=>{
				mCucumber_02.TweenAnimation(true);
			});
		}

		protected bool OnDragTouchBegin(SpaTool sender , PointerEventData data){
			mfinger.EnbaleTip = false;
			curGame.CancelSlider(true);
			mCucumber_01.TweenAnimation(false);
			mCucumber_02.TweenAnimation(false);
			Vector3 pos = sender.drag.GetComponent<RectTransform>().anchoredPosition3D;
			originZ = pos.z;
			sender.drag.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(pos.x, pos.y, 150);
			
			isMoved = false;
			return false;
		}

		protected bool OnDragMoving(SpaTool sender, PointerEventData data){
			isMoved = true;
			Vector3 pos = sender.drag.GetComponent<RectTransform>().anchoredPosition3D;
			sender.drag.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(pos.x, pos.y, 100);
			Vector3 screenPos = Vector3.zero;
			screenPos = uiCamera.WorldToScreenPoint(sender.drag.transform.position);
			screenPos.z = curCamera.nearClipPlane;// 坐标z值要在近裁面和远裁面之间，想象像素所在位置
			screenPos = curCamera.ScreenToWorldPoint(screenPos);
			Ray ray;
			ray = new Ray(curCamera.transform.position, (screenPos - curCamera.transform.position).normalized);
			RaycastHit[] hits;
			hits = Physics.RaycastAll(ray);
			for (int i = 0; i < hits.Length; i++) {
				string name = hits[i].collider.gameObject.name;
				if (name.StartsWith("Sphere_")) {
					hits[i].collider.gameObject.GetComponent<SphereCollider>().enabled = false;
					GameObject child = hits[i].collider.transform.GetChild(0).gameObject;
					child.SetActive(true);
					//咔哒声
					//落下来啪的声音
					if (!Common.IsPlaySoundEffect("general:004")) {
						Common.PlaySoundEffect("general:004");
					}
					//关掉ui
					sender.drag.GetComponent<RawImage>().raycastTarget = false;
					sender.drag.GetComponent<RawImage>().color = new Color(1, 1, 1, 0);
					sender.drag.transform.GetChild(0).gameObject.SetActive(false);
					sender.dragMoving -= this.OnDragMoving;
					if (name.StartsWith("Sphere_L")) {
						left = true;
					} else if (name.StartsWith("Sphere_R")) {
						right = true;
					}
				}
			}

			if (left && right) {
				haveEnd = true;
				//黄瓜片贴完了，以自己的流程，是不用reset了的，但是，如果第二次玩这个游戏，需要重置状态
				needReset = false;

			}
			return false;
		}

		protected bool OnDragTouchEnd(SpaTool sender){
			curGame.CancelSlider(false);
			if (!isMoved) {
				Vector3 pos = sender.drag.GetComponent<RectTransform>().anchoredPosition3D;
				//归为原位，仍然比起始位置大2个单位，事实上，用原来的z更合适
				//但是，实在不知道 doTween怎么把数重置到原始值，只能另起炉灶
				sender.drag.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(pos.x, pos.y, 200);
				mCucumber_01.TweenAnimation(true);
				mCucumber_02.TweenAnimation(true);
			}
			return false;
		}

		protected bool OnDragGoBack(SpaTool sender){
			Vector3 pos = sender.drag.GetComponent<RectTransform>().anchoredPosition3D;
			sender.drag.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(pos.x, pos.y, 200);
			if (haveEnd) {
				curGame.CheckGameFinish("cucumber" , 0.15f);
				haveEnd = false;
				sender.drag.SetFalse(null, true);
				mCucumber_01.Hide(()=>{
					curGame.MFSM.NextState = "clean";
				});
				mCucumber_02.Hide(null);
			} else {
				mCucumber_01.TweenAnimation(true);
				mCucumber_02.TweenAnimation(true);
			}
			return false;
		}
	}
}
