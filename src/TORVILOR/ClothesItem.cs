/*
 * A scroll-list item whose drags also move the scroll view. When queried, it returns the key of
 * the item currently chosen for its own type, or an empty string if none is. Touch events are
 * passed to the base class. A click on an unselected item does nothing, and a click on a selected
 * item only writes a log line.
 */
using UnityEngine;
using UnityEngine.UI;
namespace TORVILOR
{
    public class ClothesItem : UIMiniScrollItem
    {
        public static UIMiniScrollItem curItem;
        protected override void OnStart()
        {
            base.OnStart(); 
            // Set after base.OnStart() so that this item's setting is the one left in place.
            mCanWhenDragItemUpdateScrollView = true;
        }

        protected override void OnTouchBeginEvent(UIMiniScrollItem item)
        {
            base.OnTouchBeginEvent(item);
        }

        protected override void OnTouchEndEvent(UIMiniScrollItem item)
        {
            base.OnTouchEndEvent(item);
        }
        /// <summary>
        /// 通过类型获取当前已选中item的key
        /// </summary>
        public override string OnQueryItemEvent(UIMiniScrollItem item)
        {
            // Looks up the container's current pick for this item's type. A null entry means
            // nothing of that type is chosen yet, which gives string.Empty.
            if(mScrollContainer.mCurItemByTypeDic[item.itemData.Type] != null)
            {
                // Reassigning the parameter only changes the local reference, so the caller's item
                // is untouched.
                item = mScrollContainer.mCurItemByTypeDic[item.itemData.Type];
                return item.itemData.key;
            }
             
            return string.Empty;
        }

        protected override void OnClickNormalItemEvent(UIMiniScrollItem item)
        {
 
        }

        protected override void OnClickSelectedItemEvent(UIMiniScrollItem item)
        {
            Debug.Log("....");
        }
 
    }
}
