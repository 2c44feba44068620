using Spine.Unity;
using TORVILOR;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Host.Scenes
{
    /// <summary>
    /// The princess's dress-up: the Art (the main camera, the arrow, PrincessRoot/Princess with
    /// her bones, mounts, face parts and the head, upper and lower body colliders the dragged
    /// items are dropped on) and the UI Root (its camera, the event system and the dress-up
    /// ScrollContainer with its finger hint). Also the P012 hairs, which carry the crown mounts.
    /// </summary>
    public static class P012
    {
        /// <summary>Where the princess stands; the main camera looks at her along +z from Eye.</summary>
        public static readonly Vector3 Princess = new Vector3(0, 0, 0);
        public static readonly Vector3 Eye = new Vector3(0, 1f, -4);

        public static void Register()
        {
            Player.RegisterScene("P012", Build);
            // The hairs of the P012 hair tab (P012hair_02 .. 04 load CH_Hair_09 .. 11): a crown
            // goes on the hair's location_crown mount _00 .. _11.
            for (int i = 9; i <= 11; i++)
            {
                string name = "CH_Hair_" + i.ToString("00");
                Player.RegisterPrefab("Entities/DressUp/Prefab/" + name, () => Hair(name));
            }
        }

        static void Build()
        {
            UIRoot(ScrollBase.ScrollContainerType.DressUp);
            GameObject art = Host.Build.Node("Art");
            MainCamera(art, Eye);
            Arrow(art);
            GameObject root = Host.Build.Node("PrincessRoot", art);
            root.transform.position = Princess;
            PrincessBody(root);
            P012Scene scene = Host.Build.Node("PBase", null, typeof(P012Scene)).GetComponent<P012Scene>();
            scene.mPrincessMovePos = new Vector3(-0.5f, 0, 0);
        }

        /// <summary>
        /// The UI Root of the dress-up scenes: a screen-space camera (world x, y are screen
        /// pixels), the event system, and the ScrollContainer with its finger hint.
        /// </summary>
        public static GameObject UIRoot(ScrollBase.ScrollContainerType type)
        {
            GameObject root = Host.Build.UI("UI Root");
            Canvas canvas = root.AddComponent<Canvas>();
            Camera camera = Host.Build.Add<Camera>(root, "Camera");
            camera.orthographic = true;
            camera.orthographicSize = Screen.height / 2f;
            camera.transform.position = new Vector3(Screen.width / 2f, Screen.height / 2f, -100);
            canvas.worldCamera = camera;
            Host.Build.Node("EventSystem", root, typeof(EventSystem));
            Host.Build.UI("ScrollHidePos", root).transform.localPosition = new Vector3(Screen.width + 200, Screen.height / 2f, 0);
            Host.Build.UI("ScrollShowPos", root).transform.localPosition = new Vector3(Screen.width - 150, Screen.height / 2f, 0);
            ScrollContainer container = Host.Prefabs.ScrollList.Container(root, type);
            Host.Build.Node("finger", container.gameObject, typeof(MeshRenderer), typeof(SkeletonAnimation), typeof(FingerTip));
            return root;
        }

        public static Camera MainCamera(GameObject art, Vector3 eye)
        {
            Camera camera = Host.Build.Add<Camera>(art, "Camera");
            camera.gameObject.tag = "MainCamera";
            camera.transform.position = eye;
            return camera;
        }

        /// <summary>The turning arrow at the feet: its two renderers fade in and out.</summary>
        public static void Arrow(GameObject parent)
        {
            GameObject arrow = Host.Build.Node("general_PR_Arrow", parent);
            Host.Build.Node("arrow1", arrow, typeof(MeshRenderer));
            Host.Build.Node("arrow2", arrow, typeof(MeshRenderer));
            arrow.AddComponent<RotateTweenAni>();
        }

        /// <summary>
        /// The items dropped on the body hit one of these, on the Player layer: head (masks,
        /// necklaces, hair), upper body and lower body.
        /// </summary>
        public static void BodyColliders(GameObject parent)
        {
            int layer = LayerMask.NameToLayer("Player");
            Collider(parent, "HeadCollider", new Vector3(0, 1.45f, 0), new Vector3(0.4f, 0.3f, 0.4f), layer);
            Collider(parent, "UpperCollider", new Vector3(0, 1.05f, 0), new Vector3(0.5f, 0.5f, 0.4f), layer);
            Collider(parent, "DownCollider", new Vector3(0, 0.4f, 0), new Vector3(0.6f, 0.8f, 0.4f), layer);
        }

        static void Collider(GameObject parent, string name, Vector3 at, Vector3 size, int layer)
        {
            GameObject go = Host.Build.Node(name, parent);
            go.layer = layer;
            go.transform.localPosition = at;
            go.AddComponent<BoxCollider>().size = size;
        }

        // Princess: the bones Bip001 (with the head the effects go on), the mounts for hair,
        // mask, necklace and wing, and the face parts the make-up canvases paint.
        static void PrincessBody(GameObject root)
        {
            BodyColliders(root);
            GameObject libby = Host.Build.Node("Princess", root, typeof(Animator));
            GameObject bones = Host.Build.Node("Bip001", libby);
            GameObject head = Host.Build.Node("Bip001_Head", bones);
            head.transform.localPosition = new Vector3(0, 1.45f, 0);
            foreach (string point in new[] { "location_hair", "location_mask", "location_necklace", "location_wing" })
            {
                Host.Build.Node(point, head);
            }
            foreach (string face in new[] { "Eyebrow_r", "Eyebrow_l", "Eyeline_r", "Eyeline_l", "Eyeshadow_r", "Eyeshadow_l",
                "Eyelash_l", "Eyelash_r", "Blusher_r", "Blusher_l", "Facepaint", "Lipstick" })
            {
                Host.Build.Node(face, libby, typeof(MeshRenderer)).GetComponent<Renderer>().material.SetTexture("_MainTex", new Texture2D(64, 64));
            }
            libby.AddComponent<P012PrincessRole>();
        }

        static GameObject Hair(string name)
        {
            GameObject hair = Host.Build.Node(name);
            Host.Build.Node(name, hair, typeof(SkinnedMeshRenderer));
            GameObject crown = Host.Build.Node("location_crown", hair);
            for (int i = 0; i < 12; i++)
            {
                Host.Build.Node("_" + i.ToString("00"), crown);
            }
            return hair;
        }
    }
}
