using TORVILOR;
using UnityEngine;
using UnityEngine.UI;

namespace Host.Scenes
{
    /// <summary>
    /// The nail salon: the UI Root (its screen-space camera, scroll list, brushes), and the Art
    /// with the camera, the tool positions, the camera spots and the hand: five fingers A_1..A_5,
    /// each with its broken nail and five nail shapes, the nail colliders NailColliderBox_1..5
    /// (layer Nail) in a row in front of the camera, the ring and diamond points. Also the tools
    /// the states load, the gems and their handle, and the lock panel and get-free panel that the
    /// paid scenes (P014, P015) open.
    /// </summary>
    public static class P014
    {
        /// <summary>Where the hand's nail colliders sit: x of finger n is NailX(n), at y 0, z NailZ.</summary>
        public const float NailZ = 5f;

        /// <summary>Where the nail state's HandCtrl.MoveUp puts the hand (its local position under Art).</summary>
        static readonly Vector3 HandUp = new Vector3(2.83f, -0.109f, -7.159f);

        public static float NailX(int finger)
        {
            return -1f + 0.5f * (finger - 1);
        }

        public static void Register()
        {
            Player.RegisterScene("P014", Build);
            Player.RegisterPrefab("UI/P014/P014_PR_Scissors", () => Tool("P014_PR_Scissors", true));
            Player.RegisterPrefab("UI/P014/P014_PR_Buff", () => Tool("P014_PR_Buff", false));
            Player.RegisterPrefab("UI/Prefabs/LockGame", LockGame);
            Player.RegisterPrefab("UI/Prefabs/GetFreePanel", GetFreePanel);
            Player.RegisterPrefab("UI/P014/Deco", Deco);
            // A gem: its collider (off in the hand view) and DiamondData, which adds its drag.
            Player.RegisterPrefabFolder("Entities/DressUp/Prefab/CH_Diamond_", path => Host.Build.Node(Host.Build.FileName(path), null, typeof(BoxCollider), typeof(DiamondData)));
            // The rings of the last visit, put back on at the start: blank, named after the file.
            Player.RegisterPrefabFolder("oldResources/Entities/DressUp/Prefab/", path => Host.Build.Node(Host.Build.FileName(path)));
        }

        static void Build()
        {
            BuildUI();
            GameObject art = BuildArt();
            P014Scene scene = Host.Build.Node("PBase", null, typeof(P014Scene)).GetComponent<P014Scene>();
            Transform show = art.transform.Find("ToolShowPos");
            Transform hide = art.transform.Find("ToolHidePos");
            scene.mToolInAnimation = new DoTweenParam { start = hide, end = show, duration = 1.2f };
            scene.mToolOutAnimation = new DoTweenParam { start = show, end = hide, duration = 1.2f };
        }

        static void BuildUI()
        {
            GameObject root = P012.UIRoot(ScrollBase.ScrollContainerType.NailShop, false);

            // The brushes: brush01..03, each with its tip "collisionPos" and icon "brushCon".
            GameObject brush = Host.Build.UI("Brush", root);
            for (int i = 1; i <= 3; i++)
            {
                GameObject one = Host.Build.UI("brush0" + i, brush, typeof(Image));
                Host.Build.Pulse(one);
                Host.Build.UI("collisionPos", one);
                Host.Build.UI<Image>(one, "brushCon");
                one.AddComponent<BrushData>();
            }
            Host.Build.Finger3D(brush, "fingerTip");
            brush.AddComponent<NailBrush>();
        }

        static GameObject BuildArt()
        {
            GameObject art = Host.Build.Node("Art");
            Host.Build.MainCamera(art, Vector3.zero);
            Host.Build.Node("ToolsRoot", art);
            Host.Build.Node("ToolShowPos", art).transform.position = new Vector3(0f, -1f, 4f);
            Host.Build.Node("ToolHidePos", art).transform.position = new Vector3(4f, -1f, 4f);
            Host.Build.Node("HandClick", art, typeof(BoxCollider));
            Host.Build.Node("MainBack", art, typeof(BoxCollider), typeof(P001UGUIEventDelegate));

            // The camera's spots, for the hand moved up: the whole hand as the camera starts, a close-up per finger.
            GameObject spots = Host.Build.Node("CameraPos", art);
            Host.Build.Node("HandCameraPos", spots).transform.position = HandUp;
            for (int i = 0; i < 5; i++)
            {
                Host.Build.Node("FingerCamera" + i, spots).transform.position = HandUp + new Vector3(NailX(i + 1), 0f, NailZ - 2f);
            }

            GameObject handRoot = Host.Build.Node("CH_Hand", art, typeof(Animator));
            GameObject hand = Host.Build.Node("Hand", handRoot);
            Host.Build.Node("Bone001", handRoot);
            int nailLayer = LayerMask.NameToLayer("Nail");
            for (int finger = 1; finger <= 5; finger++)
            {
                GameObject a = Host.Build.Node("A_" + finger, hand);
                a.transform.position = new Vector3(NailX(finger), 0f, NailZ + 1f);
                // Child 0 is the broken nail the scissors cut; the start puts the last visit's
                // nail picture on its material 1.
                Host.Build.Node("CH_Brokennails_0" + finger, a, typeof(SkinnedMeshRenderer)).GetComponent<Renderer>().sharedMaterials = new[] { NailMaterial(), NailMaterial() };
                for (int shape = 1; shape <= 5; shape++)
                {
                    GameObject nail = Host.Build.Node("CH_Nails_0" + finger + "_0" + shape, a, typeof(MeshCollider));
                    SkinnedMeshRenderer skin = nail.AddComponent<SkinnedMeshRenderer>();
                    skin.sharedMesh = NailMesh();
                    skin.sharedMaterials = new[] { NailMaterial(), NailMaterial() };
                }
            }
            for (int finger = 1; finger <= 5; finger++)
            {
                BoxCollider box = Host.Build.Add<BoxCollider>(hand, "NailColliderBox_" + finger);
                box.transform.position = new Vector3(NailX(finger), 0f, NailZ);
                box.size = new Vector3(0.3f, 0.3f, 0.3f);
                box.gameObject.layer = nailLayer;

                Host.Build.Node("location_0" + finger, handRoot).transform.position = box.transform.position;
                Host.Build.Node("location_0" + finger + "_ring", handRoot).transform.position = box.transform.position + new Vector3(0f, -0.5f, 0f);
                Host.Build.Node("finger_tip_0" + finger, handRoot, typeof(MeshRenderer)).GetComponent<Renderer>().sharedMaterial = new Material((Shader)null);
                Host.Build.Node("ring_tip_0" + finger, handRoot, typeof(MeshRenderer)).GetComponent<Renderer>().sharedMaterial = new Material((Shader)null);
            }
            handRoot.AddComponent<HandCtrl>();
            return art;
        }

        // A nail's mesh (baked into its collider): narrower than the gap between two fingers.
        static Mesh NailMesh()
        {
            return new Mesh { vertices = new[] { new Vector3(-0.15f, -0.15f, 0f), new Vector3(0.15f, 0.15f, 0.01f) } };
        }

        // A nail's material: the nail element sizes its saved textures from its _MainTex.
        static Material NailMaterial()
        {
            Material material = new Material((Shader)null);
            material.SetTexture("_MainTex", new Texture2D(64, 64));
            return material;
        }

        /// <summary>
        /// A hand tool (the scissors or the buffer): child 0 is the model with the idle pulse and
        /// its collider, the finger hint and the "CollisionPos" tip at the tool's origin.
        /// </summary>
        static GameObject Tool(string name, bool animated)
        {
            GameObject root = Host.Build.Node(name, null, typeof(BoxCollider));
            GameObject model = Host.Build.Node("model", root, typeof(BoxCollider));
            Host.Build.Pulse(model);
            if (animated)
            {
                model.AddComponent<Animator>();
                model.AddComponent<CustomAnimator>();
            }
            else
            {
                Host.Build.Pulse(root);
            }
            Host.Build.Finger3D(model, "fingerTip");
            Host.Build.Node("CollisionPos", root);
            return root;
        }

        /// <summary>A gem's handle: the scale anchor, the Scale handle and the Close button, each dragged or tapped.</summary>
        static GameObject Deco()
        {
            GameObject root = Host.Build.UI("Deco");
            Host.Build.UI("ScaleAnchor", root);
            Host.Build.UI("Scale", root, typeof(Image), typeof(DragObject));
            Host.Build.UI("Close", root, typeof(Image), typeof(DragObject));
            root.AddComponent<DiamondDeco>();
            return root;
        }

        /// <summary>
        /// The lock over a paid scene: a PopupBoxBase panel (content, mask) whose content holds the
        /// lock button, the get-free button and the store pictures (PopImage with its two images).
        /// SceneLockPanel is added by its Popup.
        /// </summary>
        static GameObject LockGame()
        {
            GameObject root = Prefabs.Common.Dialog("LockGame", null, "general_lock_a", "general_getfree_a");
            root.AddComponent<GraphicRaycaster>();
            GameObject pictures = Host.Build.UI("PopImage", root.transform.Find("content").gameObject);
            Host.Build.UI("LeftImage", pictures, typeof(RawImage), typeof(Animator));
            Host.Build.UI("RightImage", pictures, typeof(RawImage), typeof(Animator));
            pictures.AddComponent<PopImage>();
            return root;
        }

        /// <summary>The video counter panel: close, watch, get, the "connecting" mark, the count and its bar.</summary>
        static GameObject GetFreePanel()
        {
            GameObject root = Prefabs.Common.Dialog("GetFreePanel", "text", "board_close", "button_get", "button_watch");
            root.AddComponent<GraphicRaycaster>();
            GameObject content = root.transform.Find("content").gameObject;
            Host.Build.UI<Image>(content, "button_connect");
            Host.Build.UI<Image>(content, "program_self");
            Host.Build.UI<Text>(content, "GetFreePanel_name");
            return root;
        }
    }
}
