/*
 * A scroll-list item for the prince dress-up scene. Tapping it, or dragging it onto the matching
 * body collider, puts the piece on the prince and records the chosen key per type in the scene's
 * MMDressUpDic. A key seen for the first time is added to mSelectedList, which advances the heart
 * progress bar. OnStart finds the scene on the PBase object and subscribes to its free-reward and
 * store-hide events, and OnDestroy removes those handlers, so it relies on OnStart having run.
 * Items in the GetFree, Lock or Gift state send a tap to the reward video, the store or the gift
 * dialog instead.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace TORVILOR
{
public class MDressUpItem : UIMiniScrollItem
{
	/// <summary>
	/// Both references are replaced in OnStart by InitMDressUpItem, so values assigned in the
	/// Inspector do not survive; mPrinceRole is taken from the scene's own mPrinceRole.
	/// </summary>
	public P016Scene mCurScene = null;
	public P016PrinceRole mPrinceRole = null;

	protected override void OnAwake()
	{
		base.OnAwake();
	}

	protected override void OnStart()
	{
		base.OnStart();
		InitMDressUpItem();
		InitSceneDelegate();
	}

	/// <summary>
	/// Removes the two handlers added in InitSceneDelegate; it depends on mCurScene having been set
	/// in OnStart.
	/// </summary>
	void OnDestroy()
	{
		mCurScene.OnClickGetFree -= OnClickGetFreeReward;
		mCurScene.OnClickStoreHide -= OnClickLockReward;
	}

	protected void InitMDressUpItem()
	{
		// Requires an active GameObject named PBase with a P016Scene component; GameObject.Find
		// returns null when none exists, and the GetComponent call then throws.
		mCurScene = GameObject.Find("PBase").GetComponent<P016Scene>();
		mPrinceRole = mCurScene.mPrinceRole;
	}

	#region Delegate event
	protected void InitSceneDelegate()
	{
		// The scene raises these events to every subscribed item, so each handler below checks
		// this item's own key before acting.
		mCurScene.OnClickGetFree   += OnClickGetFreeReward;
		mCurScene.OnClickStoreHide += OnClickLockReward;
	}
	
	protected void OnClickGetFreeReward(string _getFreeKey)
	{
		// Only the item whose GetFreeKey equals the rewarded key replays its click, which then
		// runs OnClickItemkEvent with whatever state the item has at that moment.
		if(this.GetFreeKey == _getFreeKey)
			this.OnClickItemkEvent(this);
	}
	
	protected void OnClickLockReward(string _lockKey)
	{
		// An empty key is ignored. For the matching item, the purchase is checked against the IAP
		// ids of the StoreTemplate entries for the item's LockType and for GetAll, and the click
		// is replayed only when WJUtils.IsInAppPurchased returns true.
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

	protected override void SetItem()
	{
		base.SetItem();

		// The keys Mcravat_01 and Mcloth_01 replace the icon set by base.SetItem with a sprite
		// from the General atlas, sized to that sprite.
		if (this.itemData.key == "Mcravat_01" || this.itemData.key == "Mcloth_01")
		{
			mIcon.sprite = GameUtils.GetAtlasByType("General").GetSprite(this.itemData.Icon);
			mIcon.SetNativeSize();
		}
	}

	public override string OnQueryItemEvent(UIMiniScrollItem item)
	{
		if (mCurScene != null)
		{
			// Returns what the scene reports for this item's Type; before the scene has been found
			// it returns an empty string.
			return mCurScene.QueryDressUpByType(item.itemData.Type);
		}

		return string.Empty;
	}

	protected override void OnTouchBeginEvent(UIMiniScrollItem item)
	{
		string type = item.itemData.Type;

        // Any touch on an item hides the scene's arrow and stops the finger tip.
        mCurScene.ArrowHide();
		mCurScene.StopFingereTip();
	}

	protected override void OnTouchEndEvent(UIMiniScrollItem item)
	{
		base.OnTouchEndEvent(item);
	}

	protected override void OnClickItemkEvent(UIMiniScrollItem item)
	{
		string type = item.itemData.Type;
		string key = item.itemData.key;

        mCurScene.ArrowHide();
		mCurScene.StopFingereTip();

		Common.PlaySoundEffect(string.Empty);

		// The state switch runs only while the container allows item touches and is followed by
		// DelayEnableTouchItem; the list is refreshed in either case.
		if (mScrollContainer.CanTouchItem == true)
		{
			switch(this.CurState)
			{
			// New and Normal share one path; a New item also shows the unlock particle on its own
			// GameObject.
			case ItemState.New:
			case ItemState.Normal:
				if (CurState == ItemState.New)
					Common.ShowParticles("Particles/general/gfx101_unlock", item.gameObject, -1, false);

				OnClickNormal(item);
				break;
			case ItemState.Selected:
				// 如果为空数据
				if(key == "Mcravat_01" || key == "Mcloth_01")
				{
					// Tapping Mcravat_01 or Mcloth_01 while it is Selected applies it again rather
					// than removing it, then restarts a bounce that scales the icon's x and y by
					// two DampMotion curves of the action time; any other Selected item is taken
					// off by OnClickSelected.
					OnClickNormal(item);

                    WJAction.stopAllAction(mIcon.gameObject);
                    var act = WJAction.runAction(mIcon.gameObject, (time) =>
                    {
                        var sc1 = GameUtils.DampMotion(time, 0.309f, 5, 20);
                        var sc2 = GameUtils.DampMotion(time, 0.204f, 5, 20);
                        mIcon.transform.localScale = new Vector3(sc1, sc2, 1);
                    }, 1, 0); 
                }
				else
					OnClickSelected(item);
                
				break;
			case ItemState.GetFree:
				// GetFree marks the item as locked and starts the reward video for GetFreeKey;
				// when the scene later raises OnClickGetFree with that key, OnClickGetFreeReward
				// replays this click.
				item.isLockState = true;
                WJUtils.PlayGetFreeRewardVideo(GetFreeKey, true);
				mScrollContainer.RefreshCurScrollList();
				break;
			case ItemState.Lock:
				// Lock opens the main store for this key and LockType; when the store hides,
				// OnClickLockReward replays the click if the purchase is found.
				Store.ShowMainStore(itemData.key, itemData.LockType);
                WJUtils.UmengEvent("ItemsIn", new string[] { "ItemsIn_" });
				break;
			case ItemState.Costed:
				break;
			case ItemState.Gift:
				Debug.Log("弹出Gift的弹窗");
				PopGiftHintDialog (mCurScene, mCurScene.mUIRoot);
				break;
			}
			mScrollContainer.DelayEnableTouchItem();
		}
		mScrollContainer.RefreshCurScrollList();
	}

	// 点击添加
	protected void OnClickNormal(UIMiniScrollItem item)
	{
		// Applies the tapped item. The key is stored per Type in MMDressUpDic. Mcravat_01 and
		// Mcloth_01 then put on nullKey for the Mcloth slot, or an empty string for other slots,
		// instead of their own key. They skip the animation, voice, heart and particle steps that
		// every other key gets.
		PrinceRole.E_DressUpType curEnum = mPrinceRole.ConversionDressUpToEnum(item.itemData.Type);

		Common.PlaySoundEffect("general:004");

		string key = item.itemData.key;
		mCurScene.MMDressUpDic[item.itemData.Type] = key;

		if(key == "Mcravat_01" || key == "Mcloth_01")
		{
			if(curEnum == PrinceRole.E_DressUpType.Mcloth)
				mPrinceRole.PutonDressUp(curEnum, "nullKey", false);
			else
				mPrinceRole.PutonDressUp(curEnum, string.Empty, false);
		}
		else
		{
			if(mPrinceRole.IsNeedPlayAni())
			{
				mPrinceRole.PlayExchangeAni();
			}
			
			if(mPrinceRole.IsNeedPlaySound())
			{
				Common.PlaySoundEffect("eyrevo:022");
			}
			
			mPrinceRole.PutonDressUp(curEnum, item.itemData.key, false);
			
			// mSelectedList holds each key once, so the heart progress bar advances only the first
			// time a given key is worn.
			if (mCurScene.mSelectedList.Contains(item.itemData.key) == false)
			{
				mCurScene.mSelectedList.Add(item.itemData.key);
				mCurScene.HeartProgressBarChangeValue();
			}
			
			mCurScene.PlaySound(this);
			mCurScene.PlayParticleSystem(this);
		}
	}

	// 点击去除
	protected void OnClickSelected(UIMiniScrollItem item)
	{
		// Removal writes an empty string for the Type in MMDressUpDic and puts on nullKey for
		// Mcloth or an empty string for other slots, the same values the Mcravat_01 and Mcloth_01
		// path uses.
		mCurScene.MMDressUpDic[item.itemData.Type] = string.Empty;
		
		PrinceRole.E_DressUpType curEnum = mPrinceRole.ConversionDressUpToEnum(item.itemData.Type);
		
		if(curEnum == PrinceRole.E_DressUpType.Mcloth)
			mPrinceRole.PutonDressUp(curEnum, "nullKey", false);
		else
			mPrinceRole.PutonDressUp(curEnum, string.Empty, false);
	}
	protected override void OnMovingEvent(UIMiniScrollItem item, Vector3 collisionPos)
	{
		string type = item.itemData.Type;
		string key = item.itemData.key;

		// The drag point is in UI-camera world space. It is converted to a screen point, then cast
		// as a ray from Camera.main up to 10000 units, against the Player layer only.
		Vector3 screenpos = mCurScene.mUICamera.WorldToScreenPoint(collisionPos);

		Ray ray = Camera.main.ScreenPointToRay(screenpos);
		RaycastHit hit;

		// 父物体有碰撞的是ActorRoot Layer=Player
		if(Physics.Raycast(ray, out hit, 10000, 1 << LayerMask.NameToLayer("Player")))
		{
			// Each type must hit its own collider: Mhair needs a name containing HeadCollider;
			// Mcravat, Mshirt and Mcloth need UpperCollider; Mtrousers and Mshoes need
			// DownCollider. Other types, and items already Selected, do nothing.
			if(type == "Mhair")
			{
				if(hit.collider.name.Contains("HeadCollider") && item.CurState != ItemState.Selected)
				{
					PrinceRole.E_DressUpType curEnum = mPrinceRole.ConversionDressUpToEnum(item.itemData.Type);
					if(mPrinceRole.IsNeedPlayAni())
					{
						mPrinceRole.PlayExchangeAni();
					}
					
					if(mPrinceRole.IsNeedPlaySound())
					{
						Common.PlaySoundEffect("eyrevo:022");
					}
					
					mCurScene.MMDressUpDic[item.itemData.Type] = key;
					
					mPrinceRole.PutonDressUp(curEnum, item.itemData.key, false);
					
					if (mCurScene.mSelectedList.Contains(item.itemData.key) == false)
					{
						mCurScene.mSelectedList.Add(item.itemData.key);
						mCurScene.HeartProgressBarChangeValue();
					}
					
					mCurScene.PlayParticleSystem(this);
					mCurScene.PlaySound(this);
					mScrollContainer.RefreshCurScrollList();
				}
			}
			else if(type == "Mcravat" || type == "Mshirt" || type == "Mcloth")
			{
				if(hit.collider.name.Contains("UpperCollider") && item.CurState != ItemState.Selected)
				{
					// Dragging Mcravat_01 or Mcloth_01 onto the upper body goes through
					// OnClickNormal, which also writes MMDressUpDic, and returns before the wear
					// path below.
					if(key == "Mcravat_01" || key == "Mcloth_01")
					{
						OnClickNormal(item);
						mScrollContainer.RefreshCurScrollList();
						return;
					}
					PrinceRole.E_DressUpType curEnum = mPrinceRole.ConversionDressUpToEnum(item.itemData.Type);
					
					if(mPrinceRole.IsNeedPlayAni())
					{
						mPrinceRole.PlayExchangeAni();
					}
					
					if(mPrinceRole.IsNeedPlaySound())
					{
						Common.PlaySoundEffect("eyrevo:022");
					}
					
					mCurScene.MMDressUpDic[item.itemData.Type] = key;
					
					mPrinceRole.PutonDressUp(curEnum, item.itemData.key, false);

					if (mCurScene.mSelectedList.Contains(item.itemData.key) == false)
					{
						mCurScene.mSelectedList.Add(item.itemData.key);
						
						mCurScene.HeartProgressBarChangeValue();
					}
					
					mCurScene.PlayParticleSystem(this);
					mCurScene.PlaySound(this);
					mScrollContainer.RefreshCurScrollList();
				}
			}
			else if(type == "Mtrousers" || type == "Mshoes")
			{
				if(hit.collider.name.Contains("DownCollider") && item.CurState != ItemState.Selected)
				{
					PrinceRole.E_DressUpType curEnum = mPrinceRole.ConversionDressUpToEnum(item.itemData.Type);

					if(mPrinceRole.IsNeedPlayAni())
					{
						mPrinceRole.PlayExchangeAni();
					}
					
					if(mPrinceRole.IsNeedPlaySound())
					{
						Common.PlaySoundEffect("eyrevo:022");
					}

					mCurScene.MMDressUpDic[item.itemData.Type] = key;

					mPrinceRole.PutonDressUp(curEnum, item.itemData.key, false);
					
					if (mCurScene.mSelectedList.Contains(item.itemData.key) == false)
					{
						mCurScene.mSelectedList.Add(item.itemData.key);
						
						mCurScene.HeartProgressBarChangeValue();
					}
					
					mCurScene.PlayParticleSystem(this);
					mCurScene.PlaySound(this);
					mScrollContainer.RefreshCurScrollList();
				}
			}
		}
	}
}
}
