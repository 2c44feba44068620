/*
 * Lock overlay for a store-gated scene: Popup creates it from the LockGame prefab under UI Root,
 * and on start it hides its lock and free-unlock buttons, opens the main store after 0.2 s and
 * polls every second for an unlock. When the store closes without a purchase, the lock button
 * spins in once, after which the free-unlock button is offered every two seconds and the child
 * PopImage begins its slideshow. Once the store type's purchase or a free unlock under mLockKey is
 * found, polling stops, the panel hides, eventCallBack runs and the object is destroyed.
 */
using DG.Tweening;
using TORVILOR;
using UnityEngine;
using UnityEngine.UI;

public class SceneLockPanel : PopupBoxBase
{
    protected Button mLockBtn;
    protected Button mGetFreeBtn;

    public string mLockKey;
    public TORVILOR.Store.StoreType storeType;
    public ED_Void eventCallBack;

    /// <summary>
    /// Makes the lock animation run only on the first store close that finds no purchase; later
    /// closes do nothing.
    /// </summary>
    protected bool isFirstEnter = true;
    public static SceneLockPanel Popup(string _lockKey,Store.StoreType _storeType)
    {
        GameObject go = WJUtils.InstantiatePrefab("UI/Prefabs/LockGame", GameObject.Find("UI Root"));
        SceneLockPanel popupBox = go.AddComponent<SceneLockPanel>();
        popupBox.mLockKey = _lockKey;
        popupBox.storeType = _storeType;
        popupBox.Show(0.3f, null, PopupMode.ScaleOutback);
        return popupBox;
    }

    protected override void SuperStart()
    {
        base.SuperStart();
        OnStart();
    }

    private void OnStart()
    {       
        mLockBtn = WJUtils.FindComponent<Button>(this.gameObject, "general_lock_a");
        mLockBtn.onClick.AddListener(OnClickLock);
        mLockBtn.interactable = false;
        mLockBtn.transform.localScale = Vector3.zero;

        mGetFreeBtn = WJUtils.FindComponent<Button>(this.gameObject, "general_getfree_a");
        mGetFreeBtn.onClick.AddListener(OnClickGetFree);
        mGetFreeBtn.interactable = false;
        mGetFreeBtn.gameObject.SetActive(false);

        OnRefreshUI();

        // Polled because an unlock can arrive from the store or GetFreePanel at any time; the
        // immediate call above covers a scene that is already unlocked.
        InvokeRepeating("OnRefreshUI", 1.0f, 1.0f);
        Invoke("OnShowStore", 0.2f);
        GetFreePanel.OnGetFreeCallback += OnGetfreePanelHide;
    }

    private void OnDestroy()
    {
        Store.OnHide -= StoreHide;
        GetFreePanel.OnGetFreeCallback -= OnGetfreePanelHide;
    }

    private void OnShowStore()
    {
        Store.ShowMainStore(string.Empty, storeType.ToString());
        // Subscribed only once the store is shown; OnDestroy removes it, and removing a handler
        // that was never added leaves a C# event unchanged.
        Store.OnHide += StoreHide;
    }

    private void OnGetfreePanelHide()
    {
        // Turning off the raycaster stops this panel from taking further clicks after GetFreePanel
        // reports back.
        this.gameObject.GetComponent<GraphicRaycaster>().enabled = false;
    }

    private void StoreHide(string lockKey)
    {
        bool isPurchase = false;
        if (storeType == Store.StoreType.Nail)
        {
            isPurchase = Common.IsNailPurchased();
        }
        else if (storeType == Store.StoreType.Spa)
        {
            isPurchase = Common.IsSpaPurchased();
        }

        // Any in-app purchase also counts here, so the lock animation is skipped.
        if(Common.IsInAppPurchased())
        {
            isPurchase = true;
        }

        if (isPurchase){
            return;
        }
        if (isFirstEnter)
        {
            isFirstEnter = false;
            // Stops earlier tweens on the transform and resets the scale so the pop-in always
            // starts from zero.
            mLockBtn.transform.DOKill();
            mLockBtn.transform.localScale = Vector3.zero;
            Common.ShowParticles("Particles/general/gfx05_gameislock", gameObject, 5.0f, false);
            mLockBtn.transform.DOScale(Vector3.one, 1.0f);
            // Adds 720 degrees to the current z angle, two full turns in one second alongside the
            // scale tween; the lock becomes usable and the free offer and slideshow start only
            // when it completes.
            DOTween.To(() => mLockBtn.transform.localEulerAngles, rotate => mLockBtn.transform.localEulerAngles = rotate, new Vector3(0, 0, 720) + mLockBtn.transform.localEulerAngles, 1.0f).SetId(mLockBtn.transform).OnComplete(() =>
            {
                mLockBtn.interactable = true;
                InvokeRepeating("OnShowGetFree", 0.1f, 2.0f);
                InitImage();
            });
        }
    }

    private void OnShowGetFree()
    {
        if (Common.IsEnableVideoGetFree())
        {
            mGetFreeBtn.gameObject.SetActive(true);
            // interactable doubles as a flag that the pop-in already ran, so later two-second
            // ticks only keep the button active.
            if (!mGetFreeBtn.interactable)
            {
                mGetFreeBtn.transform.localScale = Vector3.zero;
                mGetFreeBtn.transform.DOScale(Vector3.one, 0.2f).OnComplete(() =>
                {
                    mGetFreeBtn.interactable = true;
                });
            }
        }
    }

    void OnClickClose()
    {
        Hide(null, true);
    }

    void OnClickLock()
    {
        Store.ShowMainStore(string.Empty, storeType.ToString());
    }

    void OnClickGetFree()
    {
        GetFreePanel.Popup(mLockKey);
    }

    void OnRefreshUI()
    {
        bool isPurchase = false;
        if (storeType == Store.StoreType.Spa)
        {
            isPurchase = Common.IsSpaPurchased();
        }else if(storeType == Store.StoreType.Nail)
        {
            isPurchase = Common.IsNailPurchased();
        }
        if (isPurchase||GetFreePanel.IsUnlock(mLockKey))
        {
            CancelInvoke("OnRefreshUI");
            mLockBtn.interactable = false;
            mGetFreeBtn.interactable = false;
            WJUtils.UmengEvent("gameInPay", mLockKey);
            // The completion callback runs eventCallBack first and then destroys the panel.
            Hide(()=> {
                if (eventCallBack != null)
                {
                    eventCallBack();
                }
                Destroy(this.gameObject);
            }, false);
        }
    }

    private void InitImage()
    {
        PopImage OnedirPop = base.GetComponentInChildren<PopImage>();
        OnedirPop.InitIamge(storeType);
    }
}
