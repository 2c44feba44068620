using TORVILOR;
using Spine.Unity;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.UI;

namespace Host.Scenes
{
    /// <summary>
    /// The main street: the art (street camera, buildings, bubbles, characters, locks, hearts,
    /// gift targets), the UI root (camera, touch catcher, gift, menu, heart count) and the PBase.
    /// Also the prefabs only it loads: the first-run guide and the daily sign-in panel.
    /// </summary>
    public static class P000
    {
        // Street x of each building (item_01..06) and bubble (game_01..03), near the camera stops
        // MainScene uses for them.
        static readonly float[] ItemX = { -9.8f, -7.6f, -6.26f, 4.55f, 7.75f, 9.7f };
        static readonly float[] BubbleX = { -1.5f, 0.37f, 2.2f };

        public static void Register()
        {
            Player.RegisterScene("P000", Build);
            Player.RegisterPrefab("Guide/Guide", Guide);
            Player.RegisterPrefab("UI/P023/SignIn", SignIn);
            Player.RegisterPrefab("UI/P023/GiftInMainScene", () => Host.Build.UI("GiftInMainScene"));
            for (int day = 1; day <= 7; day++)
            {
                string name = "p023_gift0" + day;
                Player.RegisterPrefab("UI/P023/" + name, () => Host.Build.UI(name, null, typeof(Image)));
            }
            // The click burst's renderers are moved to another sorting layer (SignInItem).
            Player.RegisterPrefab("Particles/general/gfx101_unlock02", () => Host.Build.Node("gfx101_unlock02", null, typeof(ParticleSystem), typeof(Renderer)));
        }

        static void Build()
        {
            BuildArt();
            BuildUI();
            GameObject pbase = Host.Build.Node("PBase", null, typeof(RandomIdleController));
            pbase.AddComponent<MainScene>();
        }

        static void BuildArt()
        {
            GameObject art = Host.Build.Node("Art");
            Host.Build.MainCamera(art, new Vector3(-6.26f, 0, -5.3f));

            GameObject items = Host.Build.Node("ItemList", art);
            for (int i = 0; i < ItemX.Length; i++)
            {
                string number = "0" + (i + 1);
                GameObject item = Tappable("item_" + number, items, new Vector3(ItemX[i], 1f, 0), new Vector3(2f, 3f, 1f));
                item.AddComponent<BuildingItem>();
                GameObject spine = Host.Build.Node("spine_" + number, item);
                Host.Build.Add<SkeletonAnimation>(Host.Build.Node("EN", spine), "spine");
                Host.Build.Add<SkeletonAnimation>(Host.Build.Node("CN", spine), "spine");
            }
            Lock("SpaLock", items.transform.GetChild(0).gameObject);
            Lock("NailLock", items.transform.GetChild(4).gameObject);

            GameObject games = Host.Build.Node("GameList", art);
            for (int i = 0; i < BubbleX.Length; i++)
            {
                GameObject bubble = Tappable("game_0" + (i + 1), games, new Vector3(BubbleX[i], 3f, 0), Vector3.one);
                bubble.AddComponent<PlayableDirector>();
                bubble.AddComponent<TimelineManager>();
                // The bubble's breathing, started once it has popped up.
                TweenScale breathe = bubble.AddComponent<TweenScale>();
                breathe.from = Vector3.one;
                breathe.to = Vector3.one * 1.1f;
                breathe.style = DG.Tweening.LoopType.Yoyo;
                breathe.loopTimes = -1;
                breathe.enabled = false;
            }

            // The horse's controller is the title's; the couple's, "main", is the street's own.
            GameObject horse = Tappable("CH_Horse", art, new Vector3(1.5f, -1.5f, 0), Vector3.one);
            Character(horse, Resources.Load<RuntimeAnimatorController>("Entities/Character/Animation/Horse"));
            GameObject role = Tappable("PrinceRoot", art, new Vector3(-0.5f, -1.5f, 0), Vector3.one);
            role.AddComponent<RandomIdleController>();
            Character(Host.Build.Node("Prince", role), Main("prince"));
            Character(Host.Build.Node("Princess", role), Main("princess"));
            Host.Build.Node("RolePoint", art);

            GameObject hearts = Host.Build.Node("HeartContainer", art);
            for (int i = 1; i <= 3; i++)
            {
                Host.Build.Node("heart" + i, hearts);
            }
            GameObject heartBar = Host.Build.UI("HeartContainer_pro", art);
            Host.Build.UI<Image>(heartBar, "program_self_slide");
            Host.Build.UI<Text>(heartBar, "Count_3");
            heartBar.AddComponent<HeartContainer>();

            GameObject targets = Host.Build.Node("GiftTargetPoint", art);
            Host.Build.Node("MakeUpGiftTarget", targets).transform.position = new Vector3(ItemX[2], 1f, 0);
            Host.Build.Node("HairCutTarget", targets).transform.position = new Vector3(ItemX[5], 1f, 0);
            Host.Build.Node("DressUpTarget", targets).transform.position = new Vector3(ItemX[3], 1f, 0);
            Host.Build.Node("HeartTarget", targets).transform.position = new Vector3(0, 2f, 0);
        }

        // Something MainTouch's ray can hit, which hears OnMainTouchClick.
        static GameObject Tappable(string name, GameObject parent, Vector3 position, Vector3 size)
        {
            GameObject go = Host.Build.Node(name, parent, typeof(MainTouchEventDelegate));
            go.transform.position = position;
            go.AddComponent<BoxCollider>().size = size;
            return go;
        }

        // A CustomAnimator over an Animator whose controller starts in its idle state.
        static void Character(GameObject go, RuntimeAnimatorController controller)
        {
            Host.Build.Add<Animator>(go, "model").runtimeAnimatorController = controller;
            go.AddComponent<CustomAnimator>();
        }

        // The couple's "main" (MainScene.RandomRoleAndHorsePlay): a tap or the idle turn plays one
        // of the reactions 1..3, then the idle, 100, where it starts.
        static RuntimeAnimatorController Main(string role)
        {
            return Host.Build.Controller("main", role + "_mainidle", 100, Host.Build.States(role, "main", 1, 3));
        }

        static void Lock(string name, GameObject building)
        {
            GameObject lockObj = Host.Build.Node(name, building, typeof(SpriteRenderer));
            lockObj.transform.localPosition = new Vector3(0, 1.5f, 0);
        }

        static void BuildUI()
        {
            GameObject root = Host.Build.UIRoot();
            root.GetComponent<Canvas>().worldCamera = root.GetComponentInChildren<Camera>();
            Host.Build.UI("MainTouch", root, typeof(Image), typeof(MainTouch));
            Host.Build.UI<Text>(root, "heartCount");

            GameObject gift = Host.Build.UI("Gift", root);
            Host.Build.UI("Fly", gift, typeof(Image), typeof(DragObject));
            Host.Build.UI("left", gift);
            Host.Build.UI("right", gift);
            gift.AddComponent<GiftFly>();

            GameObject menu = Host.Build.UI("MainMenu", root);
            GameObject h = Host.Build.UI("H", menu);
            GameObject v = Host.Build.UI("V", menu);
            foreach (string name in new[] { "homeBtn", "voiceBtn", "photoBtn" })
            {
                Prefabs.Common.Button(h, name);
            }
            foreach (string name in new[] { "storeBtn", "infoBtn" })
            {
                Prefabs.Common.Button(v, name);
            }
            foreach (string name in new[] { "showBtn", "moreGameBtn", "mianBtn" })
            {
                Prefabs.Common.Button(menu, name);
            }
            MainMenu mainMenu = menu.AddComponent<MainMenu>();
            mainMenu.buttonPosition = new Vector2(100, 80);
        }

        // The first-run guide: a tap target "Click" and the finger shown after 1.5 s.
        static GameObject Guide()
        {
            GameObject root = Host.Build.UI("Guide");
            Host.Build.UI("Click", root, typeof(Image), typeof(DragObject));
            Host.Build.UI("fingerUI", root).SetActive(false);
            root.AddComponent<Guide>();
            return root;
        }

        // The seven-day panel: each day's item holds its "x_<day>" timeline child, under which sit
        // the tile's parts; the button's first child is named after the gift prefab.
        static GameObject SignIn()
        {
            GameObject root = Host.Build.UI("SignIn");
            GameObject scene = Host.Build.UI("SignInScene", root);
            Host.Build.UI("p023_title_ch", scene);
            Host.Build.UI("p023_title_eng", scene);
            Host.Build.UI("canvas_reward", root);
            for (int day = 1; day <= 7; day++)
            {
                GameObject item = Host.Build.UI("day" + day, scene);
                GameObject x = Host.Build.UI("x_" + day, item, typeof(PlayableDirector));
                Host.Build.UI("Back", x, typeof(Image));
                GameObject button = Prefabs.Common.Button(x, "NormalButton").gameObject;
                Host.Build.UI("p023_gift0" + day, button, typeof(Image));
                Host.Build.UI("cant_gift", button, typeof(Image));
                Host.Build.UI<Image>(x, "Mark_got");
                Host.Build.UI<Text>(x, "DayText");
                item.AddComponent<SignInItem>();
            }
            return root;
        }
    }
}
