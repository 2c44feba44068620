/*
 * Scroll item for P003 that joins the scene's get-free and store-hide events on start and leaves
 * them on destroy. A tap raises p003OnClick and then the base click handling; OnClickItemkEvent
 * branches on CurState. New, normal and selected items record themselves as the current item for
 * their type, get-free items play a reward video and locked items open the store. When the video
 * or store ends, the handler resumes play and, if the key matches this item, replays the click.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TORVILOR
{
	public class P003ScrollItem : UIMiniScrollItem
	{
		public P003Scene scene;

		protected override void OnStart()
		{
			base.OnStart();
			InitSceneDelegate();
		}

		private void OnDestroy()
		{
			// Detaching here keeps the scene from calling handlers on a destroyed item; scene must
			// already be set when OnStart runs.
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
			// Every subscribed item resumes time on any get-free notice; only the item whose
			// GetFreeKey matches goes on, and an empty key never matches.
			scene.PausePlay(false);
			if (_getFreeKey != string.Empty && GetFreeKey == _getFreeKey)
			{
				if (p003OnClick != null)
				{
					p003OnClick(this);
				}
				OnClickItemkEvent(this);
			}
		}

		protected void OnClickLockReward(string _lockKey)
		{
			scene.PauseGame(false);
			if (_lockKey != string.Empty && itemData.key == _lockKey)
			{
				// The item counts as unlocked if either its lock type's purchase or the "GetAll"
				// purchase was made.
				bool isUnlocked = WJUtils.IsInAppPurchased(StoreTemplate.Tem(itemData.LockType).IapId, StoreTemplate.Tem("GetAll").IapId);
				if (isUnlocked)
				{
					if (p003OnClick != null)
					{
						p003OnClick(this);
					}
					OnClickItemkEvent(this);
				}
			}
		}

		public event EventNormal p003OnClick;
		protected override void OnClickEvent(UnityEngine.EventSystems.PointerEventData eventData)
		{
			if (p003OnClick != null)
			{
				p003OnClick(this);
			}
			base.OnClickEvent(eventData);
		}

		//点击时的状态切换(通用点击状态)
		protected override void OnClickItemkEvent(UIMiniScrollItem item)
		{
			string type = item.itemData.Type;

			// When the container blocks touch, only the list refresh below runs.
			if (mScrollContainer.CanTouchItem)
			{
				if (CurState == ItemState.New || CurState == ItemState.Normal)
				{
					if (CurState == ItemState.New)
					{
						Common.ShowParticles ("Particles/general/gfx101_unlock", item.gameObject, -1, false);
					}

					OnClickNormalItemEvent(item);
					mScrollContainer.mCurItemByTypeDic[item.itemData.Type] = item;
				}
				else if (CurState == ItemState.Selected)
				{
					OnClickSelectedItemEvent(item);
					mScrollContainer.mCurItemByTypeDic[item.itemData.Type] = item;
				}
				else if (CurState == ItemState.GetFree)
				{


					item.isLockState = true;
					if (WJUtils.IsGetFreeRewardVideoReady(true))
					{
						// Time freezes only if a video is ready, but the video is requested either
						// way.
						scene.PausePlay(true);
					}
					WJUtils.PlayGetFreeRewardVideo(GetFreeKey, true);
					mScrollContainer.RefreshCurScrollList();
				}
				else if (CurState == ItemState.Lock)
				{
					
						scene.PauseGame(true);
						Store.ShowMainStore(itemData.key, itemData.LockType);
						WJUtils.UmengEvent("ItemsIn", new string[] {"ItemsIn_" });

				}
				else if (CurState == ItemState.Costed)
				{
					
				}
				else if (CurState == ItemState.Gift)
				{
					Debug.Log (" 弹出需要获得礼物弹窗 ");					
					// The scene base is found by the object name "PBase", not through the scene
					// field.
					GameObject pbaseObj = GameObject.Find ("PBase");
					GameObject rootObj = GameObject.Find ("UI Root");
					PopGiftHintDialog (pbaseObj.GetComponent<PBase> (), rootObj);

				}

				mScrollContainer.DelayEnableTouchItem();

			}
			mScrollContainer.RefreshCurScrollList();
		}

	}
}
