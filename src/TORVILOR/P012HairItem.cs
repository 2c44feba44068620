/*
 * Drives one hair entry of the P012Scene list. The choice is stored in MFDressUpDic under the
 * Fhair enum's name, and OnQueryItemEvent maps the list type "P012hair" to "Fhair" when queried.
 * Normal and selected clicks arrive through the base class hooks. The entry "P012hair_01" is
 * handed to the scene's OnClickLastHairItem instead of PutonDressUp, while every other key is worn
 * with false as the third argument. Dragging onto the head collider applies any hair except that
 * entry.
 */
using System;
using UnityEngine;
using UnityEngine.UI;


namespace TORVILOR
{
	public class P012HairItem : UIMiniScrollItem
	{
		public P012Scene mCurScene;
		public P012PrincessRole mPrincessRole;

		protected override void OnAwake()
		{
			base.OnAwake();
		}

		protected override void OnStart()
		{
			base.OnStart();
			InitHairItem();
			InitSceneDelegate();
		}

		private void OnDestroy()
		{
			mCurScene.OnClickGetFree -= OnClickGetFreeReward;
			mCurScene.OnClickStoreHide -= OnClickLockReward;
		}

		protected virtual void InitHairItem()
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

			// P012hair_01 takes its icon from the "DressUp" atlas, and every other hair from
			// "HairCut".
			if (this.itemData.key == "P012hair_01")
			{
				mIcon.sprite = GameUtils.GetAtlasByType("DressUp").GetSprite(itemData.Icon);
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
				if (key == "P012hair")
					key = "Fhair";
				return mCurScene.QueryDressUpByType(key);
			}
			return string.Empty;
		}

		protected override void OnTouchBeginEvent(UIMiniScrollItem item)
		{
			var itemKey = item.itemData.Type;
			mCurScene.ArrowHide();
			mCurScene.StopFingerTip(); ;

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

			// Written before the branch, so P012hair_01 is stored as the Fhair value as well.
			mCurScene.MFDressUpDic[PrincessRole.E_DressUpType.Fhair.ToString()] = itemKey;
			Debug.Log("<color=yellow> itemKey  </color> " + itemKey);

			if (itemKey != "P012hair_01")
			{
				mCurScene.PlayExchangeAni(item);

				mPrincessRole.PutonDressUp(PrincessRole.E_DressUpType.Fhair, item.itemData.key, false);
				// Only the first wear of a key adds it to mSelectedList and advances the heart
				// bar.
				if (!mCurScene.mSelectedList.Contains(item.itemData.key))
				{
					mCurScene.mSelectedList.Add(item.itemData.key);
					mCurScene.HeartProgressBarChangeValue();
				}

				mCurScene.PlayParticleSystem(this);
			}
			else
			{
				mCurScene.OnClickLastHairItem();
			}
		}

		protected override void OnClickSelectedItemEvent(UIMiniScrollItem item)
		{
			var itemType = item.itemData.Type;
			var itemKey = item.itemData.key;

			// A selected ordinary hair is removed and its slot stored empty. The selected
			// P012hair_01 entry is recorded again and handed off to OnClickLastHairItem once more.
			if (itemKey != "P012hair_01")
			{
				mCurScene.MFDressUpDic[PrincessRole.E_DressUpType.Fhair.ToString()] = string.Empty;
				mPrincessRole.PutonDressUp(PrincessRole.E_DressUpType.Fhair, string.Empty, false);
			}
			else
			{
				mCurScene.MFDressUpDic[PrincessRole.E_DressUpType.Fhair.ToString()] = itemKey;
				mCurScene.OnClickLastHairItem();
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

			if (Physics.Raycast(ray, out hit, 10000, 1 << LayerMask.NameToLayer("Player")))
			{
				if (hit.collider.name.Contains("HeadCollider"))
				{

					// Hair that is already selected is skipped, so repeated moves over the head do
					// not replay the effects.
					if (item.CurState != ItemState.Selected)
					{

						// Dropping P012hair_01 on the head does nothing here; only other keys are
						// recorded, worn and counted, followed by a list refresh.
						if (itemKey != "P012hair_01")
						{
							mCurScene.MFDressUpDic[PrincessRole.E_DressUpType.Fhair.ToString()] = itemKey;

							mCurScene.PlayExchangeAni(item);
							mPrincessRole.PutonDressUp(PrincessRole.E_DressUpType.Fhair, item.itemData.key, false);

							mCurScene.PlayParticleSystem(this);

							if (!mCurScene.mSelectedList.Contains(item.itemData.key))
							{
								mCurScene.mSelectedList.Add(item.itemData.key);
								mCurScene.HeartProgressBarChangeValue();
							}

							mScrollContainer.RefreshCurScrollList();
						}

					}



				}
			}

		}

	}

}
