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
        static void BootToTitle()
        {
            Boot.Start();
            Assert.True(Boot.RunUntilLoaded("P021"));
            Player.Step();
        }

        static Button Button(string name)
        {
            return WJUtils.FindComponent<Button>(GameObject.Find("UI Root"), name);
        }

        [Fact]
        public void IntroEndsWithTheTitleAndPlayAsksForTheStreet()
        {
            BootToTitle();
            Assert.Equal(2, GameProgressData.Instance.GetHeart());
            Assert.Equal(0, PlayerPrefs.GetInt("IsFirst", 1));
            Assert.Single(Analytics.Events, e => e.Name == "Installation");

            // Timeline A, then B: the title shows 7 s before B ends, Play once its born timeline ends.
            Button play = Button("button_play");
            Assert.False(play.gameObject.activeSelf);
            Assert.True(Player.RunUntil(() => play.gameObject.activeSelf && play.interactable, 40f));
            Assert.True(Time.time >= Host.Scenes.P021.IntroA + Host.Scenes.P021.IntroB - 7);
            Assert.Null(GameObject.Find("Art/A"));
            Assert.Equal("aniIdle", GameObject.Find("LOGO/LOGO_en").GetComponent<SkeletonAnimation>().AnimationName);

            play.onClick.Invoke();
            Assert.True(Player.RunUntil(() => Boot.ActiveScene == "P000", 30f));
        }

        [Fact]
        public void SkipJumpsToTheLastShot()
        {
            BootToTitle();
            Button speed = Button("button_speed");
            Assert.True(speed.gameObject.activeInHierarchy);
            speed.onClick.Invoke();

            Assert.Null(GameObject.Find("Art/A"));
            Assert.Null(GameObject.Find("Art/B/B9"));
            Assert.NotNull(GameObject.Find("Art/B/B10"));
            Assert.NotNull(GameObject.Find("LOGO"));
            Assert.False(speed.gameObject.activeSelf);
            Button play = Button("button_play");
            Assert.True(Player.RunUntil(() => play.interactable, 2f));
        }

        [Fact]
        public void MuteAndTheFirstRunAreKeptAcrossLaunches()
        {
            BootToTitle();
            Button voice = Button("button_voice");
            voice.onClick.Invoke();
            Assert.True(WJSound2D.Mute);
            Assert.Equal("p006_voice02", voice.GetComponent<Image>().sprite.name);
            voice.onClick.Invoke();
            Assert.False(WJSound2D.Mute);
            voice.onClick.Invoke();

            Relaunch();
            BootToTitle();
            Assert.True(WJSound2D.Mute);
            Assert.Equal("p006_voice02", Button("button_voice").GetComponent<Image>().sprite.name);
            Assert.False(Analytics.Has("Installation"));
        }
    }
}
