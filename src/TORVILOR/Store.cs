/*
 * Builds and runs the in-game shop popup. A caller opens it with ShowMainStore, whose type string
 * picks which of six product prefabs fills the first slot, and Create refuses to build a second
 * shop under "UI Root". Setup finds the title, close and restore controls, fills slots Item01 to
 * Item06 with renamed product instances, and slides the scroll view from its right end to its
 * left. Each product item registers itself in StoreItems and reports a finished purchase through
 * OnNotifyIapCallback, which refreshes the registered items, plays feedback and raises
 * OnStorePurchasedCallback. Closing goes through OnClickClose, which hides the popup and then
 * raises OnHide with the lock key given at creation.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace TORVILOR
{
    /// <summary>
    /// Store所有商店项.
    /// </summary>
    public class Store : PopupBoxBase
    {
    
        /// <summary>
        /// 商店类型.
        /// </summary>
        public enum StoreType
        {
            /// <summary>
            /// 主界面或per界面的商店.
            /// </summary>
            GetAll,

            /// <summary>
            /// 去广告界面的商店.
            /// </summary>
            NoAds,

            /// <summary>
            /// Libby in spa.
            /// </summary>
            Spa,

            /// <summary>
            /// Libby in nail.
            /// </summary>
            Nail,

            /// <summary>
            /// Libby in eyre.
            /// </summary>
            Eyre,

            /// <summary>
            /// Libby in Costume.
            /// </summary>
            Costume,

            /// <summary>
            /// Libby in date.
            /// </summary>
            Date,

            /// <summary>
            /// Libby & Dane&Mel in spa
            /// </summary> 
            Libby,

            /// <summary>
            /// ConversionStoreToEnum parses the type string by member name, so each string handed
            /// to ShowMainStore must match one of these names exactly. GetAll_true, like GetAll and
            /// NoAds, has no branch of its own in ResetItemSort and takes the default slot order.
            /// </summary>
            GetAll_true
        }  //可以根据需求自行扩展。
        
        /// <summary>
        /// Resource paths of the six product prefabs that ResetItemSort places into the slots. Each
        /// instance is renamed afterwards, so the object name does not come from the path.
        /// </summary>
        protected string mCostumePrefabPath = "UI/Store/Cosmetic";
        protected string mEyrePrefabPath = "UI/Store/Eyre";
        protected string mNailPrefabPath = "UI/Store/Nail";
        protected string mSpaPrefabPath = "UI/Store/Spa";
        protected string mDatePrefabPath = "UI/Store/Date";
        protected string mLibbyPrefabPath = "UI/Store/Libby";
        
        /// <summary>
        /// Tag passed to WJUtils.InAppRestore. OnNotifyIapCallback counts a callback with this tag
        /// as a completed restore only when its value is "R".
        /// </summary>
        public const int RESTORE_TAG = 9001;
        
        /// <summary>
        /// Tag passed with every purchase started by StoreItem.OnClickBuy. A callback carrying it
        /// always counts as a purchase in OnNotifyIapCallback.
        /// </summary>
        public const int PURCHASED_TAG = 9002;

        /// <summary>
        /// 存储商店项的队列.
        /// </summary>
        [HideInInspector]
        public List<StoreItem> StoreItems = new List<StoreItem>();

        /// <summary>
        /// Create sets this from the type string after the prefab is instantiated, and
        /// ResetItemSort reads it to decide which product takes Item01.
        /// </summary>
        public StoreType mCurStoreType = StoreType.GetAll;

        /// <summary>
        /// 广告可见标记.
        /// </summary>
        protected bool mIsAdsVisible = false;

        /// <summary>
        /// 恢复购买按钮.
        /// </summary>
        protected Button mBtnRestore;
	    protected Button mBtnClose;
	    protected Image titleCn;
	    protected Image titleEn;

        /// <summary>
        /// Layer key.
        /// </summary>
        protected string lockKey;

        /// <summary>
        /// 对PBase对象的引用.
        /// </summary>
        protected PBase mCurGameScane;

        /// <summary>
        /// Empty slot objects that Init finds by name. ResetItemSort parents one product prefab
        /// under each, so all six must exist in the Store prefab.
        /// </summary>
        protected GameObject mItem01;
        protected GameObject mItem02;
        protected GameObject mItem03;
        protected GameObject mItem04;
        protected GameObject mItem05;
        protected GameObject mItem06;

	    /// <summary>
	    /// Instances that ResetItemSort creates, one per product, whichever slot each one lands in.
	    /// </summary>
	    protected GameObject mCostumeItem;
	    protected GameObject mEyreItem;
	    protected GameObject mNailItem;
	    protected GameObject mSpaItem;
	    protected GameObject mDateItem;
	    protected GameObject mLibbyItem;

        /// <summary>
        /// 可滑动的ScrollRect.
        /// </summary>
        protected ScrollRect scrollRect;

        /// <summary>
        /// 显示Store.
        /// </summary>
        public static void ShowMainStore(string _lockKey, string type = "GetAll")
        {
            // Create returns null and builds nothing when a Store is already present, so repeated
            // calls do not stack shops.
            Create("UI/Store/Store", type, _lockKey);
        }

        /// <summary>
        /// Hide消息.
        /// </summary>
        public delegate void EventStoreHide(string lockKey);
        /// <summary>
        /// Raised after the hide started by OnClickClose finishes. It carries the lockKey given to
        /// ShowMainStore, so the caller can tell which request has closed.
        /// </summary>
        public static event EventStoreHide OnHide;

        /// <summary>
        /// 响应Iap购买完成时的消息.
        /// </summary>
        public static event EventStore OnStorePurchasedCallback;

        /// <summary>
        /// 当Iap的流程进行到某个阶段被通知事件的响应函数.
        /// </summary>
        public delegate void EventStore();

        /// <summary>
        /// 通知购买完成.
        /// </summary>
        public static void NotifyPurchasedCallback()
        {
            // Lets other code raise the purchase event without holding a Store. Nothing happens
            // when no one is subscribed.
            if (OnStorePurchasedCallback != null)
            {
                OnStorePurchasedCallback();
            }
        }

        /// <summary>
        /// 产生Store商店界面.
        /// </summary>
        protected static Store Create(string prefabName, string type, string _lockKey)
        {
            GameObject mUIRoot = GameObject.Find("UI Root");
            // Only one Store may live under "UI Root" at a time.
            if (mUIRoot.GetComponentInChildren<Store>() != null)
            {
                return null;
            }

            // mCurStoreType and lockKey are assigned only after the prefab is instantiated. Setup
            // that reads them, such as ResetItemSort, must therefore run after this method
            // returns.
            GameObject go = WJUtils.InstantiatePrefab(prefabName, mUIRoot);
            Store store = go.GetComponent<Store>();
            // The field initializer defaults mCurStoreType to GetAll, but this line always
            // overwrites it from the type string.
            store.mCurStoreType = store.ConversionStoreToEnum(type);

            store.lockKey = _lockKey;
            return store;
        }

        /// <summary>
        /// Awake.
        /// </summary>
        protected override void SuperAwake()
        {
            base.SuperAwake();

            // Init must run first. It finds the scroll view, slots and buttons that SuperStart and
            // ResetItemSort use later.
            Init();

            mIsAdsVisible = WJUtils.IsAdsVisible();

            // Opens with a scale and alpha animation. The empty callback means nothing waits for
            // the animation to end.
            Show(() => { }, PopupMode.ScaleOutbackWithAlpha);
        }

        /// <summary>
        /// Start.
        /// </summary>
        protected override void SuperStart()
        {
            base.SuperStart();
            gameObject.transform.localPosition = new Vector3(0f, 0f, -10f);

		    //重新设置Item的跑道。
            ResetItemSort();

            // Starts the scroll view at its right end. The tween below then slides it to the left
            // end (0) over 0.9 s after a 0.3 s delay, easing out, so the items sweep past as the
            // popup opens.
            scrollRect.horizontalNormalizedPosition = 1;

            Common.ShowParticles("Particles/p001_Photo/gfx108_bgchange02", this.gameObject, 5f);
            DOTween.To(() => {
                return scrollRect.horizontalNormalizedPosition;
            }, value => {
                scrollRect.horizontalNormalizedPosition = value;
            }, 0f, 0.9f).SetDelay(0.3f).SetEase(Ease.OutQuint).OnComplete(() =>
            {
            });
        }

        /// <summary>
        /// 显示动画开始之前.
        /// </summary>
        protected override void OnBeginShow()
        {
            base.OnBeginShow();

            // Banner ads are hidden while the shop is shown, unless the player has already removed
            // ads.
            if (!Common.IsAdsRemoved())
            {
                WJUtils.HideAds();
            }
        }

        /// <summary>
        /// 隐藏动画结束之后.
        /// </summary>
        protected override void OnHidedOver()
        {
            base.OnHidedOver();
        }

        /// <summary>
        /// 点击回复购买.
        /// </summary>
        protected void OnClickRestore(GameObject obj, PointerEventData data)
        {
            // Restore results come back through OnNotifyIapCallback with RESTORE_TAG. Init
            // deactivates the restore button, so this runs only if something shows it again.
            WJUtils.InAppRestore(RESTORE_TAG, OnNotifyIapCallback);
        }

        /// <summary>
        /// 点击关闭Store消息.
        /// </summary>
        protected void OnClickClose()
        {
            // Clears any close still queued by CallBackHide or by a restore, so that a tap and a
            // scheduled close do not hide the popup twice.
            CancelInvoke("OnClickClose");

            // OnHide is raised inside the completion callback, after the hide has finished.
            Hide(() => {

                if (OnHide != null)
                    OnHide(lockKey);

            },true);

        }

        /// <summary>
        /// Iap后台的一个响应函数。什么时候被调用呢？购买恢复成功或购买成功后被调用.
        /// </summary>
        public void OnNotifyIapCallback(int callbackTag, string callbackValue)
        {
            // Acts only on a purchase, or on a restore whose value is "R", and ignores any other
            // tag or restore value. Example: (RESTORE_TAG, "R") passes, while (RESTORE_TAG, "")
            // does not.
            if (callbackTag == PURCHASED_TAG || (callbackTag == RESTORE_TAG && callbackValue == "R"))
            {
                // Each item added itself to StoreItems in its Start. Dirty flags each one so its
                // purchased or price display can be rebuilt. Destroyed items compare equal to null
                // in Unity and are skipped.
                for (int i = 0; i < StoreItems.Count; ++i)
                {
                    if (StoreItems[i] != null)
                    {
                        StoreItems[i].Dirty();
                    }
                }


                // When everything counts as bought, this also records the GetAll product as
                // purchased under its own IapId.
                if (Common.IsInAppPurchased())
                {
                    WJUtils.SetInAppPurchased(StoreTemplate.Tem("GetAll").IapId, true);
                }

                // Owning the Date product sets the heart count to 9999, the same value StoreItem
                // grants for GetAll.
                if (Common.IsDatePurchased())
                {
                    MonoSingleton<GameProgressData>.Instance.SetHeart(9999);
                }

                // The celebration depends on the resulting state, not on the product just bought.
                // The buy-all particles and voice line play once everything is owned; otherwise
                // the single-item ones play.
                if (Common.IsInAppPurchased())
                {
                    Common.ShowParticles("Particles/p022_Store/gfx180_buyall", GameObject.Find("UI Root"), 5f);
                    Common.PlaySoundEffect("libbyvo:018");
                }
                else
                {

                    Common.ShowParticles("Particles/p022_Store/gfx179_buyitems", GameObject.Find("UI Root"), 5f);
                    Common.PlaySoundEffect("libbyvo:017");
                }
                if (OnStorePurchasedCallback != null)
                {
                    OnStorePurchasedCallback();
                }

                // Only a restore that leaves everything purchased closes the shop by itself, half
                // a second later. A normal purchase closes through CallBackHide after the item's
                // bubble animation.
                if (Common.IsInAppPurchased() && callbackTag == RESTORE_TAG)
                {
                    CancelInvoke("OnClickClose");
                    Invoke("OnClickClose", 0.5f);
                }
            }
        }

        /// <summary>
        /// Called by a StoreItem once its bubble burst ends. It closes the shop after 0.5 s and
        /// replaces any close already queued.
        /// </summary>
        public void CallBackHide()
        {
            CancelInvoke("OnClickClose");
            Invoke("OnClickClose", 0.5f);
        }

        /// <summary>
        /// 初始化.
        /// </summary>
        protected void Init()
        {
            titleCn = WJUtils.FindComponent<Image>(gameObject, "Image_cn");
            titleEn = WJUtils.FindComponent<Image>(gameObject, "Image_eng");
            // Both title images must exist in the prefab, because both are looked up before one is
            // switched on by language.
            if (GameUtils.IsChinese())
            {
                titleCn.gameObject.SetActive(true);
            }
            else
            {
                titleEn.gameObject.SetActive(true);
            }

            // The popup is already hidden here (PopupBoxBase's Awake), so inactive children count.
            scrollRect = this.gameObject.GetComponentInChildren<ScrollRect>(true);

            mBtnClose = WJUtils.FindComponent<Button>(this.gameObject, "Close");
            // Close uses EventTriggerListener rather than Button.onClick. The lambda drops the
            // event arguments and goes through OnClickClose, so any queued closes are cancelled.
            EventTriggerListener.Get(mBtnClose.gameObject).onClick += (obj, data) => {

                OnClickClose();

            };

            // Requires a scene object named "PBase" that has a PBase component when the shop
            // opens.
            mCurGameScane = GameObject.Find("PBase").GetComponent<PBase>();

            mItem01 = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "Item01");
            mItem02 = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "Item02");
            mItem03 = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "Item03");
            mItem04 = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "Item04");
            mItem05 = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "Item05");
            mItem06 = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "Item06");
		
            // The restore control is optional. When it is found, it is wired to OnClickRestore and
            // then deactivated, so it stays hidden unless other code shows it.
            GameObject restoreObj = WJUtils.FindGameObjectByNameInAllChildren(this.gameObject, "Restore");
            if (restoreObj != null)
            {
                mBtnRestore = restoreObj.GetComponent<Button>();
                EventTriggerListener.Get(restoreObj).onClick += OnClickRestore;
            }

            if(mBtnRestore != null)
            {
                mBtnRestore.gameObject.SetActive(false);
            }
        }


	    /// <summary>
	    /// The match is case-sensitive, so "getall" throws an ArgumentException instead of falling
	    /// back to GetAll.
	    /// </summary>
	    public StoreType ConversionStoreToEnum(string type)
        {
            return (StoreType)Enum.Parse(typeof(StoreType), type);
        }
        /// <summary>
        /// Fills slots Item01 to Item06 with one instance of each product prefab, putting the
        /// product that matches mCurStoreType first. Example: Date gives Date, Costume, Eyre, Nail,
        /// Spa, Libby. GetAll, NoAds, GetAll_true and Costume all give Costume, Eyre, Nail, Spa,
        /// Date, Libby.
        /// </summary>
        protected void ResetItemSort()
        {
            Debug.Log("<color=yellow> 商店的类型              </color>" + mCurStoreType.ToString());
            if (mCurStoreType == StoreType.Costume)
            {
                mCostumeItem = WJUtils.InstantiatePrefab(mCostumePrefabPath, mItem01);
                mEyreItem = WJUtils.InstantiatePrefab(mEyrePrefabPath, mItem02);
                mNailItem = WJUtils.InstantiatePrefab(mNailPrefabPath, mItem03);
                mSpaItem = WJUtils.InstantiatePrefab(mSpaPrefabPath, mItem04);
                mDateItem = WJUtils.InstantiatePrefab(mDatePrefabPath, mItem05);
                mLibbyItem = WJUtils.InstantiatePrefab(mLibbyPrefabPath, mItem06);
            }
            else if (mCurStoreType == StoreType.Eyre)
            {
                mEyreItem = WJUtils.InstantiatePrefab(mEyrePrefabPath, mItem01);
                mCostumeItem = WJUtils.InstantiatePrefab(mCostumePrefabPath, mItem02);           
                mNailItem = WJUtils.InstantiatePrefab(mNailPrefabPath, mItem03);
                mSpaItem = WJUtils.InstantiatePrefab(mSpaPrefabPath, mItem04);
                mDateItem = WJUtils.InstantiatePrefab(mDatePrefabPath, mItem05);
                mLibbyItem = WJUtils.InstantiatePrefab(mLibbyPrefabPath, mItem06);
            }
            else if (mCurStoreType == StoreType.Nail)
            {
                mNailItem = WJUtils.InstantiatePrefab(mNailPrefabPath, mItem01);           
                mEyreItem = WJUtils.InstantiatePrefab(mEyrePrefabPath, mItem02);
                mCostumeItem = WJUtils.InstantiatePrefab(mCostumePrefabPath, mItem03);
                mSpaItem = WJUtils.InstantiatePrefab(mSpaPrefabPath, mItem04);
                mDateItem = WJUtils.InstantiatePrefab(mDatePrefabPath, mItem05);
                mLibbyItem = WJUtils.InstantiatePrefab(mLibbyPrefabPath, mItem06);
            }
            else if (mCurStoreType == StoreType.Spa)
            {
                mSpaItem = WJUtils.InstantiatePrefab(mSpaPrefabPath, mItem01);
                mNailItem = WJUtils.InstantiatePrefab(mNailPrefabPath, mItem02);
                mEyreItem = WJUtils.InstantiatePrefab(mEyrePrefabPath, mItem03);
                mCostumeItem = WJUtils.InstantiatePrefab(mCostumePrefabPath, mItem04);
                mDateItem = WJUtils.InstantiatePrefab(mDatePrefabPath, mItem05);
                mLibbyItem = WJUtils.InstantiatePrefab(mLibbyPrefabPath, mItem06);
            }
            else if (mCurStoreType == StoreType.Date)
            {
                mDateItem = WJUtils.InstantiatePrefab(mDatePrefabPath, mItem01);
                mCostumeItem = WJUtils.InstantiatePrefab(mCostumePrefabPath, mItem02);
                mEyreItem = WJUtils.InstantiatePrefab(mEyrePrefabPath, mItem03);
                mNailItem = WJUtils.InstantiatePrefab(mNailPrefabPath, mItem04);
                mSpaItem = WJUtils.InstantiatePrefab(mSpaPrefabPath, mItem05);
                mLibbyItem = WJUtils.InstantiatePrefab(mLibbyPrefabPath, mItem06);
            }
            else if (mCurStoreType == StoreType.Libby)
            {
                mLibbyItem = WJUtils.InstantiatePrefab(mLibbyPrefabPath, mItem01);
                mCostumeItem = WJUtils.InstantiatePrefab(mCostumePrefabPath, mItem02);
                mEyreItem = WJUtils.InstantiatePrefab(mEyrePrefabPath, mItem03);
                mNailItem = WJUtils.InstantiatePrefab(mNailPrefabPath, mItem04);
                mSpaItem = WJUtils.InstantiatePrefab(mSpaPrefabPath, mItem05);
                mDateItem = WJUtils.InstantiatePrefab(mDatePrefabPath, mItem06);
            }
            else
            {
                mCostumeItem = WJUtils.InstantiatePrefab(mCostumePrefabPath, mItem01);
                mEyreItem = WJUtils.InstantiatePrefab(mEyrePrefabPath, mItem02);
                mNailItem = WJUtils.InstantiatePrefab(mNailPrefabPath, mItem03);
                mSpaItem = WJUtils.InstantiatePrefab(mSpaPrefabPath, mItem04);
                mDateItem = WJUtils.InstantiatePrefab(mDatePrefabPath, mItem05);
                mLibbyItem = WJUtils.InstantiatePrefab(mLibbyPrefabPath, mItem06);
            }
           

            // The names matter because StoreItem looks up its StoreTemplate by gameObject.name, so
            // each instance must carry its product key.
            mCostumeItem.name = "Costume";   
            mEyreItem.name = "Eyre";
            mNailItem.name = "Nail";
            mSpaItem.name = "Spa";
            mDateItem.name = "Date";
            mLibbyItem.name = "Libby";

            // TargetStore is set right after instantiation, before each item's Start runs. Start
            // reads it to register the item in StoreItems.
            mCostumeItem.GetComponent<StoreItem>().TargetStore = gameObject;
            mEyreItem.GetComponent<StoreItem>().TargetStore = gameObject;
            mNailItem.GetComponent<StoreItem>().TargetStore = gameObject;
            mSpaItem.GetComponent<StoreItem>().TargetStore = gameObject;
            mDateItem.GetComponent<StoreItem>().TargetStore = gameObject;
            mLibbyItem.GetComponent<StoreItem>().TargetStore = gameObject;
        }
    }
};
