/*
 * Adds a script chosen by item type to each item the scroll layer builds, and forwards that
 * script's touch, click, drag and return events to the layer's own handlers. SuperStart sets the
 * current item type to "Effect" and caches the P003Scene on the "PBase" object, which SetScript
 * hands to each P003ScrollItem. Item types not named in the switch, and the four that return
 * early, get no script and no event wiring.
 */
using UnityEngine.UI;

namespace TORVILOR
{
    /// <summary>
    /// 特效素材滑块
    /// </summary>
    public class EffectScrollLayer : ScrollLayer
    {
        protected P003Scene scene;

        protected override void SuperStart()
        {
            base.SuperStart();
            mCurItemType = "Effect";
            // Must run before SetScript builds Effect or Action items, since they receive this
            // reference.
            scene = UnityEngine.GameObject.Find("PBase").GetComponent<P003Scene>();

        }

        protected override void SetScript(string type, UnityEngine.GameObject item, ScrollItemTemplate data, int index)
        {
            ScrollRect _scrollRect = mScrollRect;
            UIMiniScrollItem itemScript = null;

            switch (type)
            {
                case "Mask":
                case "Necklace":
                case "Maxiskirt":
                case "Shoes":
                    // These types return before any script is added or any handler is hooked.
                    return;
                case "FMove":
                case "ManMove":
                case "Commove":
                case "PhotoBg":
                case "Particle":
                case "Filter":
                case "Picicon":
                    itemScript = item.AddComponent<UIPhotoItem>();
                    break;
                case "HairPartco":
                    itemScript = item.AddComponent<HairPartcoItem>();
                    (itemScript as UIScrollItem).Init(null, data);
                    break;
                case "Effect":
                case "Action":
                    itemScript = item.AddComponent<P003ScrollItem>();
                    // Set right after AddComponent, before either Init call.
                    item.GetComponent<P003ScrollItem>().scene = scene;
                    (itemScript as UIScrollItem).Init(null, data);
                    break;
            }

            if (itemScript != null)
            {
                itemScript.index = index;
                itemScript.Init(_scrollRect, data);
                itemScript.OnTouchBegin += (UIMiniScrollItem _item) =>
                {
                    if (OnItemTouchBegin != null)
                    {
                        OnItemTouchBegin(_item);
                    }
                };
                itemScript.OnTouchEnd += (UIMiniScrollItem _item) =>
                        {
                            if (OnItemTouchEnd != null)
                            {
                                OnItemTouchEnd(_item);
                            }
                        };
                // Only P003ScrollItem exposes p003OnClick, so click forwarding exists for Effect
                // and Action items alone.
                if (itemScript.GetComponent<P003ScrollItem>())
                {
                    itemScript.GetComponent<P003ScrollItem>().p003OnClick += (UIMiniScrollItem _item) =>
                                        {
                                            if (OnItemClick != null)
                                            {
                                                OnItemClick(_item);
                                                // The list refresh after a click or a drag-out runs
                                                // only when a handler is attached, since it sits
                                                // inside the null check.
                                                RefreshCurScrollList();
                                            }
                                        };
                }
                itemScript.OnDragOut += (UIMiniScrollItem _item) =>
                            {
                                if (OnItemDragOut != null)
                                {
                                    OnItemDragOut(_item);
                                    RefreshCurScrollList();
                                }
                            };
                itemScript.OnMoving += (UIMiniScrollItem _item, UnityEngine.Vector3 _collisionPos) =>
                            {
                                if (OnItemDragMove != null)
                                {
                                    OnItemDragMove(_item, _collisionPos);
                                }
                            };
                itemScript.OnMovingData += (UIMiniScrollItem _item, UnityEngine.EventSystems.PointerEventData _eventData) =>
                            {
                                // With no handler attached, the item receives false; the same
                                // holds for OnMoveEnd below.
                                return OnItemDragMoveData != null ? OnItemDragMoveData(_item, _eventData) : false;
                            };
                itemScript.OnMoveEnd += (UIMiniScrollItem _item, UnityEngine.EventSystems.PointerEventData _eventData) =>
                        {
                            return OnItemMoveEnd != null ? OnItemMoveEnd(_item, _eventData) : false;
                        };
                itemScript.OnReturnBack += (UIMiniScrollItem _item) =>
                        {
                            if (OnItemBack != null)
                            {
                                OnItemBack(_item);
                            }
                        };
            }
        }
    }
}
