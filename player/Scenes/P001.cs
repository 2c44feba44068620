using System.Linq;
using TORVILOR;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Playables;
using UnityEngine.UI;

namespace Host.Scenes
{
    /// <summary>
    /// The photo studio: the UI Root (cameras, the scroll list, the take-photo button, the sticker
    /// container, the mask, the effects and the edit panel P001SnapshotUI with the photo and its
    /// buttons), the Art (camera, the floor Plane on layer Walk, the two role roots the couple is
    /// put under, the device-camera panel and the backgrounds) and the PhotoPanel whose camera
    /// renders the photo quad. Also the stickers, the arrows and the couple's models it loads.
    /// </summary>
    public static class P001
    {
        const string Animations = "Entities/Character/Animation/";

        public static void Register()
        {
            Player.RegisterScene("P001", Build);
            Player.RegisterAsset(Animations + "PrincessPhoto", Photo("princess", 4, 5));
            Player.RegisterAsset(Animations + "PrincePhoto", Photo("prince", 3, 2));
            Player.RegisterPrefab("UI/P001/Deco", Deco);
            Player.RegisterPrefab("UI/P001/DecoInPhoto", () => Host.Build.Node("DecoInPhoto", null, typeof(SpriteRenderer)));
            Player.RegisterPrefab("Entities/Items/Prefab/P001_PR_Arrow", () => Host.Build.Node("P001_PR_Arrow", null, typeof(MeshRenderer)));
            Player.RegisterPrefab("Entities/Character/Prefab/Princess", Princess);
            Player.RegisterPrefab("Entities/Character/Prefab/Prince", Prince);
        }

        static void Build()
        {
            BuildUI();
            BuildArt();
            BuildPhotoPanel();
            Host.Build.Node("PBase", null, typeof(P001Scene));
        }

        static void BuildUI()
        {
            GameObject root = Host.Build.UIRoot();
            root.GetComponent<Canvas>().sortingOrder = 10;
            Transform camera = root.transform.Find("Camera");
            camera.localPosition = new Vector3(0f, 0f, -10f);
            root.GetComponent<Canvas>().worldCamera = camera.GetComponent<Camera>();

            ScrollContainer list = Prefabs.ScrollList.Container(root, ScrollBase.ScrollContainerType.TakePhoto);
            list.transform.Find("ItemList").gameObject.AddComponent<Canvas>();
            list.transform.Find("TypeScrollView/Viewport/Content").gameObject.AddComponent<GridLayoutGroup>();
            Host.Build.UI("ScrollHidePos", root);

            Host.Build.UI("UIPiciconContainer", root);
            Host.Build.UI("Effect", root);
            Host.Build.UI("LeftFlyOutPos", root);
            Host.Build.UI("RightFlyOutPos", root);
            Host.Build.UI("PiciconBasePos", root);
            Host.Build.UI("BackCollider", root, typeof(Image), typeof(BoxCollider));
            Host.Build.UI("Mask", root, typeof(Image), typeof(P001UGUIEventDelegate));
            Host.Build.Finger(Prefabs.Common.Button(root, "TakePhotoBtn").gameObject);

            // The edit panel: the photo (a quad the UI camera sees, hit by name "Photo"), the
            // filter effects, the close button and the two sets of export buttons.
            GameObject panel = Host.Build.UI("P001SnapshotUI", root);
            Host.Build.UI("FilterEffect", panel);
            GameObject bg = Prefabs.Common.Timeline(panel, "SnapshotBG").gameObject;
            Host.Build.Node("Photo", bg, typeof(MeshRenderer), typeof(MeshCollider)).transform.localScale = new Vector3(8f, 6f, 1f);
            Host.Build.UI("PhotoEvent", bg, typeof(Image), typeof(P001UGUIEventDelegate));
            Prefabs.Common.SnapshotButtons(bg);
        }

        static void BuildArt()
        {
            GameObject art = Host.Build.Node("Art");
            Host.Build.MainCamera(art, new Vector3(0f, 1f, -5f));

            // The floor the couple walks on: rays from the main camera hit it on layer Walk.
            BoxCollider plane = Host.Build.Add<BoxCollider>(art, "Plane");
            plane.size = new Vector3(10f, 0.1f, 10f);
            plane.gameObject.layer = LayerMask.NameToLayer("Walk");

            // The roles' roots: touched and dragged through their event delegate, walked by
            // their agent.
            RoleRoot(art, "PrincessRoot", new Vector3(-0.5f, 0f, 0f));
            RoleRoot(art, "PrinceRoot", new Vector3(0.5f, 0f, 0f));

            // The device camera's picture (background PhotoBg_01), off until chosen.
            Host.Build.Node("CameraPanel", art, typeof(MeshRenderer), typeof(CamDeviceController)).SetActive(false);
            Host.Build.Node("BackGround", art);
            for (int i = 1; i <= 3; i++)
            {
                Host.Build.Node("P001_BackGround_0" + i, art, typeof(MeshRenderer));
            }
        }

        static void RoleRoot(GameObject art, string name, Vector3 at)
        {
            GameObject root = Host.Build.Node(name, art, typeof(BoxCollider), typeof(NavMeshAgent), typeof(P001UGUIEventDelegate));
            root.transform.localPosition = at;
        }

        // The photo's own camera renders the quad (with the stickers' copies in Container) into
        // its target texture, which the export reads back.
        static void BuildPhotoPanel()
        {
            GameObject panel = Host.Build.Node("PhotoPanel");
            Camera camera = Host.Build.Add<Camera>(panel, "PhotoCamera");
            camera.orthographic = true;
            camera.targetTexture = new RenderTexture(1024, 768, 16);
            GameObject quad = Host.Build.Node("PhotoQuad", panel, typeof(MeshRenderer));
            quad.transform.localScale = new Vector3(8f, 6f, 1f);
            Host.Build.Node("Container", panel);
        }

        /// <summary>
        /// A sticker: its Image, drag and wiggle, and the rotate-and-scale box whose "Scale" handle
        /// sits two levels below it, with the anchor and the close button.
        /// </summary>
        static GameObject Deco()
        {
            GameObject root = Host.Build.UI("Deco", null, typeof(Image));
            root.GetComponent<Image>().sprite = Sprite.Create(new Texture2D(64, 64), new Rect(0, 0, 64, 64), new Vector2(0.5f, 0.5f));
            root.AddComponent<DragObject>();
            root.AddComponent<PiciconShow>();
            GameObject box = Host.Build.UI("RotateAndScaleBox", root);
            Host.Build.UI("ScaleAnchor", box);
            Prefabs.Common.Button(box, "Close");
            Host.Build.UI("Scale", box, typeof(Image), typeof(RotateAndScale));
            root.AddComponent<UIPicIconDragIcon>();
            return root;
        }

        // ------------------------------------------------------------------ the couple

        /// <summary>
        /// A role's "Photo" controller (P001PrincessRole, P001PrinceRole): it starts in the idle,
        /// 101; 1..6 are the poses (FMove_N, ManMove_N), 201 the walk, 202.. the random moves and
        /// 301..306 the couple's poses (Commove_N). No script gives their lengths: the plain ones;
        /// the effect's pose starts the finger's effect at 0.5 s and stops it at 2.5 s.
        /// </summary>
        static RuntimeAnimatorController Photo(string role, int randomMoves, int effectPose)
        {
            var states = Host.Build.States(role, "Photo", 1, 6)
                .Select(s => s.value == effectPose ? (s.state, s.value, s.length, new[] { (0.5f, "OnPlayEffect"), (2.5f, "OnStopEffect") }) : s)
                .Concat(Host.Build.States(role, "Photo", 201, 201 + randomMoves))
                .Concat(Host.Build.States(role, "Photo", 301, 306));
            return Host.Build.Controller("Photo", role + "_idle", 101, states);
        }

        /// <summary>The princess's model: her animator, the bones (Bip001, with the thumb the poses' effect follows), the dress points and the face the makeup paints.</summary>
        static GameObject Princess()
        {
            GameObject libby = Prefabs.Roles.PrincessBody(null, "Princess");
            GameObject bones = libby.transform.Find("Bip001").gameObject;
            Host.Build.Node("Bip001_L_Finger0", Host.Build.Node("Bip001_L_Hand", bones));
            Prefabs.Roles.Mounts(bones);
            return libby;
        }

        /// <summary>The prince's model: his animator, the body parts his outfit skins, the bones (Bip002, with his thumb) and the hair point.</summary>
        static GameObject Prince()
        {
            GameObject ayr = Prefabs.Roles.PrinceBody(null, "Prince", Prefabs.Roles.PrinceParts);
            Host.Build.Node("Bip002_L_Finger01", Host.Build.Node("Bip002_L_Hand", ayr.transform.Find("Bip002").gameObject));
            return ayr;
        }
    }
}
