using TORVILOR;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.UI;

namespace Host.Prefabs
{
    /// <summary>
    /// The scroll lists' prefabs (an item, a tab, a tab's item view, the show/hide markers) and
    /// Container(), which places a ScrollContainer in a scene builder as the scenes hold it.
    /// </summary>
    public static class ScrollList
    {
        public static void Register()
        {
            Player.RegisterPrefab("UI/Prefabs/scrollItem", ScrollItem);
            Player.RegisterPrefab("UI/Prefabs/scrollType", ScrollType);
            Player.RegisterPrefab("UI/Prefabs/DressScrollView", () => ItemView("DressScrollView"));
            Player.RegisterPrefab("UI/Prefabs/ScrollShowPos", () => Build.UI("ScrollShowPos"));
            Player.RegisterPrefab("UI/Prefabs/ScrollHidePos", () => Build.UI("ScrollHidePos"));
        }

        /// <summary>
        /// A ScrollContainer of the given type under parent, with the children its scripts find:
        /// ItemList, TypeScrollView/Viewport/Content, TakeBackBtn with its two arrows,
        /// TakeBackCollider and the finger hint. For scene builders: the inspector fields are set
        /// before Awake.
        /// </summary>
        public static ScrollContainer Container(GameObject parent, ScrollBase.ScrollContainerType type, string name = "ScrollContainer")
        {
            GameObject root = Build.UI(name, parent);
            Build.UI("ItemList", root);
            ScrollRect tabs = Build.UI<ScrollRect>(root, "TypeScrollView");
            Content(tabs);
            GameObject takeBack = Build.UI("TakeBackBtn", root);
            Common.Button(takeBack, "arrow_show");
            Common.Button(takeBack, "arrow_hide");
            Build.UI("TakeBackCollider", root, typeof(Image), typeof(Canvas));
            ScrollContainer container = root.AddComponent<ScrollContainer>();
            container.mScrollContainerType = type;
            container.mScrollInAni = new DoTweenParam { duration = 0.3f };
            container.mScrollOutAni = new DoTweenParam { duration = 0.3f };
            Build.Finger(root);
            return container;
        }

        /// <summary>One item: child 0 is the dragged "Icon", then its back, clone, split and the state marks.</summary>
        static GameObject ScrollItem()
        {
            GameObject root = Build.UI("scrollItem");
            Build.UI("Icon", root, typeof(Image));
            Build.UI("Back", root, typeof(Image));
            Build.UI("CloneIcon", root, typeof(Image));
            Build.UI("Split", root);
            Build.UI("NewParticle", root, typeof(ParticleSystem), typeof(Renderer), typeof(ParticleTriggerBase)).SetActive(false);
            foreach (string mark in new[] { "Selected", "Lock", "GetFree", "Gift", "New" })
            {
                Build.UI(mark, root, typeof(Image)).SetActive(false);
            }
            return root;
        }

        /// <summary>One tab: the Normal and Selected buttons with their icons, the GetFree, New (with its timeline) and Lock marks.</summary>
        static GameObject ScrollType()
        {
            GameObject root = Build.UI("scrollType");
            Build.UI("Icon", Build.UI("Normal", root, typeof(Image)), typeof(Image));
            GameObject selected = Build.UI("Selected", root, typeof(Image));
            Build.UI("Icon", selected, typeof(Image));
            selected.SetActive(false);
            Build.UI("GetFree", root, typeof(Image)).SetActive(false);
            Build.UI("New", root, typeof(Image), typeof(PlayableDirector), typeof(TimelineManager)).SetActive(false);
            Build.UI("Lock", root, typeof(Image)).SetActive(false);
            root.AddComponent<ScrollTypeBox>();
            return root;
        }

        /// <summary>A tab's own item list: a ScrollRect (faded by its CanvasGroup) with Viewport/Content.</summary>
        static GameObject ItemView(string name)
        {
            GameObject root = Build.UI(name, null, typeof(CanvasGroup));
            Content(root.AddComponent<ScrollRect>());
            return root;
        }

        /// <summary>
        /// Viewport/Content under a ScrollRect; the content is longer than the viewport, so the
        /// lists can centre an item.
        /// </summary>
        internal static void Content(ScrollRect scrollRect)
        {
            RectTransform viewport = Build.UI<RectTransform>(scrollRect.gameObject, "Viewport");
            RectTransform content = Build.UI<RectTransform>(viewport.gameObject, "Content");
            viewport.sizeDelta = new Vector2(200, 800);
            content.sizeDelta = new Vector2(200, 2000);
            scrollRect.viewport = viewport;
            scrollRect.content = content;
        }
    }
}
