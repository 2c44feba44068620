using Spine.Unity;
using TORVILOR;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.EventSystems;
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
            if (Resources.Load<GameObject>("Entities/Items/Prefab/shadow") == null)
            {
                Player.RegisterPrefab("Entities/Items/Prefab/shadow", () => Host.Build.Node("shadow", null, typeof(MeshRenderer)));
            }
        }

        static void Build()
        {
            BuildUI();
            BuildArt();
            Host.Build.Node("PBase", null, typeof(RandomIdleController), typeof(P015Scene));
        }

        static void BuildUI()
        {
            GameObject root = Host.Build.UI("UI Root", null, typeof(Canvas));
            Host.Build.Add<Camera>(root, "Camera").orthographic = true;
            Host.Build.Add<EventSystem>(root, "EventSystem");
            Point(root, "faceleftUp", -200, 200);
            Point(root, "facerightDown", 200, -200);
            Point(root, "leftUp", -300, 100);
            Point(root, "rightDown", 300, -100);

            GameObject soap = Host.Build.UI("Soap", root);
            for (int i = 1; i <= 3; i++)
            {
                Tool(soap, "soap" + i, i, i == 1);
            }
            Tool(root, "shower", 0, true);
            GameObject bowl = Host.Build.UI("Bowl", root);
            for (int i = 1; i <= 3; i++)
            {
                Tool(bowl, "bowl" + i, i, i == 1);
            }
            Brush(bowl);
            Tool(root, "cucumber_01", 1, true).GetComponentInChildren<DragObject>().gameObject.AddComponent<RawImage>();
            Tool(root, "cucumber_02", 2, false).GetComponentInChildren<DragObject>().gameObject.AddComponent<RawImage>();
            Tool(root, "clean", 0, true);
            GameObject msoap = Host.Build.UI("MSoap", root);
            for (int i = 1; i <= 3; i++)
            {
                Tool(msoap, "soap" + i, i, i == 1);
            }
            Brush(msoap);
            Tool(root, "mshower", 0, true);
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
            TweenScale pulse = root.AddComponent<TweenScale>();
            pulse.from = Vector3.one;
            pulse.to = Vector3.one;
            Host.Build.UI("BgRoot", root);
            GameObject control = Host.Build.UI("ControlRoot", root);
            GameObject drag = Host.Build.UI("drag", control);
            drag.AddComponent<DragObject>();
            if (hint)
            {
                Host.Build.Node("fingerTip", control, typeof(MeshRenderer), typeof(SkeletonAnimation), typeof(FingerTip3D));
            }
            SpaTool tool = root.AddComponent<SpaTool>();
            tool.index = index;
            tool.hidePos = new Vector3(800, 0, 0);
            tool.showPos = new Vector3(500, 0, 0);
            return tool;
        }

        // The brushes of the bowl and arm steps: brush01..03, each dragged, with its tip.
        static void Brush(GameObject parent)
        {
            GameObject brush = Host.Build.UI("Brush", parent);
            for (int i = 1; i <= 3; i++)
            {
                GameObject one = Host.Build.UI("brush0" + i, brush, typeof(Image), typeof(DragObject));
                TweenScale pulse = one.AddComponent<TweenScale>();
                pulse.from = Vector3.one;
                pulse.to = Vector3.one;
                Host.Build.UI("collisionPos", one);
                Host.Build.UI<Image>(one, "brushCon");
                one.AddComponent<BrushData>();
            }
            brush.AddComponent<SpaBrush>();
        }

        static void BuildArt()
        {
            GameObject art = Host.Build.Node("Art");
            GameObject main = Host.Build.Node("MainCamera", art, typeof(Camera));
            main.tag = "MainCamera";
            Host.Build.Add<Camera>(Host.Build.Node("headCamera", art), "Camera").gameObject.tag = "MainCamera";
            Host.Build.Add<Camera>(Host.Build.Node("armCamera", art), "Camera").gameObject.tag = "MainCamera";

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
            GameObject prince = Host.Build.Node("princeObj", parent, typeof(Animator), typeof(CustomAnimator), typeof(P015Prince));
            AnimationClip blink = new AnimationClip();
            blink.length = 0.27f;
            prince.AddComponent<PrinceEye>().aniBink = blink;
            GameObject body = Host.Build.Node("CH_Ayr", prince);
            foreach (string part in new[] { "CH_Ayr_head", "CH_Ayr_L_Foot", "CH_Ayr_L_Thigh", "CH_Ayr_Pelvis", "CH_Ayr_R_Foot", "CH_Ayr_R_Thigh", "CH_Ayr_Spine", "CH_Ayr_L_Hand", "CH_Ayr_R_Hand" })
            {
                // The head takes the head texture and the skin twice; the other parts the skin.
                Renderer skin = Host.Build.Node(part, body, typeof(SkinnedMeshRenderer)).GetComponent<Renderer>();
                skin.sharedMaterials = part == "CH_Ayr_head"
                    ? new[] { new Material((Shader)null), new Material((Shader)null), new Material((Shader)null) }
                    : new[] { new Material((Shader)null) };
            }
            GameObject bones = Host.Build.Node("Bip002", prince);
            Host.Build.Node("Bip002_eye_l", bones);
            Host.Build.Node("Bip002_eye_r", bones);
            Host.Build.Node("Bip002_R_Forearm", bones);
            Host.Build.Node("location_hair", prince);

            // The face mask and the right arm's stains are painted canvases with their colliders.
            foreach (string mask in new[] { "P015_PR_Mask", "P015_PR_Stainsarm_r" })
            {
                GameObject canvas = Host.Build.Node(mask, prince, typeof(MeshCollider), typeof(SkinnedMeshRenderer));
                canvas.GetComponent<Renderer>().sharedMaterial = new Material((Shader)null);
                canvas.AddComponent<XMCanvas>();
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
                foam.tag = "foam";
                foam.GetComponent<MeshRenderer>().enabled = false;
                foam.GetComponent<BoxCollider>().enabled = false;
            }
        }

        // A patch laid on an eye: its sphere takes the cucumber's hit, the cucumber slice waits
        // with its collider off until it is placed.
        static GameObject Sphere(string name)
        {
            GameObject root = Host.Build.Node(name, null, typeof(SphereCollider));
            GameObject cucumber = Host.Build.Node("cucumber", root, typeof(BoxCollider), typeof(DragObject));
            cucumber.GetComponent<BoxCollider>().enabled = false;
            return root;
        }
    }
}
