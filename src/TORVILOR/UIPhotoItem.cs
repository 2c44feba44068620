/*
 * Lets stickers ("Picicon") and other items from a scroll list be tapped or dragged onto a "Photo"
 * collider. Awake takes scene references from "PBase", and Start subscribes to the scene's
 * get-free and store-hide events, which OnDestroy removes. Touch start blocks dragging stickers
 * once PiciconMax is reached. On release over the photo, a pooled or new "Deco" object is placed
 * at the hit point and its texture coordinate is recorded. Only the newest sticker keeps its
 * rotate/scale box. While dragging, the list canvas sorts at 212, and at 210 afterwards.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace TORVILOR
{
	public class UIPhotoItem : UIMiniScrollItem
	{
		public P001Scene mCurScene;
		public Camera m_UICamera;
		public GameObject mUIPiciconContainer;
		public Canvas mItemListCanvas;
	
		protected override void OnAwake()
		{
			// Runs before base.OnAwake, so the scene, camera and container references already
			// exist when the base class wakes.
			InitUIPhotoItem();
			base.OnAwake ();
		}
		protected override void OnStart()
		{
			base.OnStart ();
			InitSceneDelegate();
			mCanWhenDragItemUpdateScrollView = true;
		}

		void OnDestroy()
		{
			// Removes the handlers added in InitSceneDelegate. A new delegate with the same target
			// and method matches the one added, so removal works.
			mCurScene.OnClickGetFree -= new PBase.ClickGetFree(OnClickGetFreeReward);
			mCurScene.OnClickStoreHide -= new PBase.ClickGetFree(OnClickLockReward);
		}

		protected void InitSceneDelegate()
		{
			mCurScene.OnClickGetFree += new PBase.ClickGetFree(OnClickGetFreeReward);
			mCurScene.OnClickStoreHide += new PBase.ClickGetFree(OnClickLockReward);
		}

		protected void OnClickGetFreeReward(string _getFreeKey)
		{
			// The scene raises this for every item; only the item whose GetFreeKey matches re-runs
			// its click.
			if (GetFreeKey == _getFreeKey) {
				OnClickItemkEvent(this);
			}
		}

		protected void OnClickLockReward(string _lockKey)
		{
			// Re-runs the click only for the matching key, and only when IsInAppPurchased reports
			// true for the item's lock-type IAP id together with the "GetAll" id.
			if (_lockKey != string.Empty && itemData.key == _lockKey) {
				var state = WJUtils.IsInAppPurchased (StoreTemplate.Tem (itemData.LockType).IapId, StoreTemplate.Tem ("GetAll").IapId);
				if (state) {
					OnClickItemkEvent (this);
				}
			}			
		}

		protected override void SetItem ()
		{
			base.SetItem ();
			if (itemData.key == "Picicon_01") {
				mIcon.sprite = GameUtils.GetAtlasByType ("General").GetSprite (itemData.Icon);
				mIcon.SetNativeSize ();
			}
			// The particle's sorting order matches the list canvas order used while dragging, in
			// OnDragOutIconChange.
			mNewParticle.GetComponent<ParticleTriggerBase> ().SetSortingOrder (212);
			mItemListCanvas = WJUtils.FindGameObjectByNameInAllChildren (mScrollContainer.gameObject, "ItemList").GetComponent<Canvas> ();
		}

		protected override void OnTouchBeginEvent (UIMiniScrollItem item)
		{
			base.OnTouchBeginEvent (item);
			// Draggability is decided at touch time: once PiciconList reaches PiciconMax, stickers
			// other than "Picicon_01" cannot be dragged.
			if (item.itemData.Type == "Picicon" && item.itemData.key != "Picicon_01") {
				if (mCurScene.PiciconList.Count >= mCurScene.PiciconMax)
				{
					itemData.CanDrag = false;
				}
				else
				{
					itemData.CanDrag = true;
				}
			}
			mCurScene.StopFingerTip ();
		}

		protected override void OnClickNormalItemEvent(UIMiniScrollItem item)
		{
			string type = item.itemData.Type;
			string key = item.itemData.key;
			mCurScene.StopFingerTip ();
			// Stickers always go to OnItemNormalClick; other types do so only when they cannot be
			// dragged.
			if (item.itemData.Type == "Picicon") {
				mCurScene.OnItemNormalClick(item);
			} else if (!item.itemData.CanDrag) {
				mCurScene.OnItemNormalClick(item);
			}

			if (item.itemData.Type == "Particle") {
				// Stops the effect sound before replaying it, so repeated taps restart it instead
				// of layering copies.
				if (Common.IsPlaySoundEffect ("general:006")) {
					Common.StopSoundEffect ("general:006");
				}
				Common.PlaySoundEffect ("general:006");
			}
		}

		protected override void OnClickSelectedItemEvent(UIMiniScrollItem item)
		{
			string type = item.itemData.Type;
			string key = item.itemData.key;
			mCurScene.StopFingerTip ();
			if (item.itemData.Type == "Picicon" && item.itemData.key!="Picicon_01") {
				mCurScene.OnItemNormalClick(item);
			} else if (!item.itemData.CanDrag) {
				mCurScene.OnItemSelectedClick(item);
			}
		}

		protected override void OnDragOutEvent (UIMiniScrollItem item)
		{
			mCurScene.SetIsDragScrollOrDragpic (true);
			mCurScene.SetBackColliderEnable (true);
			mCurScene.StopFingerTip ();
			if (item.itemData.Type == "Picicon" && item.itemData.key != "Picicon_01" && mCurScene.PiciconList.Count >= mCurScene.PiciconMax) {
				Common.PlaySoundEffect ("general:019");
			} else {

			}
		}

		protected override bool OnMoveEndEvent (UIMiniScrollItem item, PointerEventData eventData)
		{
			// A sticker is placed only below the limit. The ray is built from dragChild's position
			// through the UI camera.
			if (mCurScene.PiciconList.Count < mCurScene.PiciconMax) {
				Ray ray = m_UICamera.ScreenPointToRay (m_UICamera.WorldToScreenPoint (dragChild.transform.position));

				RaycastHit hit;
				if (Physics.Raycast (ray, out hit)) {
					Debug.Log ("<color=yellow>检测到碰撞的物体  111111111111111111111</color>" + hit.collider.name);
					if (hit.collider.name.Equals ("Photo")) {

						Debug.Log ("<color=yellow>hitInfo.textureCoord </color>" + hit.textureCoord);
						Vector2 temp = hit.textureCoord;
						GameObject gos = null;
						if (mCurScene.GetUIPiciconListItem (out gos)) {
							gos.SetActive (true);	
						} else {
							gos = WJUtils.InstantiatePrefab ("UI/P001/Deco", mUIPiciconContainer);
							mCurScene.UIPiciconList.Add (gos);
						}
						// A reused object may keep an old transform, so scale is reset to 0.6 and
						// rotation to zero.
						gos.transform.localScale = Vector3.one * 0.6f;
						gos.transform.position = hit.point;
						gos.transform.rotation = Quaternion.Euler (Vector3.zero);
						gos.GetComponent<Image> ().sprite = dragChild.GetComponent<Image> ().sprite;
						gos.GetComponent<Image> ().SetNativeSize ();
						gos.GetComponent<UIPicIconDragIcon> ().SetHitTexCoord (temp);
						gos.transform.SetAsLastSibling (); //置顶
						gos.GetComponent<PiciconShow> ().RotateShow ();
						// The name comes from the texture coordinate, so two stickers dropped at
						// the same coordinate share one dictionary entry, which is overwritten
						// rather than added twice.
						gos.name = "picicon" + temp;
						if (mCurScene.mPiciconHadDic.ContainsKey (gos.name)) {
							mCurScene.mPiciconHadDic [gos.name] = temp;
						} else {
							mCurScene.mPiciconHadDic.Add (gos.name, temp);
						}
						mCurScene.AddPiciconListItem (gos);
						// SetAsLastSibling made the new sticker the last child, so only it shows
						// the rotate/scale box.
						if (mUIPiciconContainer.transform.childCount >= 1) {
							for (int i = 0; i < mUIPiciconContainer.transform.childCount; i++) {
								if (i != mUIPiciconContainer.transform.childCount - 1) {
									mUIPiciconContainer.transform.GetChild (i).GetComponent<UIPicIconDragIcon> ().mRotateAndScaleBox.gameObject.SetActive (false);
								} else {
									mUIPiciconContainer.transform.GetChild (i).GetComponent<UIPicIconDragIcon> ().mRotateAndScaleBox.gameObject.SetActive (true);
								}
							}
						} else {

						}
					} else {
					}

				}
			}
			// This runs whether or not a sticker was placed: the key is recorded for its type and
			// the icon turns transparent until OnReturnBackEvent restores it.
			mCurScene.MPhotoKeyDic[item.itemData.Type] = item.itemData.key;
			mScrollContainer.RefreshCurScrollList ();
			mCurScene.SetIsDragScrollOrDragpic (false);
			mCurScene.SetBackColliderEnable (false);
			mIcon.GetComponent<Image> ().color = new Color (1, 1, 1, 0);
			return false;
		}

		protected override void OnReturnBackEvent (UIMiniScrollItem item)
		{
			base.OnReturnBackEvent (item);
			if (mIcon.GetComponent<Image> ().color != new Color (1, 1, 1, 1)) {
				mIcon.GetComponent<Image> ().color = new Color (1, 1, 1, 1);
			}
			
		}

		public override string OnQueryItemEvent (UIMiniScrollItem item)
		{
			if (mCurScene != null && mCurScene.OnQueryItem (item.itemData.Type) != string.Empty) {
				return mCurScene.OnQueryItem (item.itemData.Type);
			}
			return string.Empty;
			
		}

		protected override void OnDragOutIconChange()
		{
			base.OnDragOutIconChange();
			WJAction.stopAllAction (this.gameObject);
			WJAction.stopAllAction (mIcon.gameObject);
			transform.localScale = Vector3.one;
			// The dragged icon shrinks to 0.6, the same scale given to a placed sticker.
			mIcon.transform.localScale = Vector3.one * 0.6f;
			mItemListCanvas.sortingOrder = 212;
		}

		protected override void OnDragEndIconChange()
		{
			base.OnDragEndIconChange();

			WJAction.stopAllAction (this.gameObject);
			WJAction.stopAllAction (mIcon.gameObject);
			transform.localScale = Vector3.one;
			mIcon.transform.localScale = Vector3.one;
			mItemListCanvas.sortingOrder = 210;

		}

		protected void InitUIPhotoItem()
		{
			mCurScene = GameObject.Find("PBase").GetComponent<P001Scene>();
			m_UICamera = mCurScene.mUICamera;
			mUIPiciconContainer = mCurScene.mUIPiciconContainer;
		}
	}	
}
