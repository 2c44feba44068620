/*
 * Shows a discount store popup with two IAP prices, counts down to local midnight once a second,
 * and starts a purchase when the GetAll button is pressed. ShowDiscountStore is the entry point.
 * It skips the popup when the purchase flag is already set, builds it under "UI Root", and stores
 * the hide and purchase callbacks in static fields that the close and purchase paths read later. A
 * matching purchase result disables the button and, when the purchase flag is set, marks the
 * product purchased and queues OnClickClose by name through Invoke.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using TORVILOR;

public class DiscountStore : PopupBoxBase {

    public delegate void EventStoreHide(string lockKey);  
    /// <summary>
    /// This event is static, so every instance shares one slot. ShowDiscountStore overwrites it
    /// with plain assignment, so the last caller's handler is the one OnClickClose raises.
    /// </summary>
    public static event EventStoreHide OnHide;
    public delegate void EventStore();
    public static EventStore OnStorePurchasedCallback = null;

    protected Text mLeftTimeText;
    protected Button mGetAllBtn;
    protected Button mCloseBtn;
    public GameObject mPurchased;
    protected Text mPriceFakeText;
    protected Text mPriceText;


    public static DiscountStore CreateDiscountStore() {
        GameObject storeObj = WJUtils.InstantiatePrefab("UI/Store/SpecStore", GameObject.Find("UI Root"));
        DiscountStore store = storeObj.GetComponent<DiscountStore>();

        store.Show();
        return store;
    }
    protected override void SuperAwake() {
        base.SuperAwake();

        mLeftTimeText = WJUtils.FindComponent<Text>(gameObject,"LeftTime");
        mCloseBtn = WJUtils.FindComponent<Button>(gameObject, "Close");
        mCloseBtn.onClick.AddListener(OnClickClose);

        mGetAllBtn = WJUtils.FindComponent<Button>(gameObject, "GetAll");
        mGetAllBtn.onClick.AddListener(OnGetAllBtn);

        mPriceFakeText = WJUtils.FindComponent<Text>(gameObject, "originPrice");
        // The struck-through price comes from the "GetAll_true" template and the selling price
        // from "GetAll", both looked up by IAP id.
        mPriceFakeText.text = Common.GetProductPriceByIapId(StoreTemplate.Tem ("GetAll_true").IapId);
        mPriceText = WJUtils.FindComponent<Text>(gameObject, "Price");
        mPriceText.text = Common.GetProductPriceByIapId(StoreTemplate.Tem ("GetAll").IapId);

        Show(()=>{});
    }
    protected override void SuperStart() {
        // Cleared when the popup starts and set back to true only in the hide callback of
        // OnClickClose.
        MainScene.canFlyGift = false;
        base.SuperStart();
        // The zero delay fills the countdown label at once instead of waiting one second for the
        // first repeat.
        InvokeRepeating("CalculateLeftTime", 0f, 1f);
    }


    protected void OnClickClose() {
        // Cancels any close still queued by Invoke from the purchase path or CallBackHide, so a
        // manual close and a pending one don't both run.
        CancelInvoke("OnClickClose");
        Hide(() => {
            MainScene.canFlyGift = true;
            if (OnHide!=null)
            {
                OnHide(string.Empty);
            }
        });
    }

    protected void OnGetAllBtn() {
        StoreTemplate template = StoreTemplate.Tem("GetAll");
        // Tag 9002 goes out with the request and is checked again in OnNotityIapCallback to
        // recognise this request's result.
        WJUtils.InAppPurchase(9002, template.IapId, (int callbackTag, string callbackValue) => {
            OnNotityIapCallback(callbackTag, callbackValue);
        });
    }


    public void OnNotityIapCallback(int callbackTag, string callbackValue) {
        // Accepts a 9002 result, or a 9001 result whose value is "R". Any other tag or value
        // leaves the popup untouched.
        if (callbackTag == 9002 || (callbackTag == 9001 && callbackValue == "R")) {
            if (OnStorePurchasedCallback != null)
            {
                OnStorePurchasedCallback();
            }
            
            mGetAllBtn.interactable = false;
            if (Common.IsInAppPurchased())
            {
                WJUtils.SetInAppPurchased(StoreTemplate.Tem("GetAll").IapId);
                mPurchased.gameObject.SetActive(true);
            }
                

            if (Common.IsInAppPurchased())
            {
                CancelInvoke("OnClickClose");
                // Closes after 1.5 seconds so the purchased marker stays visible briefly. The
                // CancelInvoke above keeps only one close queued.
                Invoke("OnClickClose", 1.5f);
            }
               
           
        }
    }

    protected void CalculateLeftTime() {
        DateTime time = DateTime.Now;
        // Worked example at 13:45:30: temSec = 49530 and tomSec = 86400 - 49530 = 36870, which
        // gives 10 hours, 870 / 60 = 14 minutes and 30 seconds, shown as 10:14:30. At exactly
        // 00:00:00 tomSec is 86400 and the label reads 24:00:00.
        int temSec = time.Hour * 3600 + time.Minute * 60 + time.Second;
        int tomSec = 24 * 3600 - temSec;
        int leftHour = tomSec / 3600;
        int leftMinute = tomSec % 3600 / 60;
        int leftSecond = tomSec % 3600 % 60;

        mLeftTimeText.text =  string.Format("{0:D2}", leftHour) + ":" + string.Format("{0:D2}", leftMinute) + ":" + string.Format("{0:D2}", leftSecond);

    }

    public void CallBackHide() {
        // Queues the same delayed close as the purchase path, but after 0.5 seconds. Nothing
        // happens when the purchase flag is not set.
        if (Common.IsInAppPurchased())
        {
            CancelInvoke("OnClickClose");
            Invoke("OnClickClose", 0.5f);
        }
    }

    // 弹出折扣商店
    public static void ShowDiscountStore(EventStoreHide hideCallback,EventStore onPruchasedCallback) {
        // IsNeedShow returns true, so only the purchase flag decides whether the popup appears.
        if (!IsNeedShow()||Common.IsInAppPurchased()) {
            return;
        }
        DiscountStore store = CreateDiscountStore();
        // The callbacks are stored after the popup is created. They are read only later, when the
        // close or purchase handlers run.
        OnHide = hideCallback;
        OnStorePurchasedCallback = onPruchasedCallback;
    }

    /// <summary>
    /// 是否需要显示折扣店
    /// </summary>
    /// <returns></returns>
    public static bool IsNeedShow() {
        return true;
    }

}
