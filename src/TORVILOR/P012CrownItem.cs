/*
 * Drives one crown entry of the P012Scene dress-up list, using the base class's normal-click and
 * selected-click hooks rather than its own state switch. Every crown choice goes into MFDressUpDic
 * under the Crown enum's name. OnQueryItemEvent maps the list type "P012crown" to "Crown", so it
 * reads that same entry. The entry "P012crown_01" means no crown: picking it removes the worn
 * crown but records its own key. Dragging a real crown onto the head collider applies it the same
 * way a click does.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace TORVILOR
{
	public class P012CrownItem : UIMiniScrollItem
	{
		public P012Scene mCurScene;
		public P012PrincessRole mPrincessRole;


		public override string GetFreeKey
		{
			get
			{
				// Built from the text after the first underscore of the key. For example,
				// "P012crown_03" gives "ScrollItem_GetFree_HairCrown_03". A key without an
				// underscore makes the index fail.
				return "ScrollItem_GetFree_HairCrown_" + itemData.key.Split('_')[1];
			}
		}

		protected override void OnAwake()
		{
			base.OnAwake();
		}

		protected override void OnStart()
		{
			base.OnStart();
			InitCrownItem();
			Debug.Log("<color=yellow> P012CrownItem解锁的Key值   </color>" + this.GetFreeKey);
			InitSceneDelegate();
		}

		private void OnDestroy()
		{
			mCurScene.OnClickGetFree -= OnClickGetFreeReward;
			mCurScene.OnClickStoreHide -= OnClickLockReward;
		}

		protected virtual void InitCrownItem()
		{
			this.mCurScene = GameObject.Find("PBase").GetComponent<P012Scene>();

			this.mPrincessRole = mCurScene.mPrincessRole;
		}

		protected void InitSceneDelegate()
		{
			mCurScene.OnClickGetFree += OnClickGetFreeReward;
			mCurScene.OnClickStoreHide += OnClickLockReward;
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

			// The no-crown entry uses the "General" atlas; every other crown icon comes from
			// "HairCut".
			if (this.itemData.key == "P012crown_01")
			{
				mIcon.sprite = GameUtils.GetAtlasByType("General").GetSprite(itemData.Icon);
				mIcon.SetNativeSize();
			}
			else
			{
				mIcon.sprite = GameUtils.GetAtlasByType("HairCut").GetSprite(itemData.Icon);
				mIcon.SetNativeSize();

			}

		}

		public override string OnQueryItemEvent(UIMiniScrollItem item)
		{
			if (mCurScene != null)
			{
				var key = item.itemData.Type;
				if (key == "P012crown")
					key = "Crown";
				return mCurScene.QueryDressUpByType(key);
			}
			return string.Empty;
		}

		protected override void OnTouchBeginEvent(UIMiniScrollItem item)
		{
			var itemKey = item.itemData.Type;
			mCurScene.ArrowHide();
			mCurScene.StopFingerTip();

		}

		protected override void OnTouchEndEvent(UIMiniScrollItem item)
		{
			base.OnTouchEndEvent(item);
		}

		protected override void OnClickNormalItemEvent(UIMiniScrollItem item)
		{
			var itemType = item.itemData.Type;
			var itemKey = item.itemData.key;

			mCurScene.ArrowHide();
			mCurScene.StopFingerTip();

			// A real crown is recorded, animated and worn. It is added to mSelectedList only the
			// first time, so the heart bar counts each crown once.
			if (itemKey != "P012crown_01")
			{
				mCurScene.MFDressUpDic[PrincessRole.E_DressUpType.Crown.ToString()] = itemKey;
				mCurScene.PlayExchangeAni(item);

				mPrincessRole.PutonDressUp(PrincessRole.E_DressUpType.Crown, item.itemData.key);

				if (!mCurScene.mSelectedList.Contains(item.itemData.key))
				{
					mCurScene.mSelectedList.Add(item.itemData.key);
					mCurScene.HeartProgressBarChangeValue();
				}

				mCurScene.PlayParticleSystem(this);
			}
			else
			{
				// The no-crown entry plays a sound and clears the crown slot, but still records
				// "P012crown_01" as the Crown value.
				Common.PlaySoundEffect("general:004");
				mPrincessRole.PutonDressUp(PrincessRole.E_DressUpType.Crown, string.Empty);
				mCurScene.MFDressUpDic[PrincessRole.E_DressUpType.Crown.ToString()] = itemKey;
			}
		}

		protected override void OnClickSelectedItemEvent(UIMiniScrollItem item)
		{
			var itemType = item.itemData.Type;
			var itemKey = item.itemData.key;

			// Clicking the selected no-crown entry repeats the removal. Clicking a selected real
			// crown takes it off and stores an empty Crown value.
			if (itemKey == "P012crown_01")
			{
				Common.PlaySoundEffect("general:004");
				mPrincessRole.PutonDressUp(PrincessRole.E_DressUpType.Crown, string.Empty);
				mCurScene.MFDressUpDic[PrincessRole.E_DressUpType.Crown.ToString()] = itemKey;
			}
			else
			{
				mCurScene.MFDressUpDic[PrincessRole.E_DressUpType.Crown.ToString()] = string.Empty;
				mPrincessRole.PutonDressUp(PrincessRole.E_DressUpType.Crown, string.Empty);
			}
		}

		protected override void OnDragOutEvent(UIMiniScrollItem item)
		{
			mCurScene.ArrowHide();
			mCurScene.StopFingerTip();
		}

		protected override void OnMovingEvent(UIMiniScrollItem item, Vector3 collisionPos)
		{
			var itemType = item.itemData.Type;
			var itemKey = item.itemData.key;

			var ray = Camera.main.ScreenPointToRay(mCurScene.mUICamera.WorldToScreenPoint(collisionPos));

			RaycastHit hit;

			// Applies only over the head collider. Dropping the no-crown entry records it and
			// removes the worn crown.
			if (Physics.Raycast(ray, out hit, 10000, 1 << LayerMask.NameToLayer("Player")))
			{
				if (hit.collider.name.Contains("HeadCollider"))
				{

					if (item.CurState != ItemState.Selected)
					{
						// The key is recorded before the branch, so dropping the no-crown entry
						// also stores "P012crown_01".
						mCurScene.MFDressUpDic[PrincessRole.E_DressUpType.Crown.ToString()] = itemKey;
						if (itemKey != "P012crown_01")
						{
							mCurScene.PlayExchangeAni(item);
							mPrincessRole.PutonDressUp(PrincessRole.E_DressUpType.Crown, item.itemData.key);

							mCurScene.PlayParticleSystem(this);

							if (!mCurScene.mSelectedList.Contains(item.itemData.key))
							{
								mCurScene.mSelectedList.Add(item.itemData.key);
								mCurScene.HeartProgressBarChangeValue();
							}

							mScrollContainer.RefreshCurScrollList();
						}
						else
						{
							mPrincessRole.PutonDressUp(PrincessRole.E_DressUpType.Crown, string.Empty);
							mScrollContainer.RefreshCurScrollList();
						}

					}



				}
			}

		}

	}
}
