using System.Linq;
using TORVILOR;
using UnityEngine;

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
            // 201..204 are her idle turns, which isPlayIdleAnimation counts as idle by the names
            // princess_spec01..04 (in that order, inferred).
            var spec = Host.Build.States("princess", "DressUp", 201, 204).Select(s => ("princess_spec0" + (s.value - 200), s.value, s.length, s.events));
            Player.RegisterAsset("Entities/Character/Animation/PrincessDressUp", Controller("princess", "DressUp", spec.ToArray()));
            // The hairs of the P012 hair tab (P012hair_02 .. 04 load CH_Hair_09 .. 11): a crown
            // goes on the hair's location_crown mount _00 .. _11.
            for (int i = 9; i <= 11; i++)
            {
                string name = "CH_Hair_" + i.ToString("00");
                Player.RegisterPrefab("Entities/DressUp/Prefab/" + name, () => Hair(name));
            }
        }

        /// <summary>
        /// The dress-up and make-up roles' controller (P012PrincessRole, P013PrincessRole,
        /// P016PrinceRole): it starts in the idle, 101, which each of the clips 1..4 and 301..306
        /// (and `more`) sets back when it ends. No script gives their lengths: the plain ones.
        /// </summary>
        public static RuntimeAnimatorController Controller(string role, string parameter, params (string, int, float, (float, string)[])[] more)
        {
            var states = Host.Build.States(role, parameter, 1, 4).Concat(Host.Build.States(role, parameter, 301, 306)).Concat(more);
            return Host.Build.Controller(parameter, role + "_idle", 101, states);
        }

        static void Build()
        {
            UIRoot(ScrollBase.ScrollContainerType.DressUp);
            GameObject art = Host.Build.Node("Art");
            Host.Build.MainCamera(art, Eye);
            Prefabs.Roles.Arrow(art);
            GameObject root = Host.Build.Node("PrincessRoot", art);
            root.transform.position = Princess;
            PrincessBody(root);
            P012Scene scene = Host.Build.Node("PBase", null, typeof(P012Scene)).GetComponent<P012Scene>();
            scene.mPrincessMovePos = new Vector3(-0.5f, 0, 0);
        }

        /// <summary>
        /// The UI Root of the dress-up scenes: the screen-space UI Root (with the list's shown spot
        /// if showPos) and the ScrollContainer with its finger hint.
        /// </summary>
        public static GameObject UIRoot(ScrollBase.ScrollContainerType type, bool showPos = true)
        {
            GameObject root = Host.Build.ScreenUIRoot(showPos);
            Host.Prefabs.ScrollList.Container(root, type);
            return root;
        }

        // Princess: the bones Bip001 (with the head the effects go on), the mounts for hair,
        // mask, necklace and wing, and the face parts the make-up canvases paint.
        static void PrincessBody(GameObject root)
        {
            Prefabs.Roles.BodyColliders(root);
            GameObject libby = Prefabs.Roles.PrincessBody(root, "Princess");
            GameObject head = Host.Build.Node("Bip001_Head", libby.transform.Find("Bip001").gameObject);
            head.transform.localPosition = new Vector3(0, 1.45f, 0);
            Prefabs.Roles.Mounts(head);
            libby.AddComponent<P012PrincessRole>();
        }

        static GameObject Hair(string name)
        {
            GameObject hair = Host.Build.Node(name);
            Host.Build.Node(name, hair, typeof(SkinnedMeshRenderer));
            Prefabs.Shared.CrownMounts(hair);
            return hair;
        }
    }
}
