/*
 * Registers, by resource path, a factory that builds each shared prefab as a fresh GameObject tree
 * made with the Build helpers. Most dialogs share one shape from Dialog: a root with "content" and
 * "mask", an optional text and the named buttons under content. HintDialogStore, HintDialogMessage
 * and Age build on that shape by finding "content" and adding their own children or component.
 * Button and Timeline are public, so other prefab builders reuse them.
 */
using Spine.Unity;
using TORVILOR;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.UI;

namespace Host.Prefabs
{
    /// <summary>
    /// Prefabs that many scenes load: particles, the loading tiles, the snapshot parts, the game
    /// menu, the next button, the heart bar and the dialogs.
    /// </summary>
    public static class Common
    {
        public static void Register()
        {
            // Every particle effect is a blank ParticleSystem named after its path.
            Player.RegisterPrefabFolder("Particles/", Particle);
            // The loading effect sits outside "Particles/", so it gets its own path; Particle
            // still names the object "gfx111_loading".
            Player.RegisterPrefab("UI/Loading/gfx111_loading", () => Particle("UI/Loading/gfx111_loading"));
            Player.RegisterPrefab("UI/Loading/LoadingTexContainer", () =>
            {
                GameObject root = LoadingTexContainer(null);
                // Only this prefab gets the Loading component; builders that call
                // LoadingTexContainer with a parent get the curtain without it.
                root.AddComponent<Loading>();
                return root;
            });
            Player.RegisterPrefab("UI/Snapshot", Snapshot);
            Player.RegisterPrefab("UI/SnapshotWaterMark", () =>
            {
                GameObject root = Build.UI("SnapshotWaterMark");
                Build.UI<Image>(root, "WatermarkIcon");
                return root;
            });
            Player.RegisterPrefab("UI/GameMenu", () =>
            {
                GameObject root = Build.UI("GameMenu", null, typeof(GameMenu));
                Button(root, "Goback");
                Button(root, "Photo");
                return root;
            });
            Player.RegisterPrefab("UI/NextButton", NextButton);
            Player.RegisterPrefab("UI/HeartProgressBar", HeartProgressBar);
            // The three hint dialogs share one layout and differ only in name and buttons; the
            // "onlyclose" one has the single button "board_ok".
            Player.RegisterPrefab("UI/Prefabs/HintDialog", () => Dialog("HintDialog", "text", "board_ok", "board_close"));
            Player.RegisterPrefab("UI/Prefabs/HintDialog_ayr", () => Dialog("HintDialog_ayr", "text", "board_ok", "board_close"));
            Player.RegisterPrefab("UI/Prefabs/HintDialog_onlyclose", () => Dialog("HintDialog_onlyclose", "text", "board_ok"));
            Player.RegisterPrefab("UI/Prefabs/HintDialog_ayr_2", HintDialogStore);
            Player.RegisterPrefab("UI/Prefabs/HintDialog_ayr_3", HintDialogMessage);
            // A null text means ShowFrame gets no Text child, only its two buttons.
            Player.RegisterPrefab("UI/Prefabs/ShowFrame", () => Dialog("ShowFrame", null, "show_closebut", "show_nowgobut"));
            Player.RegisterPrefab("UI/MessageBox", () => Dialog("MessageBox", "Description", "Yes", "No", "Ok"));
            Player.RegisterPrefab("UI/Prefabs/age_cn", () => Age("age_cn"));
            Player.RegisterPrefab("UI/Prefabs/age_eng", () => Age("age_eng"));
        }

        static GameObject Particle(string path)
        {
            // FileName keeps what follows the last '/': "Particles/fx/spark" gives "spark". A path
            // with no '/' is kept whole, because LastIndexOf returns -1 and the substring starts
            // at 0.
            return Build.Node(Build.FileName(path), null, typeof(ParticleSystem));
        }

        /// <summary>A button with the Image whose raycastTarget the scripts switch.</summary>
        public static Button Button(GameObject parent, string name)
        {
            // Build.UI adds RectTransform, then Image, then Button; the Button is then looked up
            // on the new object.
            return Build.UI(name, parent, typeof(Image), typeof(Button)).GetComponent<Button>();
        }

        /// <summary>An object playing timelines: a PlayableDirector and a TimelineManager.</summary>
        public static TimelineManager Timeline(GameObject parent, string name)
        {
            // The director is added before TimelineManager, and the TimelineManager is returned.
            return Build.UI(name, parent, typeof(PlayableDirector), typeof(TimelineManager)).GetComponent<TimelineManager>();
        }

        /// <summary>The loading curtain: a logo and a tile per column (1 to 6), the last one "item_6_2".</summary>
        public static GameObject LoadingTexContainer(GameObject parent)
        {
            GameObject root = Build.UI("LoadingTexContainer", parent);
            LoadingTexContainer container = root.AddComponent<LoadingTexContainer>();
            container.logo = Build.UI<RawImage>(root, "logo");
            RectTransform point01 = Build.UI<RectTransform>(root, "point01");
            RectTransform point02 = Build.UI<RectTransform>(root, "point02");
            // The two points mark opposite corners, 1192 apart in x and 824 in y. Every tile below
            // gets both of them.
            point01.anchoredPosition = new Vector2(-596, -412);
            point02.anchoredPosition = new Vector2(596, 412);
            for (int column = 1; column <= 6; column++)
            {
                // Columns 1 to 6 give "item_1_2" to "item_6_2". HNum is 2 for every tile, so the
                // curtain has a single row of six 200-wide tiles, 1200 in all.
                GameObject tile = Build.UI("item_" + column + "_2", root, typeof(RawImage));
                tile.GetComponent<RectTransform>().sizeDelta = new Vector2(200, 412);
                LoadingTexOne one = tile.AddComponent<LoadingTexOne>();
                one.VNum = column;
                one.HNum = 2;
                one.point01 = point01;
                one.point02 = point02;
            }
            return root;
        }

        // The framed preview: LBSnapshot sends each button's name to Snapshot on the same object.
        static GameObject Snapshot()
        {
            // Snapshot and LBSnapshot must share the root, since LBSnapshot forwards button names
            // to the Snapshot there.
            GameObject root = Build.UI("Snapshot", null, typeof(Snapshot), typeof(LBSnapshot));
            Build.UI<Image>(root, "Mask");
            // The background is a timeline object; the border, texture and buttons all hang under
            // it.
            GameObject bg = Timeline(root, "SnapshotBG").gameObject;
            GameObject border = Build.UI("SnapBorder", bg);
            Build.UI<RawImage>(border, "SnapTexture").rectTransform.sizeDelta = new Vector2(800, 600);
            SnapshotButtons(bg);
            return root;
        }

        /// <summary>A snapshot panel's buttons: ButtonClose and the Chinese and English sets of the four export buttons.</summary>
        public static void SnapshotButtons(GameObject parent)
        {
            Button(parent, "ButtonClose");
            // Both language groups get the same four button names, so a lookup by name has to go
            // through the group.
            foreach (string group in new[] { "BottonButtonsCn", "BottonButtonsEng" })
            {
                GameObject buttons = Build.UI(group, parent);
                foreach (string button in new[] { "ButtonShare", "ButtonEmail", "ButtonPhotos", "ButtonShow" })
                {
                    Button(buttons, button);
                }
            }
        }

        static GameObject NextButton()
        {
            // The NextButton root carries its own Canvas; the director and TimelineManager sit on
            // the inner Button, not on the root.
            GameObject root = Build.UI("NextButton", null, typeof(Canvas), typeof(NextButton));
            GameObject button = Button(root, "Button").gameObject;
            button.AddComponent<PlayableDirector>();
            button.AddComponent<TimelineManager>();
            Build.Finger(root);
            return root;
        }

        static GameObject HeartProgressBar()
        {
            GameObject root = Build.UI("HeartProgressBar", null, typeof(HeartProgressBar));
            Build.UI<Slider>(root, "program_bg");
            Timeline(root, "program_bg_a");
            Timeline(root, "program_bg_b");
            // Two particle children, named exactly as given; the "(3)" is part of the name.
            Build.Node("gfx103_profull(3)", root, typeof(ParticleSystem));
            Build.Node("gfx103_profull", root, typeof(ParticleSystem));
            return root;
        }

        /// <summary>
        /// A PopupBoxBase panel: "content" (with the CanvasGroup the alpha modes fade) holding the
        /// text and buttons, and "mask".
        /// </summary>
        public static GameObject Dialog(string name, string text, params string[] buttons)
        {
            // The root has no parent and no components of its own. Children are "content"
            // (CanvasGroup) first, then "mask" (Image and CanvasGroup).
            GameObject root = Build.UI(name);
            GameObject content = Build.UI("content", root, typeof(CanvasGroup));
            Build.UI("mask", root, typeof(Image), typeof(CanvasGroup));
            // The text and every button go under content, so fading content's CanvasGroup fades
            // them together.
            if (text != null)
            {
                Build.UI<Text>(content, text);
            }
            foreach (string button in buttons)
            {
                Button(content, button);
            }
            return root;
        }

        // The heart-store dialog carries its component; the three hearts start hidden.
        static GameObject HintDialogStore()
        {
            GameObject root = Dialog("HintDialog_ayr_2", "text", "board_ok", "board_close", "board_store");
            // Find depends on Dialog naming its child "content"; renaming it there breaks this
            // builder, HintDialogMessage and Age.
            GameObject content = root.transform.Find("content").gameObject;
            for (int i = 1; i <= 3; i++)
            {
                // The hearts are "board_heart_01" to "board_heart_03", built inactive.
                Build.UI<Image>(content, "board_heart_0" + i).gameObject.SetActive(false);
            }
            // The component is added after all children exist, so they are in place when it looks
            // for them.
            root.AddComponent<HintDialog_Store>();
            return root;
        }

        // The letter: a Spine message per language and a finger hint that starts hidden.
        static GameObject HintDialogMessage()
        {
            GameObject root = Dialog("HintDialog_ayr_3", null, "board_ok");
            GameObject content = root.transform.Find("content").gameObject;
            foreach (string message in new[] { "message_cn", "message_en" })
            {
                // Each language's SkeletonGraphic gets its own new, empty SkeletonDataAsset.
                Build.UI<SkeletonGraphic>(content, message).skeletonDataAsset = ScriptableObject.CreateInstance<SkeletonDataAsset>();
            }
            // This finger is a plain UI node, not the Spine finger that Build.Finger makes.
            Build.UI("finger", content).SetActive(false);
            root.AddComponent<HintDialog_message>();
            return root;
        }

        // The age keypad: ten digit buttons under NumberBtns, "ok", "age_delete" and the label.
        static GameObject Age(string name)
        {
            // The label is named "age_text", and "ok" and "age_delete" are the dialog's buttons.
            // NumberBtns also goes inside content.
            GameObject root = Dialog(name, "age_text", "ok", "age_delete");
            GameObject numbers = Build.UI("NumberBtns", root.transform.Find("content").gameObject);
            // i runs from 0 to 9 inclusive: ten buttons, "number_0" to "number_9".
            for (int i = 0; i <= 9; i++)
            {
                Button(numbers, "number_" + i);
            }
            return root;
        }
    }
}
