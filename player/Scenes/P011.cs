using Spine.Unity;
using TORVILOR;
using UnityEngine;
using UnityEngine.UI;

namespace Host.Scenes
{
    /// <summary>
    /// The hair salon: the princess at the mirror (Art/CH_Libby), the tools' paths (PointContainer),
    /// the shower planes, the arrow, and the UI Root with its camera, the colour brushes, the paint
    /// brush, the shampoo bottles, the curlers and the part/colour list. Also the prefabs only this
    /// scene loads: the tools, the salon hairs, the bathrobe and the painter.
    /// </summary>
    public static class P011
    {
        /// <summary>World point of the hair; the main camera looks at it along +z from Eye.</summary>
        public static readonly Vector3 Hair = new Vector3(0, 1.5f, 0);
        public static readonly Vector3 Eye = new Vector3(0, 1.5f, -3);

        /// <summary>Curls the roll step lays, one spot each: location_Curler_01 .. 13.</summary>
        public const int CurlerSpots = 13;
        /// <summary>Bubbles under the hair's bubbleRoot.</summary>
        public const int Bubbles = 30;

        const string Items = "Entities/Items/Prefab/P011/";
        const string DressUp = "Entities/DressUp/Prefab/";

        public static void Register()
        {
            Player.RegisterScene("P011", Build);
            Player.RegisterPrefab("Painter/Painter", Painter);
            Player.RegisterPrefab(Items + "P011_PR_Scissors", () => HandTool("P011_PR_Scissors", "scissors", typeof(Animator), typeof(CustomAnimator)));
            Player.RegisterPrefab(Items + "P011_PR_Shower", Shower);
            Player.RegisterPrefab(Items + "P011_PR_Dryer", () => HandTool("P011_PR_Dryer", "P011_PR_Dryer"));
            Player.RegisterPrefab(Items + "P011_PR_Perming", Perming);
            for (int i = 1; i <= 3; i++)
            {
                string name = "P011_PR_Curler_0" + i;
                Player.RegisterPrefab(Items + name, () => Host.Build.Node(name));
            }
            Player.RegisterPrefab(DressUp + "SC_PR_Bathrobe", () => Host.Build.Node("SC_PR_Bathrobe", null, typeof(SkinnedMeshRenderer)));
            Player.RegisterPrefab(DressUp + "CH_Hair_12_P11_PointMessage", SalonHair);
            Player.RegisterPrefab(DressUp + "CH_Hair_12", CurlHair);
            // The finished hairs the salon puts on and paints (Fhair_01 .. 08): the shared outfit
            // folder makes blanks, and the brush needs the mesh and its collider.
            for (int i = 1; i <= 8; i++)
            {
                string name = "CH_Hair_0" + i;
                Player.RegisterPrefab(DressUp + name, () => FinishedHair(name));
            }
        }

        static void Build()
        {
            GameObject uiRoot = BuildUI();
            GameObject art = BuildArt();
            GameObject pbase = Host.Build.Node("PBase", null, typeof(LoadRenderTexture), typeof(RandomIdleController));
            P011Scene scene = pbase.AddComponent<P011Scene>();
            // The reference slide: every tool's path time scales from this 1 unit in 1 s.
            GameObject from = Host.Build.Node("ToolFrom", art);
            GameObject to = Host.Build.Node("ToolTo", art);
            to.transform.position = new Vector3(1, 0, 0);
            scene.mOriginInParam = new DTAnimationParam { start = from.transform, end = to.transform, keepTime = 1f, animationType = DG.Tweening.Ease.Linear };
            scene.mOriginOutParam = new DTAnimationParam { start = to.transform, end = from.transform, keepTime = 1f, animationType = DG.Tweening.Ease.Linear };
            scene.mScrollContainer = ScrollContainer(uiRoot);
        }

        // ------------------------------------------------------------------ UI Root

        static GameObject BuildUI()
        {
            GameObject root = Host.Build.ScreenUIRoot(true);

            GameObject colorBrush = Host.Build.UI("ColorBrush", root);
            ColorBrush brushes = colorBrush.AddComponent<ColorBrush>();
            brushes.leftBrush = Host.Build.Add<SkeletonAnimation>(colorBrush, "left");
            brushes.rightBrush = Host.Build.Add<SkeletonAnimation>(colorBrush, "right");

            // The paint brush rests at its parent's origin; its tip is CollisionPos.
            GameObject brushRoot = Host.Build.UI("Brush", root);
            brushRoot.transform.localPosition = new Vector3(Screen.width - 300, 150, 0);
            GameObject brush = Host.Build.UI("brush01", brushRoot, typeof(Image), typeof(DragObject));
            Tween(brush);
            Host.Build.UI("CollisionPos", brush);
            Host.Build.Finger3D(brushRoot);

            GameObject shampoo = Host.Build.UI("Shampoo", root);
            for (int i = 1; i <= 3; i++)
            {
                SpaTool(shampoo, "shampoo_0" + i, i, new Vector3(Screen.width - 100, 150 + 150 * i, 0));
            }
            GameObject curler = Host.Build.UI("Curler", root);
            for (int i = 1; i <= 3; i++)
            {
                SpaTool(curler, "Curler_0" + i, i, new Vector3(Screen.width - 100, 150 + 150 * i, 0));
            }
            return root;
        }

        // A bottle or curler: SpaTool slides it in to showPos; it is dragged by ControlRoot/drag,
        // whose first child holds the particle and which carries the collisionPos probe.
        static void SpaTool(GameObject parent, string name, int index, Vector3 showPos)
        {
            GameObject tool = Host.Build.UI(name, parent);
            Tween(tool);
            Host.Build.UI("BgRoot", tool);
            GameObject control = Host.Build.UI("ControlRoot", tool);
            GameObject drag = Host.Build.UI("drag", control, typeof(RawImage), typeof(DragObject));
            Host.Build.UI("particle", drag);
            Host.Build.UI("collisionPos", drag);
            if (index == 1)
            {
                Host.Build.Finger3D(tool);
            }
            SpaTool spa = tool.AddComponent<SpaTool>();
            spa.index = index;
            spa.showPos = showPos;
            spa.hidePos = showPos + new Vector3(400, 0, 0);
            tool.GetComponent<RectTransform>().anchoredPosition3D = spa.hidePos;
        }

        static void Tween(GameObject go)
        {
            Host.Build.Pulse(go).enabled = false;
        }

        static ScrollContainer ScrollContainer(GameObject uiRoot)
        {
            ScrollContainer container = Host.Prefabs.ScrollList.Container(uiRoot, ScrollBase.ScrollContainerType.HairCut);
            container.gameObject.SetActive(false);
            return container;
        }

        // ------------------------------------------------------------------ Art

        static GameObject BuildArt()
        {
            GameObject art = Host.Build.Node("Art");
            Host.Build.MainCamera(art, Eye);
            Host.Build.Node("lightflow", art, typeof(Animator), typeof(CustomAnimator));
            Host.Build.Node("ToolRoot", art);
            Host.Build.Node("cutHairPoint", art).transform.position = Hair;

            // The shower's two planes: "showerplane" catches the pointer, "showerPlane" the spray.
            foreach (string name in new[] { "showerplane", "showerPlane" })
            {
                GameObject plane = Host.Build.Node(name, art);
                plane.transform.position = Hair + new Vector3(0, 0, -1);
                MeshCollider collider = plane.AddComponent<MeshCollider>();
                collider.sharedMesh = Host.Build.Box(new Vector3(4, 4, 0.01f));
                collider.enabled = false;
            }
            Host.Build.Node("showerpoint", art);

            Prefabs.Roles.Arrow(art).SetActive(false);

            // Each tool slides in from <name>Out to <name>In, 1.5 reference units: 1.5 s.
            GameObject points = Host.Build.Node("PointContainer", art);
            PointContainer container = points.AddComponent<PointContainer>();
            container.nameArr = new[] { "cut", "shower", "blow", "perm" };
            foreach (string name in container.nameArr)
            {
                Host.Build.Node(name + "In", points).transform.position = Hair + new Vector3(0.6f, -0.3f, -1);
                Host.Build.Node(name + "Out", points).transform.position = Hair + new Vector3(2.1f, -0.3f, -1);
            }

            Princess(art);
            return art;
        }

        static void Princess(GameObject art)
        {
            GameObject libby = Prefabs.Roles.PrincessBody(art, "CH_Libby", typeof(BoxCollider), typeof(PrinceEye));
            libby.GetComponent<Animator>().Play("princess_photol_idle");
            BoxCollider body = libby.GetComponent<BoxCollider>();
            body.center = new Vector3(0, 0.8f, 0);
            body.size = new Vector3(0.6f, 1.6f, 0.4f);
            body.enabled = false;
            libby.GetComponent<PrinceEye>().aniBink = new AnimationClip();
            Host.Build.Node("location_hair", libby.transform.Find("Bip001").gameObject).transform.position = Hair;
            P011PrincessRole role = libby.AddComponent<P011PrincessRole>();
            for (int i = 0; i < CurlerSpots; i++)
            {
                role.rollHair.Add(new AnimationClip());
            }
        }

        // ------------------------------------------------------------------ prefabs

        // The hair's mesh: the first Renderer under the hair, named as the scripts' rays expect.
        static GameObject HairMesh(GameObject hair, string name)
        {
            GameObject mesh = Host.Build.Node(name, hair);
            mesh.AddComponent<SkinnedMeshRenderer>().sharedMesh = Host.Build.Box(new Vector3(0.5f, 0.5f, 0.5f));
            return mesh;
        }

        static GameObject HairRoot(string name)
        {
            GameObject hair = Host.Build.Node(name, null, typeof(Animator), typeof(CustomAnimator));
            return hair;
        }

        /// <summary>
        /// The salon's wet hair: its mesh CH_Hair_12_P011, six stray locks (each with a "mischair"
        /// collider and a circle), the water layer and the bubble root.
        /// </summary>
        static GameObject SalonHair()
        {
            GameObject hair = HairRoot("CH_Hair_12_P11_PointMessage");
            HairMesh(hair, "CH_Hair_12_P011");
            GameObject water = Host.Build.Node("P011_PR_Water", hair, typeof(MeshRenderer));
            water.GetComponent<Renderer>().material.SetColor("_Color", new Color(1, 1, 1, 0));
            for (int i = 1; i <= 6; i++)
            {
                GameObject lockObj = Host.Build.Node("Mischair_0" + i, hair);
                lockObj.transform.localPosition = new Vector3(-0.25f + 0.1f * (i - 1), 0.1f, -0.3f);
                GameObject strand = Host.Build.Node("mischair", lockObj, typeof(MeshRenderer));
                strand.tag = "mischair";
                strand.AddComponent<MeshCollider>().sharedMesh = Host.Build.Box(new Vector3(0.08f, 0.2f, 0.05f));
                Host.Build.Node("general_PR_Circle", lockObj, typeof(MeshRenderer));
            }
            GameObject bubbles = Host.Build.Node("bubbleRoot", hair);
            for (int i = 0; i < Bubbles; i++)
            {
                GameObject bubble = Host.Build.Node("bubble" + i, bubbles);
                bubble.transform.localPosition = new Vector3(0, 0, -0.2f);
                bubble.tag = "foam";
                bubble.AddComponent<MeshRenderer>().enabled = false;
                bubble.AddComponent<MeshCollider>().sharedMesh = Host.Build.Box(new Vector3(0.1f, 0.1f, 0.1f));
                bubble.AddComponent<BoxCollider>().size = new Vector3(0.1f, 0.1f, 0.1f);
                bubble.AddComponent<BoxCollider>().size = new Vector3(0.1f, 0.1f, 0.1f);
                bubble.AddComponent<P011Bubble>();
            }
            bubbles.SetActive(false);
            return hair;
        }

        /// <summary>The hair the curlers go on: mesh CH_Hair_12 and the spots location_Curler_01 .. 13.</summary>
        static GameObject CurlHair()
        {
            GameObject hair = HairRoot("CH_Hair_12");
            HairMesh(hair, "CH_Hair_12");
            for (int i = 1; i <= CurlerSpots; i++)
            {
                Host.Build.Node("location_Curler_" + i.ToString("00"), hair);
            }
            return hair;
        }

        /// <summary>A finished hair: its painted mesh, with a collider, and the crown mounts.</summary>
        static GameObject FinishedHair(string name)
        {
            GameObject hair = HairRoot(name);
            GameObject mesh = HairMesh(hair, name);
            mesh.AddComponent<MeshCollider>().sharedMesh = mesh.GetComponent<SkinnedMeshRenderer>().sharedMesh;
            Prefabs.Shared.CrownMounts(hair);
            return hair;
        }

        static GameObject Painter()
        {
            GameObject root = Host.Build.Node("Painter");
            Painter painter = root.AddComponent<Painter>();
            Host.Build.Set(painter, "brush", new Brush { size = 6, brushColor = Color.white, cursor = new Texture2D(32, 32) });
            Host.Build.Set(painter, "drawTexture_Size", new Vector2(1024, 1024));
            Host.Build.Set(painter, "showTestObject", false);
            Host.Build.Set(painter, "InitColorMat", new Material((Shader)null));
            return root;
        }

        // The shower head: dragged by its root; child 0 is the nozzle.
        static GameObject Shower()
        {
            GameObject root = Host.Build.Node("P011_PR_Shower", null, typeof(BoxCollider));
            Host.Build.Node("nozzle", root, typeof(MeshRenderer));
            Tween(root);
            Host.Build.Finger3D(root);
            return root;
        }

        // The scissors and the dryer: the part (child 0) carries the drag box and its collisionPos tip.
        static GameObject HandTool(string name, string part, params System.Type[] components)
        {
            GameObject root = Host.Build.Node(name, null, components);
            GameObject body = Host.Build.Node(part, root, typeof(MeshRenderer));
            body.AddComponent<BoxCollider>().size = new Vector3(0.2f, 0.2f, 0.1f);
            Host.Build.Node("collisionPos", body);
            Host.Build.Finger3D(root);
            return root;
        }

        static GameObject Perming()
        {
            GameObject root = Host.Build.Node("P011_PR_Perming", null, typeof(Animator));
            Host.Build.Node("machine", root, typeof(MeshRenderer));
            return root;
        }
    }
}
