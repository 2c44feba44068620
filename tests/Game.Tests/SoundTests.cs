/*
 * Checks what happens when leaving the title scene for home, as decided by the saved launch
 * counters: whether an interstitial video is requested, a rating is prompted or notifications are
 * registered. It also checks sound through the game's helpers. That covers title music, effects
 * played by template key and their ids, the voice button's mute kept across a relaunch, and 3D
 * effects that add an AudioSource to a given object.
 */
using Host;
using NativeServices;
using TORVILOR;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>Ads and rating around scene changes, and sound: scene music, effects, mute, 3D effects.</summary>
    public class SoundTests : GameTest
    {
        // From the title scene back home through the scene's own GotoScene, until LoadingScene has
        // decided on the ads.
        static void TitleToHome()
        {
            BootToTitle();
            Object.FindObjectOfType<P021Scene>().GotoScene("P000");
            Assert.True(Player.RunUntil(() => Boot.ActiveScene == "LoadingBlankScene", 20f));
        }

        static void LaterRun(int loginTimes)
        {
            PlayerPrefs.SetInt("LoginTimes", loginTimes);
            PlayerPrefs.SetInt("IsFirstRunMainScene", 0);
            // Saved so the values are written out before the game restarts.
            PlayerPrefs.Save();
            Relaunch();
        }

        [Fact]
        public void GoingHomeShowsAVideoOnALaterRunButNotOnTheFirstPlay()
        {
            TitleToHome();
            // On the first play no interstitial is requested, and the first-play flag is cleared
            // afterwards.
            Assert.DoesNotContain(Ads.Calls, c => c.StartsWith("ShowInterstitial"));
            Assert.False(GameProgressData.Instance.IsFirstClickPlay());
            // The first launch's home registers the notifications.
            Assert.True(Boot.RunUntilLoaded("P000"));
            Assert.Equal(1, Notifications.Registrations);
            Assert.Equal(-2, GameProgressData.AppraiseStart);

            LaterRun(4);
            TitleToHome();
            // With four logins recorded and the first main-scene run over, the same route requests
            // the default interstitial.
            Assert.Contains("ShowInterstitial(Default)", Ads.Calls);
        }

        [Fact]
        public void TheThirdLaunchAsksForARatingOnceInsteadOfTheVideo()
        {
            PlayerPrefs.SetInt("IsFirstClickPlay", 0);
            LaterRun(3);
            TitleToHome();
            // A third launch, with the first click already made, prompts for a rating once and
            // sets AppraiseStart to 4, with no video on that launch.
            Assert.Single(Rating.Prompts);
            Assert.Equal(4, GameProgressData.AppraiseStart);
            Assert.DoesNotContain(Ads.Calls, c => c.StartsWith("ShowInterstitial"));

            // After a further relaunch the prompt does not come back, and the default video is
            // requested instead.
            Relaunch();
            TitleToHome();
            Assert.Empty(Rating.Prompts);
            Assert.Contains("ShowInterstitial(Default)", Ads.Calls);
        }

        [Fact]
        public void TheVoiceButtonMutesEffectsAndTheChoiceIsKept()
        {
            BootToTitle();
            Assert.Equal(SoundTemplate.Tem("000:001").Name, WJSound2D.BackgroundMusic);
            int playing = Common.PlaySoundEffect("general:006");
            Assert.True(Common.IsPlaySoundEffect(playing));
            Button voice = WJUtils.FindComponent<Button>(GameObject.Find("UI Root"), "button_voice");
            Assert.True(Player.RunUntil(() => voice.gameObject.activeInHierarchy && voice.interactable, 40f));

            voice.onClick.Invoke();
            // The voice button stops the playing effect and makes later plays return -1 instead of
            // an id.
            Assert.False(Common.IsPlaySoundEffect(playing));
            Assert.Equal(-1, Common.PlaySoundEffect("general:006"));
            Assert.Equal("p006_voice02", voice.GetComponent<Image>().sprite.name);

            Relaunch();
            BootToTitle();
            Player.Step();
            Assert.True(WJSound2D.Mute);
            Assert.Equal("p006_voice02", WJUtils.FindComponent<Image>(GameObject.Find("UI Root"), "button_voice").sprite.name);
            // The relaunch is not a new install, so no Installation event is logged.
            Assert.False(Analytics.Has("Installation"));
            Assert.Equal(-1, Common.PlaySoundEffect("general:006"));
            WJSound2D.Mute = false;
            Assert.True(Common.IsPlaySoundEffect(Common.PlaySoundEffect("general:006")));
        }

        [Fact]
        public void AnEffectKeyPlaysItsClipUntilItEnds()
        {
            SoundTemplate row = SoundTemplate.Tem("general:004");
            int id = Common.PlaySoundEffect("general:004");
            Assert.Equal(row.Name, WJSound2D.FindEffect(id).Clip.name);
            Assert.Equal(row.Volume, WJSound2D.FindEffect(id).Volume);
            Player.Run(1.1f);
            // The clip has ended after 1.1 s, so the key no longer reports playing. An unknown key
            // returns -1.
            Assert.False(Common.IsPlaySoundEffect("general:004"));
            Assert.Equal(-1, Common.PlaySoundEffect("no:such"));
        }

        [Fact]
        public void PlaySoundEffect3DPlaysItsClipOnceOnTheObject()
        {
            GameObject go = new GameObject("speaker");
            Common.PlaySoundEffect3D(go, "general:004");
            AudioSource source = Assert.Single(go.GetComponents<AudioSource>());
            Assert.True(source.isPlaying);
            Assert.Equal(SoundTemplate.Tem("general:004").Name, source.clip.name);
            Assert.False(source.loop);
            // The added source plays once, with a maximum distance of 500, and stops by itself
            // within 1.1 s.
            Assert.Equal(500f, source.maxDistance);
            Player.Run(1.1f);
            Assert.False(source.isPlaying);
        }
    }
}
