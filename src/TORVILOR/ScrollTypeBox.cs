/*
 * A category tab button in a Unity UI scroll strip. Each box builds its own item scroll view under
 * the container's item list and shows one of five visual states. Clicks are routed by state to
 * selection, a reward video or the store. Drags are passed to the enclosing ScrollRect so the
 * strip still scrolls, and a drag in progress blocks the click. Selecting a box clears the flag on
 * its siblings, but visuals and the item view's fade only update through OnRefresh when
 * CurTypeBoxState changes. GenerateTypeBox must assign the type, container and template before
 * Start reads them.
 */
using UnityEngine;
using UnityEngine.UI;

using System;

using DG.Tweening;
using Spine;
using Spine.Unity;
using UnityEngine.Playables;

namespace TORVILOR
{
    public class ScrollTypeBox : MonoBehaviour
    {
        protected Vector3 mLastTouchPos = Vector3.zero;
        protected Vector2 mDragValue = Vector2.zero;

        public float moveMinDistance = 25f;

        public Image mNormalBtn;
        public Image mSelectedButton;
        public Image mGetFree;
        public Image mNew;
        public Image mLock;
        /// <summary>
        /// Names the generated item view and selects the template in GenerateTypeBox.
        /// </summary>
        public string mScrollItemType;
        public ScrollRect mScrollRect;
        public bool IsChoosed;

        protected bool mIsMoved;

        protected bool mIsClick;

        [SerializeField]
        protected bool mIsSelected;

        public delegate void EventScrollType(ScrollTypeBox sender);

        public event EventScrollType OnClick;

        /// <summary>
        /// The setter does nothing unless the value changes. Setting it true clears every other
        /// ScrollTypeBox under the same parent, for example A, B and C with B selected: A = true
        /// sets B false, while C is already false so its setter does nothing. It never calls
        /// OnRefresh, so visuals and the item view fade wait for the next state change.
        /// </summary>
        public bool IsSelected
        {
            set
            {
                if (mIsSelected != value)
                {
                    mIsSelected = value;
                    if (mIsSelected == true)
                    {
                        var selfboxes = QueryTypesInParent();
                        if (selfboxes != null)
                        {
                            for (int i = 0; i < selfboxes.Length; i++)
                            {
                                if (selfboxes[i] != this)
                                {
                                    selfboxes[i].IsSelected = false;
                                }
                            }
                        }

                    }
                }
            }
            get
            {
                return mIsSelected;
            }
        }

        [SerializeField] 
        protected E_TypeBoxState mCurTypeBoxState = E_TypeBoxState.Normal;
        /// <summary>
        /// OnRefresh runs only on an actual change, so assigning the current state again does not
        /// restart animations or fades.
        /// </summary>
        public E_TypeBoxState CurTypeBoxState
        {
            set
            {
                if (mCurTypeBoxState != value)
                {
                    mCurTypeBoxState = value;
                    OnRefresh();
                }
            }
            get
            {
                return mCurTypeBoxState;
            }
        }

        //创建要展示的item的容器，默认故装试衣间，用于保存info
        [SerializeField]
        protected string path = "UI/Prefabs/DressScrollView";

        /// <summary>
        /// Supplies the icon sprite names, the key used for the reward key and store, and LockType.
        /// </summary>
        public ScrollTypeTemplate mTemplate;

        protected TimelineManager mNewTimelineManager;
        protected ScrollRect mScrollView;
        protected GameObject itemList;


        /// <summary>
        /// Set by GenerateTypeBox. Start reads its container type to pick the atlas, and clicks
        /// call its RefreshCurTypeBox.
        /// </summary>
        protected ScrollContainer mScrollContainer;
        /// <summary>
        /// True from begin-drag until end-drag. While it is set, OnClickTypeBox ignores clicks.
        /// </summary>
        protected bool isDraged = false;

        protected Transform rootparent;
        protected Canvas uiRoot;
        public RectTransform rootRectTransform;

        public enum E_TypeBoxState
        {
            New, //显示new
            Normal, // 显示normalbutton
            Selected,
            GetFree,
            Lock,
        }

        /// <summary>
        /// For an active prefab, Awake runs inside the instantiate call, before these fields are
        /// assigned. Awake therefore only wires children and events, while Start, which runs later,
        /// uses the type, container and template.
        /// </summary>
        public static ScrollTypeBox GenerateTypeBox(string _scrollType, GameObject parent, ScrollContainer _scrollContainer)
        {
            ScrollTypeBox typeBox;
            var obj = WJUtils.InstantiatePrefab("UI/Prefabs/scrollType", parent);
            typeBox = obj.GetComponent<ScrollTypeBox>();
            typeBox.mScrollItemType = _scrollType;
            typeBox.mScrollContainer = _scrollContainer;
            typeBox.mTemplate = ScrollTypeTemplate.Tem(_scrollType);
            return typeBox;
        }


        //给button，dress，color等所有都自己的box添加事件（触碰与点击事件）
        protected EventTriggerListener listener;

        public EventTriggerListener Listener
        {
            get
            {
                return listener;
            }
        }

        void Awake()
        {
            // Requires a scene object named "UI Root" with a Canvas, or this line throws.
            uiRoot = GameObject.Find("UI Root").GetComponent<Canvas>();
            mNormalBtn = WJUtils.FindComponent<Image>(gameObject, "Normal");
            mSelectedButton = WJUtils.FindComponent<Image>(gameObject, "Selected");
            mGetFree = WJUtils.FindComponent<Image>(gameObject, "GetFree");
            mNew = WJUtils.FindComponent<Image>(gameObject, "New");
            mLock = WJUtils.FindComponent<Image>(gameObject, "Lock");

            // The New image must carry a TimelineManager, because OnRefresh plays its timelines
            // for the New state.
            mNewTimelineManager = mNew.GetComponent<TimelineManager>();

            // Assumes the ScrollRect sits exactly three levels above this box. Drag events are
            // forwarded to it.
            mScrollView = transform.parent.parent.parent.GetComponent<ScrollRect>();
            listener = EventTriggerListener.Get(gameObject);
            listener.onClick += OnClickTypeBox;
            listener.onBeginDrag += OnBeginDrag;
            listener.onDrag += OnDrag;
            listener.onEndDrag += OnEndDrag;
        }

        void Start()
        {
            // Reads the item list from the ScrollContainer four levels up in the hierarchy, not
            // from mScrollContainer. Both are expected to be the same container.
            itemList = transform.parent.parent.parent.parent.GetComponent<ScrollContainer>().mItemList;

            string atlasname = string.Empty;
            // TakePhoto has no atlas of its own and reuses the PhotoShop atlas. Every other
            // container type uses the atlas named after itself.
            if (mScrollContainer.mScrollContainerType == ScrollBase.ScrollContainerType.TakePhoto)
            {
                atlasname = ScrollBase.ScrollContainerType.PhotoShop.ToString();
            }
            else
            {
                atlasname = mScrollContainer.mScrollContainerType.ToString();
            }


            var normalImage = WJUtils.FindComponent<Image>(mNormalBtn.gameObject, "Icon");
            normalImage.sprite = GameUtils.GetAtlasByType(atlasname).GetSprite(mTemplate.NormalIcon);
            normalImage.SetNativeSize();

            var selectedImage = WJUtils.FindComponent<Image>(mSelectedButton.gameObject, "Icon");
            selectedImage.sprite = GameUtils.GetAtlasByType(atlasname).GetSprite(mTemplate.SelectedIcon);
            selectedImage.SetNativeSize();

            // The item view is created before the first OnRefresh so mScrollRect exists and its
            // initial fade and raycast state get applied.
            CreateScrollItemView();

            OnRefresh();
        }

        /// <summary>
        /// GetComponentsInChildren also returns this box, and nested boxes if any. The IsSelected
        /// setter skips this box by reference.
        /// </summary>
        protected ScrollTypeBox[] QueryTypesInParent()
        {
            return transform.parent.gameObject.GetComponentsInChildren<ScrollTypeBox>();
        }

        /// <summary>
        /// Forwarding keeps the strip scrollable even though this box's listener takes the pointer
        /// events.
        /// </summary>
        protected void OnBeginDrag(GameObject sender, UnityEngine.EventSystems.PointerEventData eventData)
        {
            mScrollView.OnBeginDrag(eventData);
            isDraged = true;
        }

        protected void OnDrag(GameObject sender, UnityEngine.EventSystems.PointerEventData eventData)
        {
            mScrollView.OnDrag(eventData);
            isDraged = true;
        }

        protected void OnEndDrag(GameObject sender, UnityEngine.EventSystems.PointerEventData eventData)
        {
            mScrollView.OnEndDrag(eventData);
            // Clearing the flag here lets later clicks through once the drag ends.
            isDraged = false;
        }

        /// <summary>
        /// New and Normal notify listeners, select this box, refresh the container and play a
        /// sound. Selected only notifies and refreshes. GetFree starts a reward video keyed by
        /// GetFreeKey. Lock opens the store for this template.
        /// </summary>
        protected void OnClickTypeBox(GameObject sender, UnityEngine.EventSystems.PointerEventData eventData)
        {
            if (!isDraged)
            {
                switch (CurTypeBoxState)
                {
                    case E_TypeBoxState.New:
                    case E_TypeBoxState.Normal:
                        if (OnClick != null)
                        {
                            // Handlers run before IsSelected changes, so they still see the
                            // previous selection.
                            OnClick(this);
                        }
                        IsSelected = true;
                        mScrollContainer.RefreshCurTypeBox(); 
                        Common.PlaySoundEffect("general:004"); 
                        break;
                    case E_TypeBoxState.Selected:
                        if (OnClick != null)
                        {
                            OnClick(this);
                        }
                        mScrollContainer.RefreshCurTypeBox();
                        break;
                    case E_TypeBoxState.GetFree:
                        WJUtils.PlayGetFreeRewardVideo(GetFreeKey, true);
                        break;
                    case E_TypeBoxState.Lock:
                        Store.ShowMainStore(mTemplate.key, mTemplate.LockType);
                        break;
                }
            }
        }


        /// <summary>
        /// For a template key "abc" this yields "ScrollType_GetFree_abc".
        /// </summary>
        public string GetFreeKey
        {
            get
            {
                return "ScrollType_GetFree_" + mTemplate.key;
            }
        }

        /// <summary>
        /// Stops running actions on the selected image and collapses it to zero scale. It then runs
        /// a 0.8 s action whose callback gets the elapsed time and sets x and y scale through
        /// DampMotion with different parameters.
        /// </summary>
        protected void ButtonQAni()
        {
            WJAction.stopAllAction(mSelectedButton.gameObject);
            mSelectedButton.transform.localScale = Vector3.zero;
            var action1 = WJAction.runAction(mSelectedButton.gameObject, (time) =>
             {
                 var targetx = GameUtils.DampMotion(time, .309f);
                 var targety = GameUtils.DampMotion(time, .204f);
                 mSelectedButton.transform.localScale = new Vector3(targetx, targety, 1f);
             }, .8f, 0);
        }

        /// <summary>
        /// For a scroll type "Hair", the view is named "HairScrollView". If the prefab root has no
        /// ScrollRect, mScrollRect stays null and OnRefresh skips the fade.
        /// </summary>
        protected void CreateScrollItemView()
        {
            //创建展示item view容器go, mScrollItemType是传进来的itemInfo type
            var itemViewGO = WJUtils.InstantiatePrefab(path, itemList);

            itemViewGO.name = mScrollItemType + "ScrollView";

            mScrollRect = itemViewGO.GetComponent<ScrollRect>();

        }


        /// <summary>
        /// Shows the element.
        /// </summary>
        /// <param name="element">Element.</param>
        protected void ShowElement(GameObject element)
        {
            // Only acts when the element turns active, so elements already shown keep their
            // current scale. Elements whose name contains "Selected" restart from zero scale with
            // a 1 s scale action, and any earlier action on them is stopped first.
            if (element.gameObject.activeSelf == false)
            {
                element.gameObject.SetActive(true);
                if (element.gameObject.name.Contains("Selected"))
                {

                    element.transform.localScale = Vector3.zero;
                    WJAction.stopAllAction(element.gameObject);
                    var action1 = WJAction.runAction(element.gameObject, (time) =>
                    {
                        var targetx = GameUtils.DampMotion(time, .309f);
                        var targety = GameUtils.DampMotion(time, .204f);
                        element.transform.localScale = new Vector3(targetx, targety, 1f);
                    }, 1f);
                }
            }
        }


        /// <summary>
        /// Hides the element.
        /// </summary>
        /// <param name="element">Element.</param>
        protected void HideElement(GameObject element)
        {
            // Tolerates a null element and skips objects that are already inactive.
            if (element != null && element.gameObject.activeSelf == true)
            {
                element.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Each state hides the other overlays and shows its own. The normal button stays visible
        /// in every state except Selected. New plays New_Timeline_1 with Hold, then loops
        /// New_Timeline_3 when the first finishes.
        /// </summary>
        protected void OnRefresh()
        {
            switch (CurTypeBoxState)
            {
                case E_TypeBoxState.New:
                    HideElement(mGetFree.gameObject);
                    HideElement(mSelectedButton.gameObject);
                    HideElement(mLock.gameObject);
                    ShowElement(mNew.gameObject);
                    ShowElement(mNormalBtn.gameObject);
                    mNewTimelineManager.PlayTimeline("New_Timeline_1", aa =>
                    {
                        mNewTimelineManager.PlayTimeline("New_Timeline_3", null, DirectorWrapMode.Loop);
                    }, DirectorWrapMode.Hold);
                    break;
                case E_TypeBoxState.Normal:
                    HideElement(mGetFree.gameObject);
                    HideElement(mSelectedButton.gameObject);
                    HideElement(mNew.gameObject);
                    HideElement(mLock.gameObject);
                    ShowElement(mNormalBtn.gameObject);
                    break;
                case E_TypeBoxState.Selected:
                    HideElement(mGetFree.gameObject);
                    HideElement(mNormalBtn.gameObject);
                    HideElement(mNew.gameObject);
                    HideElement(mLock.gameObject);
                    ShowElement(mSelectedButton.gameObject);
                    break;
                case E_TypeBoxState.GetFree:
                    HideElement(mNew.gameObject);
                    HideElement(mSelectedButton.gameObject);
                    HideElement(mLock.gameObject);
                    ShowElement(mGetFree.gameObject);
                    ShowElement(mNormalBtn.gameObject);
                    break;
                case E_TypeBoxState.Lock:
                    HideElement(mNew.gameObject);
                    HideElement(mSelectedButton.gameObject);
                    HideElement(mGetFree.gameObject);
                    ShowElement(mNormalBtn.gameObject);
                    ShowElement(mLock.gameObject);
                    break;
            }
            // The fade follows mIsSelected, not the visual state. The view must have a
            // CanvasGroup, whose reference also serves as the tween id.
            if (mScrollRect)
            {
                if (mIsSelected)
                {
                    // Killing tweens by that id stops an unfinished opposite fade from fighting
                    // the new one.
                    DOTween.Kill(mScrollRect.gameObject.GetComponent<CanvasGroup>());
                    // When alpha is already 1, no tween starts and Content is not switched here,
                    // but raycast blocking is still set below.
                    if (mScrollRect.gameObject.GetComponent<CanvasGroup>().alpha != 1)
                    {
                        DOTween.To(() => mScrollRect.gameObject.GetComponent<CanvasGroup>().alpha,
                            alpha => mScrollRect.gameObject.GetComponent<CanvasGroup>().alpha = alpha, 1f, .1f)
                            .SetId(mScrollRect.gameObject.GetComponent<CanvasGroup>())
                            .OnStart(() =>
                            {
                                // Content is switched on as the fade-in starts, so items are
                                // present while they become visible.
                                var content = WJUtils.FindGameObjectByNameInAllChildren(mScrollRect.gameObject, "Content");
                                content.gameObject.SetActive(true);
                            });
                    }
                    // Raycast blocking is set at once, without waiting for the 0.1 s fade.
                    mScrollRect.gameObject.GetComponent<CanvasGroup>().blocksRaycasts = true;
                }
                else
                {
                    DOTween.Kill(mScrollRect.gameObject.GetComponent<CanvasGroup>());
                    if (mScrollRect.gameObject.GetComponent<CanvasGroup>().alpha != 0)
                    {
                        DOTween.To(() => mScrollRect.gameObject.GetComponent<CanvasGroup>().alpha,
                            alpha => mScrollRect.gameObject.GetComponent<CanvasGroup>().alpha = alpha, 0f, .1f)
                            .SetId(mScrollRect.gameObject.GetComponent<CanvasGroup>())
                            .OnComplete(() =>
                            {
                                // Content is switched off only after the fade-out completes, so
                                // the items stay visible while alpha drops to 0.
                                var content = WJUtils.FindGameObjectByNameInAllChildren(mScrollRect.gameObject, "Content");
                                content.gameObject.SetActive(false);
                            });
                    }
                    // The fading-out view stops taking input at once, so taps pass through during
                    // the fade.
                    mScrollRect.gameObject.GetComponent<CanvasGroup>().blocksRaycasts = false;

                }

            }

        }

    }
}
