/*
 * Builds a scrollable list of items for one item type and keeps each item's displayed state in
 * step with lock, purchase, reward-video, gift and "new" flags. On start it finds its child
 * objects, creates a ScrollRect from a prefab under ItemList, and fills its Content with one item
 * prefab per template row of the current type. Each item gets a behaviour chosen by type, whose
 * touch, drag and click events are forwarded to the public delegates. Reward-video and store
 * callbacks recompute item states through RefreshCurScrollList. Show and Hide tween the panel
 * between two positions, and the arrow buttons toggle between them.
 */
using System;
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.U2D;
using UnityEngine.UI;

namespace TORVILOR
{
    public class ScrollLayer : ScrollBase
    {
        #region ************************************************************************************
        /// <summary>
        /// Empty until set, for example in the inspector. While it is empty RefreshCurScrollList
        /// does nothing, and it also prefixes the name of the created scroll view.
        /// </summary>
        [SerializeField]
        protected string mCurItemType = string.Empty;                                                   //当前的Item 类型
        
        /// <summary>
        /// Maps an item type to the item scripts created for it. InitItems creates it,
        /// FadeCreateItem adds one entry per type, and ResetItemState reads from it.
        /// </summary>
        [SerializeField]
        protected Dictionary<string, List<UIMiniScrollItem>> mLocationScrollItem;                       //记录场景中Item 与对应的 引导按钮

        /// <summary>
        /// Keyed template rows, loaded in SuperAwake; GetDataByType scans all of them to pick one
        /// type's rows.
        /// </summary>
        private Dictionary<string, ScrollItemTemplate> allData;                                         //所有 Item 的模板数据
        private Dictionary<string, ScrollTypeTemplate> allTypeData;                                     //所有 Type 的模板数据

        /// <summary>
        /// SuperStart overwrites this before any item is created, so any inspector value is
        /// replaced.
        /// </summary>
        [SerializeField]
        protected string mItemPrefabPath = string.Empty;                                               //item 的预制体位置

        public GameObject mItemList;                                                                    //滑动列表 的父物体

        public GameObject mTakeBackBtn;                                                                 //收回按钮

        [Header("ScrollLyer 显示的位置")]
        public TORVILOR.DoTweenParam mlayInAni;                                                            //ScrollLayer 显示时候的位置

        [Header("ScrollLayer 隐藏的位置")]
        public TORVILOR.DoTweenParam mlayOutAni;                                                           //ScrollLayer 隐藏时候的位置

        protected Button arrow_show;                                                                    //箭头显示的按钮
        protected Button arrow_hide;                                                                    //箭头隐藏的按钮

        protected ScrollRect mScrollRect;                                                               //左侧滑动列表

        /// <summary>
        /// Its Image's raycastTarget decides whether taps on the area behind the list are caught.
        /// </summary>
        protected GameObject mTouchBackCollider;                                                        //ScrollLayer在屏幕里占用的面积

        private List<UnityEngine.GameObject> itemCache = new List<UnityEngine.GameObject>();

        /// <summary>
        /// Set by the reward-video callback and cleared by ResetItemState once the matching item
        /// has played its unlock effect, so the effect plays only once per video.
        /// </summary>
        protected string mPlayGetFreeKey = string.Empty;                                                //刚看完视频解锁的 Key

        private string useItemKey = string.Empty;

        public delegate void ClickTakeBackBtn(ED_Void callback, float delay);                           //点击打开关闭ScrollLayer按钮

        /// <summary>
        /// A handler returns the key of the item that should count as in use for a given type.
        /// </summary>
        public delegate string QueryScrollItemKeyByType(string type);                                   //Key 的傻缺方法

        //----------------------------------------------------
        /// <summary>
        /// 点击打开ScrollLayer
        /// </summary>
        public event ClickTakeBackBtn OnClickBtnShow;
        /// <summary>
        /// 点击关闭ScrollLayer
        /// </summary>
        public event ClickTakeBackBtn OnClickBtnHide;

        //----------------------------------------------------
        public UIMiniScrollItem.EventNormal OnItemTouchBegin;
        public UIMiniScrollItem.EventNormal OnItemTouchEnd;
        public UIMiniScrollItem.EventNormal OnItemClick;
        public UIMiniScrollItem.EventNormal OnItemDragOut;
        public UIMiniScrollItem.EventMoving OnItemDragMove;
        public UIMiniScrollItem.EventCollision OnItemDragMoveData;
        public UIMiniScrollItem.EventCollision OnItemMoveEnd;
        public UIMiniScrollItem.EventNormal OnItemBack;
        /// <summary>
        /// Queried once at the start of each ResetItemState call.
        /// </summary>
        public event QueryScrollItemKeyByType OnQueryItem;

        //-----------------------------------

        public string path = "UI/Prefabs/ActiveScrollView";

        protected override void SuperAwake()
        {
            base.SuperAwake();
            // Template tables are loaded in Awake so they exist before SuperStart builds the
            // items.
            allTypeData = ScrollTypeTemplate.Dic();
            allData = ScrollItemTemplate.Dic();
        }

        protected override void SuperStart()
        {
            base.SuperStart();
            mItemPrefabPath = "UI/Prefabs/scrollItem";
            // Registers the current type in the base class dictionary with no item selected yet;
            // the indexer adds the key or overwrites it.
            mCurItemByTypeDic[mCurItemType] = null;
            // The order matters. InitScrollLayer must find mItemList before CreateScrollItemView
            // places the scroll view under it, and mScrollRect must exist before the item
            // coroutine looks up its Content.
            InitScrollLayer();
            CreateScrollItemView();
            CreateScrollItem(mCurItemType);
            // Runs after CreateScrollItem, but the coroutine yields before it adds to
            // mLocationScrollItem, so the dictionary created here is in place by the time the Add
            // runs.
            InitItems();
            MonoSingleton<GameProgressData>.Instance.InitGameData();

            // 侦听广告回调
            WJUtils.OnGetFreeRewardVideoCallback += OnNotityGetFree;
            // Each subscription made here has a matching unsubscribe in SuperDestroy, so the
            // callbacks stop reaching this object once it is destroyed.
            Store.OnStorePurchasedCallback += OnNotityPurchased;
            Store.OnHide += OnNotityStoreClose;
        }

        protected override void SuperDestroy()
        {
            // 取消广告侦听回调
            WJUtils.OnGetFreeRewardVideoCallback -= OnNotityGetFree;
            Store.OnStorePurchasedCallback -= OnNotityPurchased;
            Store.OnHide -= OnNotityStoreClose;

            // Runs before the base destroy logic.
            HideCacheItem();

            base.SuperDestroy();
        }
        private void HideCacheItem()
        {
            // Strips the UIScrollItem component from each cached object and deactivates the
            // object, so the object itself is kept.
            for (int i = 0; i < itemCache.Count; i++)
            {
                UIScrollItem item = itemCache[i].GetComponent<UIScrollItem>();
                if (item != null)
                {
                    GameObject.Destroy(item);
                }
                itemCache[i].SetActive(false);
            }
        }

        private void DestoryScrollView()
        {

            // Object.Destroy takes effect only at the end of the frame, so childCount stays the
            // same during the loop and each child is visited.
            for (int i = 0; i < mItemList.transform.childCount; i++)
            {
                GameObject.Destroy(mItemList.transform.GetChild(i).gameObject);
            }

        }
        /// <summary>
        /// 初始化
        /// </summary>
        protected virtual void InitScrollLayer()
        {
            mItemList = WJUtils.FindGameObjectByName(gameObject, "ItemList");
            mTakeBackBtn = WJUtils.FindGameObjectByName(gameObject, "TakeBackBtn");
            // Both arrows are searched for under TakeBackBtn. A missing child makes GetComponent
            // throw here, during startup.
            arrow_show = WJUtils.FindGameObjectByNameInAllChildren(mTakeBackBtn.gameObject, "arrow_show").GetComponent<Button>();
            arrow_hide = WJUtils.FindGameObjectByNameInAllChildren(mTakeBackBtn.gameObject, "arrow_hide").GetComponent<Button>();
            mTouchBackCollider = WJUtils.FindGameObjectByName(gameObject, "TakeBackCollider");
            // Starts with the background letting taps pass through; SetTouchDisable turns blocking
            // on.
            mTouchBackCollider.GetComponent<Image>().raycastTarget = false;
            // Clearing the listeners first means a repeated call to InitScrollLayer does not stack
            // extra toggle handlers.
            arrow_show.onClick.RemoveAllListeners();
            arrow_hide.onClick.RemoveAllListeners();
            // Both arrows run the same toggle. Which way it goes depends only on curState, not on
            // which arrow was pressed.
            arrow_show.onClick.AddListener(() =>
            {
                OnClickTakeBackBtn();
            });

            arrow_hide.onClick.AddListener(() =>
            {
                OnClickTakeBackBtn();
            });

        }



        /// <summary>
        ///  初始化列表
        /// </summary>
        protected void InitItems()
        {
            mLocationScrollItem = new Dictionary<string, List<UIMiniScrollItem>>();
        }

        /// <summary>
        ///  生成 Item
        /// </summary>
        /// <param name="type"></param>
        protected void CreateScrollItem(string type)
        {
            // No delay and no step interval are passed, but the coroutine still yields once before
            // creating any item.
            StartCoroutine(FadeCreateItem(type, 0, 0));

        }

        IEnumerator FadeCreateItem(string type, float delayTime, float time_step)
        {
            // Only items that end up with a UIMiniScrollItem are collected, so only those receive
            // state updates in ResetItemState.
            var items = new List<UIMiniScrollItem>();
            List<ScrollItemTemplate> data = GetDataByType(type);
            SpriteAtlas atlas = GetAtlasByType(type);
            // Even with a zero delay, this yield resumes on a later frame, so no item exists in
            // the same frame CreateScrollItem is called.
            yield return new WaitForSeconds(delayTime);


            for (int i = 0; i < data.Count; i++)
            {
                // The prefab's Content child receives every instantiated item.
                GameObject content = WJUtils.FindGameObjectByNameInAllChildren(mScrollRect.gameObject, "Content");
                GameObject item = WJUtils.InstantiatePrefab(mItemPrefabPath, content);
                item.SetActive(true);
                // Scale and rotation are reset so that the parent's transform does not distort the
                // new item.
                item.transform.localScale = Vector3.one;
                item.transform.localRotation = Quaternion.identity;

                //这儿开始传数据了
                
                SetScript(type, item, data[i], i);
                // Objects left without a UIMiniScrollItem, which is the case for types SetScript
                // gives no script to unless the prefab already has one, are skipped.
                UIMiniScrollItem itemScript = item.GetComponent<UIMiniScrollItem>();
                if (itemScript != null)
                {
                    items.Add(itemScript);
                }
                // Every freshly created item starts with its new sign cleared. ResetItemState sets
                // it again for locked, free-to-unlock or gift items.
                SetIsNewSign(data[i].key, false);
            }
            // Dictionary.Add throws if the type is already present, so each type can only be
            // created once per mLocationScrollItem. A type with no rows still adds an empty list.
            mLocationScrollItem.Add(type, items);
        }


        protected void CreateScrollItemView()
        {
            GameObject go = WJUtils.InstantiatePrefab(path, mItemList);
            go.name = mCurItemType + "ScrollView";
            mScrollRect = go.GetComponent<ScrollRect>();
        }


        private List<ScrollItemTemplate> GetDataByType(string type)
        {
            // The rows come out in the order the dictionary is enumerated, and they set each
            // item's index. An unknown type gives an empty list.
            var list = new List<ScrollItemTemplate>();
            foreach (var item in allData)
            {
                var data = item.Value;
                if (data.Type.Equals(type)) {
                    list.Add(data);
                }
            }

            return list;
        }



        private SpriteAtlas GetAtlasByType(string type)
        {
            // For example, type "Filter" loads "UIResources/UIAtlas/Filter". Resources.Load
            // returns null when no such asset exists.
            string path = "UIResources/UIAtlas/" +type;
            var sprite = Resources.Load<SpriteAtlas>(path);
            return sprite;
        }

        /// <summary>
        /// 虚函数 生成item
        /// </summary>
        /// <param name="type"></param>
        /// <param name="item"></param>
        /// <param name="data"></param>
        /// <param name="index"></param>
        protected virtual void SetScript(string type, GameObject item, ScrollItemTemplate data, int index)
        {
            ScrollRect scrollRect = mScrollRect;
            // Stays null unless the switch below attaches a component, and all the wiring after
            // the switch depends on it.
            UIMiniScrollItem script = null;
            //将配置表数据传到item 上，调用其init方法

            switch (type) {
                // These types and any unknown type get no item script, so their items are left
                // without handlers and are not added to the list.
                case "Mask":
                case "Necklace":
                case "Maxiskirt":
                case "Shoes":
                    break;
                // Every type listed here shares the UIPhotoItem behaviour.
                case "FMove":
                case "ManMove":
                case "Commove":
                case "PhotoBg":
                case "Particle":
                case "Filter":
                case "Picicon":
                    script = item.AddComponent<UIPhotoItem>();
                    break;
                case "HairPartco":
                    // HairPartco items are initialised once here with no ScrollRect, and then
                    // initialised again below together with the others.
                    script = item.AddComponent<HairPartcoItem>();
                    ((UIScrollItem)script).Init(null, data);
                    break;
                default:
                    break;
            }

            if (script != null) {
                // The index is the row's position in GetDataByType's list, set before Init so the
                // item can use it.
                script.index = index;
                script.Init(scrollRect, data);

                // Each item event is forwarded to the matching public delegate if one is assigned;
                // otherwise the event is dropped.
                script.OnTouchBegin += delegate (UIMiniScrollItem _item) {
                    if (OnItemTouchBegin != null)
                    {
                        OnItemTouchBegin(_item);
                    }
                };

                script.OnTouchEnd += delegate (UIMiniScrollItem _item) {
                    if (OnItemTouchEnd != null)
                    {
                        OnItemTouchEnd(_item);
                    }
                };

                // The list is refreshed after a click only when an OnItemClick listener exists.
                // The refresh lets the new selection and cleared new signs show at once.
                script.OnClick += delegate (UIMiniScrollItem _item) {
                    if (OnItemClick != null)
                    {
                        OnItemClick(_item);
                        // 显示人物引导
                        RefreshCurScrollList();
                        
                    }
                };

                // A drag-out, like a click, triggers a refresh only when a listener is assigned.
                script.OnDragOut += delegate (UIMiniScrollItem _item) {
                    if (OnItemDragOut != null)
                    {
                        OnItemDragOut(_item);
                        // 显示人物引导
                        RefreshCurScrollList();
                        
                    }
                };

                script.OnMoving += delegate (UIMiniScrollItem _item, Vector3 _collsionPos) {
                    if (OnItemDragMove != null)
                    {
                        OnItemDragMove(_item, _collsionPos);
                    }
                };

                // This handler returns the listener's result, and false when no listener is set,
                // so the item gets a bool answer for every drag end.
                script.OnMoveEnd += delegate (UIMiniScrollItem _item, PointerEventData _eventData) {
                    if (OnItemMoveEnd != null)
                    {
                        return OnItemMoveEnd(_item, _eventData);
                    }

                    return false;
                };

                script.OnReturnBack += delegate (UIMiniScrollItem _item)
                {
                    if (OnItemBack != null)
                    {
                        OnItemBack(_item);
                    }
                };
            }

        }

        /// <summary>
        /// 更新item状态
        /// </summary>
        /// <param name="typeStr"></param>
        protected void ResetItemState(string typeStr)
        {
            // A type whose items are not created yet, for example before the creation coroutine
            // has run, is ignored.
            if (!mLocationScrollItem.ContainsKey(typeStr))
            {
                return;
            }
            List<UIMiniScrollItem> list = mLocationScrollItem[typeStr];

            //初始化 key
            useItemKey = string.Empty;
            if (OnQueryItem != null)
            {
                useItemKey = OnQueryItem(typeStr);
            }
            // Each item is checked against the rules below in order, and the first rule that ends
            // in continue decides its state.
            for (int idx = 0; idx < list.Count; idx++)
            {
                //获取KEY string 转换为 ItemKey
                useItemKey = list[idx].OnQueryItemEvent(list[idx]);
                if (list[idx].itemData.key == useItemKey)
                {
                    //默认不开锁的东西 用于初始化，背景等
                    list[idx].CurState = UIMiniScrollItem.ItemState.Selected;
                    SetIsNewSign(list[idx].itemData.key, false);
                    continue;
                }
                // Passes the IAP id of the item's lock type and the "GetAll" id, so buying either
                // one counts for this item.
                bool purchased = Common.IsInAppPurchased(StoreTemplate.Tem(list[idx].itemData.LockType).IapId, StoreTemplate.Tem("GetAll").IapId, StoreTemplate.Tem("GetAll").IapId);

                // Locked and not bought. An item that cannot be unlocked by video, or whose video
                // unlock has not been granted, becomes GetFree if a reward video is ready and Lock
                // if not. Both states set the new sign so the item shows as new once it is
                // unlocked.
                if (GetScrollItemLockState(list[idx]) && !purchased)
                {
                    if (!GetScrollItemGetFreeState(list[idx]) || !WJUtils.IsGetFreeUnlocked(list[idx].GetFreeKey)) //广告是否解锁
                    {
                        if (GetScrollItemGetFreeState(list[idx]) && WJUtils.IsGetFreeRewardVideoReady(true))
                        {
                            list[idx].CurState = UIMiniScrollItem.ItemState.GetFree;
                            SetIsNewSign(list[idx].itemData.key, true);
                            continue;
                        }
                        else
                        {
                            list[idx].CurState = UIMiniScrollItem.ItemState.Lock;
                            SetIsNewSign(list[idx].itemData.key, true);
                            continue;
                        }

                    }
                }
                else if (GetScrollItemLockState(list[idx]) && purchased)
                {
                    if (IsNewSign(list[idx].itemData.key))
                    {
                        list[idx].isLockState = false;
                        list[idx].CurState = UIMiniScrollItem.ItemState.New;
                    }
                    else
                    {
                        list[idx].CurState = UIMiniScrollItem.ItemState.Normal;
                    }
                }

                // A gift that has not been received, or has been received but not opened, shows as
                // Gift and stays flagged as new.
                if (list[idx].itemData.IsGift)
                {
                    if (!MonoSingleton<GameProgressData>.Instance.IsGotGift(list[idx].itemData.key))
                    {
                        list[idx].CurState = UIMiniScrollItem.ItemState.Gift;
                        SetIsNewSign(list[idx].itemData.key, true);
                        continue;
                    }
                    else
                    {
                        if (!list[idx].IsOpenGift)
                        {
                            list[idx].CurState = UIMiniScrollItem.ItemState.Gift;
                            SetIsNewSign(list[idx].itemData.key, true);
                            continue;
                        }
                    }
                }


                // Video-unlockable items that reach this point show New while their sign is set.
                // Otherwise they show Normal, unless they are Selected and allow multiple choice.
                if (GetScrollItemGetFreeState(list[idx]))
                {
                    UIMiniScrollItem.ItemState state = list[idx].CurState;
                    if (IsNewSign(list[idx].itemData.key))
                    {
                        if (purchased)
                        {
                            list[idx].isLockState = false;
                        }
                        list[idx].CurState = UIMiniScrollItem.ItemState.New;
                        // For example, after the video for key K, OnNotityGetFree stores K. An
                        // item that was GetFree with GetFreeKey K then plays the unlock particles
                        // and sound, and clearing the stored key stops a later refresh from
                        // playing them again.
                        if (state == UIMiniScrollItem.ItemState.GetFree && list[idx].GetFreeKey == mPlayGetFreeKey)
                        {
                            mPlayGetFreeKey = string.Empty;                                     //这次消耗掉了，后续在视频刷新的时候，不用再展示
                            list[idx].isLockState = false;
                            list[idx].CurState = UIMiniScrollItem.ItemState.New;
                            Common.ShowParticles("Particles/general/gfx101_unlock", list[idx].mIcon.gameObject, 2, false);
                            Common.PlaySoundEffect("general:011");
                        }
                    }
                    else if (list[idx].CurState != UIMiniScrollItem.ItemState.Selected || !list[idx].canMultipleChoice)
                    {
                        list[idx].CurState = UIMiniScrollItem.ItemState.Normal;
                    }

                }
                else if (list[idx].itemData.IsGift)
                {
                    if (MonoSingleton<GameProgressData>.Instance.IsGotGift(list[idx].itemData.key) && list[idx].IsOpenGift)
                    {
                        if (IsNewSign(list[idx].itemData.key))
                        {
                            list[idx].CurState = UIMiniScrollItem.ItemState.New;
                        }
                        else if (list[idx].CurState != UIMiniScrollItem.ItemState.Selected || !list[idx].canMultipleChoice)
                        {
                            list[idx].CurState = UIMiniScrollItem.ItemState.Normal;
                        }
                    }
                }


                else if (list[idx].CurState != UIMiniScrollItem.ItemState.Selected || !list[idx].canMultipleChoice)
                {
                    list[idx].CurState = UIMiniScrollItem.ItemState.Normal;
                }
            }
        }

        public override void RefreshCurScrollList()
        {
            // Nothing happens until a current type has been set.
            if (mCurItemType != string.Empty)
            {
                
                Debug.Log("<color=red> mCurItemType </color>"+mCurItemType);
                ResetItemState(this.mCurItemType);
            }
        }


        protected void OnNotityGetFree(string getFreeLockKey, int rewarded)
        {
            // The key has to be stored before the refresh so ResetItemState can pick out the item
            // this video unlocked.
            mPlayGetFreeKey = getFreeLockKey;
            RefreshCurScrollList();
        }

        protected void OnNotityPurchased()
        {
            // A purchase may unlock items through their lock-type IAP or "GetAll", so every state
            // is recomputed.
            RefreshCurScrollList();
        }

        protected void OnNotityStoreClose(string _lockKey)
        {
        }


        protected bool GetScrollItemLockState(UIMiniScrollItem sender)
        {
            // Both checks read flags straight from the item's template row.
            return sender.itemData.IsLocked;
        }

        protected bool GetScrollItemGetFreeState(UIMiniScrollItem sender)
        {
            return sender.itemData.CanGetFree;
        }

        public bool IsNewSign(string key)
        {
            // The new signs are kept in the GameProgressData singleton, not on the item, so they
            // survive rebuilding the items.
            return MonoSingleton<GameProgressData>.Instance.isNewSign(key);
        }
        public void SetIsNewSign(string key, bool isNew)
        {
            MonoSingleton<GameProgressData>.Instance.SetNewSign(key, isNew);
        }

        //*****************************************
        public enum ScrollState
        {
            None = 0,
            Show = 1,                   // 显示 StorageLayer
            Hide = 2,                   // 隐藏 StorageLayer
        }

        /// <summary>
        /// Starts as Show, so the first click on an arrow hides the panel.
        /// </summary>
        public ScrollState curState = ScrollState.Show;
        public void Show(ED_Void callBack = null, float delay = 0.3f)
        {
            // The state changes as soon as Show is called, not when the tween ends.
            curState = ScrollState.Show;
            Common.PlaySoundEffect("general:012");
            // The arrows are re-enabled only in the completion callback, so the tween runs with
            // the arrows blocked when it was started from OnClickTakeBackBtn. Afterwards
            // arrow_show is visible and arrow_hide hidden.
            DoTweenAnimation.DoMove(this.transform, mlayInAni, delegate ()
            {
            }, delegate ()
            {
                arrow_show.interactable = true;
                arrow_hide.interactable = true;
                if (arrow_show != null && arrow_hide != null)
                {
                    arrow_show.gameObject.SetActive(true);
                    arrow_hide.gameObject.SetActive(false);
                }
                if (callBack != null)
                {
                    callBack();
                }
            });
        }

        public void Hide(ED_Void callBack = null, float delay = 0.3f)
        {
            Common.PlaySoundEffect("general:013");
            curState = ScrollState.Hide;
            // Mirrors Show, with no start callback. Once in the hidden position, arrow_hide is
            // visible and arrow_show hidden.
            DoTweenAnimation.DoMove(this.transform, mlayOutAni, null, delegate ()
            {
                arrow_show.interactable = true;
                arrow_hide.interactable = true;

                if (arrow_show != null && arrow_hide != null)
                {
                    arrow_show.gameObject.SetActive(false);
                    arrow_hide.gameObject.SetActive(true);
                }
                if (callBack != null)
                {
                    callBack();
                }
            });
        }

        //******************************************
        /// <summary>
        /// 点击显现/隐藏下一层
        /// </summary>
        public void OnClickTakeBackBtn()
        {

            // Disabling both arrows here, with Show or Hide turning them back on when its tween
            // completes, keeps repeated taps from starting overlapping tweens.
            arrow_show.interactable = false;
            arrow_hide.interactable = false;


            Debug.Log("curState       " + curState);

            // Only the Show and Hide states toggle; None leads to neither tween.
            if (curState == ScrollState.Hide)
            {
                Show();
            }
            else if (curState == ScrollState.Show)
            {
                Hide();
            }
        }
        /// <summary>
        /// ScrolLlayer 隐藏时候 背景可点击
        /// </summary>
        public void SetTouchEnable()
        {
            // Turning off raycasts on the background image lets taps reach whatever is behind the
            // panel.
            mTouchBackCollider.GetComponent<Image>().raycastTarget = false;

        }

        /// <summary>
        /// ScrolLlayer 打开时候 背景不可点击
        /// </summary>
        public void SetTouchDisable()
        {
            // With raycasts on, the background image catches taps over the panel's area.
            mTouchBackCollider.GetComponent<Image>().raycastTarget = true;
        }

        /// <summary>
        /// 防止误触  实际上没必要
        /// </summary>
        public override void DelayEnableTouchItem()
        {
            // Each call cancels the pending re-enable and starts a new 0.4-second wait, so quick
            // repeated calls keep touch disabled until 0.4 seconds after the last call.
            CanTouchItem = false;
            CancelInvoke("EnableTouchItem");
            // The method is invoked by its name string, so renaming EnableTouchItem without
            // updating these strings would leave touch disabled.
            Invoke("EnableTouchItem", 0.4f);
        }

        protected void EnableTouchItem()
        {

            CanTouchItem = true;

        }
    }
}
#endregion
