/*
 * Boots to the title scene and checks its intro, its skip button, its store button and the roles'
 * tap reactions. Title boots and steps one frame so the title's start-up has run before any
 * assert. Button looks up buttons by name under UI Root. Tests wait on conditions with
 * Player.RunUntil and compare times against Host's intro lengths and clip length. Relaunch checks
 * that a purchase still hides the store button on the next run.
 */
using System.Linq;
using Host;
using NativeServices;
using Spine.Unity;
using TORVILOR;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class P021Tests : GameTest
    {
        // The title, one frame after it has loaded.
        static void Title()
        {
            BootToTitle();
            Player.Step();
        }

        static Button Button(string name)
        {
            return WJUtils.FindComponent<Button>(GameObject.Find("UI Root"), name);
        }

        [Fact]
        public void IntroEndsWithTheTitleAndPlayAsksForTheStreet()
        {
            Title();
            // A first boot starts with 2 hearts and clears IsFirst, which reads as 1 when unset.
            // It also logs exactly one Installation event.
            Assert.Equal(2, GameProgressData.Instance.GetHeart());
            Assert.Equal(0, PlayerPrefs.GetInt("IsFirst", 1));
            Assert.Single(Analytics.Events, e => e.Name == "Installation");

            // Timeline A, then B: the title shows 7 s before B ends, Play once its born timeline ends.
            Button play = Button("button_play");
            Assert.False(play.gameObject.activeSelf);
            // Waits up to 40 s for Play to be both shown and interactable.
            Assert.True(Player.RunUntil(() => play.gameObject.activeSelf && play.interactable, 40f));
            // The title comes up 7 s before B ends, so Play can't be ready before IntroA + IntroB
            // - 7.
            Assert.True(Time.time >= Host.Scenes.P021.IntroA + Host.Scenes.P021.IntroB - 7);
            // By then timeline A's object is gone.
            Assert.Null(GameObject.Find("Art/A"));
            Assert.Equal("aniIdle", GameObject.Find("LOGO/LOGO_en").GetComponent<SkeletonAnimation>().AnimationName);

            play.onClick.Invoke();
            // Play leads to P000 within 30 s.
            Assert.True(Player.RunUntil(() => Boot.ActiveScene == "P000", 30f));
        }

        [Fact]
        public void SkipJumpsToTheLastShot()
        {
            Title();
            Button speed = Button("button_speed");
            Assert.True(speed.gameObject.activeInHierarchy);
            speed.onClick.Invoke();

            // Skip takes effect in the same frame: A and B9 are gone, B10 and the logo remain, and
            // the skip button hides itself.
            Assert.Null(GameObject.Find("Art/A"));
            Assert.Null(GameObject.Find("Art/B/B9"));
            Assert.NotNull(GameObject.Find("Art/B/B10"));
            Assert.NotNull(GameObject.Find("LOGO"));
            Assert.False(speed.gameObject.activeSelf);
            Button play = Button("button_play");
            // Play becomes interactable within 2 s of skipping.
            Assert.True(Player.RunUntil(() => play.interactable, 2f));

            // The store button goes once the full pack is bought, and stays gone on the next run.
            Button store = Button("button_store");
            Assert.True(store.gameObject.activeSelf);
            store.onClick.Invoke();
            // The 1.5 s run lets the store open before BuyAll.
            Player.Run(1.5f);
            BuyAll();
            Assert.False(store.gameObject.activeSelf);

            Relaunch();
            Title();
            // After a relaunch, skipping again reaches the last shot, where the store button stays
            // hidden.
            Button("button_speed").onClick.Invoke();
            Assert.True(Button("button_play").gameObject.activeSelf);
            Assert.False(Button("button_store").gameObject.activeSelf);
        }

        [Fact]
        public void TheRolesIdleAndATapPlaysOneOfTheirReactions()
        {
            Title();
            Button("button_speed").onClick.Invoke();
            Player.Run(1.5f);
            // Each entry holds a path under Art/B/B10, the idle state, a reaction prefix and how
            // many numbered reactions it has.
            var roles = new[]
            {
                ("prince (2)/CH_Ayr", "prince_idle", "prince_begin", 3),
                ("princess (4)/CH_Libby", "princess_idle", "princess_begin", 3),
                ("Horse (2)/CH_Horse", "horse_idle", "horse_horse", 4),
            };
            foreach (var (path, idle, reaction, count) in roles)
            {
                GameObject role = GameObject.Find("Art/B/B10/" + path);
                Assert.True(role.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName(idle), idle);
                Click(role);
                AnimatorStateInfo state = role.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0);
                // Read right after Click, so the reaction starts in the same frame as the tap.
                Assert.Contains(Enumerable.Range(1, count), i => state.IsName(reaction + i));
            }
            // Each goes back to its idle once its reaction ends.
            Player.Run(Host.Build.ClipLength + 0.2f);
            foreach (var (path, idle, _, _) in roles)
            {
                Assert.True(GameObject.Find("Art/B/B10/" + path).GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName(idle), idle);
            }
        }

        [Fact]
        public void ATapOnTheHorseDuringARandomReactionKeepsTheReactionsComing()
        {
            Title();
            Button("button_speed").onClick.Invoke();
            Animator horse = GameObject.Find("Art/B/B10/Horse (2)/CH_Horse").GetComponent<Animator>();
            // The first random reaction comes after 5 s, then one every 15 s.
            Player.Run(6f);
            Assert.False(horse.GetCurrentAnimatorStateInfo(0).IsName("horse_idle"));
            Click(horse.gameObject);
            Player.Run(15f);
            // A tap during the random reaction leaves the cycle running: at 21 s the horse is
            // again out of idle.
            Assert.False(horse.GetCurrentAnimatorStateInfo(0).IsName("horse_idle"));
        }
    }
}
