using Spine.Unity;
using TORVILOR;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.UI;

namespace Host.Prefabs
{
    /// <summary>
    /// The store (UI/Store/Store) with its full-pack item, the six pack items it places in its
    /// Item01..Item06 slots, the discount store (UI/Store/SpecStore) and the info dialog
    /// (UI/Prefabs/InfoDialog).
    /// </summary>
    public static class Store
    {
        // Each pack's prefab, as Store's m*PrefabPath fields name them.
        static readonly string[] Packs = { "Cosmetic", "Eyre", "Nail", "Spa", "Date", "Libby" };

        public static void Register()
        {
            Player.RegisterPrefab("UI/Store/Store", MainStore);
            foreach (string pack in Packs)
            {
                string name = pack;
                Player.RegisterPrefab("UI/Store/" + name, () => Item(name, null, false));
            }
            Player.RegisterPrefab("UI/Store/SpecStore", SpecStore);
            Player.RegisterPrefab("UI/Prefabs/InfoDialog", InfoDialog);
        }

        static GameObject MainStore()
        {
            GameObject root = Common.Dialog("Store", null);
            GameObject content = root.transform.Find("content").gameObject;
            Build.UI("Image_cn", content, typeof(Image)).SetActive(false);
            Build.UI("Image_eng", content, typeof(Image)).SetActive(false);
            Common.Button(content, "Close");
            Common.Button(content, "Restore");
            // The packs slide along a horizontal list: the full pack, then the six slots.
            GameObject list = Build.UI("ScrollView", content);
            ScrollRect scrollRect = list.AddComponent<ScrollRect>();
            scrollRect.vertical = false;
            GameObject viewport = Build.UI("Viewport", list);
            GameObject items = Build.UI("Content", viewport);
            scrollRect.viewport = viewport.GetComponent<RectTransform>();
            scrollRect.content = items.GetComponent<RectTransform>();
            Item("GetAll", items, true).GetComponent<StoreItem>().TargetStore = root;
            for (int slot = 1; slot <= 6; slot++)
            {
                Build.UI("Item0" + slot, items);
            }
            root.AddComponent<TORVILOR.Store>();
            return root;
        }

        /// <summary>
        /// One store item: a button whose StoreItem finds its Price, originPrice, Purchased mark
        /// and board, and the bubble that bursts on purchase (a SkeletonAnimation on the full pack,
        /// a SkeletonGraphic on the others).
        /// </summary>
        static GameObject Item(string name, GameObject parent, bool fullPack)
        {
            GameObject item = Common.Button(parent, name).gameObject;
            Build.UI("Price", item, typeof(Text));
            Build.UI("originPrice", item, typeof(Text));
            Build.UI("Purchased", item, typeof(Image)).SetActive(false);
            Build.UI("board", item, typeof(Image));
            GameObject bubble = Build.UI("bubble", item);
            SkeletonDataAsset skeleton = ScriptableObject.CreateInstance<SkeletonDataAsset>();
            if (fullPack)
            {
                bubble.AddComponent<SkeletonAnimation>().skeletonDataAsset = skeleton;
            }
            else
            {
                bubble.AddComponent<SkeletonGraphic>().skeletonDataAsset = skeleton;
            }
            item.AddComponent<StoreItem>();
            return item;
        }

        static GameObject SpecStore()
        {
            GameObject root = Common.Dialog("SpecStore", null);
            GameObject content = root.transform.Find("content").gameObject;
            Build.UI("LeftTime", content, typeof(Text));
            Common.Button(content, "Close");
            GameObject getAll = Common.Button(content, "GetAll").gameObject;
            Build.UI("originPrice", getAll, typeof(Text));
            Build.UI("Price", getAll, typeof(Text));
            GameObject purchased = Build.UI("Purchased", getAll, typeof(Image));
            purchased.SetActive(false);
            root.AddComponent<DiscountStore>().mPurchased = purchased;
            return root;
        }

        /// <summary>
        /// The info dialog: the titles, and under the "infoframe_timeline" director the buttons it
        /// routes by name (close, like us, contact us, rate us, the gift code with its two faces).
        /// </summary>
        static GameObject InfoDialog()
        {
            GameObject root = Common.Dialog("InfoDialog", null);
            GameObject content = root.transform.Find("content").gameObject;
            Build.UI("info-Title-Eng", content, typeof(Image));
            Build.UI("info-Title-Ch", content, typeof(Image));
            GameObject timeline = Build.UI("infoframe_timeline", content, typeof(PlayableDirector), typeof(TimelineManager));
            foreach (string button in new[] { "buttonclose", "buttonlikeUs", "buttonContactUs", "buttonrateUs", "buttonhuawei" })
            {
                Common.Button(timeline, button);
            }
            GameObject likeUs = timeline.transform.Find("buttonlikeUs").gameObject;
            Build.UI("info-LikeUs-Ch", likeUs, typeof(Image));
            Build.UI("likeUs", likeUs, typeof(Image));
            GameObject giftCode = timeline.transform.Find("buttonhuawei").gameObject;
            Build.UI("button_huawei01", giftCode, typeof(Image));
            Build.UI("button_huawei02", giftCode, typeof(Image));
            root.AddComponent<global::InfoDialog>();
            return root;
        }
    }
}
