/*
 * Gates a scene object behind a purchase or a reward video. Awake adds a DragObject that cannot
 * move, so touches and swipes call Trigger, and subscribes to store and video events. OnDoRefresh,
 * the DirtyObject refresh hook, checks the purchase for LockType or the get-free key, shows
 * GetFreeObj or LockObj, and sets mCurState. Trigger then plays the video or opens the store,
 * depending on that state. Awake calls Dirty every two seconds when LockObj is set, and the
 * purchase and video-close callbacks also call it then, so the lock state is checked again.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using TORVILOR;

public class P003LockObject : DirtyObject
{
    /// <summary>
    /// When true and no purchase unlocks the item, OnDoRefresh also accepts the get-free key. If a
    /// reward video is ready, it offers the video instead of the store.
    /// </summary>
    public bool NeedGetFree = true;
    /// <summary>
    /// Key passed to PlayGetFreeRewardVideo and checked by WJUtils.IsGetFreeUnlocked in
    /// OnDoRefresh.
    /// </summary>
    public string GetFreeKey = string.Empty;
    /// <summary>
    /// Passed to Store.ShowMainStore when Trigger runs in WaitUnLock.
    /// </summary>
    public string lockKey = string.Empty;
    /// <summary>
    /// When set, Trigger calls only this and skips both the video path and the store path.
    /// </summary>
    public ED_Void OnTrigger = null;
    public ED_Void OnUnlockedBefore = null;
    public ED_Void OnUnlockedAfter = null;
    /// <summary>
    /// Selects which purchase check OnDoRefresh uses, and is passed as a string to the store.
    /// </summary>
    public TORVILOR.Store.StoreType LockType = TORVILOR.Store.StoreType.GetAll;

    public enum TriggerMode
    {
        Touch,
        TouchUp
    }
    /// <summary>
    /// Touch runs Trigger on touch begin. With TouchUp, nothing fires on touch begin or on release,
    /// so only a swipe in TDirection triggers.
    /// </summary>
    public TriggerMode TMode;

    /// <summary>
    /// Swipe threshold, compared against the Pixel2Ngui-converted offset from the touch start.
    /// Example: with Left and TForce 100, an offset.x of -120 fires and -80 does not.
    /// </summary>
    public float TForce = 100f;

    public enum TriggerDirection
    {
        None,
        Left,
        Right,
        Up
    }
    /// <summary>
    /// None disables swipe triggering. Trigger sets it to None before opening the store, and it is
    /// set to Left when the store closes.
    /// </summary>
    public TriggerDirection TDirection = TriggerDirection.None;

    /// <summary>
    /// GetFreeObj is shown only in WaitGetFree and LockObj only in WaitUnLock. target is where the
    /// unlock particles play.
    /// </summary>
    public GameObject GetFreeObj = null;
    public GameObject LockObj = null;
    public GameObject target = null;
    /// <summary>
    /// When set, a purchase notification destroys this object directly if it is inactive in the
    /// hierarchy.
    /// </summary>
    public bool AutoDestroy = false;
    public bool ConstraintLock = false;

    protected DragObject mDragObject = null;
    protected UnityEngine.Vector2 mTouchPos = Vector2.zero;
    /// <summary>
    /// Makes the first refresh silent, so an item already unlocked at load is not destroyed with an
    /// effect.
    /// </summary>
    protected bool mIsFirstDo = true;
    protected bool mIsMoved = false;

    public enum State
    {
        Unlocked,
        WaitUnLock,
        WaitGetFree,
    }

    /// <summary>
    /// Set only by OnDoRefresh. Trigger branches on it, and Unlocked does nothing there.
    /// </summary>
    protected State mCurState = State.Unlocked;
    /// <summary>
    /// True from starting a reward video until it closes. While it is set, OnDoRefresh changes
    /// neither state nor visuals, unless a purchase unlocks the item or NeedGetFree is false.
    /// </summary>
    protected bool mIsPlayingGetFree = false;

    protected P003Scene scene;
    /// <summary>
    /// Cleared for 0.8 seconds after a Touch-mode trigger. Trigger returns early while it is false,
    /// which blocks repeated taps.
    /// </summary>
    protected bool canClick = true;
    // Use this for initialization
    void Awake()
    {
        // Requires a scene object named PBase that carries P003Scene, which is paused and resumed
        // around the store and the video.
        scene = GameObject.Find("PBase").GetComponent<P003Scene>();
        this.mDragObject = gameObject.AddComponent<DragObject>();
        // Used for touch feedback only: the object stays in place and the only visual effect is a
        // small scale bump.
        this.mDragObject.CanDragMove = false;
        this.mDragObject.TouchEffectPositionBy = Vector3.zero;
        this.mDragObject.TouchEffectRotationBy = Vector3.zero;
        this.mDragObject.TouchEffectScaleBy = Vector3.one * 0.03f;
        this.mDragObject.OnTouchBeginData += OnTouchObjBegin;
        this.mDragObject.OnTouchEndData += OnTouchObjEnd;
        this.mDragObject.OnMovingData += OnObjMoving;

        // These events are reached through the type names, and each subscription is removed in
        // OnDestroy. Without that, a destroyed lock would still receive store and video callbacks.
        Store.OnStorePurchasedCallback += this.OnNotifyPurchased;
        WJUtils.OnGetFreeRewardVideoClose += this.OnNotifyGetFreeVideoClose;
        Store.OnHide += this.OnNotityStoreClose;//紀錄當Store被關閉時需要做什麼

        if (LockObj != null)
        {
            // Calls Dirty every 2 seconds after a 2-second delay, so the lock keeps being checked
            // again. Without a LockObj the object starts clean.
            this.InvokeRepeating("Dirty", 2, 2);
        }
        else
        {
            this.mIsDirty = false;
        }
    }
    void OnDestroy()
    {
        Store.OnStorePurchasedCallback -= this.OnNotifyPurchased;
        WJUtils.OnGetFreeRewardVideoClose -= this.OnNotifyGetFreeVideoClose;
        Store.OnHide -= this.OnNotityStoreClose;
    }

    /// <summary>
    /// Resumes play and clears the video guard before rerunning the purchase handler, so the next
    /// refresh is not skipped.
    /// </summary>
    protected void OnNotifyGetFreeVideoClose(string getFreeLockKey, int rewarded)
    {
        scene.PausePlay(false);
        this.mIsPlayingGetFree = false;
        // Only when the configured language is Chinese is the key from the callback stored as
        // unlocked here.
        string language = SettingReader.ScriptableObject.Language.ToString().ToLower();
        if (language == "chinese") //固定的解锁，如中文苹果壳等
        {
            WJUtils.SetGetFreeUnlocked(getFreeLockKey, true);                    
        }
        if (OnUnlockedAfter != null)
        {
            OnUnlockedAfter();
        }
        this.OnNotifyPurchased();
        if (OnUnlockedAfter != null)
        {
            OnUnlockedAfter();
        }
    }

    protected void OnNotifyPurchased()
    {       
        if (LockObj != null)
        {
            this.Dirty();
        }
        // An inactive object is removed directly once Common.IsInAppPurchased reports true.
        if (AutoDestroy && (!this.gameObject.activeInHierarchy) && Common.IsInAppPurchased())
        {
            Destroy(this.gameObject);
        }        
    }

    protected void OnNotityStoreShow()
    {//準備售出
        if (OnUnlockedBefore != null)
        {
            OnUnlockedBefore();
        }
    }
    
    /// <summary>
    /// Resumes the game and turns on left swipes again, since Trigger cleared TDirection before
    /// opening the store.
    /// </summary>
    protected void OnNotityStoreClose(string lockKey)
    {//售後服務
        scene.PauseGame(false);
        TDirection = TriggerDirection.Left;
        if(OnUnlockedAfter != null)
        {
            OnUnlockedAfter();
        }
    }

    protected bool OnTouchObjBegin(DragObject sender, PointerEventData date)
    {
        // Records the swipe origin for OnObjMoving.
        this.mTouchPos = date.position;
        this.mIsMoved = false;

        if (this.TMode == TriggerMode.Touch)
        {
            // Trigger runs before canClick is cleared, so this touch still fires and only later
            // taps within 0.8 seconds are blocked.
            this.Trigger(date);
            canClick = false;
            Invoke("ActiveRaycast", 0.8f);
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
        this.mIsMoved = true;

        if (this.TDirection != TriggerDirection.None)
        {
            // Left compares negative x, Right compares positive x and Up compares positive y, each
            // against TForce.
            Vector2 offset = WJUtils.Pixel2Ngui(data.position - this.mTouchPos);
            if (this.TDirection == TriggerDirection.Left)
            {
                if (offset.x < -this.TForce)
                {
                    this.Trigger(data);
                    this.ReleaseScrollViewPress();
                    return true;
                }
            }
            else if (this.TDirection == TriggerDirection.Right)
            {
                if (offset.x > this.TForce)
                {
                    this.Trigger(data);
                    this.ReleaseScrollViewPress();
                    return true;
                }
            }
            else if (this.TDirection == TriggerDirection.Up)
            {
                if (offset.y > this.TForce)
                {
                    this.Trigger(data);
                    this.ReleaseScrollViewPress();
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

    /// <summary>
    /// Acts on the state last set by OnDoRefresh, in this order: the OnTrigger override, then the
    /// reward video, then the store. In Unlocked it does nothing.
    /// </summary>
    public void Trigger(PointerEventData data= null)
    {
        if (!canClick)
            return;
        if (OnTrigger != null)
        {
            OnTrigger();
        }
        else if (this.mCurState == State.WaitGetFree)
        {
            this.mIsPlayingGetFree = true;
            // The scene is paused only if a video is ready, but the play request and
            // OnUnlockedBefore happen either way.
            if (WJUtils.IsGetFreeRewardVideoReady())
            {
                scene.PausePlay(true);
            }
            WJUtils.PlayGetFreeRewardVideo(this.GetFreeKey);
            if (OnUnlockedBefore != null)
            {
                OnUnlockedBefore();
            }         // 开始准备免费视频
        }
        else if (this.mCurState == State.WaitUnLock)
        {
            WJUtils.UmengEvent("ItemsIn", "ItemsIn_");
            // Swipes are turned off while the store is open. OnNotityStoreClose turns them back on
            // as Left.
            TDirection = TriggerDirection.None;
            scene.PauseGame(true);
            if (this.LockType == TORVILOR.Store.StoreType.GetAll)
                Store.ShowMainStore(lockKey, this.LockType.ToString());
            else
                Store.ShowMainStore(lockKey, this.LockType.ToString());
        }
    }

    protected override void OnDoRefresh()
    {
        base.OnDoRefresh();
        bool result = false;
        // GetAll and GetAll_true use the general purchase check, and NoAds also counts a GetAll or
        // GetAll_true purchase. Any other LockType leaves result false.
        if (LockType == Store.StoreType.GetAll || LockType == Store.StoreType.GetAll_true)
            result = Common.IsInAppPurchased();
        else if (LockType == Store.StoreType.NoAds)
        {
            result = Common.IsInAppPurchased(StoreTemplate.Tem(TORVILOR.Store.StoreType.NoAds.ToString()).IapId,
                StoreTemplate.Tem(TORVILOR.Store.StoreType.GetAll.ToString()).IapId,
                StoreTemplate.Tem(TORVILOR.Store.StoreType.GetAll_true.ToString()).IapId);
        }
        else if (LockType == Store.StoreType.Spa)
            result = Common.IsSpaPurchased();
        else if (LockType == Store.StoreType.Costume)
            result = Common.IsCostumePurchased();
        else if (LockType == Store.StoreType.Eyre)
            result = Common.IsEyrePurchased();
        else if (LockType == Store.StoreType.Nail)
            result = Common.IsNailPurchased();
        else if (LockType == Store.StoreType.Libby)
            result = Common.IsLibbyPurchased();
        else if (LockType == Store.StoreType.Date)
            result = Common.IsDatePurchased();

        // Example: not purchased and NeedGetFree set means the get-free key decides, and the video
        // guard stays as it was. Purchased, or NeedGetFree off, clears the guard.
        if (!result && this.NeedGetFree)
        {
            result = WJUtils.IsGetFreeUnlocked(this.GetFreeKey);
        }
        else
        {
            this.mIsPlayingGetFree = false;
        }

        if (this.mIsPlayingGetFree)
        {
            return;
        }
        // Both visuals are hidden first, so at most one is shown again below.
        if (GetFreeObj)
        {
            GetFreeObj.SetActive(false);
        }
        if (LockObj)
        {
            LockObj.SetActive(false);
        }       
        
        if (result)
        {
            // Only a later refresh that finds the item unlocked plays the effect and destroys the
            // object. On the first refresh, an item that is already unlocked stays, with no lock
            // visuals.
            if (!this.mIsFirstDo)
            {
                if (target)
                {
                    Common.ShowParticles("Particles/general/gfx101_unlock", target, 2);
                }
                Common.PlaySoundEffect("general:011");
                Destroy(this.gameObject);
            }
            this.mCurState = State.Unlocked;
        }
        else if (this.NeedGetFree && WJUtils.IsGetFreeRewardVideoReady())
        {
            this.mCurState = State.WaitGetFree;
            if (GetFreeObj) GetFreeObj.SetActive(true);
        }
        else
        {
            this.mCurState = State.WaitUnLock;
            LockObj.SetActive(true);
        }
        this.mIsFirstDo = false;
    }
}
