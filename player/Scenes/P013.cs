using TORVILOR;
using UnityEngine;
using UnityEngine.UI;

namespace Host.Scenes
{
    /// <summary>
    /// The make-up table: the Art (the main camera and PrincessRoot with the arrow and the princess,
    /// whose face parts are the paintable canvases, the face tips and the circle tips) and the
    /// UI Root (its camera, BrushRoot with OriginPos and the finger, the make-up list, the face
    /// points the brush finger points at). Also the brush prefab the scene makes on the first pick.
    /// </summary>
    public static class P013
    {
        public const string BrushPath = "UI/Prefabs/P013/MakeUpBrush";

        /// <summary>The main camera looks along +z from Eye at the face.</summary>
        public static readonly Vector3 Eye = new Vector3(0, 1.4f, -2);

        /// <summary>The place on the face (the princess faces the camera) of each painted face part, in the order of Roles.Face.</summary>
        public static readonly Vector3[] FaceAt =
        {
            new Vector3(-0.06f, 1.5f, -0.1f), new Vector3(0.06f, 1.5f, -0.1f),      // Eyebrow_r, Eyebrow_l
            new Vector3(-0.06f, 1.46f, -0.1f), new Vector3(0.06f, 1.46f, -0.1f),    // Eyeline_r, Eyeline_l
            new Vector3(-0.06f, 1.47f, -0.11f), new Vector3(0.06f, 1.47f, -0.11f),  // Eyeshadow_r, Eyeshadow_l
            new Vector3(0.06f, 1.45f, -0.12f), new Vector3(-0.06f, 1.45f, -0.12f),  // Eyelash_l, Eyelash_r
            new Vector3(-0.08f, 1.4f, -0.1f), new Vector3(0.08f, 1.4f, -0.1f),      // Blusher_r, Blusher_l
            new Vector3(0f, 1.43f, -0.09f), new Vector3(0f, 1.34f, -0.1f),          // Facepaint, Lipstick
        };

        static readonly string[] Tips =
        {
            "Eyebrow_r_tip", "Eyebrow_l_tip", "Eyeline_r_tip", "Eyeline_l_tip", "Eyeshadow_r_tip", "Eyeshadow_l_tip",
            "Eyelash_r_tip", "Eyelash_l_tip", "Blusher_r_tip", "Blusher_l_tip", "Facepaint_tip", "Lipstick_tip",
        };

        static readonly string[] Circles =
        {
            "EyebrowCircle", "EyelineCircle", "EyelashCircle", "EyeshadowCircle", "BlusherCircle", "FacepaintCircle", "LipstickCircle",
        };

        static readonly string[] Points =
        {
            "EyebrowPoint", "EyeshadowPoint", "EyelinePoint", "EyelashPoint", "BlusherPoint", "FacepaintPoint", "LipstickPoint",
        };

        public static void Register()
        {
            Player.RegisterScene("P013", Build);
            // The body's "MakeUp" states, and the face's "Face" states on layer 1 (inferred from
            // P013PrincessRole and the scene's checks): 1 closes the eyes and 3 holds them closed,
            // 2 opens them and 101 is the open idle. The scene reopens the eyes after a closing
            // stroke only while the face plays princess_eyes01 or princess_eyes02, so the closed
            // eyes are the closing state held at its end, princess_eyes01 (1 and 3), and the
            // opening is princess_eyes02. No script gives their lengths or the idle's name: plain ones.
            RuntimeAnimatorController makeUp = P012.Controller("princess", "MakeUp");
            foreach (var (state, value, length) in new[] { ("princess_eyes01", 1, Host.Build.ClipLength), ("princess_eyes01", 3, Host.Build.ClipLength),
                ("princess_eyes02", 2, Host.Build.ClipLength), ("princess_face_idle", 101, Host.Build.IdleLength) })
            {
                makeUp.AddState(state, new AnimationClip { name = state, length = length }, "Face", value, 1);
            }
            Player.RegisterAsset("Entities/Character/Animation/PrincessMakeUp", makeUp);
            Player.RegisterPrefab(BrushPath, Brush);
        }

        static void Build()
        {
            BuildUI();
            BuildArt();
            P013Scene scene = Host.Build.Node("PBase", null, typeof(P013Scene)).GetComponent<P013Scene>();
            scene.mBrushPath = BrushPath;
        }

        static void BuildUI()
        {
            GameObject root = P012.UIRoot(ScrollBase.ScrollContainerType.MakeUp, false);
            Host.Build.UI("TargetObj", root);
            foreach (string point in Points)
            {
                Host.Build.UI(point, root);
            }

            // The brush rests at OriginPos under BrushRoot, which scales in.
            GameObject brushRoot = Host.Build.UI("BrushRoot", root);
            brushRoot.transform.localPosition = new Vector3(Screen.width - 300, 150, 0);
            Host.Build.Pulse(brushRoot).enabled = false;
            Host.Build.UI("OriginPos", brushRoot);
            Host.Build.Finger3D(brushRoot);
        }

        static void BuildArt()
        {
            GameObject art = Host.Build.Node("Art");
            Host.Build.MainCamera(art, Eye).fieldOfView = 30f;

            GameObject princessRoot = Host.Build.Node("PrincessRoot", art);
            princessRoot.AddComponent<BoxCollider>().size = new Vector3(0.6f, 1.8f, 0.4f);
            Prefabs.Roles.Arrow(princessRoot);

            GameObject princess = Host.Build.Node("Princess", princessRoot, typeof(Animator));
            GameObject bones = Host.Build.Node("Bip001", princess);
            Prefabs.Roles.Mounts(bones);
            // Each face part is a skinned mesh (baked into its collider) with a main texture the
            // saved make-up takes its size from.
            for (int i = 0; i < FaceAt.Length; i++)
            {
                GameObject face = Host.Build.Node(Prefabs.Roles.Face[i], princess);
                face.transform.position = FaceAt[i];
                Mesh mesh = new Mesh();
                mesh.vertices = new[] { new Vector3(-0.04f, -0.015f, 0), new Vector3(0.04f, 0.015f, 0.01f) };
                SkinnedMeshRenderer skin = face.AddComponent<SkinnedMeshRenderer>();
                skin.sharedMesh = mesh;
                skin.material.SetTexture("_MainTex", new Texture2D(64, 64));
                face.AddComponent<MeshCollider>();
            }
            foreach (string tip in Tips)
            {
                Host.Build.Node(tip, princess, typeof(MeshRenderer));
            }
            GameObject circles = Host.Build.Node("CircleTips", princess);
            foreach (string circle in Circles)
            {
                Host.Build.Node("circle", Host.Build.Node(circle, circles), typeof(MeshRenderer));
            }
            princess.AddComponent<P013PrincessRole>();
        }

        /// <summary>The brush: its body and head images, the Collision tip, the Effect holder and its finger.</summary>
        static GameObject Brush()
        {
            GameObject root = Host.Build.UI("MakeUpBrush", null, typeof(Image));
            Host.Build.UI("body", root, typeof(Image));
            Host.Build.UI("head", root, typeof(Image));
            Host.Build.UI("Collision", root);
            Host.Build.UI("Effect", root);
            Host.Build.Finger3D(root);
            return root;
        }
    }
}
