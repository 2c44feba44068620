/*
 * Drives the game's scenes through the shared GameTest helpers and checks outcomes in three
 * places: the scene the game hands to loading (via Requested), the saved progress in Data, and the
 * calls recorded by the Ads, Album, Mail, Analytics and NativeActions services. Shown waits for a
 * dialog to become active and Press fires its visible button, so most tests follow the same order:
 * enter a scene, wait for a dialog, press, then assert. Each test starts from a fresh data folder,
 * so heart counts and rotations begin from the game's defaults unless a test sets them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Host;
using NativeServices;
using TORVILOR;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Hearts and the scene rotation, the in-scene snapshot, the age gate and the back key, in the
    /// game's own scenes as the game goes to them.
    /// </summary>
    public class HeartsTests : GameTest
    {
        static T Shown<T>() where T : Component
        {
            // The matching instance is captured inside the predicate, so the object returned is
            // the one that satisfied the wait; if none becomes active within 10 s the assert fails
            // before the extra second runs.
            T found = null;
            Assert.True(Player.RunUntil(() => (found = Array.Find(UnityEngine.Object.FindObjectsOfType<T>(), d => d.gameObject.activeInHierarchy)) != null, 10f));
            Player.Run(1f);
            return found;
        }

        // Presses the button of that name that is on screen (the snapshot has one set per language).
        static void Press(Component dialog, string button)
        {
            // Inactive buttons are included in the search and then filtered by activeInHierarchy,
            // so only the shown copy of a duplicated button is pressed; with no match Array.Find
            // returns null and Invoke throws.
            Array.Find(dialog.GetComponentsInChildren<Button>(true), b => b.name == button && b.gameObject.activeInHierarchy).onClick.Invoke();
        }

        [Fact]
        public void AfterTheFirstLetterAFullBarWithThreeHeartsOffersTheNextDate()
        {
            EnterScene("P016", 2);
            Data.SetFirstSendMessageDisable();
            Player.Run(2f);
            // Each item adds 0.1 to the bar, so these ten taps take it from 0 to 1.0, and the full
            // bar turns the 2 starting hearts into the 3 checked below.
            foreach (string key in new[] { "Mshirt_02", "Mshirt_03", "Mshirt_04", "Mshirt_05", "Mshirt_06", "Mcloth_02", "Mcloth_03", "Mcloth_04", "Mcloth_05", "Mcloth_06" })
            {
                // The tab is the key up to its underscore, so "Mcloth_04" is looked up in the
                // "Mcloth" tab.
                Tap(Item(key.Substring(0, key.IndexOf('_')), key));
            }

            HintDialog_ayr hearts = Shown<HintDialog_ayr>();
            Assert.Equal(3, Data.GetHeart());
            Assert.Equal(StringsTemplate.Tem("hearts_002").text, WJUtils.FindComponent<Text>(hearts.gameObject, "text").text);
            Press(hearts, "board_ok");
            Assert.Equal("P003", Requested());
        }

        [Fact]
        public void ADateShortOfHeartsOffersTheStoreWhoseOkRotatesTwoFreeSalonsThenAPaidOne()
        {
            BootToTitle();
            List<string> asked = new List<string>();
            for (int i = 0; i < 5; i++)
            {
                // Two hearts is one short of a date's cost of 3, so every round shows the
                // heart-store dialog; the heart icons checked next reflect that count.
                Data.SetHeart(2);
                Assert.True(Boot.GotoScene("P003"));
                HintDialog_Store store = Shown<HintDialog_Store>();
                Assert.True(WJUtils.FindGameObjectByNameInAllChildren(store.gameObject, "board_heart_02").activeSelf);
                Assert.False(WJUtils.FindGameObjectByNameInAllChildren(store.gameObject, "board_heart_03").activeSelf);
                Press(store, "board_ok");
                asked.Add(Requested());
                Assert.Equal(2, Data.GetHeart());
                // The requested scene is loaded fully before the next round, and the heart count
                // is checked unchanged, so pressing OK costs nothing.
                Assert.True(Boot.RunUntilLoaded(asked[i]));
            }
            // Nothing bought: the nail salon and the spa are the paid ones.
            string[] paid = { "P014", "P015" };
            // Rounds 2 and 5 land on paid salons and the others on free ones, giving the pattern
            // free, free, paid repeated; the two paid picks differ and the three free picks are
            // all different.
            Assert.Equal(new[] { false, true, false, false, true }, asked.Select(scene => paid.Contains(scene)));
            Assert.NotEqual(asked[1], asked[4]);
            Assert.Equal(3, new[] { asked[0], asked[2], asked[3] }.Distinct().Count());
        }

        [Fact]
        public void ThePrinceOnTheStreetAsksForTheDatesInTurn()
        {
            // With today's sign-in already recorded, each GotoStreet reaches the prince without a
            // sign-in step, and the opening pan finishes within its wait.
            Data.SetSignInTime(SignInDate(DateTime.Today));
            BootToTitle();
            List<string> asked = new List<string>();
            for (int i = 0; i < 4; i++)
            {
                GotoStreet();
                Player.Run(0.5f);
                // A tap on the prince as the street camera shows him, through the street's touch catcher.
                Tap(GameObject.Find("MainTouch"), Camera.main.WorldToScreenPoint(GameObject.Find("PrinceRoot").transform.position));
                asked.Add(Requested());
                Assert.True(Boot.RunUntilLoaded(asked[i]));
            }
            // Four taps wrap around three dates, so the fourth request repeats the first.
            Assert.Equal(new[] { "P003", "P001", "P002", "P003" }, asked);
        }

        [Fact]
        public void TheHeartStoreOpensTheDatePackAndCloseGoesHome()
        {
            // With 0 hearts the date cannot start, so the heart dialog is shown straight away.
            EnterScene("P003", 0);
            Press(Shown<HintDialog_Store>(), "board_store");
            Player.Run(1.5f);
            TORVILOR.Store shop = UnityEngine.Object.FindObjectOfType<TORVILOR.Store>();
            Assert.Equal(TORVILOR.Store.StoreType.Date, shop.mCurStoreType);

            // Closed unbought, the store gives way to the heart dialog again.
            CloseStore(shop);
            HintDialog_Store again = Shown<HintDialog_Store>();
            Press(again, "board_close");
            Assert.Equal("P000", Requested());
            // board_close hides the dialog as well as requesting the street.
            Assert.False(again.gameObject.activeSelf);
        }

        [Fact]
        public void TheCameraButtonFramesTheSnapshotSavesItAndCloseBringsBackTheAds()
        {
            EnterScene("P012");
            Player.Run(1f);
            Assert.True(Ads.BannerVisible);
            Click(GameObject.Find("UI Root").FindGameObjectByNameInAllChildren("Photo"));
            // Pressing the camera hides the banner at once, before the snapshot frame appears.
            Assert.False(Ads.BannerVisible);
            Player.Run(1f);
            LBSnapshot snapshot = LBSnapshot.Current;
            Assert.True(snapshot.transform.Find("SnapshotBG").gameObject.activeSelf);

            Press(snapshot, "ButtonPhotos");
            Assert.Single(Album.Saved);
            Press(snapshot, "ButtonClose");
            Assert.True(Ads.BannerVisible);
            // Closing the snapshot brings back the banner and also requests an interstitial.
            Assert.Contains("ShowInterstitial(LevelComplete)", Ads.Calls);
            Player.Run(2f);
            Assert.False(snapshot.transform.Find("SnapshotBG").gameObject.activeSelf);
            // Taken with the camera button, not at the end of the scene: the scene stays.
            Assert.False(LoadingScene.IsLoading);
        }

        [Fact]
        public void ShowExplainsTheFrameTheFirstTimeThenMailsAtOnce()
        {
            EnterScene("P013");
            Player.Run(1f);
            Click(GameObject.Find("UI Root").FindGameObjectByNameInAllChildren("Photo"));
            Player.Run(1f);
            Press(LBSnapshot.Current, "ButtonShow");
            ShowFrameDialog frame = Shown<ShowFrameDialog>();
            // The first Show opens the frame explanation instead of mailing, so nothing is sent
            // until its button is pressed.
            Assert.Empty(Mail.Sent);
            Press(frame, "show_nowgobut");
            Player.Run(1f);
            Assert.Single(Mail.Sent);

            Press(LBSnapshot.Current, "ButtonShow");
            // Once the explanation has been seen, Show mails at once and IsPopShowDialog reports
            // false.
            Assert.Equal(2, Mail.Sent.Count);
            Assert.False(Data.IsPopShowDialog());
        }

        // A later launch, a bar filled since the first and the seven sign-in days used up: the
        // street opens with the age gate.
        static AgeDialog AgeGate()
        {
            // The values are saved before Relaunch so the new launch reads them and shows the age
            // gate on the street.
            PlayerPrefs.SetInt("LoginTimes", 2);
            PlayerPrefs.SetInt("GetSignInCount", 7);
            PlayerPrefs.SetInt("IsFirstClickPlay", 0);
            PlayerPrefs.Save();
            Relaunch();
            EnterScene("P000");
            return Shown<AgeDialog>();
        }

        [Fact]
        public void TheAgeKeypadReportsTheAge()
        {
            AgeDialog age = AgeGate();
            Assert.Equal(-3, GameProgressData.AppraiseStart);
            // The leading 0 is dropped, so the keypad sequence 0, 7 is reported to analytics as
            // "7".
            Press(age, "number_0");
            Press(age, "number_7");
            Press(age, "ok");
            Player.Run(1f);
            Assert.Contains(Analytics.Events, e => e.Name == "ageEN" && e.Values[0] == "7");
            Assert.False(age.gameObject.activeSelf);
        }

        [Fact]
        public void TheAgeKeypadKeepsTwoDigitsAndDeleteClearsThem()
        {
            AgeDialog age = AgeGate();
            GameObject ok = WJUtils.FindGameObjectByNameInAllChildren(age.gameObject, "ok");
            Text label = WJUtils.FindComponent<Text>(age.gameObject, "age_text");
            Press(age, "number_0");
            // A lone 0 keeps OK hidden because no digit has been entered.
            Assert.False(ok.activeSelf);
            Press(age, "number_1");
            Press(age, "number_2");
            Press(age, "number_3");
            // Tracing the keys: 0 is dropped, 1 and 2 fill the two places, and 3 is ignored, which
            // leaves "12".
            Assert.Equal("12", label.text);
            Assert.True(ok.activeSelf);
            Press(age, "age_delete");
            // Delete clears both digits at once rather than one, and OK is hidden again.
            Assert.Equal(string.Empty, label.text);
            Assert.False(ok.activeSelf);
        }

        [Fact]
        public void TheBackKeyInASalonGoesHome()
        {
            EnterScene("P012");
            Player.Run(0.5f);
            Player.PressKey(KeyCode.Escape);
            Assert.Equal("P000", Requested());
        }

        [Fact]
        public void TheBackKeyOnTheTitleAndHomeAsksTheNativeSide()
        {
            BootToTitle();
            Player.PressKey(KeyCode.Escape);
            Player.Run(0.2f);
            // On the title, Escape sends one native action call and starts no scene change.
            Assert.Single(NativeActions.Calls, c => c == "CallAction_Void(16, )");
            Assert.True(Boot.GotoScene("P000"));
            Player.PressKey(KeyCode.Escape);
            Player.Run(0.2f);
            Assert.Equal(2, NativeActions.Calls.Count(c => c == "CallAction_Void(16, )"));
            // On the street Escape sends the same call again, for two in total, and neither press
            // starts a load.
            Assert.False(LoadingScene.IsLoading);
        }
    }
}
