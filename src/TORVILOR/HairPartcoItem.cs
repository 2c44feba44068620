/*
 * Drives one entry of the P011Scene hair list, covering hair style and crown entries ("Fhair",
 * "HairCrown"), hair colors ("HairColor") and paint-brush colors ("HairPartco"). OnStart finds the
 * scene on "PBase", lets dragged items update the scroll view and subscribes to the scene's reward
 * and store broadcasts. Clicks switch on the item's state. A drag-out replays the click and, for
 * brush items, attaches the brush to the dragged icon. While the icon moves, each hit on a hair
 * collider paints a pixel. The fields isFollow and isPaint carry the drag's state from drag-out
 * through the moves to touch end and move end.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace TORVILOR
{
	public class HairPartcoItem : UIMiniScrollItem
	{
		public static UIMiniScrollItem curItem;
		P011Scene scene;
		/// <summary>
		/// isPaint is set when a drag paints at least one hair pixel and is reset at each brush
		/// drag-out. isFollow is set at a brush drag-out, and only while it is set does touch end
		/// stop the brush particle and detach the brush.
		/// </summary>
		protected bool isPaint;
		private bool isFollow;
		protected override void OnStart()
		{
			base.OnStart();
			// 可拖动item更新位置
			this.mCanWhenDragItemUpdateScrollView = true;
			scene = GameObject.Find("PBase").GetComponent<P011Scene>();
			InitSceneDelegate();
		}

		private void OnDestroy()
		{
			scene.OnClickGetFree -= OnClickGetFreeReward;
			scene.OnClickStoreHide -= OnClickLockReward;
		}

		protected void InitSceneDelegate()
		{
			scene.OnClickGetFree += OnClickGetFreeReward;
			scene.OnClickStoreHide += OnClickLockReward;
		}

		protected void OnClickGetFreeReward(string _getFreeKey)
		{
			if (GetFreeKey == _getFreeKey)
			{
				OnClickItemkEvent(this);
			}
		}

		protected void OnClickLockReward(string _lockKey)
		{
			if (_lockKey != string.Empty &&
				itemData.key == _lockKey)
			{

				bool isInAppPurchased = WJUtils.IsInAppPurchased(StoreTemplate.Tem(this.itemData.LockType).IapId,
				StoreTemplate.Tem("GetAll").IapId);

				if (isInAppPurchased)
				{
					OnClickItemkEvent(this);
				}
			}
		}

		protected override void SetItem()
		{
			base.SetItem();

			if (itemData.key == "HairCrown_01")
			{
				mIcon.sprite = GameUtils.GetAtlasByType("General").GetSprite(itemData.Icon);
				mIcon.SetNativeSize();
			}
		}

		protected override void OnTouchBeginEvent(UIMiniScrollItem item)
		{
			base.OnTouchBeginEvent(item);
			scene.SetScrollContainerFinger(false);
			// Cleared on each new touch, so a touch that never drags out does not stop or detach
			// the brush when it ends.
			isFollow = false;
		}

		protected override void OnTouchEndEvent(UIMiniScrollItem item)
		{
			base.OnTouchEndEvent(item);

			if (isFollow)
			{
				scene.mBrush.particle.Stop();
				scene.SetBrushParent(null);
			}
			// CancelSlider receives false on every touch end and true at a brush drag-out.
			scene.CancelSlider(false);
		}

		protected override void OnClickItemkEvent(UIMiniScrollItem item)
		{
			scene.SetScrollContainerFinger(false);

			var itemType = item.itemData.Type;
			var itemKey = item.itemData.key;

			switch (CurState)
			{
				case UIMiniScrollItem.ItemState.New:
				case UIMiniScrollItem.ItemState.Normal:
					if (CurState == UIMiniScrollItem.ItemState.New)
					{
						Common.ShowParticles("Particles/general/gfx101_unlock", item.gameObject);
					}

					// Records this item as the container's current item for its type; the Selected
					// branch clears that entry to null.
					mScrollContainer.mCurItemByTypeDic[itemType] = item;
					if (itemType == "Fhair" || itemType == "HairCrown")
					{
						scene.CheckGameFinish(item.itemData.key);
						// HairCrown_01 stands for no crown: it destroys the princess's current
						// crown object instead of changing it.
						if (itemKey.Equals("HairCrown_01"))
						{
							Common.PlaySoundEffect("general:004");
							scene.DestroyObj(scene.mPrincess.MCrown);
						}
						else
						{
							scene.ChangeHairOrCrown(item);
						}
					}

					if (itemType == "HairPartco")
					{
						Common.PlaySoundEffect("general:005");
						 
						// The voice clip plays only when RandomInt(3) returns 0, so it does not
						// play on every pick.
						if(WJUtils.RandomInt(3) == 0)
						{
							Common.PlaySoundEffect("libbyvo:015");
						}

						scene.CurColorItem = item;
						// Arms the painter with this item's color at brush size 6, then activates
						// the brush with the item's index plus one.
						scene.mPainter.SetBrushColor(scene.GetColor(item));
						scene.mPainter.SetBrushSize(6);
						scene.mBrush.SetActive(true, item.index + 1);
					}

					if (itemType == "HairColor")
					{
						scene.CheckGameFinish(item.itemData.key);
						scene.ChangeHairColor(item);
					}
					scene.SetCurItemDicByType(itemType, itemKey);
					break;


				case UIMiniScrollItem.ItemState.Selected:
					mScrollContainer.mCurItemByTypeDic[itemType] = null;
					// The key is stored first. For hair and crown entries other than HairCrown_01,
					// the change is reverted and the stored key is overwritten: with an empty
					// string for a crown, and with "Fhair_01" for front hair.
					scene.SetCurItemDicByType(itemType, itemKey);
					if (itemType == "Fhair" || itemType == "HairCrown")
					{
						if (!itemKey.Equals("HairCrown_01"))
						{
							scene.ChangeHairOrCrown(item, false);

							if (itemType == "HairCrown")
							{
								scene.SetCurItemDicByType(itemType, string.Empty);
							}
							else
							{
								scene.SetCurItemDicByType(itemType, "Fhair_01");
							}
						}
					}

					// Re-selecting a brush color does not deselect it; it re-arms the brush the
					// same way as a first pick.
					if (itemType == "HairPartco")
					{
						Common.PlaySoundEffect("general:005");

						if(WJUtils.RandomInt(3) == 0)
						{
							Common.PlaySoundEffect("libbyvo:015");
						}

						scene.CurColorItem = item;
						scene.mPainter.SetBrushColor(scene.GetColor(item));
						scene.mPainter.SetBrushSize(6);
						scene.mBrush.SetActive(true, item.index + 1);
					}

					if (itemType == "HairColor")
					{
						scene.ChangeHairColor(item);
					}
					break;

				case UIMiniScrollItem.ItemState.GetFree:
					{
						item.isLockState = true;
						WJUtils.PlayGetFreeRewardVideo(GetFreeKey);
						mScrollContainer.RefreshCurScrollList();
					}
					break;

				case UIMiniScrollItem.ItemState.Lock:
					{
						Store.ShowMainStore(itemData.key, itemData.LockType);
						WJUtils.UmengEvent("ItemsIn", "ItemsIn_");
					}
					break;

				case UIMiniScrollItem.ItemState.Costed:
					{

					}
					break;
				case UIMiniScrollItem.ItemState.Gift:
					PopGiftHintDialog(scene, scene.mUIRoot);

					break;
			}

			mScrollContainer.RefreshCurScrollList();
		}

		protected override void OnDragOutEvent(UIMiniScrollItem item)
		{
			var itemType = item.itemData.Type;
			var itemKey = item.itemData.key;

			// A drag-out from a wearable or selected state runs the full click first, so a brush
			// color is armed before the brush is attached to the dragged item.
			switch (CurState)
			{
				case UIMiniScrollItem.ItemState.New:
				case UIMiniScrollItem.ItemState.Normal:
					OnClickItemkEvent(item);


					if (itemType == "HairPartco")
					{
						isFollow = true;
						scene.SetBrushParent(item);
						scene.CancelSlider(true);
						isPaint = false;
					}

					break;

				case UIMiniScrollItem.ItemState.Selected:
					OnClickItemkEvent(item);

					if (itemType == "HairPartco")
					{
						isFollow = true;
						scene.SetBrushParent(item);
						scene.CancelSlider(true);
						isPaint = false;
					}

					break;
			}
			// The clone icon shown on every drag-out is hidden again in OnReturnBackEvent.
			item.mCloneIcon.gameObject.SetActive(true);
			mScrollContainer.RefreshCurScrollList();
		}

		protected override void OnMovingEvent(UIMiniScrollItem item, Vector3 collisionPos)
		{
			var itemType = item.itemData.Type;
			var itemKey = item.itemData.key;

			if (itemType == "HairPartco")
			{
				scene.mBrush.particle.Play();
				// The paint point is the icon's child "CollisionPos", projected to the screen
				// through the UI camera. The ray is cast from the main camera with no layer mask,
				// so every collider along it is tested.
				var screenPoint = scene.UICamera.WorldToScreenPoint(WJUtils.FindGameObjectByNameInAllChildren(item.mIcon.gameObject, "CollisionPos").transform.position);


				var ray = Camera.main.ScreenPointToRay(screenPoint);

				var hits = Physics.RaycastAll(ray);

				for (int i = 0; i < hits.Length; i++)
				{
					if (hits[i].collider.name.StartsWith("CH_Hair_0"))
					{
						// The brushing sound starts only when it is not already playing, so
						// continuous strokes do not stack it.
						if (!Common.IsPlaySoundEffect("011:007"))
						{
							Common.PlaySoundEffect("011:007");
						}
						scene.mPainter.DrawPixel(true, hits[i]);
						isPaint = true;
					}
				}
			}
		}

		protected override bool OnMoveEndEvent(UIMiniScrollItem item, UnityEngine.EventSystems.PointerEventData eventData)
		{
			var itemType = item.itemData.Type;
			var itemKey = item.itemData.key;

			// The finish check runs only if this drag painted at least one pixel; the method
			// returns false either way.
			if (itemType == "HairPartco")
			{
				if (isPaint)
				{
					scene.CheckGameFinish(item.itemData.key);
				}
			}

			return false;
		}

		protected override void OnReturnBackEvent(UIMiniScrollItem item)
		{
			item.mCloneIcon.gameObject.SetActive(false);
			var itemType = item.itemData.Type;
			var itemKey = item.itemData.key;
			if (itemType == "HairPartco")
			{
				if (isFollow)
				{
					isFollow = false;
					// A followed brush icon has its alpha set back to 1 while its color is kept.
					var color = item.mIcon.GetComponent<Image>().color;
					item.mIcon.GetComponent<Image>().color = new Color(color.r, color.g, color.b, 1f);
				}
			}
		}

		public override string OnQueryItemEvent(UIMiniScrollItem item)
		{
			if (scene != null)
			{
				// Reads the scene's current key for the item's type, or an empty string before the
				// scene is found.
				return scene.GetCurItemDicByType(item.itemData.Type);
			}
			return string.Empty;
		}
	}
}
