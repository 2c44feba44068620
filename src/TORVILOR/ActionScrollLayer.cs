/*
 * Builds the item components for the "Action" scroll list. When the base layer asks for an item
 * script, SetScript picks a component by item type, attaches it, and wires its touch, click, drag
 * and return events to the layer's own handler delegates. SuperStart must run before any items are
 * built, because it sets the item type and finds the P003Scene that Effect and Action items
 * receive. A click or a drag-out also refreshes the current list after the outside handler runs.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace TORVILOR
{
    public class ActionScrollLayer : ScrollLayer
    {
#region system
        protected P003Scene scene;
        /// <summary>
        /// Runs the base setup first, then fixes the item type to "Action" and looks up the
        /// P003Scene on the PBase object once, for reuse by every item made later.
        /// </summary>
        protected override void SuperStart()
        {
            base.SuperStart();
            mCurItemType = "Action";
            scene = GameObject.Find("PBase").GetComponent<P003Scene>();
        }
        #endregion

        #region load

        /// <summary>
        /// The component is chosen from type. The four wearable types and any type not listed get
        /// no component, so nothing below runs and those items get no handlers. For HairPartco,
        /// Effect and Action, Init runs once with no ScrollRect and then again below with the
        /// layer's ScrollRect.
        /// </summary>
        protected override void SetScript(string type, GameObject item, ScrollItemTemplate data, int index)
        {
            ScrollRect scrollRect = mScrollRect;
            UIMiniScrollItem UI_PMouthItem = null;
            switch (type)
            {
                case "Mask":
                case "Necklace":
                case "Maxiskirt":
                case "Shoes":
                    break;
                case "FMove":
                case "ManMove":
                case "Commove":
                case "PhotoBg":
                case "Particle":
                case "Filter":
                case "Picicon":
                    UI_PMouthItem = item.AddComponent<UIPhotoItem>();
                    break;
                case "HairPartco":
                    UI_PMouthItem = item.AddComponent<HairPartcoItem>();
                    ((UIScrollItem)UI_PMouthItem).Init(null, data);
                    break;
                case "Effect":
                case "Action":
                    UI_PMouthItem = item.AddComponent<P003ScrollItem>();
                    // Only Effect and Action items get the scene reference found in SuperStart.
                    item.GetComponent<P003ScrollItem>().scene = scene;
                    ((UIScrollItem)UI_PMouthItem).Init(null, data);
                    break;
            }
            if (UI_PMouthItem != null)
            {
                UI_PMouthItem.index = index;
                UI_PMouthItem.Init(scrollRect, data);
                // Each delegate reads the layer's handler when the event fires, so handlers
                // assigned after the item is built still receive its events.
                UI_PMouthItem.OnTouchBegin += delegate (UIMiniScrollItem _item)
                {
                    if (OnItemTouchBegin != null)
                        OnItemTouchBegin(_item);
                };
                UI_PMouthItem.OnTouchEnd += delegate (UIMiniScrollItem _item)
                {
                    if (OnItemTouchEnd != null)
                        OnItemTouchEnd(_item);
                };
                // Only P003ScrollItem exposes p003OnClick, so click forwarding exists just for
                // Effect and Action items. The list refresh after a click or a drag-out happens
                // only when a handler is attached.
                if (UI_PMouthItem.GetComponent<P003ScrollItem>())
                {
                    UI_PMouthItem.GetComponent<P003ScrollItem>().p003OnClick += delegate (UIMiniScrollItem _item)
                    {
                        if (OnItemClick != null)
                        {
                            OnItemClick(_item);
                            RefreshCurScrollList();
                        }

                    };
                }
                UI_PMouthItem.OnDragOut += delegate (UIMiniScrollItem _item)
                {
                    if (OnItemDragOut != null)
                    {
                        OnItemDragOut(_item);
                        RefreshCurScrollList();
                    }
                };
                UI_PMouthItem.OnMoving += delegate (UIMiniScrollItem _item, Vector3 _collisionPos)
                {
                    if (OnItemDragMove != null)
                        OnItemDragMove(_item, _collisionPos);
                };
                // With no layer handler set, both data-carrying events return false to the item.
                UI_PMouthItem.OnMovingData += delegate (UIMiniScrollItem _item, PointerEventData _eventData)
                {
                    if (OnItemDragMoveData != null)
                        return OnItemDragMoveData(_item, _eventData);
                    return false;
                };
                UI_PMouthItem.OnMoveEnd += delegate (UIMiniScrollItem _item, PointerEventData _eventData)
                {
                    if (OnItemMoveEnd != null)
                        return OnItemMoveEnd(_item, _eventData);
                    return false;
                };
                UI_PMouthItem.OnReturnBack += delegate (UIMiniScrollItem _item)
                {
                    if (OnItemBack != null)
                        OnItemBack(_item);
                };
                // Hides the descendant named Split on every item that received a component.
                WJUtils.FindGameObjectByNameInAllChildren(UI_PMouthItem.gameObject, "Split").SetActive(false);
            }
        }
        #endregion
    }
}
