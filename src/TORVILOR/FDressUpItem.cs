/*
 * Drives one entry of the P012Scene dress-up list for accessory and clothing types such as Mask,
 * Necklace, Maxiskirt and Shoes. OnStart finds the scene on the "PBase" object, caches its
 * princess role and subscribes to the scene's get-free and store-hide broadcasts, and OnDestroy
 * removes those subscriptions. A click goes through OnClickItemkEvent, which switches on the
 * item's state. Wearable states put the item on through OnClickNormal, Selected takes it off
 * through OnClickSelected, and the lock, get-free and gift states open the store, a reward video
 * or a gift dialog. Dragging an item onto a matching body collider puts it on in OnMovingEvent.
 * Both paths write the scene's MFDressUpDic, which maps a type to the worn key, and mSelectedList,
 * which holds every key worn so far and drives the heart progress bar.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace TORVILOR
{
    public class FDressUpItem : UIMiniScrollItem
    {
        /// <summary>
        /// Assigned in InitFDressUpItem from the "PBase" object, so any value set before OnStart is
        /// replaced.
        /// </summary>
        public P012Scene mCurScene;
        /// <summary>
        /// Taken from mCurScene.mPrincessRole; every wear and remove call in this class goes
        /// through this role.
        /// </summary>
        public P012PrincessRole mPrincessRole;

        protected override void OnAwake()
        {
            base.OnAwake();
        }

        protected override void OnStart()
        {
            base.OnStart();
            InitFDressUpItem();
            InitSceneDelegate();
        }

        /// <summary>
        /// Relies on OnStart having run, because mCurScene is only assigned there; the handlers
        /// removed here are the ones InitSceneDelegate added.
        /// </summary>
        private void OnDestroy()
        {
            mCurScene.OnClickGetFree -= OnClickGetFreeReward;
            mCurScene.OnClickStoreHide -= OnClickLockReward;
        }

        protected void InitFDressUpItem()
        {
            // Requires a scene object named "PBase" that carries a P012Scene. GameObject.Find
            // returns null when no such object exists, and the GetComponent call then fails.
            mCurScene = GameObject.Find("PBase").GetComponent<P012Scene>();

            mPrincessRole = mCurScene.mPrincessRole;
        }

        protected void InitSceneDelegate()
        {
            mCurScene.OnClickGetFree += OnClickGetFreeReward;
            mCurScene.OnClickStoreHide += OnClickLockReward;
        }

        /// <summary>
        /// Every item subscribed to the scene hears this broadcast. Only the item whose GetFreeKey
        /// equals the broadcast key replays its click, so the state switch in OnClickItemkEvent
        /// runs again for that item alone.
        /// </summary>
        protected void OnClickGetFreeReward(string _getFreeKey)
        {
            if (GetFreeKey == _getFreeKey)
            {
                OnClickItemkEvent(this);
            }
        }

        protected void OnClickLockReward(string _lockKey)
        {
            // An empty key is ignored. For a matching key, the purchase check receives both this
            // item's lock-type IAP id and the "GetAll" IAP id, and the click is replayed only when
            // that check returns true.
            if (_lockKey != string.Empty &&
                itemData.key == _lockKey)
            {

                bool isInAppPurchased = WJUtils.IsInAppPurchased(StoreTemplate.Tem(itemData.LockType).IapId,
                StoreTemplate.Tem("GetAll").IapId);

                if (isInAppPurchased)
                {
                    OnClickItemkEvent(this);
                }
            }
        }

        protected override void SetItem()
        {
            base.SetItem();
            // After the base setup, Mask_01 and Necklace_01 take their icon from the "General"
            // atlas. SetNativeSize then resizes the image to the sprite's own pixel size.
            if (itemData.key == "Mask_01" || itemData.key == "Necklace_01")
            {
                mIcon.sprite = GameUtils.GetAtlasByType("General").GetSprite(itemData.Icon);
                mIcon.SetNativeSize();
            }
        }

        public override string OnQueryItemEvent(UIMiniScrollItem item)
        {
            // Returns the key the scene has recorded for this item's type, or an empty string
            // while no scene is cached.
            if (mCurScene != null)
            {
                return mCurScene.QueryDressUpByType(item.itemData.Type);
            }
            return string.Empty;
        }

        /// <summary>
        /// Only hides the finger hint; the base touch-begin handler is not called here.
        /// </summary>
        protected override void OnTouchBeginEvent(UIMiniScrollItem item)
        {
            var itemKey = item.itemData.Type;
            mCurScene.StopFingerTip();
        }

        protected override void OnTouchEndEvent(UIMiniScrollItem item)
        {
            base.OnTouchEndEvent(item);
        }
        protected override void OnClickItemkEvent(UIMiniScrollItem item)
        {

            var itemType = item.itemData.Type;
            var itemKey = item.itemData.key;

            // The arrow and finger hints are hidden on every click, even when touch is currently
            // refused.
            mCurScene.ArrowHide();
            mCurScene.StopFingerTip();

            // When the container refuses touches, both the state switch and DelayEnableTouchItem
            // are skipped, and only the list refresh at the end runs.
            if (mScrollContainer.CanTouchItem)
            {
                switch (CurState)
                {
                    case UIMiniScrollItem.ItemState.New:
                    case UIMiniScrollItem.ItemState.Normal:

                        // The unlock particle is added only when the item has no child named
                        // "gfx101_unlock(Clone)" yet, so repeated clicks on a New item do not
                        // stack copies.
                        if (CurState == UIMiniScrollItem.ItemState.New)
                        {
                            if (WJUtils.FindGameObjectByName(item.gameObject, "gfx101_unlock(Clone)") == null)
                            {
                                Common.ShowParticles("Particles/general/gfx101_unlock", item.gameObject);
                            }
                        }
                        OnClickNormal(item);
                        break;

                    case UIMiniScrollItem.ItemState.Selected:

                        // Mask_01 and Necklace_01 are not toggled off when already selected.
                        // Instead OnClickNormal runs again, which for these keys empties the slot,
                        // and the icon plays a scale animation built from DampMotion with
                        // different X and Y values.
                        if (itemKey == "Necklace_01" || itemKey == "Mask_01")
                        {
                            OnClickNormal(item);

                            // stopAllAction cancels any scale animation still running on the icon
                            // first, so two animations do not write its scale at once.
                            WJAction.stopAllAction(this.mIcon.gameObject);
                            WJAction.runAction(this.mIcon.gameObject, (time) =>
                            {
                                float scaleX = GameUtils.DampMotion(time, 0.309f, 5f, 20f);

                                float scaleY = GameUtils.DampMotion(time, 0.204f, 5f, 20f);

                                this.mIcon.transform.localScale = new Vector3(scaleX, scaleY, 1.0f);
                            }, 1f, 0);
                        }
                        else
                        {
                            OnClickSelected(item);

                        }
                        break;

                    // Sets isLockState and starts the reward video for this item's GetFreeKey. The
                    // list is refreshed here and again after the switch.
                    case UIMiniScrollItem.ItemState.GetFree:
                        {
                            item.isLockState = true;
                            WJUtils.PlayGetFreeRewardVideo(GetFreeKey);
                            mScrollContainer.RefreshCurScrollList();
                        }
                        break;

                    case UIMiniScrollItem.ItemState.Lock:
                        {
                            // Opens the store at this item's key and lock type, then reports an
                            // "ItemsIn" analytics event.
                            Store.ShowMainStore(itemData.key, itemData.LockType);
                            WJUtils.UmengEvent("ItemsIn", "ItemsIn_");
                        }
                        break;

                    case UIMiniScrollItem.ItemState.Costed:
                        break;
                    case UIMiniScrollItem.ItemState.Gift:
                        PopGiftHintDialog(mCurScene, mCurScene.mUIRoot);

                        break;
                    default:
                        break;
                }
                // Reached only when touch was allowed, after the state handler has run.
                mScrollContainer.DelayEnableTouchItem();
            }

            // Runs on every click, including a refused one, so the list redraws from the scene's
            // current state.
            mScrollContainer.RefreshCurScrollList();
        }

        /// <summary>
        /// Puts the clicked item on and records it under its type string in MFDressUpDic. Mask_01
        /// and Necklace_01 act as clear entries: they play a sound and pass an empty key to
        /// PutonDressUp, which empties the slot while the dictionary still holds the clear key. Any
        /// other key plays the exchange animation and is worn. The first time a key is worn it is
        /// added to mSelectedList and the heart bar advances, so wearing the same key twice counts
        /// it only once.
        /// </summary>
        protected void OnClickNormal(UIMiniScrollItem item)
        {
            var itemType = item.itemData.Type;
            var itemKey = item.itemData.key;

            PrincessRole.E_DressUpType dressEnum = mPrincessRole.ConversionDressUpToEnum(item.itemData.Type);

            mCurScene.MFDressUpDic[itemType] = itemKey;

            if (itemKey == "Necklace_01" || itemKey == "Mask_01")
            {
                Common.PlaySoundEffect("general:004");
                mPrincessRole.PutonDressUp(dressEnum, string.Empty);
            }
            else
            {
                mCurScene.PlayExchangeAni(item);
                mPrincessRole.PutonDressUp(dressEnum, item.itemData.key);

                if (!mCurScene.mSelectedList.Contains(item.itemData.key))
                {
                    mCurScene.mSelectedList.Add(item.itemData.key);
                    mCurScene.HeartProgressBarChangeValue();
                }
                mCurScene.PlayParticleSystem(this);
                mCurScene.PlaySound(this);
            }
        }

        /// <summary>
        /// Removes whatever is worn in this item's slot. Here the dictionary is keyed by the enum's
        /// name, while OnClickNormal keys it by itemData.Type, so both refer to the same entry only
        /// when those two strings are equal.
        /// </summary>
        protected void OnClickSelected(UIMiniScrollItem item)
        {
            PrincessRole.E_DressUpType dressEnum = mPrincessRole.ConversionDressUpToEnum(item.itemData.Type);
            mCurScene.MFDressUpDic[dressEnum.ToString()] = string.Empty;
            mPrincessRole.PutonDressUp(dressEnum, string.Empty);
        }

        protected override void OnDragOutEvent(UIMiniScrollItem item)
        {
            mCurScene.ArrowHide();
            mCurScene.StopFingerTip();
        }
        /// <summary>
        /// Runs while an item is dragged. The collision point is converted from UI-camera world
        /// space to screen space, then cast as a ray from the main camera up to 10000 units against
        /// the "Player" layer only. Masks react to a collider whose name contains "HeadCollider";
        /// necklaces to "HeadCollider" or "UpperCollider"; maxiskirts to "DownCollider" or
        /// "UpperCollider"; shoes to "DownCollider". An item that is already Selected is ignored,
        /// so holding it over the body does not repeat the effects on every move.
        /// </summary>
        protected override void OnMovingEvent(UIMiniScrollItem item, Vector3 collisionPos)
        {
            var itemType = item.itemData.Type;
            var itemKey = item.itemData.key;

            var ray = Camera.main.ScreenPointToRay(mCurScene.mUICamera.WorldToScreenPoint(collisionPos));


            RaycastHit hit;

            if (Physics.Raycast(ray, out hit, 10000, 1 << LayerMask.NameToLayer("Player")))
            {
                if (itemType == "Mask")
                {
                    if (hit.collider.name.Contains("HeadCollider"))
                    {

                        if (item.CurState != ItemState.Selected)
                        {
                            Debug.Log("拖拽切换衣服 ++++++++++++++++++++++++++++++++++++++++++++++");
                            // For masks the type entry is written before the Mask_01 check, so the
                            // clear entry is recorded on both paths.
                            mCurScene.MFDressUpDic[itemType] = itemKey;
                            PrincessRole.E_DressUpType dressEnum = mPrincessRole.ConversionDressUpToEnum(item.itemData.Type);

                            // The clear entry reuses OnClickNormal, which empties the slot. It
                            // then returns after refreshing so the wearing steps below do not run.
                            if (itemKey == "Mask_01")
                            {
                                OnClickNormal(item);
                                mScrollContainer.RefreshCurScrollList();
                                return;
                            }

                            // These are the same wearing steps as OnClickNormal's non-clear
                            // branch, followed by a list refresh.
                            mCurScene.PlayExchangeAni(item);
                            mPrincessRole.PutonDressUp(dressEnum, item.itemData.key);

                            if (!mCurScene.mSelectedList.Contains(item.itemData.key))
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

                else if (itemType == "Necklace")
                {
                    if (hit.collider.name.Contains("HeadCollider"))

                    {
                        if (item.CurState != ItemState.Selected)
                        {
                            // For necklaces the Necklace_01 check comes before the dictionary
                            // write; OnClickNormal writes the entry itself.
                            if (itemKey == "Necklace_01")
                            {
                                OnClickNormal(item);
                                mScrollContainer.RefreshCurScrollList();
                                return;
                            }
                            Debug.Log("拖拽切换衣服 ++++++++++++++++++++++++++++++++++++++++++++++");
                            mCurScene.MFDressUpDic[itemType] = itemKey;
                            PrincessRole.E_DressUpType dressEnum = mPrincessRole.ConversionDressUpToEnum(item.itemData.Type);

                            mCurScene.PlayExchangeAni(item);
                            mPrincessRole.PutonDressUp(dressEnum, item.itemData.key);

                            if (!mCurScene.mSelectedList.Contains(item.itemData.key))
                            {
                                mCurScene.mSelectedList.Add(item.itemData.key);
                                mCurScene.HeartProgressBarChangeValue();
                            }
                            mCurScene.PlayParticleSystem(this);
                            mCurScene.PlaySound(this);

                            mScrollContainer.RefreshCurScrollList();
                        }
                    }


                    else if (hit.collider.name.Contains("UpperCollider"))
                    {
                        if (item.CurState != ItemState.Selected)
                        {
                            if (itemKey == "Necklace_01")
                            {
                                OnClickNormal(item);
                                mScrollContainer.RefreshCurScrollList();
                                return;
                            }
                            Debug.Log("拖拽切换衣服 ++++++++++++++++++++++++++++++++++++++++++++++");
                            mCurScene.MFDressUpDic[itemType] = itemKey;
                            PrincessRole.E_DressUpType dressEnum = mPrincessRole.ConversionDressUpToEnum(item.itemData.Type);

                            mCurScene.PlayExchangeAni(item);
                            mPrincessRole.PutonDressUp(dressEnum, item.itemData.key);

                            if (!mCurScene.mSelectedList.Contains(item.itemData.key))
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
                else if (itemType == "Maxiskirt")

                {
                    if (hit.collider.name.Contains("DownCollider"))
                    {
                        if (item.CurState != ItemState.Selected)
                        {
                            Debug.Log("拖拽切换衣服 ++++++++++++++++++++++++++++++++++++++++++++++");
                            mCurScene.MFDressUpDic[itemType] = itemKey;
                            PrincessRole.E_DressUpType dressEnum = mPrincessRole.ConversionDressUpToEnum(item.itemData.Type);

                            mCurScene.PlayExchangeAni(item);
                            mPrincessRole.PutonDressUp(dressEnum, item.itemData.key);

                            if (!mCurScene.mSelectedList.Contains(item.itemData.key))
                            {
                                mCurScene.mSelectedList.Add(item.itemData.key);
                                mCurScene.HeartProgressBarChangeValue();
                            }
                            mCurScene.PlayParticleSystem(this);
                            mCurScene.PlaySound(this);

                            mScrollContainer.RefreshCurScrollList();
                        }
                    }

                    else if (hit.collider.name.Contains("UpperCollider"))
                    {
                        if (item.CurState != ItemState.Selected)
                        {
                            Debug.Log("拖拽切换衣服 ++++++++++++++++++++++++++++++++++++++++++++++");
                            mCurScene.MFDressUpDic[itemType] = itemKey;
                            PrincessRole.E_DressUpType dressEnum = mPrincessRole.ConversionDressUpToEnum(item.itemData.Type);

                            mCurScene.PlayExchangeAni(item);
                            mPrincessRole.PutonDressUp(dressEnum, item.itemData.key);

                            if (!mCurScene.mSelectedList.Contains(item.itemData.key))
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

                else if (itemType == "Shoes")
                {
                    if (hit.collider.name.Contains("DownCollider"))
                    {
                        if (item.CurState != ItemState.Selected)
                        {
                            Debug.Log("拖拽切换衣服 ++++++++++++++++++++++++++++++++++++++++++++++");
                            mCurScene.MFDressUpDic[itemType] = itemKey;
                            PrincessRole.E_DressUpType dressEnum = mPrincessRole.ConversionDressUpToEnum(item.itemData.Type);

                            mCurScene.PlayExchangeAni(item);
                            mPrincessRole.PutonDressUp(dressEnum, item.itemData.key);

                            if (!mCurScene.mSelectedList.Contains(item.itemData.key))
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
}
