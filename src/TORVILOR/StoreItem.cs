/*
 * Drives one product tile in a shop popup. The tile shows the product's price and a higher
 * original price, or a purchased mark once owned, and starts the in-app purchase when tapped.
 * Start finds the tile's parts and ties the tile to the shop in TargetStore: either a Store, which
 * keeps the tile in StoreItems, or a DiscountStore. The tile's gameObject.name is the key into
 * StoreTemplate for both the IapId and the purchased check. After a purchase the tile disables
 * itself, bursts its bubble animations one by one and forwards the result to its shop. Once the
 * last bubble has burst, it flags itself for refresh and asks the shop to close.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;
using Spine;
using System.Text.RegularExpressions;

namespace TORVILOR
{
    /// <summary>
    /// Store中的商店项.
    /// </summary>
    public class StoreItem : DirtyObject
    {

        /// <summary>
        /// 指向某个商店项的Image.
        /// </summary>
        protected Image mBackground;

        /// <summary>
        /// 指向房价的Text，
        /// </summary>
        protected Text mPrice;

        /// <summary>
        /// 指向购买成功的标记.
        /// </summary>
        public GameObject mPurchased;

        /// <summary>
        /// 购买按键.
        /// </summary>
        protected Button mButton;

        /// <summary>
        /// 指向金额的的Text.
        /// </summary>
        protected Text mGeo;

        /// <summary>
        /// 指向遮盖Board.
        /// </summary>
        protected GameObject mBoard;

        /// <summary>
        /// 指向原价格.
        /// </summary>
        protected Text originPrice;

        /// <summary>
        /// 指向某个Store.
        /// </summary>
        public GameObject TargetStore;

        /// <summary>
        /// 动画是否已经出现过.
        /// </summary>
        protected bool haveEffect = false;

        /// <summary>
        /// Start sets exactly one of store and specStore, depending on which component TargetStore
        /// carries. Later code branches on whether store is non-null.
        /// </summary>
        protected Store store;

        protected DiscountStore specStore;

        /// <summary>
        /// Depends on the owning shop having already set TargetStore and the object name, because
        /// both this method and the click handler read them.
        /// </summary>
        void Start()
        {
            //找到GameObject
            mBackground = GetComponent<Image>();
            // Every tile needs a child named "Price" that has a Text.
            mPrice = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "Price").GetComponent<Text>();

            // mPurchased may be assigned in the inspector. Only when it is empty is an object
            // named "Purchased" looked up.
            if (mPurchased == null)
            {
                mPurchased = WJUtils.FindGameObjectByName(this.gameObject, "Purchased");
            }

            mButton = gameObject.GetComponent<Button>();
            mBoard = WJUtils.FindGameObjectByName(this.gameObject, "board");
            
            // Tiles named NoAds or Restore have no original price, so originPrice stays null for
            // them. Every other tile needs an "originPrice" child.
            if (!gameObject.name.StartsWith("NoAds") && !gameObject.name.StartsWith("Restore"))
            {
                originPrice = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "originPrice").GetComponent<Text>();
            }

            //金额文本.
            GameObject geoObj = WJUtils.FindGameObjectByNameInAllChildren(this.gameObject, "CoinNum");
            if (geoObj)
            {
                mGeo = geoObj.GetComponent<Text>();
            }

            //注册按键的响应函数.
            mButton.onClick.AddListener(OnClickBuy);

			// A Store registers the tile so its purchase callback can refresh it. A DiscountStore
			// keeps no such list here.
			if (TargetStore.GetComponent<Store> ()) 
			{
                store = TargetStore.GetComponent<Store>();
                store.StoreItems.Add(this);
			} 
			else 
			{
                specStore = TargetStore.GetComponent<DiscountStore>();
			}
		
        }


        /// <summary>
        /// 当购买按键被点击后, 调用IAP接口处理购买逻辑.
        /// </summary>
        protected void OnClickBuy()
        {
            Common.PlaySoundEffect("general:003");
            // The template key is the object name, as set by Store.ResetItemSort.
            StoreTemplate storeTem = StoreTemplate.Tem(gameObject.name);
            // The callback body does not look at callbackTag; the shop's handler decides whether
            // the result counts. Store.OnNotifyIapCallback acts only on PURCHASED_TAG or on a
            // restore with "R".
            WJUtils.InAppPurchase(Store.PURCHASED_TAG, storeTem.IapId, (callbackTag, callbackValue) =>
            {
                string itemName = gameObject.name;
                mButton.interactable = false;
                SetEnable(false);
                BubbleFracture();
                // Any name starting with GetAll unlocks everything. Hearts go to 9999 and the
                // GetAll product is marked purchased before the shop is told.
                if (itemName.StartsWith("GetAll"))
                {
                    Common.PlaySoundEffect("022:002");
                    MonoSingleton<GameProgressData>.Instance.SetHeart(9999);
                    WJUtils.SetInAppPurchased(StoreTemplate.Tem("GetAll").IapId, true);
                }
                else
                {
                    Common.PlaySoundEffect("022:001");
                }

                if (store)
                    store.OnNotifyIapCallback(callbackTag, callbackValue);
                else
                    specStore.OnNotityIapCallback(callbackTag, callbackValue);

                WJUtils.UmengEvent("purchased", new string[0]);
                // isClickStoreBtn tells whether the shop was reached from the main store button.
                // It is cleared after one purchase, so the next purchase is logged as in-game
                // unless the flag is set again.
                if (GameProgressData.isClickStoreBtn)
                {
                    WJUtils.UmengEvent("buyItemsMain", new string[] { "buyItemsMain_" });
                    GameProgressData.isClickStoreBtn = false;
                }
                else
                {
                    WJUtils.UmengEvent("buyItemsIn", new string[] { "buyItemsIn_" });
                }
            });
        }

        /// <summary>
        /// 检测商店项是否已购买，并处理已购买商店项的绝大部分展示问题.
        /// </summary>
        protected override void OnDoRefresh()
        {
            base.OnDoRefresh();

            // Decides the purchased state from the template key, then shows either the purchased
            // mark or the prices. GetAll, GetAll_true and GetAll_name all mean everything is
            // bought. An unknown key logs an error and is shown as not purchased.
            StoreTemplate storeTem = StoreTemplate.Tem(gameObject.name);
            
            bool isPurchased = false;
            if (storeTem.key == "GetAll_true" || storeTem.key == "GetAll_name")
            {
                isPurchased = Common.IsInAppPurchased();
            }
            else if (storeTem.key == "GetAll")
            {
                isPurchased = Common.IsInAppPurchased();
            }
            else if (storeTem.key == "Spa")
            {
                isPurchased = Common.IsSpaPurchased();
            }
            else if (storeTem.key == "Costume")
            {
                isPurchased = Common.IsCostumePurchased();
            }
            else if (storeTem.key == "NoAds")
            {
                isPurchased = Common.IsAdsRemoved();
            }
            else if (storeTem.key == "Eyre")
            {
                isPurchased = Common.IsEyrePurchased();
            }
            else if (storeTem.key == "Nail")
            {
                isPurchased = Common.IsNailPurchased();
            }
            else if (storeTem.key == "Date")
            {
                isPurchased = Common.IsDatePurchased();
            }
            else if (storeTem.key == "Libby")
            {
                isPurchased = Common.IsLibbyPurchased();
            }
            else
            {
                Debug.LogError("商店项名字错误，不是一个商店项！！！");
            }
            if (isPurchased == true)
            {
                // Owned tiles lose their button and price.
                mButton.interactable = false;
                if (mPurchased)
                {
                    mPurchased.gameObject.SetActive(true);
                }
                mPrice.gameObject.SetActive(false);
                ResetBubble();
            }
            else
            {
                mButton.interactable = true;
                if (mPurchased)
                {
                    mPurchased.gameObject.SetActive(false);
                }
                mPrice.gameObject.SetActive(true);
                if (mBoard != null)
                {
                    mBoard.gameObject.SetActive(true);
                }
                // Bundle tiles show the GetAll price, with the store price of the GetAll_true
                // product as the original price, so originPrice must exist on them.
                if (gameObject.name.StartsWith("GetAll"))
                {
                    mPrice.text = Common.GetProductPriceByIapId(StoreTemplate.Tem("GetAll").IapId);
                    originPrice.text = Common.GetProductPriceByIapId(StoreTemplate.Tem("GetAll_true").IapId);
                    
                }
                else
                {
                    mPrice.text = Common.GetProductPriceByIapId(storeTem.IapId);
                    // Other tiles derive the original price from the current one when the store
                    // price is known. The currency mark before the first digit is kept, everything
                    // but digits and dots is dropped, and 3 is added. Example: "$1.99" gives '$'
                    // and "1.99", so the original price shows "$4.99".
                    if (originPrice && Common.GetProductPriceByIapId(storeTem.IapId) != "unknown")
                    {                        
                        string lastPrice = mPrice.text;
                        char symbol = GetSymbol(lastPrice);
                        lastPrice = Regex.Replace(lastPrice, @"[^\d.\d]", "");
                        if (Regex.IsMatch(lastPrice, @"^[+-]?\d*[.]?\d*$"))
                        {
                            decimal lastnum = decimal.Parse(lastPrice);
                        }
                        originPrice.text = symbol.ToString() + (float.Parse(lastPrice) + 3);
                    }
                }

            }

            // An owned NoAds tile is hidden entirely rather than shown as purchased.
            if (isPurchased == true && storeTem.key == "NoAds")
            {
                gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Get symbol.
        /// </summary>
        protected char GetSymbol(string str)
        {
            // Returns the character just before the first ASCII digit (codes 48 to 57 are '0' to
            // '9'). It returns a space when the string starts with a digit or has no digit.
            // Example: "US$0.99" gives '$', while "0.99" gives ' '.
            char[] chars = str.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                //判断是数字的等级 
                if (Convert.ToInt32(chars[i]) >= 48 && Convert.ToInt32(chars[i]) <= 57)
                {
                    return i > 0 ? chars[i - 1] : ' ';
                }
            }
            return ' ';
        }

        /// <summary>
        /// 设置按钮可见性.
        /// </summary>
        protected void SetEnable(bool isEnbale)
        {
            //影藏显示
            mButton.interactable = (isEnbale);

            // mButton came from the same GetComponent<Button> call in Start, so both lines set the
            // same Button.
            gameObject.GetComponent<Button>().interactable = (isEnbale);
        }

        /// <summary>
        /// 气泡破裂的特效.
        /// </summary>
        protected void BubbleFracture()
        {
            // Bundle tiles use SkeletonAnimation bubbles and put the unlock particles on each
            // bubble's parent. Single tiles use SkeletonGraphic bubbles and put the particles on
            // the bubble itself.
            if (gameObject.name.StartsWith("GetAll"))
            {
                Common.ShowParticles("Particles/p022_Store/gfx180_buyall", TargetStore.gameObject, -1f);
                var bubbles = gameObject.GetComponentsInChildren<SkeletonAnimation>();
                for (int i = 0; i < bubbles.Length; ++i)
                {
                    // Bubble i bursts after 0.1 * i + 0.6 seconds, so the bubbles pop in order 0.1
                    // s apart. Example: three bubbles pop at 0.6, 0.7 and 0.8 s.
                    WJAction action = WJAction.runAction(bubbles[i].gameObject, null, 0.1f * i + 0.6f);
                    action.overCall += () =>
                    {
                        action.GetComponent<SkeletonAnimation>().loop = false;
                        action.GetComponent<SkeletonAnimation>().AnimationName = "aniBoom";
                        var par = Common.ShowParticles("Particles/general/gfx101_unlock01", action.gameObject.transform.parent.gameObject, 5f);
                        par.transform.localPosition = Vector3.zero;
                        // Only the bubble whose action duration is within 0.05 of the last
                        // bubble's delay, 0.1 * (count - 1) + 0.6, schedules the finish. With 0.1
                        // s spacing, that is the last bubble alone. With no bubbles, nothing is
                        // scheduled and the shop is not closed from here.
                        if (action.duration - (0.1f * (bubbles.Length - 1) + 0.6f) < 0.05f && Mathf.Abs(action.duration - (0.1f * (bubbles.Length - 1) + 0.6f)) < 0.05f)
                        {
                            // 0.2 s after the last burst, the tile is flagged for refresh and the
                            // owning shop is asked to close, which CallBackHide delays by another
                            // 0.5 s.
                            Schedule.scheduleOnce(gameObject, (x) =>
                            {
                                haveEffect = true;
                                Dirty();

                                if (store)
                                    store.CallBackHide();
                                else
                                    specStore.CallBackHide();
                            }, 0.2f);
                        }

                    };
                }
            }
            else
            {
                Common.ShowParticles("Particles/p022_Store/gfx179_buyitems", TargetStore.gameObject, -1f);
                var bubbles = gameObject.GetComponentsInChildren<SkeletonGraphic>();
                for (int i = 0; i < bubbles.Length; ++i)
                {
                    WJAction action = WJAction.runAction(bubbles[i].gameObject, null, 0.1f * i + 0.6f);
                    action.overCall += () =>
                    {
                        // Plays the burst once, without looping, on track 0 of the bubble's
                        // skeleton.
                        PlayAnimationSkeletonGraphic(action.GetComponent<SkeletonGraphic>(), "aniBoom", false);
                        var par = Common.ShowParticles("Particles/general/gfx101_unlock01", action.gameObject, 5f);
                        par.transform.localPosition = Vector3.zero;
                        if (action.duration - (0.1f * (bubbles.Length - 1) + 0.6f) < 0.05f && Mathf.Abs(action.duration - (0.1f * (bubbles.Length - 1) + 0.6f)) < 0.05f)
                        {
                            Schedule.scheduleOnce(gameObject, (x) =>
                            {
                                haveEffect = true;
                                Dirty();

                                if (store)
                                    store.CallBackHide();
                                else
                                    specStore.CallBackHide();
                            }, 0.2f);
                        }

                    };
                }
            }
        }

        protected void ResetBubble()
        {
        }

        /// <summary>
        /// Looks up the animation by name in the skeleton data and sets it on track 0, replacing
        /// whatever was playing there. A name that is not found leaves the skeleton untouched.
        /// </summary>
        protected void PlayAnimationSkeletonGraphic(SkeletonGraphic skeleton, string aniName, bool loop)
        {
            Spine.Animation spineAnimation = skeleton.skeletonDataAsset.GetSkeletonData(false).FindAnimation(aniName);
            if (spineAnimation != null)
            {
                skeleton.AnimationState.SetAnimation(0, spineAnimation, loop);
            }
        }
    }
};
