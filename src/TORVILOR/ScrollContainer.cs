/*
 * Drives a two-level scrolling picker: a row of tabs for one container type, each tab owning its
 * own scroll list of items built from item templates, plus a panel that slides in and out under an
 * arrow button. SuperAwake loads the tab and item template tables, subscribes to reward-video,
 * purchase and store-close notifications and finds the panel parts. SuperStart then starts a
 * coroutine that creates the tab boxes one at a time, each starting its own coroutine that builds
 * its item list, and finally selects an initial tab. Tab and item states (Selected, Lock, GetFree,
 * Gift, New, Normal) are worked out again from template lock flags, purchase checks, gift progress
 * and new-marks every second and after each notification. Created boxes and item lists are cached
 * in dictionaries and reactivated rather than rebuilt when the container type is switched back.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace TORVILOR
{
    /// <summary>
    /// 滚动栏类
    /// </summary>
    public class ScrollContainer : ScrollBase
    {
        /// <summary>
        /// ScrollContainer 状态标记
        /// </summary>
        public enum ScrollState
        {
            /// <summary>
            /// Show and Hide are written at the start of Show() and Hide(), before their tweens
            /// finish; this class never assigns None, and neither branch of OnClickTakeBackBtn runs
            /// for it.
            /// </summary>
            None = 0,
            Show = 1,
            Hide = 2,
        }

        /// <summary>
        /// 滚动栏信息
        /// </summary>
        private Dictionary<string, ScrollItemTemplate> allData;

        /// <summary>
        /// 滚动栏类型
        /// </summary>
        private Dictionary<string, ScrollTypeTemplate> allTypeData;

        /// <summary>
        /// 滚动栏所有类型Toggle按钮
        /// </summary>
        [SerializeField]
        public Dictionary<string, ScrollTypeBox> mLocationTypeBoxs;

        /// <summary>
        /// 滚动栏Item列表
        /// </summary>
        [SerializeField]
        protected Dictionary<string, List<UIMiniScrollItem>> mLocationScrollItem = new Dictionary<string, List<UIMiniScrollItem>>();
        /// <summary>
        /// Maps each tab key to its item components in template order, each with a matching index
        /// value; an entry is added once, when that tab's list is built, and is kept across
        /// container-type switches, so lookups by a tab key fail until that tab's build coroutine
        /// has stored its list.
        /// </summary>
        public Dictionary<string, List<UIMiniScrollItem>> LocationScrollItem { get { return mLocationScrollItem; } }

        /// <summary>
        /// Cache keyed by container type name (the enum's ToString) holding that type's tab boxes
        /// in creation order; FadeCreateType reuses an entry instead of instantiating again, and
        /// GetIndexInmLocationScrollTypeBoxs and ResetTypeBoxState read it.
        /// </summary>
        protected Dictionary<string, List<ScrollTypeBox>> mLocationScrollTypeBoxs = new Dictionary<string, List<ScrollTypeBox>>();
        /// <summary>
        /// Key of the selected tab; an empty string means none is selected yet, and
        /// RefreshCurScrollList then does nothing. OnClickTypeBtn compares against it to ignore a
        /// click on the tab that is already selected.
        /// </summary>
        public string mCurItemType = String.Empty;

        /// <summary>
        /// Found by name under this object in InitScrollContainer; DestoryScrollView only
        /// deactivates its children and does not destroy them.
        /// </summary>
        public GameObject mItemList;
        public ScrollRect mTypeScrollRect;

        public GameObject mTakeBackBtn;
        [Header("ScrollContainer 显示的位置")]
        public DoTweenParam mScrollInAni;
        [Header("ScrollContainer 隐藏的位置")]
        public DoTweenParam mScrollOutAni;
        /// <summary>
        /// Shared anchor objects under UI Root; they are found by name or created once, so several
        /// containers in one scene use the same pair.
        /// </summary>
        public GameObject showPosGo;
        public GameObject hidePosGo;
        public Button arrow_show;
        public Button arrow_hide;
        /// <summary>
        /// Touch blocker whose raycast-target image sits on a canvas sorted above UI Root; it is
        /// active from the start of Hide until a Show tween completes, so taps on the hidden or
        /// moving panel land on it.
        /// </summary>
        protected GameObject mTouchBackCollider;

        /// <summary>
        /// Item event hooks that SetScript wires to every created item; each is checked for null
        /// before it is called, so leaving one unset simply drops that event.
        /// </summary>
        public UIMiniScrollItem.EventNormal OnItemTouchBegin;
        public UIMiniScrollItem.EventNormal OnItemTouchEnd;
        public UIMiniScrollItem.EventNormal OnItemClick;
        public UIMiniScrollItem.EventNormal OnItemDragOut;
        public UIMiniScrollItem.EventMoving OnItemDragMove;
        public UIMiniScrollItem.EventCollision OnItemMoveEnd;
        public UIMiniScrollItem.EventNormal OnItemBack;
        /// <summary>
        /// Asked by ResetItemState for the in-use item key of a tab; with no handler the key stays
        /// empty.
        /// </summary>
        public event QueryScrollItemKeyByType OnQueryItem;
        public event ClickTakeBackBtn OnClickBtnShow;
        public event ClickTakeBackBtn OnClickBtnHide;
        public event Action<ScrollTypeBox> OnTypeChange;

        /// <summary>
        /// 查询回调（滚动栏 类型）
        /// </summary>
        public delegate string QueryScrollItemKeyByType(string type);

        /// <summary>
        /// Objects in this list lose their UIScrollItem component and are deactivated by
        /// HideCacheItem, on destroy and on a container-type reset.
        /// </summary>
        List<GameObject> itemCache = new List<GameObject>();

        public delegate void ClickTakeBackBtn(ED_Void callback, float delay);
        public delegate void EventType(ScrollTypeBox sender);

        [SerializeField]
        protected string mItemPrefabPath = string.Empty;
        /// <summary>
        /// Get-free lock key of the latest rewarded-video unlock, set by OnNotityGetFree. The first
        /// tab or item whose key matches and whose state moves from GetFree to New plays the unlock
        /// effect and clears this key, so the effect plays only once.
        /// </summary>
        protected string mPlayGetFreeKey = string.Empty;

        public ScrollState curState = ScrollState.Show;
        /// <summary>
        /// When true, FadeCreateType selects an initial tab after building the tabs; when false no
        /// tab is selected automatically.
        /// </summary>
        public bool isInitScrollType = true;
        /// <summary>
        /// Gates scrolling: InitScrollType and the delayed MoveComplete in OnClickTypeBtn center
        /// lists only while this is true.
        /// </summary>
        public bool isMoveComplete = true;

        private string useItemKey = string.Empty;

        /// <summary>
        /// Template tables are loaded and game data initialised first because the later setup and
        /// coroutines read them. The three static event subscriptions made here are removed in
        /// SuperDestroy, so a destroyed container no longer gets store or reward callbacks.
        /// </summary>
        protected override void SuperAwake()
        {
            base.SuperAwake();
            allTypeData = ScrollTypeTemplate.Dic();
            allData = ScrollItemTemplate.Dic();

            MonoSingleton<GameProgressData>.Instance.InitGameData();
            WJUtils.OnGetFreeRewardVideoCallback += OnNotityGetFree;
            Store.OnStorePurchasedCallback += OnNotityPurchased;
            Store.OnHide += OnNotityStoreClose;

            // The anchors must exist before any tween runs, and InitScrollContainer must find the
            // panel parts before Start builds tabs into mTypeScrollRect.
            InitShowAndHidePosGo();
            InitScrollContainer();
        }

        protected override void SuperStart()
        {
            base.SuperStart();
            // The prefab path is set here, overriding any serialized value. It must be set before
            // InitCheckBoxes, whose coroutine instantiates items from it.
            mItemPrefabPath = "UI/Prefabs/scrollItem";

            InitCheckBoxes(mScrollContainerType);
            InitItems();

            // Both refreshes first run one second after Start and then repeat every second. They
            // are invoked by name, so the method names must stay as they are.
            InvokeRepeating("RefreshCurScrollList", 1.0f, 1.0f);
            InvokeRepeating("RefreshCurTypeBox", 1.0f, 1.0f);
        }

        public void AddOnTypeChangeListener(Action<ScrollTypeBox> _listenner)
        {
            OnTypeChange += _listenner;
        }

        /// <summary>
        /// Unsubscribes the static notifications first, then hides cached items, item lists and tab
        /// boxes, and drops every OnTypeChange listener before the base teardown runs.
        /// </summary>
        protected override void SuperDestroy()
        {
            WJUtils.OnGetFreeRewardVideoCallback -= OnNotityGetFree;
            Store.OnStorePurchasedCallback -= OnNotityPurchased;
            Store.OnHide -= OnNotityStoreClose;

            HideCacheItem();
            DestoryScrollView();
            DestroyScrollType();
            
            OnTypeChange = null;

            base.SuperDestroy();          
        }

        /// <summary>
        /// Destroys only the UIScrollItem component on each cached object and deactivates the
        /// object, leaving the object itself in the scene.
        /// </summary>
        void HideCacheItem()
        {
            for (int i = 0; i < itemCache.Count; i++)
            {
                UIScrollItem scriptItem = itemCache[i].GetComponent<UIScrollItem>();
                if (scriptItem != null)
                {
                    Destroy(scriptItem);                    
                }
                itemCache[i].SetActive(false);
            }
        }

        /// <summary>
        /// Deactivates each direct child of ItemList without destroying it.
        /// </summary>
        void DestoryScrollView()
        {
            for (int i = 0; i < mItemList.transform.childCount; i++)
            {
                mItemList.transform.GetChild(i).gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Deactivates every tab box under the tab scroll view's Content. The boxes stay cached in
        /// mLocationScrollTypeBoxs, which lets FadeCreateType reactivate them later.
        /// </summary>
        void DestroyScrollType()
        {
            Transform content = WJUtils.FindGameObjectByNameInAllChildren(mTypeScrollRect.gameObject, "Content").transform;
            for (int i = 0; i < content.childCount; i++)
            {
                content.GetChild(i).gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Looks up ScrollShowPos and ScrollHidePos under UI Root and instantiates a prefab only
        /// when one is missing. Naming the new object lets the next container's lookup by name find
        /// it instead of creating a duplicate. A GameObject named UI Root must exist in the scene.
        /// </summary>
        protected void InitShowAndHidePosGo()
        {
            GameObject uiRoot = GameObject.Find("UI Root");
            this.showPosGo = WJUtils.FindGameObjectByName(uiRoot, "ScrollShowPos");
            if (showPosGo == null)
            {
                this.showPosGo = WJUtils.InstantiatePrefab("UI/Prefabs/ScrollShowPos", uiRoot.gameObject);
                this.showPosGo.name = "ScrollShowPos";
            }

            this.hidePosGo = WJUtils.FindGameObjectByName(uiRoot, "ScrollHidePos");
            if (hidePosGo == null)
            {
                this.hidePosGo = WJUtils.InstantiatePrefab("UI/Prefabs/ScrollHidePos", uiRoot.gameObject);
                this.hidePosGo.name = "ScrollHidePos";
            }

            mScrollInAni.start = this.hidePosGo.transform;
            mScrollInAni.end = this.showPosGo.transform;
            mScrollOutAni.start = this.showPosGo.transform;
            mScrollOutAni.end = this.hidePosGo.transform;
        }

        /// <summary>
        /// 初始化滚动栏底座
        /// </summary>
        protected virtual void InitScrollContainer()
        {
            // The panel prefab must contain children named ItemList, TypeScrollView, TakeBackBtn
            // (with arrow_show and arrow_hide inside it) and TakeBackCollider, because each lookup
            // result is used directly.
            this.mItemList = WJUtils.FindGameObjectByName(gameObject, "ItemList");
            this.mTypeScrollRect = WJUtils.FindGameObjectByName(gameObject, "TypeScrollView").GetComponent<ScrollRect>();
            this.mTakeBackBtn = WJUtils.FindGameObjectByName(gameObject, "TakeBackBtn");
            arrow_show = WJUtils.FindGameObjectByNameInAllChildren(this.mTakeBackBtn.gameObject, "arrow_show").GetComponent<Button>();
            arrow_hide = WJUtils.FindGameObjectByNameInAllChildren(this.mTakeBackBtn.gameObject, "arrow_hide").GetComponent<Button>();

            this.mTouchBackCollider = WJUtils.FindGameObjectByName(gameObject, "TakeBackCollider");
            this.mTouchBackCollider.GetComponent<Image>().raycastTarget = true;

            // The collider has its own Canvas, moved to x = -217 and placed on UI Root's sorting
            // layer 20 orders above it so it draws over the panel. The added GraphicRaycaster lets
            // that nested canvas receive pointer raycasts.
            Canvas colliderCanvas = this.mTouchBackCollider.GetComponent<Canvas>();
            Canvas uiCanvas = GameObject.Find("UI Root").GetComponent<Canvas>();
            colliderCanvas.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(-217, 0, 0);
            colliderCanvas.sortingLayerName = uiCanvas.sortingLayerName;
            colliderCanvas.sortingOrder = uiCanvas.sortingOrder + 20;
            colliderCanvas.gameObject.AddComponent<GraphicRaycaster>();

            // Clearing the listeners before adding new ones keeps a single handler per arrow if
            // this method runs more than once. Both arrows toggle the panel the same way, through
            // OnClickTakeBackBtn.
            this.arrow_show.onClick.RemoveAllListeners();
            this.arrow_hide.onClick.RemoveAllListeners();

            this.arrow_show.onClick.AddListener(() =>
            {
                this.OnClickTakeBackBtn();
            });
            this.arrow_hide.onClick.AddListener(() =>
            {
                this.OnClickTakeBackBtn();
            });
        }

        /// <summary>
        /// 初始化滚动栏的资源
        /// </summary>
        protected void InitCheckBoxes(ScrollContainerType containerType)
        {
            // A new dictionary replaces the previous container type's tab map, while
            // mLocationScrollTypeBoxs and mLocationScrollItem are kept, so tabs seen before are
            // reused. The boxes are built asynchronously, so mLocationTypeBoxs is still empty when
            // this method returns.
            this.mLocationTypeBoxs = new Dictionary<string, ScrollTypeBox>();
            Debug.Log("滚动栏类型   " + containerType);
            this.CreateScrollType(containerType.ToString());

        }

        protected void InitItems()
        {
            // Clearing the selected key makes RefreshCurScrollList idle until a tab is chosen, and
            // lets OnClickTypeBtn accept any tab, including the one selected before.
            this.mCurItemType = string.Empty;
        }

        /// <summary>
        /// Picks the tab to open. If the current sign-in gift belongs to a tab of this container,
        /// that gift item's tab key is used and, when isMoveComplete, the tab strip is centered on
        /// the box at the same index among mLocationTypeBoxs' values. Otherwise ManPantDress opens
        /// its third key, which needs at least three tabs, and other types open the first key.
        /// </summary>
        public void InitScrollType()
        {
            string type = string.Empty;
            if (GetIndexInmLocationScrollTypeBoxs() != -1)
            {
                type = ScrollItemTemplate.Tem(MonoSingleton<GameProgressData>.Instance.GetCurrentSignInGift()).Type;
                if (isMoveComplete) {
                    CenterOnItem(mTypeScrollRect, mLocationTypeBoxs.Values.ElementAt(GetIndexInmLocationScrollTypeBoxs()).gameObject.GetComponent<RectTransform>());
                }
            }
            else if (mScrollContainerType == ScrollContainerType.ManPantDress)
            {
                type = mLocationTypeBoxs.Keys.ElementAt(2);
            }
            else {
                type = mLocationTypeBoxs.Keys.First();
            }

            SetItemType(type);
        }

        #region ScrollType
        /// <summary>
        /// 通过类型生成滚动栏
        /// </summary>
        protected void CreateScrollType(string type)
        {
            this.StartCoroutine(this.FadeCreateType(type, 0.02f, 0.0f));

        }

        /// <summary>
        /// Builds or reactivates the tabs for one container type. On first use it creates one box
        /// per tab template, pausing after each, hides each box's item list (alpha 0, no raycasts),
        /// hooks its click to OnClickTypeBtn, starts that tab's item coroutine, and caches the list
        /// at the end. On later use it reactivates the cached boxes and works out their item states
        /// again. It then waits once more and selects a tab if isInitScrollType is set.
        /// </summary>
        IEnumerator FadeCreateType(string type, float delayTime, float tiem_step)
        {
            List<ScrollTypeTemplate> data = this.GetTyepDataByType(type);

            UnityEngine.U2D.SpriteAtlas atlas = this.GetAtlasByType(type);
            GameObject typeBoxParent = WJUtils.FindGameObjectByNameInAllChildren(this.mTypeScrollRect.gameObject, "Content");
            Debug.Log("<color=red> 当前滚动栏的类型  </color>" + type);
            foreach (var item in mLocationScrollTypeBoxs.Keys) {
                Debug.Log("<color=red> mLocationScrollTypeBoxs 包含的Key值  </color>" + item);
            }
            if (!this.mLocationScrollTypeBoxs.Keys.Contains(type))
            {
                List<ScrollTypeBox> items = new List<ScrollTypeBox>();
                for (int i = 0; i < data.Count; i++)
                {
                    ScrollTypeBox box = ScrollTypeBox.GenerateTypeBox(data[i].key, typeBoxParent, this);
                    yield return new WaitForSeconds(delayTime);
                    if (box != null)
                    {
                        items.Add(box);
                        // Dictionary.Add throws on a repeated key, so tab keys must be unique
                        // across the type's templates. A null box is skipped and gets no map entry
                        // and no item list.
                        this.mLocationTypeBoxs.Add(data[i].key, box);
                        box.mScrollRect.gameObject.GetComponent<CanvasGroup>().alpha = 0;
                        box.mScrollRect.gameObject.GetComponent<CanvasGroup>().blocksRaycasts = false;
                        box.OnClick += this.OnClickTypeBtn;
                        
                        // Item lists are built by separate coroutines that run alongside the rest
                        // of this one, so callers must not assume a tab's entry in
                        // mLocationScrollItem exists as soon as its box does.
                        StartCoroutine(CreateScrollItem(data[i].key));
                    }

                }
                this.mLocationScrollTypeBoxs.Add(type, items);
            }
            else 
            {
                List<ScrollTypeBox> scrollTypeList = this.mLocationScrollTypeBoxs[type];
                for (int s = 0; s < scrollTypeList.Count; s++) {
                    scrollTypeList[s].gameObject.SetActive(true);
                    scrollTypeList[s].mScrollRect.gameObject.SetActive(true);
                    // Cached boxes go back into the freshly cleared mLocationTypeBoxs; their item
                    // lists already exist, so only their states are worked out again.
                    this.mLocationTypeBoxs.Add(scrollTypeList[s].mScrollItemType, scrollTypeList[s]);
                    this.ResetItemState(scrollTypeList[s].mScrollItemType);
                }
            }
            // This extra pause follows the last tab, before a tab is selected.
            yield return new WaitForSeconds(delayTime);
            if (isInitScrollType)
            {
                InitScrollType();
            }
               
        }
        #endregion

        #region ScrollItem
        /// <summary>
        /// Builds one tab's items, waits 0.1 s, then sets their first states; ResetItemState
        /// returns early until the build has stored the list.
        /// </summary>
        protected IEnumerator CreateScrollItem(string type)
        {
            Debug.Log ("<color=yellow> CreateScrollItem      #########################   </color>" + type);
            yield return this.FadeCreateItem(type, 0.0f, 0.0f);
            yield return new WaitForSeconds(0.1f);
            this.ResetItemState(type);
        }

        /// <summary>
        /// Instantiates the item prefab into the tab's scroll Content once per item template of
        /// that tab. It resets scale and rotation under the new parent, attaches the tab-specific
        /// script through SetScript and records each item's position as index. The list is stored
        /// only after all items exist, and Add throws if the tab already has one, so this runs once
        /// per tab key.
        /// </summary>
        private IEnumerator FadeCreateItem(string type, float delayTime, float time_step)
        {
            List<ScrollItemTemplate> data = this.GetDataByType(type);
            UnityEngine.U2D.SpriteAtlas atlas = this.GetAtlasByType(type);

            yield return new WaitForSeconds(delayTime);
            List<UIMiniScrollItem> items = new List<UIMiniScrollItem>();
            for (int i = 0; i < data.Count; i++)
            {
                ScrollRect scrollRect = this.mLocationTypeBoxs[type].mScrollRect;                
                GameObject contentObj = WJUtils.FindGameObjectByNameInAllChildren(scrollRect.gameObject, "Content");
                GameObject item = WJUtils.InstantiatePrefab(this.mItemPrefabPath, contentObj);

                item.SetActive(true);
                item.transform.localScale = Vector3.one;
                item.transform.localRotation = Quaternion.identity;
                
                this.SetScript(type, item, data[i]);
                
                items.Add(item.GetComponent<UIMiniScrollItem>());
                 item.GetComponent<UIMiniScrollItem>().index = i;
               
            }

            this.mLocationScrollItem.Add(type, items);
        }
        #endregion

        /// <summary>
        /// Switches the container to another type. It hides the current items, lists and tabs,
        /// drops OnTypeChange listeners, then rebuilds the tab map for the new type, reusing cached
        /// boxes if that type was shown before. mCurItemType is cleared, so the next selection
        /// counts as a change.
        /// </summary>
        public void ResetScrollContainerType(ScrollContainerType scrollType)
        {
            HideCacheItem();
            DestoryScrollView();
            DestroyScrollType();

            OnTypeChange = null;
            this.mScrollContainerType = scrollType;
            this.InitCheckBoxes(mScrollContainerType);
            this.InitItems();
        }

        #region Event & Delegate
        public event EventType ClickType;

        /// <summary>
        /// Handles both real tab clicks and SetItemType's programmatic selection. The scroll to the
        /// tab's first item is deferred 0.05 s, and isMoveComplete is read when that callback runs.
        /// The key is stored before OnTypeChange fires, so listeners and both refreshes see the new
        /// tab.
        /// </summary>
        protected void OnClickTypeBtn(ScrollTypeBox sender)
        {
            if (mCurItemType == sender.mScrollItemType) {
                return;
            }
            if (!sender.IsSelected && !sender.IsChoosed) {
                sender.IsChoosed = true;
            }

            Schedule.stopAllSchedule(this.gameObject);           
            Schedule.scheduleOnce(this.gameObject, (aa) =>
            {
                if (isMoveComplete) {
                    MoveComplete(sender);
                }               
            }, 0.05f);
            
            mCurItemType = sender.mScrollItemType;
            if (this.OnTypeChange != null){
                OnTypeChange.Invoke(sender);
            }
            
            RefreshCurTypeBox();
            RefreshCurScrollList();
            if (mCurItemType != null && mLocationScrollItem.ContainsKey(mCurItemType)){
                // RefrshItem indexes mLocationScrollItem directly, unlike ResetItemState, so it
                // is called only once this tab's items have been built.
                RefrshItem(mCurItemType);
            }

        }

        /// <summary>
        /// Scrolls a tab's list to a starting item. It centers on the gift item only when
        /// isPlayGift is true and a sign-in gift exists on this tab, then plays the gift's open
        /// animation a second later; in every other case it centers on the first item. The tab's
        /// items must already be in mLocationScrollItem.
        /// </summary>
        public void MoveComplete(ScrollTypeBox sender,bool isPlayGift = false) {
            string signInGift = MonoSingleton<GameProgressData>.Instance.GetCurrentSignInGift();
            if (signInGift != string.Empty && isPlayGift)
            {
                var initType = ScrollItemTemplate.Tem(signInGift).Type;
                if (initType == sender.mScrollItemType)
                {
                    sender.mScrollRect.verticalNormalizedPosition = 1.0f;
                    // The gift key's second underscore-separated part is a 1-based position: for a
                    // key of the form A_3 the index is 3 - 1 = 2, the third item. A non-number
                    // there makes int.Parse throw.
                    int index = int.Parse(signInGift.Split('_')[1]) - 1;
                    CenterOnItem(sender.mScrollRect, mLocationScrollItem[sender.mScrollItemType].ElementAt(index).gameObject.GetComponent<RectTransform>());
                    // The open animation starts one second after centering, and isPlayedOpneGift
                    // keeps it from playing twice.
                    Schedule.scheduleOnce(this.gameObject, (aa) =>
                    {
                        if (!mLocationScrollItem[sender.mScrollItemType].ElementAt(index).isPlayedOpneGift)
                        {
                            mLocationScrollItem[sender.mScrollItemType].ElementAt(index).PlayOpenGiftAni();
                        }
                    }, 1.0f);
                }
                else {                   
                    sender.mScrollRect.verticalNormalizedPosition = 0.0f;
                    CenterOnItem(sender.mScrollRect, mLocationScrollItem[sender.mScrollItemType].First().gameObject.GetComponent<RectTransform>());
                }
            }
            else  {               
                sender.mScrollRect.verticalNormalizedPosition = 0.0f;
                CenterOnItem(sender.mScrollRect, mLocationScrollItem[sender.mScrollItemType].First().gameObject.GetComponent<RectTransform>());
            }
        }

        #endregion

        #region 数据相关方法
        /// <summary>
        /// Scans all tab templates and returns those whose Type equals the container type name, in
        /// dictionary enumeration order. An unknown type yields an empty list, and FadeCreateType
        /// then creates no tabs.
        /// </summary>
        public List<ScrollTypeTemplate> GetTyepDataByType(string type)
        {
            List<ScrollTypeTemplate> datas = new List<ScrollTypeTemplate>();
            foreach (var item in allTypeData)
            {
                ScrollTypeTemplate template = item.Value;
                if (template.Type.Equals(type))
                {
                    datas.Add(template);
                }
            }
            return datas;
        }

        /// <summary>
        /// Runs the same scan over item templates for one tab key; the order returned here sets
        /// each item's place and index in the list.
        /// </summary>
        private List<ScrollItemTemplate> GetDataByType(string type)
        {
            List<ScrollItemTemplate> datas = new List<ScrollItemTemplate>();
            foreach (var item in this.allData)
            {
                ScrollItemTemplate template = item.Value;
                if (template.Type.Equals(type))
                {
                    datas.Add(template);
                }
            }
            return datas;
        }

        #endregion

        /// <summary>
        /// Resources.Load returns null when no atlas exists at UIResources/UIAtlas/ plus the type
        /// name.
        /// </summary>
        private UnityEngine.U2D.SpriteAtlas GetAtlasByType(string type)
        {
            string path = "UIResources/UIAtlas/" + type;
            UnityEngine.U2D.SpriteAtlas atlas = Resources.Load<UnityEngine.U2D.SpriteAtlas>(path);
            return atlas;
        }

        #region 其他方法
        /// <summary>
        /// Chooses the item component by tab key, so a new tab key must go into one of these case
        /// groups or take the plain UIMiniScrollItem default. The component is initialised with the
        /// tab's scroll rect and template, then each of its events is forwarded to the container's
        /// matching public hook.
        /// </summary>
        protected virtual void SetScript(string type, GameObject item, ScrollItemTemplate data)
        {
            ScrollRect scrollRect = this.mLocationTypeBoxs[type].mScrollRect;
            
            UIMiniScrollItem script = null;
            switch (type)
            {
                case "Mskin":
                case "Mhair":
                case "Mcravat":
                case "Mshirt":
                case "Mcloth":
                case "Mtrousers":
                case "Mshoes":
                    script = item.AddComponent<MDressUpItem>();
                    break;
                case "Mask":
                case "Necklace":
                case "Maxiskirt":
                case "Shoes":
                    script = item.AddComponent<FDressUpItem>();
                    break;
                case "P012hair":
                    script = item.AddComponent<P012HairItem>();
                    break;
                case "P012crown":
                    script = item.AddComponent<P012CrownItem>();
                    break;
                //照片拼图
                case "FMove":
                case "ManMove":
                case "Commove":
                case "PhotoBg":
                case "Particle":
                case "Filter":
                case "Picicon":
                    script = item.AddComponent<UIPhotoItem>();
                    break;
                //头发
                case "Fhair":
                case "HairColor":
                case "HairPartco":
                case "HairCrown":
                    script = item.AddComponent<HairPartcoItem>();
                    break;
                //美甲
                case "NailShape":
                case "NailColor":
                case "NailPaper":
                case "NailDiamond":
                case "Ring":
                case "Bracelet":
                    script = item.AddComponent<NailItem>();
                    break;
                case "Crown":
                case "CrownColor":
                case "CrownDiamond":
                case "CrownSpec":
                    script = item.AddComponent<CrownItem>();
                    // CrownItem reads its type's current item from this dictionary: each type
                    // starts with an empty entry, as ScrollLayer gives its type.
                    mCurItemByTypeDic[type] = null;
                    break;
                //化妆
                case "Eyebrow":
                case "Eyeshadow":
                case "Eyeline":
                case "Eyelash":
                case "Blusher":
                case "Facepaint":
                case "Lipcolor":
                case "Lipgloss":
                    script = item.AddComponent<MakeUpItem>();
                    break;
                default:
                    script = item.AddComponent<UIMiniScrollItem>();
                    break;
            }

            if (script != null)
            {
                script.Init(scrollRect, data);
                
                script.OnTouchBegin += delegate (UIMiniScrollItem _item)
                {
                    if (this.OnItemTouchBegin != null)
                    {
                        OnItemTouchBegin(_item);
                    }
                };
                
                script.OnTouchEnd += delegate (UIMiniScrollItem _item)
                {
                   if (this.OnItemTouchEnd != null)
                   {
                       OnItemTouchEnd(_item);
                   }
                };
                
                // Click and drag-out also refresh the selected tab's states, but only when a
                // handler is set, because the refresh sits inside the null check.
                script.OnClick += delegate (UIMiniScrollItem _item)
                {
                    if (this.OnItemClick != null)
                    {
                        this.OnItemClick(_item);
                        this.RefreshCurScrollList();
                    }
                };
                
                script.OnDragOut += delegate (UIMiniScrollItem _item)
                {
                    if (this.OnItemDragOut != null)
                    {
                        this.OnItemDragOut(_item);
                        this.RefreshCurScrollList();
                    }
                };
                
                script.OnMoving += delegate (UIMiniScrollItem _item, Vector3 _collisionPos)
                {
                    if (this.OnItemDragMove != null)
                    {
                        this.OnItemDragMove(_item, _collisionPos);
                    }
                };
                
                // OnMoveEnd must return a value, so with no OnItemMoveEnd handler it reports
                // false.
                script.OnMoveEnd += delegate (UIMiniScrollItem _item, UnityEngine.EventSystems.PointerEventData _eventData)
                {
                    if (this.OnItemMoveEnd != null)
                    {
                        return this.OnItemMoveEnd(_item, _eventData);
                    }
                    else
                    {
                        return false;
                    }
                };
                script.OnReturnBack += delegate (UIMiniScrollItem _item)
                {
                    if (this.OnItemBack != null)
                    {
                        this.OnItemBack(_item);
                    }
                };
            }
        }

        
        /// <summary>
        /// Marks the box selected before routing it through OnClickTypeBtn, so ResetTypeBoxState
        /// shows it as Selected and the IsChoosed step is skipped. The key must already be in
        /// mLocationTypeBoxs, or the indexer throws.
        /// </summary>
        protected void SetItemType(string itemTypeStr)
        {
            this.mLocationTypeBoxs[itemTypeStr].IsSelected = true;
            this.OnClickTypeBtn(this.mLocationTypeBoxs[itemTypeStr]);
        }

        /// <summary>
        /// Sets every item state of one tab, where the first rule that matches wins. The in-use
        /// item becomes Selected. A locked, unpurchased item not yet unlocked by a video becomes
        /// GetFree if it allows that and a video is ready, otherwise Lock. A gift not yet received
        /// or opened becomes Gift. Get-free, purchased-locked and opened-gift items become New
        /// while their new-mark is set, otherwise Normal. Plain items become Normal. A Selected
        /// multi-choice item keeps Selected.
        /// </summary>
        public void ResetItemState(string typeStr)
        {
            if (!this.mLocationScrollItem.ContainsKey(typeStr))
            {
                return;
            }
            List<UIMiniScrollItem> items = this.mLocationScrollItem[typeStr];

            useItemKey = string.Empty;
            if (this.OnQueryItem != null)
            {
                useItemKey = this.OnQueryItem(typeStr);
            }

            for (int i = 0; i < items.Count; i++)
            {
                //useItemKey等于itemkey的UIMiniscrollitem存在，则存在选中状态
                useItemKey = items[i].OnQueryItemEvent(items[i]);

                // The comparison uses the key just returned by this item's OnQueryItemEvent, which
                // replaces the value from OnQueryItem.
                if (items[i].itemData.key == useItemKey)
                {
                    items[i].CurState = UIMiniScrollItem.ItemState.Selected;
                    SetIsNewSign(items[i].itemData.key, false);
                }
                else
                {
                    
                    // The item counts as purchased if any of three products is owned: the item's
                    // own lock product, GetAll or GetAll_true.
                    bool isPurchased = Common.IsInAppPurchased(StoreTemplate.Tem(items[i].itemData.LockType).IapId,
                        StoreTemplate.Tem("GetAll").IapId, StoreTemplate.Tem("GetAll_true").IapId);
                    
                    if (GetScrollItemLockState(items[i]) && !isPurchased)
                    {                        
                        // Entered when the item cannot be got free, or when its free unlock has
                        // not happened yet; an item already unlocked by a reward video falls
                        // through to the later branches.
                        if (!GetScrollItemGetFreeState(items[i]) || !WJUtils.IsGetFreeUnlocked(items[i].GetFreeKey))
                        {
                            if (GetScrollItemGetFreeState(items[i]) && WJUtils.IsGetFreeRewardVideoReady(true))
                            {
                                items[i].CurState = UIMiniScrollItem.ItemState.GetFree;
                                this.SetIsNewSign(items[i].itemData.key, true);
                                continue;
                            }
                            items[i].CurState = UIMiniScrollItem.ItemState.Lock;
                            this.SetIsNewSign(items[i].itemData.key, true);
                            continue;
                        }
                    }

                    if (items[i].itemData.IsGift)
                    {                        
                        if (MonoSingleton<GameProgressData>.Instance.IsGotGift(items[i].itemData.key) == false)
                        {
                            items[i].CurState = UIMiniScrollItem.ItemState.Gift;
                            this.SetIsNewSign(items[i].itemData.key, true);
                            continue;
                        }
                        if (items[i].IsOpenGift == false)
                        {
                            items[i].CurState = UIMiniScrollItem.ItemState.Gift;
                            this.SetIsNewSign(items[i].itemData.key, true);
                            continue;
                        }
                    }

                    if (GetScrollItemGetFreeState(items[i]))
                    {
                        UIMiniScrollItem.ItemState lastState = items[i].CurState;
                        if (this.IsNewSign(items[i].itemData.key))
                        {
                            if (isPurchased)
                            {
                                items[i].isLockState = false;
                            }
                            items[i].CurState = UIMiniScrollItem.ItemState.New;
                            // Only an item that was showing GetFree and whose key matches
                            // mPlayGetFreeKey plays the unlock particles and sound; other items
                            // that were GetFree stay New without the effect.
                            if (lastState == UIMiniScrollItem.ItemState.GetFree)
                            {
                                if (items[i].GetFreeKey != mPlayGetFreeKey)
                                {
                                    continue;
                                }
                                mPlayGetFreeKey = string.Empty;                            
                                items[i].isLockState = false;
                                items[i].CurState = UIMiniScrollItem.ItemState.New;
                                Common.ShowParticles("Particles/general/gfx101_unlock", items[i].mIcon.gameObject, 2.0f, false);
                                Common.PlaySoundEffect("general:011");
                            }
                        }
                        else if (items[i].CurState != UIMiniScrollItem.ItemState.Selected || items[i].canMultipleChoice == false)
                        {
                            items[i].CurState = UIMiniScrollItem.ItemState.Normal;
                        }
                    }
                    else if (GetScrollItemLockState(items[i]) && isPurchased)
                    {
                        if (this.IsNewSign(items[i].itemData.key))
                        {
                            items[i].isLockState = false;
                            items[i].CurState = UIMiniScrollItem.ItemState.New;
                        }
                        else if (items[i].CurState != UIMiniScrollItem.ItemState.Selected || items[i].canMultipleChoice == false)
                        {
                            items[i].CurState = UIMiniScrollItem.ItemState.Normal;
                        }
                    }
                    else if (items[i].itemData.IsGift)
                    {
                        if (MonoSingleton<GameProgressData>.Instance.IsGotGift(items[i].itemData.key) && items[i].IsOpenGift)
                        {
                            if (this.IsNewSign(items[i].itemData.key))
                            {
                                items[i].CurState = UIMiniScrollItem.ItemState.New;
                            }
                            else if (items[i].CurState != UIMiniScrollItem.ItemState.Selected || items[i].canMultipleChoice == false)
                            {
                                items[i].CurState = UIMiniScrollItem.ItemState.Normal;
                            }
                        }
                    }
                    else if (items[i].CurState != UIMiniScrollItem.ItemState.Selected || items[i].canMultipleChoice == false)
                    {
                        items[i].CurState = UIMiniScrollItem.ItemState.Normal;
                    }
                }
            }
        }

        /// <summary>
        /// Applies the same state rules to the tab boxes of one container type. IsSelected decides
        /// Selected, and purchase is checked only against the box's lock product and GetAll. Boxes
        /// that get past the lock branches go through the get-free step, which can replace a New or
        /// Normal set by the purchased branch. Boxes without get-free end as Normal.
        /// </summary>
        protected void ResetTypeBoxState(string scrollBoxType)
        {
            if (!this.mLocationScrollTypeBoxs.ContainsKey(scrollBoxType))
            {
                return;
            }
            List<ScrollTypeBox> items = this.mLocationScrollTypeBoxs[scrollBoxType];

            for (int i = 0; i < items.Count; i++)
            {
                if (items[i].IsSelected)
                {
                    items[i].CurTypeBoxState = ScrollTypeBox.E_TypeBoxState.Selected;
                    this.SetIsNewSign(items[i].mTemplate.key, false);
                }
                else
                {         
                    bool isPurchased = WJUtils.IsInAppPurchased(StoreTemplate.Tem(items[i].mTemplate.LockType).IapId, StoreTemplate.Tem("GetAll").IapId);
                    
                    if (GetScrollTypeLockState(items[i]) && !isPurchased)
                    {
                        if (!GetScrollTypeGetFreeState(items[i]) || !WJUtils.IsGetFreeUnlocked(items[i].GetFreeKey))
                        {
                            if (GetScrollTypeGetFreeState(items[i]) && WJUtils.IsGetFreeRewardVideoReady(true))
                            {
                                items[i].CurTypeBoxState = ScrollTypeBox.E_TypeBoxState.GetFree;
                                this.SetIsNewSign(items[i].mTemplate.key, true);
                                continue;
                            }
                            items[i].CurTypeBoxState = ScrollTypeBox.E_TypeBoxState.Lock;
                            this.SetIsNewSign(items[i].mTemplate.key, true);
                            continue;
                        }
                    }
                    else if (GetScrollTypeLockState(items[i]) && isPurchased)
                    {
                        if (this.IsNewSign(items[i].mTemplate.key))
                        {
                            items[i].CurTypeBoxState = ScrollTypeBox.E_TypeBoxState.New;
                        }
                        else 
                        {
                            items[i].CurTypeBoxState = ScrollTypeBox.E_TypeBoxState.Normal;
                        }
                    }

                    if (GetScrollTypeGetFreeState(items[i]))
                    {                       
                        ScrollTypeBox.E_TypeBoxState lastState = items[i].CurTypeBoxState;
                        if (this.IsNewSign(items[i].mTemplate.key))
                        {
                            items[i].CurTypeBoxState = ScrollTypeBox.E_TypeBoxState.New;
                            if (lastState == ScrollTypeBox.E_TypeBoxState.GetFree)
                            {
                                if (items[i].GetFreeKey != mPlayGetFreeKey)
                                {
                                    continue;
                                }
                                mPlayGetFreeKey = string.Empty;                            
                                items[i].CurTypeBoxState = ScrollTypeBox.E_TypeBoxState.New;
                                Common.ShowParticles("Particles/general/gfx101_unlock", items[i].mSelectedButton.gameObject, 2.0f, false);
                                Common.PlaySoundEffect("general:011");
                            }
                        }
                        else
                        {
                            items[i].CurTypeBoxState = ScrollTypeBox.E_TypeBoxState.Normal;
                        }
                    }
                    else
                    {
                        items[i].CurTypeBoxState = ScrollTypeBox.E_TypeBoxState.Normal;
                    }
                }
            }
        }

        /// <summary>
        /// Has each item of the tab redraw itself through RefreshItem, in list order.
        /// </summary>
        protected void RefrshItem(string typeStr)
        {
            List<UIMiniScrollItem> items = this.mLocationScrollItem[typeStr];
            for (int i = 0; i < items.Count; i++)
            {
                items[i].RefreshItem();
            }
        }

        /// <summary>
        /// Runs every second through InvokeRepeating and after item clicks, drags, purchases and
        /// rewards; it does nothing until a tab is selected.
        /// </summary>
        public override void RefreshCurScrollList()
        {            
            if (this.mCurItemType != System.String.Empty)
            {
                this.ResetItemState(this.mCurItemType);
            }
        }

        /// <summary>
        /// Works out the states of the current container type's tab boxes again, using the enum
        /// name as the key, as mLocationScrollTypeBoxs does.
        /// </summary>
        public virtual void RefreshCurTypeBox() 
        {
            if (this.mScrollContainerType.ToString() != System.String.Empty)
            {
                this.ResetTypeBoxState(this.mScrollContainerType.ToString());
            }
        }

        /// <summary>
        /// Reward-video callback. It records the unlocked key so the next state pass plays the
        /// unlock effect, then refreshes at once. 0.3 s later, for a key containing ScrollType, it
        /// selects the tab named by the key's third underscore-separated part (C in a key A_B_C)
        /// and refreshes the tabs again. Such keys need at least three parts.
        /// </summary>
        protected void OnNotityGetFree(string getFreeLockKey, int rewarded)
        {
            mPlayGetFreeKey = getFreeLockKey;
            this.RefreshCurScrollList();
            this.RefreshCurTypeBox();
            Schedule.scheduleOnce(this.gameObject, (aa) =>
            {
                if (getFreeLockKey.Contains("ScrollType")) {
                    string type = getFreeLockKey.Split('_')[2];
                    if (type != null)
                    {
                        SetItemType(type);
                    }
                    RefreshCurTypeBox();
                }
            }, 0.3f);
        }

        protected void OnNotityPurchased()
        {
            this.RefreshCurScrollList();
            this.RefreshCurTypeBox();
        }

        protected void OnNotityStoreClose(string lockKey)
        {
            // An empty key skips all work.
            if (lockKey != string.Empty)
            {
                // The store hands back a tab key or an item key. A tab is selected automatically
                // only if its lock is now purchased; for an item key the list is refreshed.
                var tab = ScrollTypeTemplate.Tem(lockKey);
                if (tab == null) { this.RefreshCurScrollList(); return; }
                var type = tab.LockType;
                bool isPurchased = WJUtils.IsInAppPurchased(StoreTemplate.Tem(type).IapId, StoreTemplate.Tem("GetAll").IapId);
                if (isPurchased)
                {
                    // SetItemType needs lockKey to be a tab of the current container type.
                    this.SetItemType(lockKey);
                }
                this.RefreshCurTypeBox();
            }
        }

        /// <summary>
        /// These four read the lock and get-free flags straight from the item's or box's template,
        /// so the state passes above take those flags only from template data.
        /// </summary>
        protected bool GetScrollItemLockState(UIMiniScrollItem sender)
        {

            return sender.itemData.IsLocked;
        }

        protected bool GetScrollItemGetFreeState(UIMiniScrollItem sender)
        {

            return sender.itemData.CanGetFree;
        }

        protected bool GetScrollTypeLockState(ScrollTypeBox sender)
        {
            return sender.mTemplate.IsLocked;
        }

        protected bool GetScrollTypeGetFreeState(ScrollTypeBox sender)
        {
            return sender.mTemplate.CanGetFree;
        }

        /// <summary>
        /// New-marks are stored per template key in GameProgressData. The state passes set them to
        /// true for Lock, GetFree and Gift and to false when an item or tab is selected.
        /// </summary>
        public bool IsNewSign(string key)
        {
            return MonoSingleton<GameProgressData>.Instance.isNewSign(key);
        }

        public void SetIsNewSign(string key, bool isNew)
        {
            MonoSingleton<GameProgressData>.Instance.SetNewSign(key, isNew);
        }
        #endregion

        #region Displayed
        /// <summary>
        /// Sets curState to Show at once, then tweens the panel from the hide anchor to the show
        /// anchor. Only after the tween completes does it turn off the touch blocker, re-enable the
        /// arrows, show arrow_show, hide arrow_hide and call callBack.
        /// </summary>
        public void Show(ED_Void callBack = null, float delay = 0.3f)
        {
            Debug.Log(" Show    ++++++++++++++++++++++  ");
            Common.PlaySoundEffect("general:018");
            this.curState = ScrollState.Show;
            DoTweenAnimation.DoMove(
               this.transform, this.mScrollInAni, delegate ()
               {                   
               }, delegate ()
               {
                   this.SetTouchEnable();
                   this.arrow_show.interactable = true;
                   this.arrow_hide.interactable = true;
                   if (this.arrow_show != null && this.arrow_hide != null)
                   {
                       this.arrow_show.gameObject.SetActive(true);
                       this.arrow_hide.gameObject.SetActive(false);
                   }
                   if (callBack != null)
                   {
                       callBack();
                   }
               }
           );
        }

        /// <summary>
        /// Mirrors Show, except that the touch blocker turns on before the tween starts, so the
        /// panel stops taking touches as soon as it begins to slide out.
        /// </summary>
        public void Hide(ED_Void callBack = null, float delay = 0.3f)
        {
            Debug.Log(" Hide    ++++++++++++++++++++++  ");
            Common.PlaySoundEffect("general:013");
            this.curState = ScrollState.Hide;
            this.SetTouchDisable();
            DoTweenAnimation.DoMove(
                this.transform, this.mScrollOutAni, null,
                delegate ()
                {
                    this.arrow_show.interactable = true;
                    this.arrow_hide.interactable = true;
                    if (this.arrow_show != null && this.arrow_hide != null)
                    {
                        this.arrow_show.gameObject.SetActive(false);
                        this.arrow_hide.gameObject.SetActive(true);
                    }

                    if (callBack != null)
                    {
                        callBack();
                    }
                }
            );
        }

        /// <summary>
        /// Disables both arrows so taps during the tween are ignored until Show or Hide completes
        /// and re-enables them. curState already holds the target state, so the next tap reverses
        /// the last move; with None neither branch runs and the arrows stay disabled.
        /// </summary>
        public void OnClickTakeBackBtn()
        {
            this.arrow_show.interactable = false;
            this.arrow_hide.interactable = false;

            Debug.Log("<color=red>    curState      </color> " + curState);
            if (curState == ScrollState.Hide)
            {
                Show(null, 0.3f);
            }
            else if (curState == ScrollState.Show)
            {
                Hide(null, 0.3f);
            }
        }
        #endregion

        #region Touch Event
        public void SetTouchEnable()
        {           
            this.mTouchBackCollider.SetActive(false);
        }

        public void SetTouchDisable()
        {
            this.mTouchBackCollider.SetActive(true);
        }

        /// <summary>
        /// Blocks item touches and allows them again 0.4 s later. CancelInvoke restarts the wait,
        /// so after a burst of calls touch returns 0.4 s after the last call. EnableTouchItem is
        /// invoked by name.
        /// </summary>
        public override void DelayEnableTouchItem()
        {
            this.CanTouchItem = false;
            this.CancelInvoke("EnableTouchItem");
            this.Invoke("EnableTouchItem", 0.4f);
        }

        protected void EnableTouchItem()
        {
            this.CanTouchItem = true;
        }

        /// <summary>
        /// Returns the position, within this container's cached tab list, of the tab holding the
        /// current sign-in gift item. It returns -1 if there is no gift, if the gift's tab belongs
        /// to another container type, or if no cached box matches. When the gift matches,
        /// mLocationScrollTypeBoxs must already hold this container type, or the indexer throws.
        /// </summary>
        protected int GetIndexInmLocationScrollTypeBoxs()
        {
            string signInGift = MonoSingleton<GameProgressData>.Instance.GetCurrentSignInGift();
            if (signInGift != string.Empty)
            {
                string initType = ScrollItemTemplate.Tem(signInGift).Type;
                // Two lookups: the gift item's Type is a tab key, and that tab template's Type is
                // the name of the container type it belongs to.
                string scrollTypeStr = ScrollTypeTemplate.Tem(initType).Type;
                Debug.Log("<color=yellow>scrollTypeStr   @@@@@@@@@@@@@@@@@@   </color>" + scrollTypeStr);
                Debug.Log("<color=yellow>mScrollContainerType   ##################   </color>" + mScrollContainerType);
                if (scrollTypeStr == mScrollContainerType.ToString())
                {
                    List<ScrollTypeBox> list = mLocationScrollTypeBoxs[scrollTypeStr];
                    for (int index = 0; index < list.Count; index++) {
                        if (initType == list[index].mScrollItemType)
                        {
                            return index;
                        }
                    }
                }              
            }
            return -1;
        }
        #endregion
    }
}
