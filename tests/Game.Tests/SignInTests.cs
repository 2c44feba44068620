/*
 * Drives the daily sign-in panel that may open on entering the street scene, after presetting the
 * saved sign-in count and last sign-in date. Each test enters the scene, looks for the panel,
 * waits until a day's tile becomes tappable, taps it, and checks the saved count, date, gift and
 * hearts.
 */
using System;
using TORVILOR;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class SignInTests : GameTest
    {
        // Boots to the title and goes to the street as the game does; the panel, if any.
        static GameObject EnterForSignIn()
        {
            EnterScene("P000");
            // GameObject.Find only finds active objects, so an absent panel and a hidden one both
            // give null.
            return GameObject.Find("SignIn");
        }

        static Button Tile(GameObject panel, int day)
        {
            // Day 2, for example, reads SignInScene/day2/x_2/NormalButton.
            return panel.transform.Find("SignInScene/day" + day + "/x_" + day + "/NormalButton").GetComponent<Button>();
        }

        // Taps today's tile once the panel's intro has made it tappable; runs until the panel closes.
        static void SignIn(GameObject panel, int day)
        {
            Button tile = Tile(panel, day);
            Assert.True(Player.RunUntil(() => tile.interactable, 5f));
            tile.onClick.Invoke();
            // The tap is taken as complete once the panel deactivates, within 10 s.
            Assert.True(Player.RunUntil(() => !panel.activeSelf, 10f));
        }

        [Fact]
        public void AFirstDaysTapRecordsTheGiftWhichFliesIntoTheStreet()
        {
            GameObject panel = EnterForSignIn();
            Assert.NotNull(panel);
            SignIn(panel, 1);
            Assert.Equal(1, Data.GetSignInCount());
            Assert.Equal(SignInDate(DateTime.Today), Data.GetSignInTime());
            Assert.Equal("Lipcolor_13", Data.GetCurrentSignInGift());
            Assert.True(Data.IsGotGift("Lipcolor_13"));

            // The street pans to the make-up salon, the gift flies there and shrinks away.
            Assert.True(Player.RunUntil(() => GameObject.Find("GiftInMainScene(Clone)") != null, 10f));
            Transform gift = GameObject.Find("GiftInMainScene(Clone)").transform;
            Assert.True(Player.RunUntil(() => gift.localScale == Vector3.zero, 5f));
            // The camera ends near x = -6.26, checked to two decimals, where the street pans for
            // the gift.
            Assert.Equal(-6.26f, Camera.main.transform.position.x, 2);
        }

        [Fact]
        public void ThePanelStaysShutOnceSignedTodayAndAfterTheSeventhDay()
        {
            Data.SetSignInTime(SignInDate(DateTime.Today));
            Assert.Null(EnterForSignIn());

            // Relaunched so the scene is entered anew for the second case.
            Relaunch();
            for (int i = 0; i < 7; i++)
            {
                Data.AddSignInCount();
            }
            // A last sign-in of yesterday alone opens the panel, as the next test shows, so here
            // the count of seven is what keeps it shut.
            Data.SetSignInTime(SignInDate(DateTime.Today.AddDays(-1)));
            Assert.Null(EnterForSignIn());
        }

        [Fact]
        public void TheNextDayOpensOnDayTwoLaterDaysShakeAndAHeartDayAddsHearts()
        {
            Data.AddSignInCount();
            Data.SetSignInTime(SignInDate(DateTime.Today.AddDays(-1)));
            GameObject panel = EnterForSignIn();
            int hearts = Data.GetHeart();
            Assert.NotNull(panel);
            Assert.True(Player.RunUntil(() => Tile(panel, 2).interactable, 5f));
            Assert.True(panel.transform.Find("SignInScene/day1/x_1/Mark_got").gameObject.activeSelf);
            Assert.False(panel.transform.Find("SignInScene/day2/x_2/Mark_got").gameObject.activeSelf);

            Button day3 = Tile(panel, 3);
            float x = day3.transform.localPosition.x;
            // Tapping a later day's tile only shakes it: one frame later its x has moved, but the
            // count is still 1.
            day3.onClick.Invoke();
            Player.Step();
            Assert.NotEqual(x, day3.transform.localPosition.x);
            Assert.Equal(1, Data.GetSignInCount());

            SignIn(panel, 2);
            Assert.Equal(2, Data.GetSignInCount());
            // Day 2 is a heart day: it adds 3 hearts and leaves no item gift pending.
            Assert.Equal(hearts + 3, Data.GetHeart());
            Assert.Equal(string.Empty, Data.GetCurrentSignInGift());
        }
    }
}
