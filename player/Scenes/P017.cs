using System.Collections.Generic;
using TORVILOR;
using UnityEngine;

namespace Host.Scenes
{
    /// <summary>
    /// The crown workshop: the Art (the main camera and CrownRoot, turned by dragging, holding
    /// the first crown P017_PR_Crown_01) and the UI Root with the MakeCrown ScrollContainer. Also
    /// the prefabs under UI/P017/: the crowns, whose gem slots (crown.. under crownContainer,
    /// SpecialCrown.. under SpecialCrownContainer) catch the dropped gems, and the gems.
    /// </summary>
    public static class P017
    {
        /// <summary>Where the crown turns; the main camera looks at it along +z from Eye.</summary>
        public static readonly Vector3 Crown = new Vector3(0, 1f, 0);
        public static readonly Vector3 Eye = new Vector3(0, 1f, -4);
        /// <summary>Gem slots of each kind on a crown.</summary>
        public const int SlotCount = 4;

        public static void Register()
        {
            Player.RegisterScene("P017", Build);
            Player.RegisterPrefabFolder("UI/P017/", path =>
            {
                string name = Host.Build.FileName(path);
                return name.StartsWith("P017_PR_Crown_") ? CrownModel(name) : Host.Build.Node(name, null, typeof(MeshRenderer));
            });
        }

        static void Build()
        {
            GameObject uiRoot = P012.UIRoot(ScrollBase.ScrollContainerType.MakeCrown);
            // The bar's full-heart effect flies to the Goback button, which it looks for before
            // this scene adds its game menu.
            Prefabs.Common.Button(uiRoot, "Goback");
            GameObject art = Host.Build.Node("Art");
            Host.Build.MainCamera(art, Eye);
            // CrownRoot turns in place when dragged: it neither follows the finger nor goes back.
            GameObject crownRoot = Host.Build.Node("CrownRoot", art);
            crownRoot.transform.position = Crown;
            DragObject drag = crownRoot.AddComponent<DragObject>();
            drag.CanDragMove = false;
            drag.haveGoBack = false;
            drag.NoTouchEffect = true;
            crownRoot.AddComponent<BoxCollider>().size = new Vector3(1.2f, 0.8f, 1.2f);
            CrownModel("P017_PR_Crown_01").transform.SetParent(crownRoot.transform, false);
            Host.Build.Node("PBase", null, typeof(P017Scene));
        }

        // A crown: its renderer (coloured by the paint items) and a row of gem slots of each kind
        // across its front.
        static GameObject CrownModel(string name)
        {
            GameObject crown = Host.Build.Node(name, null, typeof(MeshRenderer));
            Slots(crown, "crownContainer", "crown", 0.1f);
            Slots(crown, "SpecialCrownContainer", "SpecialCrown", 0.3f);
            CrownData data = crown.AddComponent<CrownData>();
            data.diaParentList = new List<GameObject>();
            data.specDiaParentList = new List<GameObject>();
            return crown;
        }

        static void Slots(GameObject crown, string container, string slot, float y)
        {
            GameObject parent = Host.Build.Node(container, crown);
            for (int i = 1; i <= SlotCount; i++)
            {
                GameObject go = Host.Build.Node(slot + i.ToString("00"), parent);
                go.transform.localPosition = new Vector3(-0.45f + 0.3f * (i - 1), y, -0.7f);
                go.AddComponent<BoxCollider>().size = new Vector3(0.2f, 0.15f, 0.1f);
            }
        }
    }
}
