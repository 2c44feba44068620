/*
 * A scroll-list item for the princess makeup scene. Tapping it makes it the scene's current brush
 * item, positions the brush, records the key per type in MMakeUpItemDic and puts the makeup on.
 * Dragging it out places the brush at the item's Offset and starts face tips and eye animations.
 * While it moves, paintbrush items paint wherever they hit, and isPainted records whether any
 * stroke landed. When the move ends, the paint is saved. Keys whose suffix after the first
 * underscore is not 01 then get a reaction, heart credit and an effect, and the brush returns to
 * its origin.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace TORVILOR
{
	public class MakeUpItem : UIMiniScrollItem
	{
		public P013Scene mCurScene = null;
		public Camera mUICamera = null;
		public P013PrincessRole mPrincessRole = null;

		// 标识Item是否在PlayerImage上绘制
		protected bool isPainted = false;

		protected override void OnAwake()
		{
		    base.OnAwake();

			// Set in OnAwake, so mCurScene and mPrincessRole are ready before OnStart subscribes
			// to the scene's events.
			InitMakeItem();
		}
		protected override void OnStart()
		{
			base.OnStart();
			mCanWhenDragItemUpdateScrollView = true;

			InitSceneDelegate();
		}

		void OnDestroy()
		{
			// Removes the handlers added in InitSceneDelegate, relying on mCurScene set in
			// OnAwake.
			mCurScene.OnClickGetFree -= OnClickGetFreeReward;
			mCurScene.OnClickStoreHide -= OnClickLockReward;
		}

		protected void InitMakeItem()
		{
			mCurScene = GameObject.Find("PBase").GetComponent<P013Scene>();
			mPrincessRole = mCurScene.mPrincessRole;
		}

		#region Delegate event
		protected void InitSceneDelegate()
		{
			// Every item subscribes, so each handler checks this item's key before replaying a
			// click.
			mCurScene.OnClickGetFree      += OnClickGetFreeReward;
			mCurScene.OnClickStoreHide    += OnClickLockReward;
		}

		protected void OnClickGetFreeReward(string _getFreeKey)
		{
			if(this.GetFreeKey == _getFreeKey)
				this.OnClickItemkEvent(this);
		}

		protected void OnClickLockReward(string _lockKey)
		{
			// For the matching key, the click is replayed only when the LockType or GetAll IAP
			// check returns true.
			if (_lockKey != string.Empty && this.itemData.key == _lockKey)
			{
				bool isUnlock = WJUtils.IsInAppPurchased(StoreTemplate.Tem(new object[] { itemData.LockType }).IapId, StoreTemplate.Tem(new object[] { "GetAll" }).IapId);
				if (isUnlock == true)
				{
					this.OnClickItemkEvent(this);
				}
			}
		}

		#endregion

		/// <summary>
		/// 设置Item图片
		/// </summary>
		protected override void SetItem()
		{
			base.SetItem();

			// The key must contain an underscore, because the part after the first one decides the
			// look. For example, a key ending _01 takes its Icon from the General atlas for both
			// mIcon and mCloneIcon, while _02 keeps the base icon and shows the P013_allboard back
			// sprite with isNeedBack set.
			string[] keyArr = this.itemData.key.Split('_');

			// 设置Item图标
			if (keyArr[1] == "01")
			{
				mIcon.sprite        = GameUtils.GetAtlasByType("General").GetSprite(this.itemData.Icon);
				mIcon.SetNativeSize();

				mCloneIcon.sprite   = GameUtils.GetAtlasByType("General").GetSprite(this.itemData.Icon);
				mCloneIcon.SetNativeSize();
			}
			else
			{
				mBack.gameObject.SetActive(true);
				mBack.sprite        = GameUtils.GetAtlasByType("MakeUp").GetSprite("P013_allboard");

				mBack.SetNativeSize();
				isNeedBack          = true;
			}

		}

		protected override void OnTouchBeginEvent(UIMiniScrollItem item)
		{
			string itemType = item.itemData.Type;

            mCurScene.ArrowHide();
			mCurScene.StopFingerTip();
		}

		protected override void OnTouchEndEvent(UIMiniScrollItem item)
		{
			string itemType = item.itemData.Type;
		}

		/// <summary>
		/// Sets the brush and records the key for the type, without the touch or state checks,
		/// PutonMakeUp or the icon bounce that a tap performs.
		/// </summary>
		public void ClickItemEventByChangeType(MakeUpItem item)
		{
			string itemType = item.itemData.Type;
			string itemKey = item.itemData.key;
			MakeUpItemSetBrush(itemType, itemKey);
			mCurScene.MMakeUpItemDic[itemType] = itemKey;
			Common.PlaySoundEffect("general:004");
		}

		protected override void OnClickItemkEvent(UIMiniScrollItem item)
		{
			string itemType = item.itemData.Type;
			string itemKey = item.itemData.key;

            mCurScene.ArrowHide();
			mCurScene.StopFingerTip();

			if (mScrollContainer.CanTouchItem == true)
			{
				switch(this.CurState)
				{
				// New, Normal and Selected all apply the item, so tapping a selected item
				// re-applies it. CurMakeUpItem is set first so the scene's brush refers to this
				// item.
				case ItemState.New:
				case ItemState.Normal:
				case ItemState.Selected:
					if (CurState == ItemState.New)
						Common.ShowParticles("Particles/general/gfx101_unlock", item.gameObject, -1, false);

					mCurScene.CurMakeUpItem = this;
					MakeUpItemSetBrush(itemType, itemKey);
					mCurScene.MMakeUpItemDic[itemType] = itemKey;
					mPrincessRole.PutonMakeUp(mPrincessRole.ConversionMakeUpToEnum(itemType), itemKey, false);
					Common.PlaySoundEffect("general:005", isLoop:false);

                    WJAction.stopAllAction(mIcon.gameObject);
                    // Restarts the icon bounce, scaling x and y by two DampMotion curves of the
                    // action time.
                    var act = WJAction.runAction(mIcon.gameObject, (time) =>
                    {
                        var sc1 = GameUtils.DampMotion(time, 0.309f, 5, 20);
                        var sc2 = GameUtils.DampMotion(time, 0.204f, 5, 20);
                        mIcon.transform.localScale = new Vector3(sc1, sc2, 1);
                    }, 1, 0); 
					break;
				case ItemState.GetFree:
					// GetFree starts the reward video and Lock opens the store; the scene's
					// OnClickGetFree and OnClickStoreHide events later replay the click through
					// the handlers above.
					item.isLockState = true;
                    WJUtils.PlayGetFreeRewardVideo(GetFreeKey, true);
					mScrollContainer.RefreshCurScrollList();
					break;
				case ItemState.Lock:
					Store.ShowMainStore(itemData.key, itemData.LockType);
                    WJUtils.UmengEvent("ItemsIn", new string[] { "ItemsIn_" });
					break;
				case ItemState.Costed:
					break;
				case ItemState.Gift:
					PopGiftHintDialog (mCurScene, mCurScene.mUIRoot);
					break;
				}
				mScrollContainer.DelayEnableTouchItem();
			}

			mScrollContainer.RefreshCurScrollList();
		}

		public void MakeUpItemSetBrush(string itemType, string itemKey)
		{
			// Suffix 01 puts the brush at (0, 77, 0) with no rotation; any other suffix uses the
			// type's fixed position below, e.g. Blusher_03 goes to (-19.9, 57.8, 0).
			string[] keyArr = itemKey.Split('_');

			if (keyArr[1] == "01")
				mCurScene.SetBrush(this, new Vector3(0, 77, 0), Quaternion.Euler(Vector3.zero), true);
			else
				MakeUpItemSetBrush(itemType);
		}

		private void MakeUpItemSetBrush(string itemType)
		{
			// Looks the scene up again when mCurScene is still null; a type not listed below sets
			// no brush.
			if (mCurScene == null)
			{
				mCurScene = GameObject.Find ("PBase").GetComponent<P013Scene> ();
			}
			// Lipcolor and Lipgloss are the only types whose brush is tilted, by 17.13 degrees
			// about z.
			if (itemType == "Eyebrow")
				mCurScene.SetBrush (this, new Vector3 (16f, 123f, 0), Quaternion.Euler (Vector3.zero), bool_IsFromItem:true);
			else if (itemType == "Eyeshadow")
				mCurScene.SetBrush (this, new Vector3 (23.6f, 103.7f, 0), Quaternion.Euler (Vector3.zero), bool_IsFromItem:true);
			else if (itemType == "Eyeline")
				mCurScene.SetBrush (this, new Vector3 (18.7f, 108.4f, 0), Quaternion.Euler (Vector3.zero), bool_IsFromItem:true);
			else if (itemType == "Eyelash")
				mCurScene.SetBrush (this, new Vector3 (29f, 110.1f, 0), Quaternion.Euler (Vector3.zero), bool_IsFromItem:true);
			else if (itemType == "Facepaint")
				mCurScene.SetBrush (this, new Vector3 (15.3f, 94.4f, 0), Quaternion.Euler (Vector3.zero), bool_IsFromItem:true);
			else if (itemType == "Blusher")
				mCurScene.SetBrush (this, new Vector3 (-19.9f, 57.8f, 0), Quaternion.Euler (Vector3.zero), bool_IsFromItem:true);
			else if (itemType == "Lipcolor" || itemType == "Lipgloss")
				mCurScene.SetBrush (this, new Vector3 (11.7f, 124.1f, 0), Quaternion.Euler (new Vector3 (0, 0, 17.13f)), bool_IsFromItem:true);
		}

		protected override void OnDragOutEvent(UIMiniScrollItem item)
		{
			string itemType = item.itemData.Type;
			string itemKey = item.itemData.key;

			// The key is recorded for the type before the touch and state checks, so it is written
			// even when the drag then does nothing more.
			mCurScene.MMakeUpItemDic[itemType] = itemKey;

            mCurScene.ArrowHide();
			mCurScene.StopFingerTip();
			mCurScene.StopBrushFingerTip(itemType);

			if (mScrollContainer.CanTouchItem == true)
			{
				// Only New, Normal and Selected items set up a brush on drag-out.
				switch(item.CurState)
				{
				case ItemState.New:
				case ItemState.Normal:
				case ItemState.Selected:
					mPrincessRole.PlayIdleAni();
					Common.PlaySoundEffect("general:005", isLoop:false);
					mPrincessRole.PlayFaceTips (mPrincessRole.ConversionMakeUpToEnum (itemType), itemKey);
					// Next, Eyeshadow and Eyeline close the eyes and Eyelash plays its own
					// animation; for other types, eyes left closed (princess_eyes01 or
					// princess_eyes02 playing on layer 1) are reopened.
					mPrincessRole.PlayCircleTips(mPrincessRole.ConversionMakeUpToEnum (itemType));

					// 闭眼上色
					if(itemData.Type == "Eyeshadow" || itemData.Type == "Eyeline")
						mPrincessRole.PlayCloseEyeAni();
					else if(itemData.Type == "Eyelash")
						mPrincessRole.PlayEyelashAni();
					else if(mPrincessRole.mFaceCustomAnimator.IsPlaying("princess_eyes01", 1) || mPrincessRole.mFaceCustomAnimator.IsPlaying("princess_eyes02", 1))
						mPrincessRole.PlayOpenEyeAni(null);
					
					mPrincessRole.PutonMakeUp(mPrincessRole.ConversionMakeUpToEnum(itemType), itemKey, false);
					mScrollContainer.RefreshCurScrollList();

					// 传入itemtData.offect、itemType
					Vector3 offsetVec = GameUtils.StringToVector3(item.itemData.Offset);
					// 设置拖拽时mCurBrush的赋值
					mCurScene.CurMakeUpItem = this;

					// 进行旋转
					if(itemData.Type == "Lipcolor" || itemData.Type == "Lipgloss")
					{
						// Every brush is placed at the item's Offset string as parsed by
						// GameUtils.StringToVector3; Lipcolor and Lipgloss keep the 17.13 degree
						// tilt unless the key suffix is 01.
						if(itemData.key.Split('_')[1] != "01")
							mCurScene.SetBrush(this, offsetVec, Quaternion.Euler(new Vector3 (0, 0, 17.13f)), false);
						else
							mCurScene.SetBrush(this, offsetVec, Quaternion.Euler(Vector3.zero), false);
					}
					else
						mCurScene.SetBrush(this, offsetVec, Quaternion.Euler(Vector3.zero), false);
					

					mCurScene.BurshEffectPlay(itemType);

					// Cleared at each drag start, so OnMoveEndEvent only rewards strokes from this
					// drag.
					isPainted = false;
					break;
				}
			}
		}

		protected override void OnMovingEvent(UIMiniScrollItem item, Vector3 collisionPos)
		{
			bool isPutonMakeUp = false;
			string type = item.itemData.Type;
			string itemKey = item.itemData.key;

			// Only items flagged IsPaintbrush paint; PaintBrush reports whether the stroke at
			// collisionPos landed, and only then is the collider effect played.
			if (item.itemData.IsPaintbrush == true)
			{
				isPutonMakeUp = mPrincessRole.PaintBrush(collisionPos, type, itemKey);
				if(isPutonMakeUp == true)
				{
					mCurScene.BrushColliderEffectPlay(this);

					// The circle tips stop on the first successful stroke of a drag, since
					// isPainted is false only until then.
					if(isPainted == false)
					{
						mPrincessRole.StopCicleTips();
					}

					isPainted = true;
				}
			}

		}

		protected override bool OnMoveEndEvent(UIMiniScrollItem item, PointerEventData eventData)
		{
			// Ends a drag: tips and brush effects stop, and the paint for the type is saved before
			// any reaction plays.
			mPrincessRole.StopFaceTips ();
			mCurScene.BrushEffectStop();
			mCurScene.BrushColliderEffectStop();

			string type = item.itemData.Type;
			mPrincessRole.SavePaint(type);

			// While an eye-closed animation plays on layer 1, the reaction waits for the eyes to
			// open through the callback; otherwise idle plays and the reaction runs at once. It
			// needs a painted stroke and a numeric suffix other than 1: Blusher_03 parses to 3 and
			// reacts, Blusher_01 parses to 1 and does not, and a non-numeric suffix makes
			// int.Parse throw.
			if(mPrincessRole.mFaceCustomAnimator.IsPlaying("princess_eyes01", 1) || mPrincessRole.mFaceCustomAnimator.IsPlaying("princess_eyes02", 1))
				mPrincessRole.PlayOpenEyeAni(() => 
                {
                    if (isPainted && int.Parse(item.itemData.key.Split('_')[1]) != 1)
                    {
                        if (mPrincessRole.IsNeedPlayChangeAni())
                        {
                            mPrincessRole.PlayRandomMakeUpAni();
                        }

                        if (mPrincessRole.IsNeedPlaySound())
                        {
                            Common.PlaySoundEffect("libbyvo:015");
                        }
                    }
                });
			else
			{
				mPrincessRole.PlayIdleAni();
                if (isPainted  && int.Parse(item.itemData.key.Split('_')[1]) != 1)
                {
                    if (mPrincessRole.IsNeedPlayChangeAni())
                    {
                        mPrincessRole.PlayRandomMakeUpAni();
                    }

                    if (mPrincessRole.IsNeedPlaySound())
                    {
                        Common.PlaySoundEffect("libbyvo:015");
                    }
                }

            }
			if (isPainted == true && int.Parse (item.itemData.key.Split ('_')[1]) != 1) 
			{
				// MMakeUpItemAddHeart remembers the last item given heart credit, and
				// mSelectedList keeps each key once, so the heart bar grows only for a key not
				// counted before; MakeUpEffectPlay still runs on every qualifying stroke end.
				if (mCurScene.MMakeUpItemAddHeart != this) 
				{
					mCurScene.MMakeUpItemAddHeart = this;
					
					if (mCurScene.mSelectedList.Contains (item.itemData.key) == false) 
					{
						mCurScene.mSelectedList.Add (item.itemData.key);
						mCurScene.HeartProgerssBarChangeValue ();
					}
					
				}
				
				mCurScene.MakeUpEffectPlay(type);
			}
			// The brush always returns to its origin, and the method always returns false.
			mCurScene.BrushReturnOriginPos();
			return false;
		}

		protected override void OnReturnBackEvent(UIMiniScrollItem item)
		{
			string type = item.itemData.Type;
			string itemKey = item.itemData.key;
		}

		public override string OnQueryItemEvent(UIMiniScrollItem item)
		{
			if (mCurScene != null)
			{
				return mCurScene.QueryMakeUpByType(item.itemData.Type);
			}

			return string.Empty;
		}

		#region OnDrag Icon Change SetActive

		protected override void OnDragOutIconChange()
		{
			// While the item is dragged, the list icon goes fully transparent and the clone icon
			// is shown; OnDragEndIconChange restores alpha 1 and hides the clone.
			mIcon.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
			mCloneIcon.gameObject.SetActive(true);
		}

		protected override void OnDragEndIconChange()
		{
			mIcon.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
			mCloneIcon.gameObject.SetActive(false);
		}

		#endregion

		protected void PlayEyeReadyAni()
		{
		}


        /// <summary>
        /// Waits one frame before positioning the brush, so it must be started as a coroutine for
        /// SetBrush to run.
        /// </summary>
        public IEnumerator SetMakeUpBrush(string typeStr,string keyStr)
        {
            yield return null;
            MakeUpItemSetBrush(typeStr, keyStr);
        }
    }
}
