/*
 * Applies nail-decoration items from a scroll list to a 3D hand through the scene's HandCtrl and
 * brush. A click acts on the item's state: it picks a paint canvas and brush, wears or removes
 * rings, diamonds, bracelets and shapes, or opens the store for locked items. Dragging out readies
 * the brush and camera and resets the per-drag flags. Each move casts a ray from the icon's screen
 * point through the main camera to paint or apply decorations. Release places diamonds, saves
 * paint, adds heart progress and returns the camera. runOnlyOne, haveAdd and mIsPainted carry
 * state from the touch through the moves to the release.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace TORVILOR
{
	public class NailItem : UIMiniScrollItem
	{
		public P014Scene mCurScene;
		public HandCtrl mHandCtrl;
		public Camera mUICamera;
		/// <summary>
		/// Set on drag-out and on release, cleared after the first finger-camera move in
		/// OnMovingEvent, so a single drag zooms the camera to a finger only once.
		/// </summary>
		protected bool runOnlyOne = false;
		
		//判断特殊装饰物是否对指甲碰撞
		protected bool mIsCollider = false;
		/// <summary>
		/// Set when any PaintBrush call during a drag reports a hit; OnMoveEndEvent reads it to add
		/// heart progress once per drag, then clears it.
		/// </summary>
		protected bool mIsPainted = false;

		//调整碰撞中为准备添加
		protected bool haveAdd = false;

		/// <summary>
		/// InitItem runs in Awake so mCurScene, mHandCtrl and mUICamera are set before any touch
		/// handler uses them; it needs a "PBase" object carrying P014Scene.
		/// </summary>
		protected override void OnAwake ()
		{
			base.OnAwake ();
			InitItem ();
		}

		protected override void OnStart ()
		{
			base.OnStart ();
			mCanWhenDragItemUpdateScrollView = true;
		}
		
		void OnDestroy()
		{
		}
		
		protected void InitSceneDelegate()
		{
		}
		
		protected override void SetItem ()
		{
			base.SetItem ();
			//在这里写上有装饰图的配表
			if(itemData.key == "NailColor_01" || itemData.key == "NailPaper_01" || itemData.key == "Bracelet_01" || itemData.key == "Ring_01" || itemData.key == "NailDiamond_01")
			{
				// Only the five listed keys take their icon from the "general" atlas;
				// SetNativeSize then resizes the image to that sprite.
				mIcon.sprite = GameUtils.GetAtlasByType("general").GetSprite(itemData.Icon);
				mIcon.SetNativeSize();
			}
		}

		protected void InitItem()
		{
			mCurScene = GameObject.Find("PBase").GetComponent<P014Scene>();
			mHandCtrl = mCurScene.mHandCtrl;
			mUICamera = mCurScene.mUICamera;
		}

		protected override void OnTouchBeginEvent (UIMiniScrollItem item)
		{
			// Cleared at every touch start, so OnMoveEndEvent only counts a shape or ring applied
			// during this gesture.
			haveAdd = false;
			mCurScene.SetScrollContainerFingerTip(false);
            // Paired with CancelSlider(false) in OnTouchEndEvent, which brackets the whole touch.
            mCurScene.CancelSlider(true);
			//那些是画笔
			if (item.itemData.IsPaintbrush&&item.CurState != UIMiniScrollItem.ItemState.Lock&&item.CurState != UIMiniScrollItem.ItemState.Costed && item.CurState != UIMiniScrollItem.ItemState.GetFree)
			{
			}
			switch (item.itemData.Type)
			{
			case "Ring":
				break;		
			}
		}

		protected override void OnTouchEndEvent (UIMiniScrollItem item)
		{
            mCurScene.CancelSlider(false);
			item.mIsMoved = false;
			switch (item.itemData.Type)
			{
			case "Ring":
				break;
			}
		}

		protected override void OnClickItemkEvent (UIMiniScrollItem item)
		{
			// Acts only while CanTouchItem is true and clears it at once; DelayEnableTouchItem
			// turns it back on later, so taps during that delay are ignored. The list refreshes in
			// every case.
			string type = item.itemData.Type;
			string key = item.itemData.key;
			DressupTemplate dressTem = DressupTemplate.Tem(item.itemData.key);
			if (mScrollContainer.CanTouchItem) {
				mScrollContainer.CanTouchItem = false;
				mCurScene.SetScrollContainerFingerTip(false);
				switch (CurState) {
				case UIMiniScrollItem.ItemState.New:
				case UIMiniScrollItem.ItemState.Normal: {
					if (CurState == UIMiniScrollItem.ItemState.New) {
						Common.ShowParticles ("Particles/general/gfx101_unlock", item.gameObject, -1, false);				
					}
					if (item.itemData.IsPaintbrush) {
						Common.PlaySoundEffect ("general:005");
						mCurScene.originScrollItem = item;
						mHandCtrl.SelectFingernailCanvas (dressTem.ResName, type);
						// Keys ending in "01" use brush mode 3; other keys use 1 for "NailColor"
						// and 2 for any other paint type. For example, "NailColor_03" gives
						// ChangeBrush(1, index).
						if (item.itemData.key.EndsWith ("01")) {
							mCurScene.mBrush.ChangeBrush (3, item.index);
						} else {
							int temp = item.itemData.Type == "NailColor" ? 1 : 2;
							mCurScene.mBrush.ChangeBrush (temp, item.index);
						}
					}
					// "Ring_01" and "NailDiamond_01" remove items: a click flies out the last
					// entry of the worn list, and does nothing when the list is empty.
					if (key == "Ring_01") {
						if (mHandCtrl.mRingWearList.Count > 0) {
							mHandCtrl.RingFlyOut (mHandCtrl.mRingWearList [mHandCtrl.mRingWearList.Count - 1]);
						}
					}

					if (key == "NailDiamond_01") {
						if (mHandCtrl.mDiamondWearList.Count > 0) {
							mHandCtrl.RingFlyOut (mHandCtrl.mDiamondWearList [mHandCtrl.mDiamondWearList.Count - 1]);
						}
					}
					
					// "Bracelet_01" destroys the current bracelet object, if there is one.
					if (key == "Bracelet_01") {
						Common.PlaySoundEffect ("general:007");
						if (mHandCtrl.BraceletObj) {
							Destroy (mHandCtrl.BraceletObj);
						}
					}
					if (type == "Bracelet" && key != "Bracelet_01") {
						mHandCtrl.ChangeFingernailDeco (type, 0, null, dressTem);
					}
					// Other ring, shape and diamond keys go to RandomWear; of these, only rings
					// also move the camera to "HandCameraPos".
					if (type == "Ring" || type == "NailShape" || type == "NailDiamond") {
						if (key != "Ring_01" && key != "NailDiamond_01") {
							mHandCtrl.RandomWear (item);
							if (type != "NailDiamond" && type != "NailShape")
							{
								mCurScene.CameraMove("HandCameraPos");
								mCurScene.CameraIsMoving = false;
							}
						}
					}
				}
					break;
				// A selected item repeats the wear and removal logic without changing the brush,
				// then restarts a damped scale bounce on its icon, with different DampMotion
				// parameters for x and y.
				case UIMiniScrollItem.ItemState.Selected: {
					if (key == "Ring_01") {
						if (mHandCtrl.mRingWearList.Count > 0) {
							mHandCtrl.RingFlyOut (mHandCtrl.mRingWearList [mHandCtrl.mRingWearList.Count - 1]);
						}
					}
					if (key == "NailDiamond_01") {
						if (mHandCtrl.mDiamondWearList.Count > 0) {
							mHandCtrl.RingFlyOut (mHandCtrl.mDiamondWearList [mHandCtrl.mDiamondWearList.Count - 1]);
						}
					}
					if (type == "Ring" || type == "NailShape" || type == "NailDiamond") {
						if (key != "Ring_01" && key != "NailDiamond_01") {
							mHandCtrl.RandomWear (item);
						}
					}
					if (type == "Bracelet" && key != "Bracelet_01") {
						mHandCtrl.ChangeFingernailDeco (type, 0, null, dressTem);
					}
					if (item.itemData.IsPaintbrush) {
						Common.PlaySoundEffect ("general:005");
						mCurScene.originScrollItem = item;
						mHandCtrl.SelectFingernailCanvas (dressTem.ResName, type);
					}
					WJAction.stopAllAction (mIcon.gameObject);
					WJAction act = WJAction.runAction (mIcon.gameObject, delegate(float time) {
						float x = GameUtils.DampMotion (time, 0.309f, 5, 20);
						float y = GameUtils.DampMotion (time, 0.204f, 5, 20);
						mIcon.transform.localScale = new Vector3 (x, y, 1);
					}, 1, 0);
				}
					break;
				case UIMiniScrollItem.ItemState.GetFree: {
					// Marks the item locked and starts the reward video for GetFreeKey before
					// refreshing the list.
					item.isLockState = true;
					WJUtils.PlayGetFreeRewardVideo (GetFreeKey, true);
					mScrollContainer.RefreshCurScrollList ();
				}
					break;
				case UIMiniScrollItem.ItemState.Lock: {
					Store.ShowMainStore (itemData.LockType, "GetAll");
					WJUtils.UmengEvent ("ItemsIn", new string[]{"ItemsIn_"});
				}
					break;
				case UIMiniScrollItem.ItemState.Costed:
					break;
				case UIMiniScrollItem.ItemState.Gift: {
					PopGiftHintDialog(mCurScene, mCurScene.mUIRoot);
				}
					break;
				default:
					break;
				}
				// Records the key as the current choice for its type. Bracelets are recorded only
				// when the scene's current value for the type is not the string "null".
				if (type != "Bracelet") {
					mCurScene.SetCurItemDicByType (type, key);
				} else {
					if (mCurScene.GetCurItemDicByType (type) != "null") {
						mCurScene.SetCurItemDicByType (type, key);
					}
				}
				mScrollContainer.DelayEnableTouchItem ();
			}
			mScrollContainer.RefreshCurScrollList ();
		}

		protected override void OnDragOutEvent (UIMiniScrollItem item)
		{

			string type = item.itemData.Type;
			string key = item.itemData.key;
			// Uses the same CanTouchItem gate as a click but does not clear it, so the bracelet
			// branch below can still pass the gate inside OnClickItemkEvent.
			if (mScrollContainer.CanTouchItem) {
				switch (item.CurState) {
				case UIMiniScrollItem.ItemState.New:
				case UIMiniScrollItem.ItemState.Normal:
				case UIMiniScrollItem.ItemState.Selected: {
					mCurScene.SetCurItemDicByType (type, key);
					mScrollContainer.RefreshCurScrollList ();
					DressupTemplate dressTem = DressupTemplate.Tem (item.itemData.key);
					if (type == "Shape") {
						Common.PlaySoundEffect ("general:017");
					}
					// A dragged-out bracelet goes through the click path, so it is applied just
					// like a tap.
					if (type == "Bracelet") {
						OnClickItemkEvent (item);
					}
					if (type == "Ring" || type == "NailDiamond") {
						if (type == "Ring")
						{
							mCurScene.CameraGoBack = false;
							mCurScene.CameraMove("HandCameraPos");
							mCurScene.CameraIsMoving = false;
						}
						mHandCtrl.TipAnimation (type == "Ring", true);
					}
					if (item.itemData.IsPaintbrush) {
						Common.PlaySoundEffect ("general:005");
						mCurScene.originScrollItem = item;
						// The brush is attached under the dragged icon, and the icon is made fully
						// transparent, which OnReturnBackEvent undoes. The clone icon is shown
						// only for keys not ending in "01".
						if (key.EndsWith ("01")) {
							mCurScene.mBrush.ChangeBrush (3, item.index);
						} else {
							mCurScene.mBrush.ChangeBrush (type == "NailColor" ? 1 : 2, item.index);
							item.mCloneIcon.gameObject.SetActive (true);
						}
						mCurScene.mBrush.SetOtherParents (item.mIcon.gameObject);
						item.mIcon.color = new Color (0, 0, 0, 0);
						mHandCtrl.SelectFingernailCanvas (dressTem.ResName, type);
					}

					// Per-drag reset: one camera move is allowed, no hit or paint yet. Mesh
					// colliders are refreshed before the move raycasts start.
					runOnlyOne = true;
					mIsCollider = false;
					mIsPainted = false;
					FingernailManager.RefreshMeshCollider();
				}
					break;
				case UIMiniScrollItem.ItemState.GetFree:
					break;
				case UIMiniScrollItem.ItemState.Lock: {
					Store.ShowMainStore (itemData.LockType, "GetAll");
					WJUtils.UmengEvent ("ItemsIn", new string[]{"ItemsIn_"});
				}
					break;
				case UIMiniScrollItem.ItemState.Costed:
					break;
				case UIMiniScrollItem.ItemState.Gift: {
					PopGiftHintDialog(mCurScene, mCurScene.mUIRoot);
				}
					break;
				default:
					break;
				}
				mScrollContainer.DelayEnableTouchItem ();
			}
		}

		protected override void OnMovingEvent (UIMiniScrollItem item, Vector3 collisionPos)
		{
			string type = item.itemData.Type;
			// collisionPos is in UI world space. Converting it to a screen point with the UI
			// camera, then casting from Camera.main, maps the dragged icon onto the 3D hand.
			Vector3 collisionPos_Screen = mUICamera.WorldToScreenPoint (collisionPos);
			if (type == "NailShape") {
				Ray ray = Camera.main.ScreenPointToRay (collisionPos_Screen);
				RaycastHit hit;
				// Shapes only test the "Nail" layer, within 1000 units.
				if (Physics.Raycast(ray, out hit, 1000, 1 << LayerMask.NameToLayer("Nail"))) {
					GameObject container = hit.collider.transform.parent.gameObject;
					string resName = DressupTemplate.Tem (item.itemData.key).ResName;

					// The collider name's fourth underscore part is compared with the end of
					// ResName's second slash part, and the decoration is applied only when they
					// differ, so the same shape is not reapplied on every move. The finger index
					// is the second underscore part of the parent's name, e.g. "X_2" gives 2.
					string[] pointStr = hit.collider.name.Split ('_');
					if (!resName.Split ('/') [1].EndsWith (pointStr [3])) {
						mHandCtrl.ChangeFingernailDeco (type, int.Parse (container.name.Split ('_') [1]), hit.collider.gameObject, DressupTemplate.Tem (item.itemData.key));
						haveAdd = true;
						SetScrollItemFalse (item, true);
					}
				}
			} else if (type == "Ring") {
				Ray ray = Camera.main.ScreenPointToRay (collisionPos_Screen);
				RaycastHit hit;
				if (Physics.Raycast(ray, out hit)) {
					// Ring colliders end in "_ring". The last character of the second part is the
					// finger number, e.g. "A_F3_ring" gives 3 and array index 2, so only
					// single-digit fingers parse.
					if (hit.collider.name.EndsWith ("_ring")) {
						string[] strs = hit.collider.name.Split ('_');
						int fingerNum = int.Parse (strs [1].Substring (strs [1].Length - 1, 1));
						DressupTemplate dressTem = DressupTemplate.Tem (item.itemData.key);
						GameObject hitCollider = hit.collider.gameObject;
						// Applied only in HandCamera state. haveAdd is set even if
						// ChangeFingernailDeco returns false.
						if (mCurScene.mCurSelectedCameraState == P014Scene.E_SelectedCameraState.HandCamera) {
							haveAdd = true;
							if (mHandCtrl.ChangeFingernailDeco (type, fingerNum - 1, hitCollider, dressTem)) {
								mHandCtrl.TipAnimation (true, true);
							}
						}
						GameObject bindObj = mHandCtrl.mFingernailElementArray [fingerNum - 1].RingBindObject;
					}
				}
			} else if (type == "Bracelet") {
				Ray ray = Camera.main.ScreenPointToRay (collisionPos_Screen);
				RaycastHit hit;
				if (Physics.Raycast(ray, out hit)) {
					// The collider must be named exactly "Bracelet"; the bracelet always uses
					// index 0 and applies only in HandCamera state.
					if (hit.collider.name.Equals("Bracelet")) {
						DressupTemplate dressTem = DressupTemplate.Tem (item.itemData.key);
						GameObject hitCollider = hit.collider.gameObject;
						if (mCurScene.mCurSelectedCameraState == P014Scene.E_SelectedCameraState.HandCamera) {
							mHandCtrl.ChangeFingernailDeco (type, 0, hitCollider, dressTem);
						}
					}
				}
			} else if (type == "NailDiamond") {

			} else {
				// Any remaining type is treated as paint: the brush particle is started if the
				// icon carries BrushData.
				BrushData bd = item.mIcon.GetComponentInChildren<BrushData> ();
				if (bd != null) {
					if (!bd.particle.isPlaying) {
						bd.particle.Play ();
					}
				}

				// Painting aims from the icon's "collisionPos" child. Without it the method
				// returns early and mCurItem is not updated.
				GameObject collisionPos1 = WJUtils.FindGameObjectByNameInAllChildren (item.mIcon.gameObject, "collisionPos");
				if (collisionPos1 == null) {
					return;
				}
				collisionPos_Screen = mUICamera.WorldToScreenPoint (collisionPos1.transform.position);

				Ray ray = Camera.main.ScreenPointToRay (collisionPos_Screen);
				var wordPos = Camera.main.ScreenToWorldPoint (collisionPos_Screen);
				RaycastHit hit;
				if (Physics.Raycast(ray, out hit, 1000, 1 << LayerMask.NameToLayer("Nail"))) {
					string nameStr = hit.collider.name;
					if (nameStr.Contains ("NailColliderBox")) {
						GameObject hitCollider = hit.collider.gameObject;
						// One less than the second part of the collider name becomes the camera
						// finger state. For example, "NailColliderBox_3" selects FingerCamera2 of
						// E_CameraFingerAniType.
						int fingerNum = int.Parse (hitCollider.name.Split ('_') [1]);
						mCurScene.mCurCameraFingerAniType = (P014Scene.E_CameraFingerAniType)(fingerNum - 1);
					}
				}

				// The first paint move over a finger in hand view zooms to that finger, using the
				// enum name as the camera position key.
				if (mCurScene.mCurSelectedCameraState == P014Scene.E_SelectedCameraState.HandCamera && mCurScene.mCurCameraFingerAniType != P014Scene.E_CameraFingerAniType.None) {
					if (runOnlyOne) {
						FingernailManager.RefreshMeshCollider();
						mCurScene.CameraMove (mCurScene.mCurCameraFingerAniType.ToString());
						runOnlyOne = false;
					}
				}
				// The sound plays only when it is not already playing, so continuous painting does
				// not stack copies.
				mIsCollider = mHandCtrl.PaintBrush (wordPos, type);
				if (mIsCollider) {
					mIsPainted = true;
					if (!Common.IsPlaySoundEffect ("014:004")) {
						Common.PlaySoundEffect ("014:004");
					}
				}
			}
			mCurScene.mCurItem = item;
		}

		protected override bool OnMoveEndEvent (UIMiniScrollItem item, PointerEventData eventData)
		{
			// Re-arms the one-time finger zoom for the next drag.
			runOnlyOne = true;

			string type = item.itemData.Type;
			if (type == "NailDiamond") {

				// Diamonds are placed on release rather than during moves. RaycastAll from the
				// icon's "Collision" child handles every nail box or "diamondNail"-tagged collider
				// under it.
				Vector3 point = WJUtils.FindGameObjectByNameInAllChildren (item.mIcon.gameObject, "Collision").transform.position;
				Vector3 collisionPos_Screen = mUICamera.WorldToScreenPoint (point);
				Ray ray = Camera.main.ScreenPointToRay (collisionPos_Screen);
				RaycastHit[] hits;
				hits = Physics.RaycastAll (ray);
		
				for (int i = 0; i < hits.Length; i++) {
					if (hits[i].collider.name.StartsWith("NailColliderBox_") || hits[i].collider.tag == "diamondNail") {
						// The finger number is the name's last character, e.g. "NailColliderBox_4"
						// gives 4. Tagged colliders use the last character of the third underscore
						// part instead.
						int fingerNum = int.Parse (hits [i].collider.name.Substring (hits [i].collider.name.Length - 1, 1));
						if (hits[i].collider.tag == "diamondNail")
						{
							string sname =hits[i].collider.name.Split('_')[2];

							fingerNum = int.Parse (sname.Substring (sname.Length - 1, 1));
						}

						GameObject fatherObj = mHandCtrl.mFingernailElementArray [fingerNum - 1].DiamondBindObject;
						GameObject childObj = null;

						// If several children start with "CH_Diamond_", the last one is taken as
						// the current diamond. It is replaced only when there is none or its name
						// does not start with ResName's fourth slash part.
						foreach (Transform childT in fatherObj.transform) {
							if (childT.name.StartsWith ("CH_Diamond_")) {
								childObj = childT.gameObject;
							}
						}
						bool isNotSame = false;
						string resName = DressupTemplate.Tem (item.itemData.key).ResName;

						if (childObj == null) {
							isNotSame = true;
						}
						else
						{
							if (!childObj.name.StartsWith (resName.Split ('/') [3])) {
								isNotSame = true;
							}
						}
						if (isNotSame) {  
							mHandCtrl.ChangeFingernailDeco (type, fingerNum,mHandCtrl.mFingernailElementArray [fingerNum - 1].ShapeObject, DressupTemplate.Tem (item.itemData.key));
							SetScrollItemFalse (item, true);
						}
					}
				}
			}
			// Shapes and rings add 0.1 heart progress only if one was applied during this gesture.
			if (type == "NailShape" || type=="Ring")
			{
				if(haveAdd)
				{
					mCurScene.HeartProgressBarChangeValue (item.itemData.key, 0.1f);
				}
			}

			// Paint is saved on release and the brush is detached from the icon. The voice line
			// plays when RandomInt(3) returns 0.
			if(item.itemData.IsPaintbrush )
			{
				mHandCtrl.SavePaint(type, type);
				mCurScene.mBrush.SetOtherParents ();	
				if (WJUtils.RandomInt (3) == 0) {
					Common.PlaySoundEffect ("libbyvo:015");
				}
			}
			

			// After a finger zoom, the camera returns to the hand view and a random hand animation
			// plays once the move ends.
			if (mCurScene.mCurSelectedCameraState == P014Scene.E_SelectedCameraState.FingerCamera && mCurScene.mCurCameraFingerAniType != P014Scene.E_CameraFingerAniType.None) 
			{
					mCurScene.mCurCameraFingerAniType = P014Scene.E_CameraFingerAniType.None;

					mCurScene.CameraMove ("HandCameraPos",()=>mHandCtrl.PlayRandomAni());
			}
			if (mIsPainted) {
				mCurScene.HeartProgressBarChangeValue (item.itemData.key, 0.1f);
				mIsPainted = false;
				mCurScene.CameraGoBack = false;
				mCurScene.CameraIsMoving = false;

			}

			item.mIsMoved = false;

			// Both tip animations, ring and non-ring, are switched off.
			mHandCtrl.TipAnimation (true, false);
			mHandCtrl.TipAnimation (false, false);
			return false;
		}

		protected override void OnReturnBackEvent (UIMiniScrollItem item)
		{
			base.OnReturnBackEvent (item);
			// Hides the clone and restores the opacity the icon lost at drag-out; shapes and
			// diamonds also pass through SetScrollItemFalse.
			item.mCloneIcon.gameObject.SetActive (false);
			string type = item.itemData.Type;
			if (type == "NailShape" || type == "NailDiamond") {
				SetScrollItemFalse (item, false);
			}
			item.mIcon.color = new Color (1, 1, 1, 1);
		}

		public override string OnQueryItemEvent (UIMiniScrollItem item)
		{
			// Returns the scene's recorded key for the item's type, or an empty string when the
			// scene or item is missing.
			if (mCurScene == null || item == null) {
				return string.Empty;
			} else if ((mCurScene.GetCurItemDicByType (item.itemData.Type)) == string.Empty)
			{
				return string.Empty;	
			}else {

				return mCurScene.GetCurItemDicByType (item.itemData.Type);
			}
		}

		protected void AddDiamond()
		{
		}

		protected void SetScrollItemFalse(UIMiniScrollItem item, bool isEnable = true)
		{
		}
	}
}
