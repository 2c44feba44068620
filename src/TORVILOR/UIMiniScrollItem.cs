using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.U2D;
using UnityEngine.UI;

namespace TORVILOR
{
    /// <summary>
    /// One tile of a scroll list (ScrollContainer or ScrollLayer). It shows the row's icon and its
    /// state (New, Normal, Selected, Lock, GetFree, Gift...), turns touches into the list's events
    /// (touch begin/end, click, drag-out, moving, move-end, return-back) and calls the hooks that
    /// the item classes override. The item prefab ("UI/Prefabs/scrollItem") has the icon as child
    /// 0 ("Icon", the part that is dragged out), and may have "Back", "CloneIcon", "NewParticle"
    /// and the state marks "Selected", "Lock", "GetFree", "Gift", "New" as children.
    /// </summary>
    public class UIMiniScrollItem : UIScrollItem, IPointerDownHandler, IPointerUpHandler
    {
        public enum ItemState
        {
            New,
            Normal,
            Selected,
            GetFree,
            Lock,
            Costed,
            Gift,
            Unlock,
            NoneLock,
        }

        public delegate void EventNormal(UIMiniScrollItem sender);
        public delegate void EventMoving(UIMiniScrollItem sender, Vector3 collisionPos);
        public delegate bool EventCollision(UIMiniScrollItem sender, PointerEventData eventData);

        public event EventNormal OnTouchBegin;
        public event EventNormal OnTouchEnd;
        public event EventNormal OnClick;
        public event EventNormal OnDragOut;
        public event EventMoving OnMoving;
        public event EventCollision OnMovingData;
        public event EventCollision OnMoveEnd;
        public event EventNormal OnReturnBack;

        public Image mIcon;
        public Image mBack;
        public Image mCloneIcon;
        public GameObject mNewParticle;
        protected GameObject mSelectedMark;
        protected GameObject mLockMark;
        protected GameObject mGetFreeMark;
        protected GameObject mGiftMark;
        protected GameObject mNewMark;

        /// <summary>
        /// The list that holds this item (the nearest ScrollBase above it).
        /// </summary>
        public ScrollBase mScrollContainer;

        /// <summary>
        /// Position of the item in its list, in row order.
        /// </summary>
        public int index;
        public bool isLockState;
        public bool isNeedBack;
        public bool mIsMoved;
        public bool isPlayedOpneGift;

        protected ItemState mCurState = ItemState.Normal;
        protected bool mIsDragOut;
        bool mDragged;
        bool mForwardingScroll;
        bool mRestoreScrollForward;
        Vector3 mDragStartLocalPos;

        public ItemState CurState
        {
            get
            {
                return mCurState;
            }
            set
            {
                // Only a change redraws, as ScrollTypeBox does, so the refresh every second does
                // not replay the marks.
                if (mCurState != value)
                {
                    mCurState = value;
                    OnRefresh();
                }
            }
        }

        /// <summary>
        /// The reward-video key that unlocks this item.
        /// </summary>
        public virtual string GetFreeKey
        {
            get
            {
                return "ScrollItem_GetFree_" + itemData.key;
            }
        }

        public bool canMultipleChoice
        {
            get
            {
                return itemData != null && itemData.CanMultipleChoice;
            }
        }

        /// <summary>
        /// True once this gift item's open animation has been played (kept in the save).
        /// </summary>
        public bool IsOpenGift
        {
            get
            {
                return MonoSingleton<GameProgressData>.Instance.IsOpenGift(itemData.key);
            }
        }

        #region Set up
        protected override void OnAwake()
        {
            base.OnAwake();
            if (dragChild != null)
            {
                mIcon = dragChild.GetComponent<Image>();
            }
            if (mIcon == null)
            {
                mIcon = gameObject.FindComponent<Image>("Icon");
            }
            mBack = gameObject.FindComponent<Image>("Back");
            mCloneIcon = gameObject.FindComponent<Image>("CloneIcon");
            mNewParticle = FindChild("NewParticle");
            mSelectedMark = FindChild("Selected");
            mLockMark = FindChild("Lock");
            mGetFreeMark = FindChild("GetFree");
            mGiftMark = FindChild("Gift");
            mNewMark = FindChild("New");
            if (mCloneIcon != null)
            {
                mCloneIcon.gameObject.SetActive(false);
            }
            GameObject root = GameObject.Find("UI Root");
            if (root != null)
            {
                uiRoot = root.GetComponent<Canvas>();
                rootRectTransform = root.GetComponent<RectTransform>();
            }
        }

        protected override void OnStart()
        {
            base.OnStart();
            mScrollContainer = GetComponentInParent<ScrollBase>();
            SetItem();
            OnRefresh();
        }

        /// <summary>
        /// Shows the row's icon from the atlas of its list's container type (the "MakeUp" atlas
        /// for an "Eyebrow" row); a row without a list type uses the atlas named after its Type.
        /// </summary>
        protected virtual void SetItem()
        {
            if (itemData == null)
            {
                return;
            }
            ScrollTypeTemplate typeTem = ScrollTypeTemplate.Tem(itemData.Type);
            string atlasName = typeTem != null ? typeTem.Type : itemData.Type;
            SpriteAtlas atlas = GameUtils.GetAtlasByType(atlasName);
            Sprite sprite = atlas != null ? atlas.GetSprite(itemData.Icon) : null;
            if (mIcon != null)
            {
                mIcon.sprite = sprite;
                mIcon.SetNativeSize();
            }
            if (mCloneIcon != null)
            {
                mCloneIcon.sprite = sprite;
                mCloneIcon.SetNativeSize();
            }
        }

        public void RefreshItem()
        {
            OnRefresh();
        }

        /// <summary>
        /// Shows the mark of the current state and hides the others.
        /// </summary>
        protected virtual void OnRefresh()
        {
            SetMark(mSelectedMark, mCurState == ItemState.Selected);
            SetMark(mLockMark, mCurState == ItemState.Lock);
            SetMark(mGetFreeMark, mCurState == ItemState.GetFree);
            SetMark(mGiftMark, mCurState == ItemState.Gift);
            SetMark(mNewMark, mCurState == ItemState.New);
            SetMark(mNewParticle, mCurState == ItemState.New);
        }
        #endregion

        #region Touch
        public void OnPointerDown(PointerEventData eventData)
        {
            if (!isMultiTouch && eventData.pointerId > 0)
            {
                return;
            }
            mDragged = false;
            if (OnTouchBegin != null)
            {
                OnTouchBegin(this);
            }
            OnTouchBeginEvent(this);
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            if (!isMultiTouch && eventData.pointerId > 0)
            {
                return;
            }
            if (OnTouchEnd != null)
            {
                OnTouchEnd(this);
            }
            OnTouchEndEvent(this);
        }

        /// <summary>
        /// A press that became a drag is not a click.
        /// </summary>
        protected override void OnClickEvent(PointerEventData eventData)
        {
            if (mDragged)
            {
                return;
            }
            if (OnClick != null)
            {
                OnClick(this);
            }
            OnClickItemkEvent(this);
        }

        /// <summary>
        /// A drag along the list (within angle degrees of moveThresholdEXC) scrolls it; any other
        /// drag pulls the icon out of the list when the row can be dragged.
        /// </summary>
        protected override void OnBeginDragEvent(PointerEventData eventData)
        {
            mDragged = true;
            mIsMoved = true;
            Vector2 move = eventData.position - eventData.pressPosition;
            if (move.sqrMagnitude < 0.0001f)
            {
                move = eventData.delta;
            }
            float a = Vector3.Angle(new Vector3(move.x, move.y, 0f), moveThresholdEXC);
            bool alongList = a < angle || a > 180f - angle;
            if (!alongList && itemData != null && itemData.CanDrag && dragChild != null)
            {
                BeginDragOut(eventData);
            }
            else if (!mCanWhenDragItemUpdateScrollView && mScrollView != null)
            {
                mForwardingScroll = true;
                mScrollView.OnBeginDrag(eventData);
            }
        }

        protected override void OnDragEvent(PointerEventData eventData)
        {
            if (mIsDragOut)
            {
                MoveDragChild(eventData);
            }
            else if (mForwardingScroll)
            {
                mScrollView.OnDrag(eventData);
            }
        }

        protected override void OnEndDragEvent(PointerEventData eventData)
        {
            if (mIsDragOut)
            {
                // Every handler returns whether it took the drop; the icon goes back either way.
                if (OnMoveEnd != null)
                {
                    OnMoveEnd(this, eventData);
                }
                OnMoveEndEvent(this, eventData);
                ReturnBack();
            }
            else if (mForwardingScroll)
            {
                mForwardingScroll = false;
                mScrollView.OnEndDrag(eventData);
            }
        }

        protected void BeginDragOut(PointerEventData eventData)
        {
            mIsDragOut = true;
            // While the icon is out the list must not scroll: the drag it was given is ended here
            // and forwarding stays off until the icon is back.
            if (mCanWhenDragItemUpdateScrollView && mScrollView != null)
            {
                mScrollView.OnEndDrag(eventData);
                mCanWhenDragItemUpdateScrollView = false;
                mRestoreScrollForward = true;
            }
            mDragStartLocalPos = dragChild.localPosition;
            OnDragOutIconChange();
            if (OnDragOut != null)
            {
                OnDragOut(this);
            }
            OnDragOutEvent(this);
            MoveDragChild(eventData);
        }

        /// <summary>
        /// Puts the icon under the pointer and reports where its "Collision" point (or the icon
        /// itself) now is.
        /// </summary>
        protected void MoveDragChild(PointerEventData eventData)
        {
            RectTransform plane = rootRectTransform != null ? rootRectTransform : dragChild.parent as RectTransform;
            Camera cam = uiRoot != null ? uiRoot.worldCamera : null;
            Vector3 world;
            if (plane != null && RectTransformUtility.ScreenPointToWorldPointInRectangle(plane, eventData.position, cam, out world))
            {
                dragChild.position = world;
            }
            GameObject collision = dragChild.gameObject.FindGameObjectByNameInAllChildren("Collision");
            Vector3 collisionPos = collision != null ? collision.transform.position : dragChild.position;
            if (OnMoving != null)
            {
                OnMoving(this, collisionPos);
            }
            OnMovingEvent(this, collisionPos);
            if (OnMovingData != null)
            {
                OnMovingData(this, eventData);
            }
        }

        protected void ReturnBack()
        {
            dragChild.localPosition = mDragStartLocalPos;
            mIsDragOut = false;
            if (mRestoreScrollForward)
            {
                mRestoreScrollForward = false;
                mCanWhenDragItemUpdateScrollView = true;
            }
            OnDragEndIconChange();
            if (OnReturnBack != null)
            {
                OnReturnBack(this);
            }
            OnReturnBackEvent(this);
        }
        #endregion

        #region Hooks for the item classes
        protected virtual void OnTouchBeginEvent(UIMiniScrollItem item)
        {
        }

        protected virtual void OnTouchEndEvent(UIMiniScrollItem item)
        {
        }

        /// <summary>
        /// The common click: a free row (New, Normal) becomes the list's current item of its
        /// type, a Selected row gets its second-click handling, GetFree plays the reward video,
        /// Lock opens the store for the row's pack, Gift explains the sign-in gift.
        /// </summary>
        protected virtual void OnClickItemkEvent(UIMiniScrollItem item)
        {
            if (mScrollContainer == null)
            {
                return;
            }
            if (mScrollContainer.CanTouchItem)
            {
                switch (CurState)
                {
                    case ItemState.New:
                    case ItemState.Normal:
                    case ItemState.Unlock:
                    case ItemState.NoneLock:
                        if (CurState == ItemState.New)
                        {
                            Common.ShowParticles("Particles/general/gfx101_unlock", item.gameObject, -1, false);
                        }
                        OnClickNormalItemEvent(item);
                        mScrollContainer.mCurItemByTypeDic[item.itemData.Type] = item;
                        break;
                    case ItemState.Selected:
                        OnClickSelectedItemEvent(item);
                        mScrollContainer.mCurItemByTypeDic[item.itemData.Type] = item;
                        break;
                    case ItemState.GetFree:
                        item.isLockState = true;
                        WJUtils.PlayGetFreeRewardVideo(GetFreeKey, true);
                        break;
                    case ItemState.Lock:
                        Store.ShowMainStore(itemData.key, itemData.LockType);
                        WJUtils.UmengEvent("ItemsIn", new string[] { "ItemsIn_" });
                        break;
                    case ItemState.Costed:
                        break;
                    case ItemState.Gift:
                        GameObject pbase = GameObject.Find("PBase");
                        PopGiftHintDialog(pbase != null ? pbase.GetComponent<PBase>() : null, GameObject.Find("UI Root"));
                        break;
                }
                mScrollContainer.DelayEnableTouchItem();
            }
            mScrollContainer.RefreshCurScrollList();
        }

        protected virtual void OnClickNormalItemEvent(UIMiniScrollItem item)
        {
        }

        protected virtual void OnClickSelectedItemEvent(UIMiniScrollItem item)
        {
        }

        protected virtual void OnDragOutEvent(UIMiniScrollItem item)
        {
        }

        protected virtual void OnMovingEvent(UIMiniScrollItem item, Vector3 collisionPos)
        {
        }

        protected virtual bool OnMoveEndEvent(UIMiniScrollItem item, PointerEventData eventData)
        {
            return false;
        }

        protected virtual void OnReturnBackEvent(UIMiniScrollItem item)
        {
        }

        protected virtual void OnDragOutIconChange()
        {
        }

        protected virtual void OnDragEndIconChange()
        {
        }

        /// <summary>
        /// The key of the list's current item of this row's type, or empty when there is none.
        /// </summary>
        public virtual string OnQueryItemEvent(UIMiniScrollItem item)
        {
            UIMiniScrollItem current;
            if (mScrollContainer != null && mScrollContainer.mCurItemByTypeDic.TryGetValue(item.itemData.Type, out current) && current != null)
            {
                return current.itemData.key;
            }
            return string.Empty;
        }
        #endregion

        #region Gift
        /// <summary>
        /// A gift row is won by signing in: the dialog says so.
        /// </summary>
        public void PopGiftHintDialog(PBase scene, GameObject parent)
        {
            HintDialog_onlyclose.CreateDialog(scene, parent, "infor_001");
        }

        /// <summary>
        /// Opens the sign-in gift in the list: once per item, with the unlock effect, and keeps it
        /// opened in the save.
        /// </summary>
        public void PlayOpenGiftAni()
        {
            if (isPlayedOpneGift)
            {
                return;
            }
            isPlayedOpneGift = true;
            MonoSingleton<GameProgressData>.Instance.SetOpenGift(itemData.key, true);
            Common.ShowParticles("Particles/general/gfx101_unlock", mIcon != null ? mIcon.gameObject : gameObject, 2.0f, false);
            Common.PlaySoundEffect("general:011");
            if (mScrollContainer != null)
            {
                mScrollContainer.RefreshCurScrollList();
            }
        }
        #endregion

        #region Helpers
        GameObject FindChild(string name)
        {
            return gameObject.FindGameObjectByNameInAllChildren(name);
        }

        static void SetMark(GameObject mark, bool show)
        {
            if (mark != null && mark.activeSelf != show)
            {
                mark.SetActive(show);
            }
        }
        #endregion
    }
}
