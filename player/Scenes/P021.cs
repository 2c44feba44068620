using TORVILOR;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.UI;
using Spine.Unity;

namespace Host.Scenes
{
    /// <summary>
    /// The title scene: the intro cutscene (director A, then B whose last shot B10 holds the prince,
    /// princess and horse), and the UI Root with the logo, the Play button and the side buttons.
    /// </summary>
    public static class P021
    {
        /// <summary>Length of the intro's first timeline (A) and of the second (B), in seconds.</summary>
        public const double IntroA = 10.0;
        public const double IntroB = 20.0;
        const string Animations = "Entities/Character/Animation/";

        public static void Register()
        {
            // The roles' controllers (InitRole, InitHorse): each starts in its idle, which the
            // scripts set back with value 101; a tap plays one of the reactions 1..n.
            Player.RegisterAsset(Animations + "Prince", Controller("prince", "begin", 3));
            Player.RegisterAsset(Animations + "Princess", Controller("princess", "begin", 3));
            Player.RegisterAsset(Animations + "Horse", Controller("horse", "Horse", 4));
            Player.RegisterScene("P021", Build);
        }

        static RuntimeAnimatorController Controller(string role, string parameter, int reactions)
        {
            return Host.Build.Controller(parameter, role + "_idle", 101, Host.Build.States(role, parameter, 1, reactions));
        }

        static void Build()
        {
            BuildUI();
            BuildArt();
            Host.Build.Node("PBase", null, typeof(P021Scene));
        }

        static void BuildUI()
        {
            GameObject root = Host.Build.UIRoot();
            Host.Build.UI("healthProtrait", root);
            foreach (string name in new[] { "button_speed", "button_forparent", "button_info", "button_store", "button_pri", "button_voice" })
            {
                Prefabs.Common.Button(root, name);
            }
            // The Play button plays its born, idle and click timelines on its own director.
            Host.Build.UI("button_play", root, typeof(Image), typeof(Button), typeof(PlayableDirector), typeof(TimelineManager));
            GameObject logo = Host.Build.UI("LOGO", root);
            Host.Build.Node("LOGO_en", logo, typeof(SkeletonAnimation));
            Host.Build.Node("LOGO_cn", logo, typeof(SkeletonAnimation));
        }

        static void BuildArt()
        {
            GameObject art = Host.Build.Node("Art");
            PlayableDirector a = Host.Build.Add<PlayableDirector>(art, "A");
            a.playableAsset = Timeline(IntroA);
            // B's timeline carries the cutscene's voice clip.
            PlayableDirector b = Host.Build.Add<PlayableDirector>(art, "B");
            P021PlaySound voice = ScriptableObject.CreateInstance<P021PlaySound>();
            voice.soundKey = "021:001_1";
            voice.duration = IntroB;
            b.playableAsset = voice;
            // B's shots; only the last, B10, is left on when the intro is skipped.
            Host.Build.Node("B9", b.gameObject);
            GameObject b10 = Host.Build.Node("B10", b.gameObject);
            Host.Build.Add<Camera>(b10, "B10_Camera");

            GameObject prince = Host.Build.Node("prince (2)", b10);
            foreach (string outfit in new[] { "CH_MCloth_01", "CH_MShirt_01", "CH_MTrousers_01", "CH_MShoes_01" })
            {
                Host.Build.Node(outfit, prince);
            }
            Prefabs.Roles.PrinceBody(prince, "CH_Ayr", Prefabs.Roles.PrinceHead, typeof(P021PrinceRole));

            GameObject princess = Host.Build.Node("princess (4)", b10);
            Host.Build.Node("CH_Dress_11", princess);
            Host.Build.Node("CH_Shoes_04", princess);
            GameObject libby = Host.Build.Node("CH_Libby", princess, typeof(Animator), typeof(P021PrincessRole));
            Host.Build.Node("Bip001", libby);
            Host.Build.Node("Flower", libby);

            GameObject horse = Host.Build.Node("Horse (2)", b10);
            Host.Build.Node("CH_Horse", horse, typeof(Animator), typeof(P021Horse));

            // B waits for A to end.
            b.gameObject.SetActive(false);
        }

        static PlayableAsset Timeline(double seconds)
        {
            PlayableAsset asset = ScriptableObject.CreateInstance<PlayableAsset>();
            asset.duration = seconds;
            return asset;
        }
    }
}
