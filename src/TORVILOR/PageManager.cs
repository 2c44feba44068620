/*
 * Loads UI pages from Resources on demand, caches them by name under a shared UI root and switches
 * which one is shown. Init runs from the singleton's Awake and finds or instantiates the UI root
 * before any page can load. OpenPage loads a page the first time, hides the previous full page
 * when a full page opens, and tracks the current page. ClosePage and RefreshPage forward to the
 * page's own hooks, but only for cached pages.
 */
using System.Collections.Generic;
using UnityEngine;
namespace TORVILOR
{
    public class PageManager : MonoSingleton<PageManager>
    {

        private const string UI_FILE_Path = "UI/";

        //存放目前已经加载的所有界面的池
        private Dictionary<string, APageBase> _mAllPages;

        //资源加载方式
        public LoadResType mLoadType = LoadResType.Resources;

        //UI画布
        public Transform mUIRoot;

        public APageBase mCurrentPage = null;
        public Dictionary<string, APageBase> AllPages
        {
            get { return _mAllPages; }
        }
        protected override void Init()
        {
            base.Init();
            // The cache is created here, so the page methods must not run before the singleton has
            // woken.
            _mAllPages = new Dictionary<string, APageBase>();
            //先从场景中获取
            GameObject _UIRoot = GameObject.Find("UI Root");
            // A scene object named UI Root is reused if one exists. Otherwise the prefab at
            // GameConfigPath.UIROOT is instantiated and placed at the origin.
            if (_UIRoot == null)
            {//游戏没有UI就创建一个资源
                GameObject _UIPrefab = mLoadType == LoadResType.Resources ?
                    _ResLoadPrefab(GameConfigPath.UIROOT) : _ABLoadPrefab(GameConfigPath.UIROOT);

                //实例化
                _UIRoot = (GameObject)Instantiate(_UIPrefab);
                _UIRoot.name = "UI Root";
                _UIRoot.transform.position = Vector3.zero;

                mUIRoot = _UIRoot.transform;
            }
            else
            {
                mUIRoot = _UIRoot.transform;
            }
            UGUITools.SetUI(mUIRoot.gameObject); //设置UI到指定图层
                                                 //设置UI根节点永不销毁

            DontDestroyOnLoad(mUIRoot);
        }
        //打开新界面
        public void OpenPage<T>(params object[] parmas) where T : APageBase
        {
            // The class name serves as the resource name under UI/ and as the cache key.
            string pageName = typeof(T).Name;
            OpenPage(pageName, parmas);
        }
        public void OpenPage(string _pageName, object[] parmas = null)
        {
            //☆ 打开页面
            //检查资源是否存在, 储存这个页面节点到UIroot, 将节点设置到池里面,返回这个节点

            if (string.IsNullOrEmpty(_pageName))
            {
                return;
            }
            APageBase page = null;

            //判断页面是否已加载
            if (!_HasPage(_pageName))
            {
                //没有就加载(并添加page至池)
                _LoadPage(_pageName);
            }
            // TryGetValue leaves page null when loading failed, and the next check reports that.
            _mAllPages.TryGetValue(_pageName, out page);

            //需要调出的page不存在
            if (page == null)
            {
                Debug.LogError("打开页面失败@：" + _pageName);
                return;
            }

            //如果是可叠加类型, 就关闭之前的界面
            if (page.pageType == PageType.Page)
            {
                // Inside this branch the new page is a Page, so the old page is always closed and
                // hidden. Opening the page that is already current closes and hides it, then shows
                // and reopens it below.
                if (mCurrentPage != null)
                {//有当前界面
                    mCurrentPage.ClosePage();
                    if (page.pageType != PageType.PopBox) //如果不是弹窗类型
                    {
                        mCurrentPage.gameObject.SetActive(false);//隐藏之前界面
                    }
                }
            }

            // Pop pages also become current, without hiding what lies beneath. With Page A
            // current, opening Pop B leaves A visible and makes B current. Opening Page C then
            // closes and hides B, while A stays visible.
            if (page.pageType != PageType.PopBox) //如果不是弹窗类型
            {
                mCurrentPage = page; //更换相距界面
            }

            //显示对应页面
            page.gameObject.SetActive(true);
            // This runs on every open, whether the page was cached or not, after the page is made
            // active.
            page.OpenPage(parmas);  //其实也是执行初始化工作
        }

        //关闭界面
        public void ClosePage<T>(object[] parmas = null) where T : APageBase
        {
            string pageName = typeof(T).Name;
            ClosePage(pageName, parmas);
        }
        public void ClosePage(string __pageName, object[] parmas = null)
        {
            // Unknown names are ignored. mCurrentPage is not changed, so a later full-page open
            // still calls ClosePage on a page closed here.
            if (_HasPage(__pageName))
            {
                _mAllPages[__pageName].ClosePage(parmas);
                _mAllPages[__pageName].gameObject.SetActive(false); //隐藏
            }
        }

        //刷新某个界面
        public void RefreshPage(string __pageName, object[] parmas = null)
        {
            if (_HasPage(__pageName))
            {
                _mAllPages[__pageName].RefreshPage(parmas);
            }
        }

        //获取界面组件
        public T GetPage<T>(object[] parmas = null) where T : APageBase
        {
            string pageName = typeof(T).Name;
            return GetPage(pageName, parmas) as T;
        }
        public APageBase GetPage(string __pageName, object[] parmas = null)
        {
            APageBase page = null;
            if (_HasPage(__pageName))
            {
                page = _mAllPages[__pageName];
            }
            return page;
        }


        #region 载入方法

        //检查是否已缓存
        private bool _HasPage(string __pageName)
        {
            return _mAllPages.ContainsKey(__pageName);
        }

        //根据mLoadType确定加载的类型
        private void _LoadPage(string __pageName)
        {
            if (mLoadType == LoadResType.Resources)
            {
                _ResLoadPage(__pageName);
            }
            else if (mLoadType == LoadResType.AssetBundle)
            {
                _ABLoadPage(__pageName);
            }
        }

        //UGUI组件的rectTransform数据处理函数, 代替Instant的数据同步
        private void UGUISetParent(RectTransform gonew, RectTransform old)
        {
        }

        private void _ResLoadPage(string __pageName)
        {
            GameObject _prefabPage = _ResLoadPrefab(UI_FILE_Path + __pageName);
            if (_prefabPage == null)
            {
                return;
            }

            //Instantiate clones the original object and returns the clone.
            GameObject _objPage = (GameObject)Instantiate(_prefabPage);

            #region 方式 2: 获取prefab的值到实例化的对象, 设置实例化对象的父类
            
            // SetParent keeps the world transform by default, which changes local rotation, scale
            // and anchors under the UI root. The prefab's values are copied back afterwards so the
            // page keeps its authored layout.
            Vector3 position = _prefabPage.transform.position;
            Quaternion quaternion = _prefabPage.transform.localRotation;
            Vector3 scale = _prefabPage.transform.localScale;
            
            //设置列表父类
            _objPage.transform.SetParent(mUIRoot);

            //改变child的transform数据
            _objPage.transform.position = position;
            _objPage.transform.localRotation = quaternion;
            _objPage.transform.localScale = scale;

            //UGUI组件的rectTransform数据处理函数, 代替Instant的数据同步
            RectTransform r1 = _prefabPage.GetComponent<RectTransform>();
            RectTransform r2 = _objPage.GetComponent<RectTransform>();
            // Anchors and size decide where a UI element sits within its parent, so they are
            // restored along with the position.
            r2.anchoredPosition = r1.anchoredPosition;
            r2.anchorMax = r1.anchorMax;
            r2.anchorMin = r1.anchorMin;
            r2.sizeDelta = r1.sizeDelta;
            #endregion

            APageBase _page = _objPage.GetComponent<APageBase>();

            if (_page == null)
            {
                Debug.LogError("页面脚本获取失败:" + __pageName + " 请检查脚本是否挂载正确!!!");
                return;
            }
            // SendMessage passes the array as Init's params argument, so Init receives
            // PageType.Page as its first value. A page without Init raises no error.
            _page.SendMessage("Init", new object[] { PageType.Page }, SendMessageOptions.DontRequireReceiver);

            //存储到hash表
            _mAllPages.Add(__pageName, _page);
        }
        private void _ABLoadPage(string __pageName)
        {

        }

        private GameObject _ResLoadPrefab(string __resName)
        {
            // Resource和unity的Editor/assets可以 "/"或"\"
            GameObject _prefab = Resources.Load<GameObject>(__resName);

            // A missing prefab is logged here and returns null, and the callers then stop without
            // caching anything.
            if (_prefab == null)
            {
                Debug.LogError("资源加载失败:" + __resName + " 请检查资源是否存在或名称是否正确!!!");
                return null;
            }
            return _prefab;
        }
        private GameObject _ABLoadPrefab(string __resName)
        {
            return null;
        }

        #endregion
    }
}
