/*
 * Keeps an item locked behind a lock overlay or a "get free" overlay until a matching store
 * purchase or a rewarded video unlocks it; the object then destroys itself. Awake adds a
 * DragObject for touch feedback and input and subscribes to store purchase, store hide and video
 * close notifications, which OnDestroy removes again. OnDoRefresh, overriding the base class,
 * works out the unlock state, picks one of three states and shows the matching overlay. A touch in
 * Touch mode, or a drag past TForce in TDirection, calls Trigger. Trigger runs OnTrigger if one is
 * set; otherwise it plays the reward video or opens the store, depending on the state.
 */
using UnityEngine;
using DG.Tweening;
using TORVILOR;
using StoreType = TORVILOR.Store.StoreType;
using UnityEngine.EventSystems;

public class LockObject : DirtyObject
{
	public enum State
	{
		Unlocked,
		WaitUnLock,
		WaitGetFree
	}

	public enum TriggerMode
	{
		Touch,
		TouchUp
	}

	public enum TriggerDirection
	{
		None,
		Left,
		Right,
		Up
	}

	public ED_Void OnTrigger;
	public ED_Void OnUnlockedBefore;
	public ED_Void OnUnlockedAfter;
	public StoreType LockType;
	/// <summary>
	/// The drag distance that triggers, compared against the offset after Pixel2Ngui converts it
	/// from pixels.
	/// </summary>
	public float TForce = 100f;
	public TriggerMode TMode;
	public TriggerDirection TDirection;
	public GameObject GetFreeObj;
	public GameObject LockObj;
	public bool NeedGetFree = true;
	/// <summary>
	/// Key passed to the reward video and used to look up whether this item was already unlocked
	/// for free.
	/// </summary>
	public string GetFreeKey = string.Empty;
	public string lockKey = string.Empty;
	public GameObject target;
	public bool AutoDestroy;

	public bool ConstraintLock = false;
	protected DragObject mDragObject;
	protected Vector2 mTouchPos = Vector2.zero;
	protected State mCurState;
	protected bool mIsMoved;
	/// <summary>
	/// Lets the first refresh skip particles and sound, so items already unlocked at load vanish
	/// silently.
	/// </summary>
	protected bool mIsFirstDo = true;
	/// <summary>
	/// While a reward video is playing, OnDoRefresh returns before touching the overlays, unless a
	/// purchase already unlocks the item.
	/// </summary>
	protected bool mIsPlayingGetFree = false;

	protected bool canClick = true;
	void Awake()
	{
		// CanDragMove false keeps the object in place; the only touch feedback is a 0.03 scale
		// pulse.
		mDragObject = gameObject.AddComponent<DragObject>();
		mDragObject.CanDragMove = false;
		mDragObject.TouchEffectPositionBy = Vector3.zero;
		mDragObject.TouchEffectRotationBy = Vector3.zero;
		mDragObject.TouchEffectScaleBy = Vector3.one * 0.03f;
		mDragObject.OnTouchBeginData += OnTouchObjBegin;
		mDragObject.OnTouchEndData += OnTouchObjEnd;
		mDragObject.OnMovingData += OnObjMoving;

		Store.OnStorePurchasedCallback += OnNotifyPurchased;
		WJUtils.OnGetFreeRewardVideoClose += OnNotifyGetFreeVideoClose;
		Store.OnHide+=OnNotityStoreClose;

		if (!GetLockState(LockType))
		{
			if (LockObj != null)
			{
				// While still locked, Dirty runs every 2 seconds after a 2-second delay, so
				// purchase state and video readiness are checked again.
				InvokeRepeating("Dirty", 2, 2);
			}
			else
			{
				mIsDirty = false;
			}
		}
	}
	void OnDestroy()
	{
		Store.OnStorePurchasedCallback -= OnNotifyPurchased;
		WJUtils.OnGetFreeRewardVideoClose -= OnNotifyGetFreeVideoClose;
		Store.OnHide-=OnNotityStoreClose;
	}

	/// <summary>
	/// In the Chinese setting the get-free unlock is recorded here directly; in either setting
	/// OnNotifyPurchased then marks the object dirty again.
	/// </summary>
	protected void OnNotifyGetFreeVideoClose(string getFreeLockKey, int rewarded)
	{
		mIsPlayingGetFree = false;
		string language = TORVILOR.SettingReader.ScriptableObject.Language.ToString().ToLower();

		if (language == "chinese")
		{
			WJUtils.SetGetFreeUnlocked(getFreeLockKey, true);
		}

		if (OnUnlockedAfter != null)
			OnUnlockedAfter();

		OnNotifyPurchased();
		
		if (OnUnlockedAfter != null)
			OnUnlockedAfter();


	}

	protected void OnNotifyPurchased()
	{
		if(LockObj !=null)
		{
			Dirty();
		}

		// Self-destroys only when it is inactive in the hierarchy and the full in-app purchase is
		// owned.
		if(AutoDestroy && !gameObject.activeInHierarchy)
		{
			if(Common.IsInAppPurchased())
			{
				Destroy(gameObject);
			}
		}
	}

	protected void OnNotityStoreShow()
	{
		if (OnUnlockedBefore != null)
		{
			OnUnlockedBefore();
		}
	}
	protected void OnNotityStoreClose(string lockKey)
	{
		// Re-enables left swipes, which Trigger turned off while the store was open.
		TDirection = TriggerDirection.Left;
		if (OnUnlockedAfter != null)
		{
			OnUnlockedAfter();
		}
	}
	protected bool OnTouchObjBegin(DragObject sender, PointerEventData date)
	{
		mTouchPos = date.position;
		mIsMoved = false;

		if(TMode == LockObject.TriggerMode.Touch)
		{
			Trigger(date);
			// Blocks further Trigger calls for 0.8 s until ActiveRaycast runs, so one touch cannot
			// fire twice.
			canClick = false;
			Invoke("ActiveRaycast",0.8f);
			return true;
		}

		return false;
	}
	void ActiveRaycast()
	{
		canClick = true;
	}
	protected bool OnObjMoving(DragObject sender, PointerEventData data)
	{
		mIsMoved = true;

		if (TDirection != TriggerDirection.None)
		{
			// With TForce 100 and Left, a drag offset x of -120 triggers and -80 does not; each
			// direction checks only its own axis.
			Vector2 offset = WJUtils.Pixel2Ngui(data.position - mTouchPos);
			if (TDirection == TriggerDirection.Left)
			{
				if (offset.x < -TForce)
				{
					Trigger(data);
					ReleaseScrollViewPress();
					return true;

				}
			}
			else if (TDirection == TriggerDirection.Right)
			{
				if (offset.x > TForce)
				{
					Trigger(data);
					ReleaseScrollViewPress();
					return true;

				}
			}
			else if (TDirection == TriggerDirection.Up)
			{
				if (offset.y > TForce)
				{
					Trigger(data);
					ReleaseScrollViewPress();
					return true;
				}
			}
		}

		return false;
	}
	protected bool OnTouchObjEnd(DragObject sender, PointerEventData data)
	{
		return false;
	}

	protected void ReleaseScrollViewPress()
	{

	}

	public void Trigger(PointerEventData data = null)
	{
		if(!canClick)
			return;

		if (OnTrigger != null)
		{
			OnTrigger();
		}
		else if (mCurState == State.WaitGetFree)
		{
			mIsPlayingGetFree = true;
			WJUtils.PlayGetFreeRewardVideo(GetFreeKey);

			if (OnUnlockedBefore != null)
				OnUnlockedBefore();
		}
		else if (mCurState == State.WaitUnLock)
		{
			WJUtils.UmengEvent("ItemsIn", new string[]{"ItemsIn_"});
			// Stops swipes from triggering again while the store is shown.
			TDirection = TriggerDirection.None;
			if (LockType == StoreType.GetAll)
			{
				Store.ShowMainStore(lockKey, LockType.ToString());
			}
			else
			{
				Store.ShowMainStore(lockKey, LockType.ToString());
			}
		}
	}

	protected override void OnDoRefresh()
	{
		base.OnDoRefresh();

		// Unlocked when the store type is purchased, or, for NeedGetFree items, when the get-free
		// key is unlocked; the else branch clears the playing flag when purchased or when
		// NeedGetFree is off.
		bool unlocked = GetLockState(LockType);

		if (!unlocked && NeedGetFree)
		{
			unlocked = WJUtils.IsGetFreeUnlocked(GetFreeKey);
		}
		else
		{
			mIsPlayingGetFree = false;
		}

		if (mIsPlayingGetFree)
		{
			return;
		}

		// Both overlays are hidden first so that only the chosen one shows.
		if (GetFreeObj)
		{
			GetFreeObj.SetActive(false);
		}
		if (LockObj)
		{
			LockObj.SetActive(false);
		}

		if (unlocked)
		{
			if (!mIsFirstDo)
			{
				if (target)
					Common.ShowParticles("Particles/general/gfx101_unlock", target, 2);
				Common.PlaySoundEffect("general:011");
			}
			// Destroy takes effect at the end of the frame, so the state assignment below still
			// runs.
			Destroy(gameObject);
			mCurState = State.Unlocked;
		}
		else if (NeedGetFree && WJUtils.IsGetFreeRewardVideoReady())
		{
			mCurState = State.WaitGetFree;
			if (GetFreeObj)
				GetFreeObj.SetActive(true);
		}
		else
		{
			mCurState = State.WaitUnLock;
			LockObj.SetActive(true);
		}

		mIsFirstDo = false;
	}
	protected bool GetLockState(StoreType LockType)
	{
		bool unlocked = false;
		switch (LockType)
		{
		case StoreType.GetAll:
		case StoreType.GetAll_true:
			unlocked = Common.IsInAppPurchased();
			break;
		case StoreType.NoAds:
			unlocked = Common.IsInAppPurchased(
				StoreTemplate.Tem("NoAds").IapId, 
				StoreTemplate.Tem("GetAll").IapId,
				StoreTemplate.Tem("GetAll_true").IapId);
			break;
		case StoreType.Spa:
			unlocked = Common.IsSpaPurchased();
			break;
		case StoreType.Costume:
			unlocked = Common.IsCostumePurchased();
			break;
		case StoreType.Eyre:
			unlocked = Common.IsEyrePurchased();
			break;
		case StoreType.Nail:
			unlocked = Common.IsNailPurchased();
			break;
		case StoreType.Date:
			unlocked = Common.IsDatePurchased();
			break;
		case StoreType.Libby:
			unlocked = Common.IsLibbyPurchased();
			break;
		}
		return unlocked;
	}
}
