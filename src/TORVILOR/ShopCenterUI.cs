/*
 * A store page whose close button closes it and whose restore button starts an in-app restore
 * through WJUtils. The native result comes back to OnNotifyIapCallback. On success it marks every
 * StoreItem dirty and raises OnStorePurchasedCallback. If Common.IsInAppPurchased is also true,
 * the page closes itself one second later. Closing the page raises OnStoreHide.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.Events;

namespace TORVILOR
{
    public class ShopCenterUI : APageBase
    {
        /// <summary>
        /// These tags come back in OnNotifyIapCallback and tell a restore result apart from a
        /// purchase result.
        /// </summary>
        public const int RESTORE_TAG = 9001;
        public const int PURCHASED_TAG = 9002;

        /// <summary>
        /// 列表终于被关闭了.
        /// </summary>
        public static event UnityAction OnStoreHide;

        /// <summary>
        /// 结算完成，刷新用户界面.
        /// </summary>
        public static event UnityAction OnStorePurchasedCallback;


        /// <summary>
        /// IAP类型购买完成
        /// </summary>
        public static void NotifyPurchasedCallback()
        {
            if (OnStorePurchasedCallback != null)
                OnStorePurchasedCallback();
        }


        /// <summary>
        /// 关闭商店按钮.
        /// </summary>
        [SerializeField]
        Button mBtnClose;

        /// <summary>
        /// 关闭按钮的模式.
        /// </summary>
        [SerializeField]
        bool mIsAdsVisible;

        /// <summary>
        /// 恢复按钮.
        /// </summary>
        [SerializeField]
        protected Button mBtnRestore;


        /// <summary>
        /// 商品列表.
        /// </summary>

        [HideInInspector]
        public List<StoreItem> StoreItems = new List<StoreItem>();

        /// <summary>
        /// 我们重写这个初始化方法.
        /// </summary>
        /// <param name="parmas"></param>
        public override void Init(params object[] parmas)
        {
            // Each call adds one more listener to each button. The restore button passes
            // RESTORE_TAG, so its result is checked against the "R" value below.
            base.Init(parmas);

            // 监听需要的事件.
            mBtnClose.onClick.AddListener(() =>
            {
                CloseSelf();
            });
        
            // 修改IAP的设计部分.
            mBtnRestore.onClick.AddListener(() =>
            {
              
                // 开始结算.
                WJUtils.InAppRestore(RESTORE_TAG, OnNotifyIapCallback);
            });
        }

        /// <summary>
        /// 打开这个界面
        /// </summary>
        /// <param name="parmas"></param>
        public override void OpenPage(params object[] parmas)
        {
            base.OpenPage(parmas);
        }
        void OnClickClose()
        {
            CloseSelf();
        }

        /// <summary>
        /// 关闭的时候.
        /// </summary>
        /// <param name="parmas"></param>
        public override void ClosePage(params object[] parmas)
        {
            base.ClosePage(parmas);
            // Raised only after base.ClosePage has run.
            if (OnStoreHide != null)
                OnStoreHide();
        }

        /// <summary>
        /// 执行Native方面的回收.
        /// </summary>
        /// <param name="callbackTag">请求.</param>
        /// <param name="callbackValue">结果.</param>
        public void OnNotifyIapCallback(int callbackTag, string callbackValue)
        {

            // A purchase result counts as success with any value, while a restore counts only when
            // the value is "R". Any other tag or value does nothing.
            if ((callbackTag == PURCHASED_TAG) ||
                (callbackTag == RESTORE_TAG && callbackValue == "R"))
            {
                for (int i = 0; i < StoreItems.Count; ++i)
                {
                    StoreItems[i].Dirty();
                }
                // 购买完成.
                if (OnStorePurchasedCallback != null)
                    OnStorePurchasedCallback();


                // Invoke finds OnClickClose by its name string, so renaming that method breaks the
                // delayed close. CancelInvoke first means repeated successes do not stack closes;
                // only the last one fires, one second after it.
                if (Common.IsInAppPurchased())
                {
                    CancelInvoke("OnClickClose");
                    Invoke("OnClickClose", 1.0f);
                }
            }

        }

    }
}
