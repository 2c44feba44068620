using TORVILOR;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Playables;
using UnityEngine.UI;

namespace Host.Scenes
{
    /// <summary>
    /// The spa: the UI Root with the face and arm points and the tools of each step (soaps,
    /// shower, bowls and brushes, cucumbers, towel, arm soaps and shower), and the Art with the
    /// three cameras, the two labels, the bathtub, the "heard" tap target, the walk's start and
    /// target, the shower planes, and the prince (CH_prince walking, princeObj with its body,
    /// bones, the face mask, the arm stains and the foam pieces on the face).
    /// </summary>
    public static class P015
    {
        public static void Register()
        {
            Player.RegisterScene("P015", Build);
            Player.RegisterPrefab("UI/P015/Sphere_L", () => Sphere("Sphere_L"));
            Player.RegisterPrefab("UI/P015/Sphere_R", () => Sphere("Sphere_R"));
        }

        static void Build()
        {
            BuildUI();
            BuildArt();
            Host.Build.Node("PBase", null, typeof(RandomIdleController), typeof(P015Scene));
        }

        static void BuildUI()
        {
            // A camera canvas, its camera in front of it: its raycaster hands the UI camera to the
            // drags as pressEventCamera.
            GameObject root = Host.Build.UIRoot(typeof(GraphicRaycaster));
            Camera uiCamera = root.GetComponentInChildren<Camera>();
            uiCamera.transform.position = new Vector3(0f, 0f, -1000f);
            root.GetComponent<Canvas>().worldCamera = uiCamera;
            Point(root, "faceleftUp", -200, 200);
            Point(root, "facerightDown", 200, -200);
            Point(root, "leftUp", -300, 100);
            Point(root, "rightDown", 300, -100);

            GameObject soap = Host.Build.UI("Soap", root);
            for (int i = 1; i <= 3; i++)
            {
                Tool(soap, "soap" + i, i, i == 1);
            }
            GameObject bowl = Host.Build.UI("Bowl", root);
            for (int i = 1; i <= 3; i++)
            {
                // The bowl's drag names its mask and brush particle ("bowl_01" -> "01").
                Drag(Tool(bowl, "bowl" + i, i, i == 1)).name = "bowl_0" + i;
            }
            Brush(bowl);
            // The showers spray from their nozzle points; a cucumber slice hides its picture once
            // laid on an eye. The slices share a parent, which their step removes at its end.
            Host.Build.UI("collisionPos", Drag(Tool(root, "shower", 0, true)));
            GameObject cucumbers = Host.Build.UI("Cucumber", root);
            for (int i = 1; i <= 2; i++)
            {
                GameObject slice = Drag(Tool(cucumbers, "cucumber_0" + i, i, i == 1));
                slice.AddComponent<RawImage>();
                Host.Build.UI("cucumber", slice);
            }
            Tool(root, "clean", 0, true);
            GameObject msoap = Host.Build.UI("MSoap", root);
            for (int i = 1; i <= 3; i++)
            {
                Tool(msoap, "soap" + i, i, i == 1);
            }
            Brush(msoap);
            Host.Build.UI("collisionPos", Drag(Tool(root, "mshower", 0, true)));
        }

        static void Point(GameObject parent, string name, float x, float y)
        {
            Host.Build.UI(name, parent).GetComponent<RectTransform>().anchoredPosition = new Vector2(x, y);
        }

        /// <summary>
        /// A step's tool: SpaTool on a root with the idle pulse, its BgRoot, and its ControlRoot
        /// holding the dragged part; the first of a set carries the finger hint.
        /// </summary>
        static SpaTool Tool(GameObject parent, string name, int index, bool hint)
        {
            GameObject root = Host.Build.UI(name, parent);
            Host.Build.Pulse(root);
            Host.Build.UI("BgRoot", root);
            GameObject control = Host.Build.UI("ControlRoot", root);
            GameObject drag = Host.Build.UI("drag", control);
            drag.AddComponent<DragObject>();
            if (hint)
            {
                Host.Build.Finger3D(control, "fingerTip");
            }
            SpaTool tool = root.AddComponent<SpaTool>();
            tool.index = index;
            tool.hidePos = new Vector3(800, 0, 0);
            tool.showPos = new Vector3(500, 0, 0);
            return tool;
        }

        static GameObject Drag(SpaTool tool)
        {
            return tool.transform.Find("ControlRoot/drag").gameObject;
        }

        // The brushes of the bowl and arm steps: brush01..03, each dragged, with its tip.
        static void Brush(GameObject parent)
        {
            GameObject brush = Host.Build.UI("Brush", parent);
            for (int i = 1; i <= 3; i++)
            {
                GameObject one = Host.Build.UI("brush0" + i, brush, typeof(Image), typeof(DragObject));
                Host.Build.Pulse(one);
                Host.Build.UI("collisionPos", one);
                Host.Build.UI<Image>(one, "brushCon");
                Host.Build.Node("brushMesh", one, typeof(MeshRenderer));
                one.AddComponent<BrushData>();
            }
            brush.AddComponent<SpaBrush>();
        }

        static void BuildArt()
        {
            GameObject art = Host.Build.Node("Art");
            Host.Build.MainCamera(art, Vector3.zero, "MainCamera");
            // The close-up cameras stand 5 in front of where the prince ends his walk (2, 0, 5):
            // his face and arm, placed below, fall in their views.
            foreach (string close in new[] { "headCamera", "armCamera" })
            {
                GameObject node = Host.Build.Node(close, art);
                node.transform.position = new Vector3(2f, 0f, 0f);
                Host.Build.Add<Camera>(node, "Camera").gameObject.tag = "MainCamera";
            }

            Host.Build.Node("heardClick", art, typeof(BoxCollider), typeof(DragObject));
            Host.Build.Node("Begin", art);
            Host.Build.Node("targetPos", art).transform.position = new Vector3(2f, 0f, 5f);
            Host.Build.Node("P015_PR_Bathtub", art, typeof(BoxCollider), typeof(DragObject));
            foreach (string label in new[] { "P015_PR_Labelface", "P015_PR_Labelarm" })
            {
                Host.Build.Node(label, art, typeof(BoxCollider), typeof(DragObject), typeof(PlayableDirector), typeof(TimelineManager));
            }
            Host.Build.Node("showerPoint", Host.Build.Node("showerPlane", art, typeof(MeshCollider)));
            Host.Build.Node("mshowerPoint", Host.Build.Node("mshowerPlane", art, typeof(MeshCollider)));
            Host.Build.Node("SoapRoot", art);

            GameObject walker = Host.Build.Node("CH_prince", art, typeof(Animator), typeof(CustomAnimator), typeof(RandomIdleController), typeof(NavMeshAgent));
            walker.transform.position = new Vector3(-2f, 0f, 5f);
            walker.GetComponent<NavMeshAgent>().enabled = false;
            BuildPrince(walker);
        }

        static void BuildPrince(GameObject parent)
        {
            GameObject prince = Prefabs.Roles.PrinceBody(parent, "princeObj", Prefabs.Roles.PrinceParts, typeof(CustomAnimator), typeof(P015Prince));
            AnimationClip blink = new AnimationClip();
            blink.length = 0.27f;
            prince.AddComponent<PrinceEye>().aniBink = blink;
            // The head takes the head texture and the skin twice; the other parts the skin.
            foreach (Renderer skin in prince.transform.Find("CH_Ayr").GetComponentsInChildren<Renderer>())
            {
                if (skin.name != "CH_Ayr_head")
                {
                    skin.sharedMaterials = new[] { new Material((Shader)null) };
                }
            }
            // The face is 2 wide around (0, 1.7) with the eyes on it; the right arm lies below,
            // 2 by 1 around (0, -0.5); the foam sits on the face, in front of the mask.
            GameObject bones = prince.transform.Find("Bip002").gameObject;
            Host.Build.Node("Bip002_eye_l", bones).transform.localPosition = new Vector3(-0.4f, 1.9f, -0.2f);
            Host.Build.Node("Bip002_eye_r", bones).transform.localPosition = new Vector3(0.4f, 1.9f, -0.2f);
            Host.Build.Node("Bip002_R_Forearm", bones).transform.localPosition = new Vector3(0f, -0.5f, 0f);
            prince.transform.Find("location_hair").localPosition = new Vector3(0f, 1.7f, 0f);

            // The face mask and the right arm's stains are painted canvases with their colliders
            // (without a baked mesh, a collider is its object's box: the paint's UV runs across it).
            foreach (string mask in new[] { "P015_PR_Mask", "P015_PR_Stainsarm_r" })
            {
                GameObject canvas = Host.Build.Node(mask, prince, typeof(MeshCollider), typeof(SkinnedMeshRenderer));
                canvas.GetComponent<Renderer>().sharedMaterial = new Material((Shader)null);
                canvas.AddComponent<XMCanvas>();
                bool face = mask == "P015_PR_Mask";
                canvas.transform.localPosition = new Vector3(0f, face ? 1.7f : -0.5f, 0f);
                canvas.transform.localScale = new Vector3(2f, face ? 2f : 1f, 0.1f);
            }
            foreach (string part in new[] { "P015_PR_Stainsarm_l", "P015_PR_Mask (1)", "P015_PR_Stainsarm_r (1)", "face_tip", "arm_tip" })
            {
                Host.Build.Node(part, prince, typeof(MeshRenderer)).GetComponent<Renderer>().sharedMaterial = new Material((Shader)null);
            }

            // The foam pieces the soap shows and the shower washes off.
            GameObject bubbles = Host.Build.Node("bubbleRoot", prince);
            for (int i = 1; i <= 3; i++)
            {
                GameObject foam = Host.Build.Node("PR_Foam_0" + i, bubbles, typeof(MeshCollider), typeof(BoxCollider), typeof(MeshRenderer));
                foam.transform.localPosition = new Vector3(0.6f * (i - 2), 1.7f, -0.3f);
                foam.tag = "foam";
                foam.GetComponent<MeshRenderer>().enabled = false;
                foam.GetComponent<BoxCollider>().enabled = false;
            }
        }

        // A patch laid on an eye: its sphere takes the cucumber's hit, then shows the hidden
        // slice, which the towel's ray wipes off.
        static GameObject Sphere(string name)
        {
            GameObject root = Host.Build.Node(name, null, typeof(SphereCollider));
            root.GetComponent<SphereCollider>().radius = 0.25f;
            GameObject cucumber = Host.Build.Node("P015_PR_Cucumber", root, typeof(BoxCollider));
            cucumber.transform.localScale = Vector3.one * 0.4f;
            cucumber.SetActive(false);
            return root;
        }
    }
}
