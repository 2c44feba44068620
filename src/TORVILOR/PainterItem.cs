/*
 * A colour swatch item for the painting scene. On start it tints its first child Image with the
 * colour of a prefab loaded by the item's Icon name, and OnHideCatch resets that tint to white.
 * Taps do nothing, and a query returns the key of the item the container holds for this type.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace TORVILOR
{
    public class PainterItem : UIMiniScrollItem
    {
        private P011Scene pbase;
        public static UIMiniScrollItem curItem;

        protected override void OnStart()
        {
            base.OnStart();
            mCanWhenDragItemUpdateScrollView = true;
            pbase = GameObject.Find("PBase").GetComponent<P011Scene>();
            // When no prefab exists at that path, the tint is left unchanged.
            GameObject tempImage = Resources.Load<GameObject>("Entities/Items/Prefab/PainterObj/PainterColor/" + itemData.Icon);
            if (tempImage != null)
            {
                this.transform.GetComponentInChildren<Image>().color = tempImage.GetComponent<Image>().color;
            }
        }

        public override void OnHideCatch()
        {
            this.transform.GetComponentInChildren<Image>().color = Color.white;
        }
        protected override void OnTouchBeginEvent(UIMiniScrollItem item)
        {
            base.OnTouchBeginEvent(item);
        }
        protected override void OnTouchEndEvent(UIMiniScrollItem item)
        {
            base.OnTouchEndEvent(item);
        }
        protected override void OnClickItemkEvent(UIMiniScrollItem item)
        {
        }
        public override string OnQueryItemEvent(UIMiniScrollItem item)
        {
            // Returns the key of the container's current item for this type, or an empty string
            // when that entry is null.
            if (mScrollContainer.mCurItemByTypeDic[item.itemData.Type] != null)
            {
                item = mScrollContainer.mCurItemByTypeDic[item.itemData.Type];
                return item.itemData.key;
            }
            return string.Empty;
        }
    }
}
