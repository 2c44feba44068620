using System.Collections.Generic;
using System.Linq;
using Spine.Unity;
using TORVILOR;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Utils;

namespace Host.Scenes
{
    /// <summary>
    /// The royal ball: the UI Root (the action and effect lists, the display bar with its ten
    /// slot template and the store hook that opens five or ten slots), the PBase with SceneManual
    /// (the director, its camera switch and random idles), and the Art: the cameras (camera
    /// manager, follow, start-dance, fireworks), the stage positions, the couple under
    /// Role/Manual, the fireworks role and the fireworks. Also the prefabs only this scene loads:
    /// the lists' scroll view, the bar icon and the firework carrier.
    /// </summary>
    public static class P003
    {
        /// <summary>Where the bar sits once shown, in UI Root space; slot i is at x = -336.8 + 113 i.</summary>
        public static readonly Vector3 BarAt = new Vector3(0f, -300f, 0f);

        /// <summary>The number of dances the bar can hold (ten Action rows): one clip each.</summary>
        const int Dances = 10;

        /// <summary>
        /// Dance n's clip length, in seconds: no script gives it; each its own (2 s for the first,
        /// half a second more for each next) so that the bar's order shows in the dance's time.
        /// </summary>
        public static float DanceLength(int n)
        {
            return 1.5f + n / 2f;
        }

        public static void Register()
        {
            Player.RegisterScene("P003", Build);
            Player.RegisterPrefab("UI/Prefabs/ActiveScrollView", ScrollView);
            Player.RegisterPrefab("UI/P003/Icon", () => Host.Build.UI("Icon", null, typeof(Image)));
            Player.RegisterPrefab("ParamoveEntity", Carrier);
            // The effects the effect list plays over the dance; each fades itself out.
            for (int i = 1; i <= 6; i++)
            {
                string name = "gfx113_hall0" + i;
                Player.RegisterPrefab("Particles/p003_Dance/" + name, () => Host.Build.Node(name, null, typeof(ParticleSystem), typeof(ParticleControlFade)));
            }
        }

        static void Build()
        {
            GameObject templates = Host.Build.Node("P003 templates");
            templates.SetActive(false);
            GameObject art = BuildArt(templates);
            GameObject ui = BuildUI(templates);

            GameObject pbase = Host.Build.Node("PBase", null, typeof(RandomIdleController), typeof(RoleXML), typeof(P003Scene));
            GameObject manual = Host.Build.Node("SceneManual", pbase, typeof(SceneManual), typeof(RandomIdleController));
            manual.AddComponent<SwitchGameObjct>();
            DirectorManual director = manual.AddComponent<DirectorManual>();
            director.mainCamera = art.transform.Find("Main Camera").gameObject;
            director.fireRole = art.GetComponentInChildren<FireWorkRoleController>(true);
            director.replace = Host.Build.Add<ShaderEffect>(art, "ShaderEffect");
            director.replace.targetMaterial = new Material((Shader)null);
            List<AnimationClip> clips = new List<AnimationClip>();
            for (int i = 0; i < Dances; i++)
            {
                clips.Add(new AnimationClip { length = DanceLength(i + 1) });
            }
            Host.Build.Set(director, "aniClipList", clips);
            // P003Scene's Awake wires SceneManual, then switches it on.
            manual.SetActive(false);
        }

        // ------------------------------------------------------------------ UI

        static GameObject BuildUI(GameObject templates)
        {
            GameObject root = Host.Build.UIRoot(typeof(GraphicRaycaster));
            Layer<ActionScrollLayer>(root, "ActionScrollLayer", "Action");
            Layer<EffectScrollLayer>(root, "EffectScrollLayer", "Effect");
            Bar(root, templates);
            return root;
        }

        // A scroll layer: ItemList (the list view goes in), TakeBackBtn with its arrows, the back
        // collider, the finger hint and the shown/hidden spots it slides between.
        static T Layer<T>(GameObject root, string name, string type) where T : ScrollLayer
        {
            GameObject go = Host.Build.UI(name, root);
            Host.Build.UI("ItemList", go);
            GameObject takeBack = Host.Build.UI("TakeBackBtn", go);
            Prefabs.Common.Button(takeBack, "arrow_show");
            Prefabs.Common.Button(takeBack, "arrow_hide");
            Host.Build.UI("TakeBackCollider", go, typeof(Image));
            Host.Build.Finger(go);
            T layer = go.AddComponent<T>();
            Host.Build.Set(layer, "mCurItemType", type);
            layer.mlayInAni = Slide(root, name + "ShowPos", go.transform.localPosition);
            layer.mlayOutAni = Slide(root, name + "HidePos", go.transform.localPosition + new Vector3(-400f, 0f, 0f));
            return layer;
        }

        static DoTweenParam Slide(GameObject root, string name, Vector3 at)
        {
            GameObject end = Host.Build.UI(name, root);
            end.transform.localPosition = at;
            return new DoTweenParam { end = end.transform, duration = 0.3f };
        }

        // The display bar: the slot template "Item" (its "forground" is what drops hit, the lock
        // covers slots from the fifth on, the mask and the ring), the close button the placed
        // icons get, and the store hook that sets how many slots are open.
        static void Bar(GameObject root, GameObject templates)
        {
            GameObject go = Host.Build.UI("DisplayBar", root);
            go.transform.localPosition = BarAt;
            GameObject item = Host.Build.UI("Item", go, typeof(BarItem));
            Host.Build.UI("forground", item, typeof(Image));
            GameObject lockGo = Host.Build.UI("LockObject", item, typeof(Image));
            P003LockObject lockObj = lockGo.AddComponent<P003LockObject>();
            lockObj.GetFreeKey = "ItemGetfree";
            lockObj.LockObj = Host.Build.UI("Lock", lockGo, typeof(Image));
            lockObj.GetFreeObj = Host.Build.UI("GetFree", lockGo, typeof(Image));
            lockObj.GetFreeObj.SetActive(false);
            Host.Build.UI("mask", item, typeof(Image)).SetActive(false);
            GameObject ring = Host.Build.UI("RadioSlider", item);
            RadioSlider slider = ring.AddComponent<RadioSlider>();
            slider.forground = Host.Build.UI<Image>(ring, "forground");
            slider.forground.raycastTarget = false;
            slider.useThumb = false;

            DisplayBar bar = go.AddComponent<DisplayBar>();
            bar.close = Host.Build.UI("Close", templates, typeof(Image));
            bar.mBarInAni = Slide(root, "BarShowPos", BarAt);
            bar.mBarOutAni = Slide(root, "BarHidePos", BarAt + new Vector3(0f, -300f, 0f));
            go.AddComponent<StoreEventNormal>().bar = bar;
        }

        // The lists' view: a ScrollRect with Viewport/Content, the items go under Content.
        static GameObject ScrollView()
        {
            GameObject root = Host.Build.UI("ActiveScrollView");
            Prefabs.ScrollList.Content(root.AddComponent<ScrollRect>());
            return root;
        }

        // ------------------------------------------------------------------ Art

        static GameObject BuildArt(GameObject templates)
        {
            GameObject art = Host.Build.Node("Art");
            Host.Build.MainCamera(art, new Vector3(0f, 1.5f, -10f), "Main Camera");

            CustomAnimatorNode(art, "Fireworks_light");
            Host.Build.Node("Entrance", art).SetActive(false);
            GameObject cameras = Host.Build.Node("CameraManager", art);
            CustomAnimatorNode(cameras, "Camera_01").AddComponent<Camera>();
            CustomAnimatorNode(cameras, "Camera_02").AddComponent<Camera>();
            cameras.AddComponent<CameraManager>();
            Host.Build.Node("ParticleRoot", art);

            GameObject positions = Host.Build.Node("PositionContainer", art);
            GameObject princessAt = Host.Build.Node("Princess", positions);
            GameObject princeAt = Host.Build.Node("Prince", positions);
            foreach (string spot in new[] { "dancePos", "centerPos", "lowPos" })
            {
                Host.Build.Node(spot, princessAt);
                Host.Build.Node(spot, princeAt);
            }
            Host.Build.Node("fire", princeAt);
            Host.Build.Node("fire02", princeAt).transform.localPosition = new Vector3(0f, 0f, 3f);

            GameObject role = Host.Build.Node("Role", art);
            Host.Build.Node("Auto", role);
            GameObject manual = Host.Build.Node("Manual", role);
            GameObject prince = Controller(manual, "PrinceController");
            Prince(prince);
            GameObject princess = Controller(manual, "PrincessController");
            Princess(princess);

            GameObject fireRole = Host.Build.Node("FireRole", art, typeof(NavMeshAgent), typeof(BoxCollider), typeof(DragObject), typeof(RandomIdleController));
            fireRole.AddComponent<FireWorkRoleController>();

            AnimationCamera follow = Host.Build.Node("FollowCamera", art, typeof(Camera)).AddComponent<AnimationCamera>();
            follow.Target = prince;
            AnimationCamera start = Host.Build.Node("StartDanceCamera", art, typeof(Camera)).AddComponent<AnimationCamera>();
            start.Target = prince;

            GameObject fireCamera = Host.Build.Node("fireCamera", art, typeof(Camera));
            fireCamera.transform.localPosition = new Vector3(0f, 1f, -10f);
            fireCamera.SetActive(false);
            FireWork(art, templates);
            return art;
        }

        static GameObject CustomAnimatorNode(GameObject parent, string name)
        {
            return Host.Build.Node(name, parent, typeof(Animator), typeof(CustomAnimator));
        }

        // A dancer's controller: walked by its agent, tapped through its collider.
        static GameObject Controller(GameObject parent, string name)
        {
            return Host.Build.Node(name, parent, typeof(NavMeshAgent), typeof(BoxCollider), typeof(DragObject), typeof(UserControlAI));
        }

        /// <summary>
        /// A dancer's "Dance" controller (DirectorManual, UserControlAI): it starts in the dance
        /// idle, 100; 1..10 are the dances, of the director's clips' lengths; 21, 22, 24 and 25
        /// the moves into the middle, back, to the fireworks and the finale, -1 the dance in the
        /// middle, 1001 and 1002 the moves a tap plays.
        /// </summary>
        static RuntimeAnimatorController Dance(string role)
        {
            var states = Host.Build.States(role, "Dance", 1, Dances).Select(s => (s.state, s.value, DanceLength(s.value), s.events))
                .Concat(new[] { 21, 22, 24, 25, -1, 1001, 1002 }.SelectMany(v => Host.Build.States(role, "Dance", v, v)));
            return Host.Build.Controller("Dance", role + "_danceidle", 100, states);
        }

        static void Princess(GameObject parent)
        {
            GameObject libby = Prefabs.Roles.PrincessBody(parent, "CH_Libby", typeof(CustomAnimator));
            libby.GetComponent<Animator>().runtimeAnimatorController = Dance("princess");
            Host.Build.Node("location_hair", libby.transform.Find("Bip001").gameObject);
            libby.AddComponent<P003PrincessRole>();
        }

        static void Prince(GameObject parent)
        {
            GameObject ayr = Prefabs.Roles.PrinceBody(parent, "CH_Ayr", Prefabs.Roles.PrinceHead, typeof(CustomAnimator));
            ayr.GetComponent<Animator>().runtimeAnimatorController = Dance("prince");
            ayr.AddComponent<P003PrinceRole>();
        }

        // The fireworks, off until the dance ends: tapped through its collider (seen by the
        // fireworks camera), shot from ShootPosition to a spot in the box the four markers span.
        static void FireWork(GameObject art, GameObject templates)
        {
            GameObject go = Host.Build.Node("FireWork", art, typeof(DragObject));
            go.transform.localPosition = new Vector3(0f, 1f, 5f);
            go.AddComponent<BoxCollider>().size = new Vector3(20f, 20f, 1f);
            Host.Build.Node("finger3D", go, typeof(MeshRenderer), typeof(SkeletonAnimation));
            Host.Build.Node("BirthStablePosition", go);
            TORVILOR.FireWork fireWork = go.AddComponent<TORVILOR.FireWork>();
            fireWork.shootPosition = Host.Build.Node("ShootPosition", go).transform;
            fireWork.randomPosition = new List<Transform>();
            Vector3[] corners = { new Vector3(-3f, 6f, 0f), new Vector3(3f, 6f, 0f), new Vector3(-3f, 3f, 0f), new Vector3(3f, 3f, 1f) };
            for (int i = 0; i < corners.Length; i++)
            {
                Transform corner = Host.Build.Node("RandomPosition" + i, go).transform;
                corner.localPosition = corners[i];
                fireWork.randomPosition.Add(corner);
            }
            fireWork.boomParticle = new List<GameObject> { Host.Build.Node("particleBoom", templates, typeof(ParticleSystem)) };
            go.SetActive(false);
        }

        // The firework carrier the fireworks pool spawns: it flies with its trail and bursts.
        static GameObject Carrier()
        {
            GameObject trail = Host.Build.Node("trail", null, typeof(ParticleSystem), typeof(ParticleControlFade));
            GameObject root = Host.Build.Node("ParamoveEntity");
            ParabolaMove move = root.AddComponent<ParabolaMove>();
            move.particleFly.Add(trail);
            move.rangeSpeed = new RangeOfIntegers { Minimum = 10, Maximum = 10 };
            move.rangeAngle = new RangeOfIntegers { Minimum = 20, Maximum = 20 };
            return root;
        }
    }
}
