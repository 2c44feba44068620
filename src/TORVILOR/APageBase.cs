/*
 * Defines the resource loading modes, the page kinds and a base class. PageManager calls the base
 * class's virtual hooks when it loads, opens, closes and refreshes a page.
 */
using UnityEngine;
namespace TORVILOR
{
    public enum LoadResType
    {
        Resources,
        AssetBundle,
    }
    public enum PageType
    {
        Page,   //基本页面 --> 叠加
        Pop,    //弹出页面 --> 叠加
        PopBox, //弹出框 --> 无叠加
    }
    //页面基类
    public class APageBase : MonoBehaviour
    {
        public PageType pageType;

        protected virtual void Update()
        {
        }
        //初始化
        public virtual void Init(params object[] parmas) { }
        //启用页面
        public virtual void OpenPage(params object[] parmas) { }
        //关闭页面
        public virtual void ClosePage(params object[] parmas) { }
        //刷新页面
        public virtual void RefreshPage(params object[] parmas) { }
        //删除销毁
        public virtual void OnDestroy() { }

        //关闭自己
        protected virtual void CloseSelf(params object[] p)
        {
            // The runtime class name is the cache key, so this closes the page only if it was
            // opened under its own class name, as OpenPage<T> does.
            string _name = GetType().Name;
            Debug.Log(_name);

            //关闭页面
            PageManager.Instance.ClosePage(_name, p);
        }


    }
}
