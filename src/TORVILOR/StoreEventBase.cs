/*
 * Subscribes to store purchase events and get-free reward-video close events for its lifetime,
 * when registEvent is set. Both are routed to OnNotifyPurchased by default, which subclasses
 * override.
 */
using UnityEngine;

namespace TORVILOR {
    public class StoreEventBase : MonoBehaviour {
        public bool registEvent = true;

        public void Start() {
            if (this.registEvent) {
                Store.OnStorePurchasedCallback += OnNotifyPurchased;
                WJUtils.OnGetFreeRewardVideoClose += OnNotifyGetFreeVideoClose;
            }
        }

        public void OnDestroy() {
            if (this.registEvent) {
                Store.OnStorePurchasedCallback -= OnNotifyPurchased;
                WJUtils.OnGetFreeRewardVideoClose -= OnNotifyGetFreeVideoClose;
            }
        }

        protected virtual void OnNotifyGetFreeVideoClose(string getFreeLockKey, int rewarded) {
            OnNotifyPurchased();
        }

        protected virtual void OnNotifyPurchased() {
        }

    }
}
