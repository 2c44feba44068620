/*
 * Sets the DisplayBar's highest slot index from unlock state: unLockNum after an in-app purchase,
 * else getFreeNum once getFreeKey is unlocked, else lockNum. It repeats the check when the store
 * reports a purchase or a reward video closes. With the defaults that gives 10, 10 or 5 slots.
 */
using UnityEngine;

namespace TORVILOR
{
    public class StoreEventNormal : StoreEventBase
    {
        public DisplayBar bar;
        public Store.StoreType type = Store.StoreType.GetAll_true;

        public int lockNum = 4;
        public int getFreeNum = 9;
        public int unLockNum = 9;
        public string getFreeKey = "ItemGetfree";

        void Start()
        {
            // Calling base.Start() subscribes the store events, since this Start hides the base
            // one.
            base.Start();
            if (!bar)
            {
                Debug.LogError("No Bar");
            }

            bool isPurchse = Common.IsInAppPurchased();
            if (isPurchse)
            {
                bar.currentItemNum = unLockNum;
            }
            else
            {
                bar.currentItemNum = lockNum;
            }

            if (!isPurchse) {
                bool unLock = WJUtils.IsGetFreeUnlocked(getFreeKey);
                if (unLock) {
                    bar.currentItemNum = getFreeNum;
                }
                else {
                    bar.currentItemNum = lockNum;
                }
            }

        }

        /// <summary>
        /// A purchase notification chooses only between unLockNum and lockNum.
        /// </summary>
        protected override void OnNotifyPurchased()
        {
            base.OnNotifyPurchased();
            bool isPurchse = Common.IsInAppPurchased();
            if (isPurchse)
            {
                bar.currentItemNum = unLockNum;
            }
            else
            {
                bar.currentItemNum = lockNum;
            }
        }

        /// <summary>
        /// Uses this component's own getFreeKey rather than the key passed in.
        /// </summary>
        protected override void OnNotifyGetFreeVideoClose(string getFreeLockKey, int rewarded)
        {
            bool unLock = WJUtils.IsGetFreeUnlocked(getFreeKey);
            if (unLock) {
                bar.currentItemNum = getFreeNum;
            }
            else {
                bar.currentItemNum = lockNum;
            }
        }
    }
}
