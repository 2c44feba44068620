using System.Collections.Generic;
using Host;
using NativeServices;
using TORVILOR;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// A scene's PBase as the salons and dates hold it: a UI Root with its camera and event system,
    /// and the scene object "PBase" on the given page.
    /// </summary>
    public class TestScene : PBase
    {
        public static PageNumber Page;
        readonly PageNumber mPage = Page;

        protected override PageNumber GetPageNum()
        {
            return mPage;
        }

        public static T Create<T>(PageNumber page) where T : TestScene
        {
            GameObject root = Build.UI("UI Root", null, typeof(Canvas));
            Build.Add<Camera>(root, "Camera");
            Build.Add<EventSystem>(root, "EventSystem");
            Page = page;
            return Build.Node("PBase").AddComponent<T>();
        }

        public void Pop()
        {
            PopHintDialog();
        }
    }

    /// <summary>A salon as P011 to P016 hold theirs: the game menu, and the heart bar whose full effect pops the hint.</summary>
    public class Salon : TestScene
    {
        public HeartProgressBar Bar;

        protected override void SuperAwake()
        {
            base.SuperAwake();
            GameMenu.AddGameMenu(this);
            Bar = HeartProgressBar.AddHeartProgressBar(GameObject.Find("UI Root"), true);
            Bar.GetComponent<PlayProgressBarParticles>().OnEffectComplete += PopHintDialog;
        }

        // As P012 does: after the snapshot closes, the scene moves on.
        public bool MovedOn;

        public override void OnNotifySnapshotClose()
        {
            base.OnNotifySnapshotClose();
            MovedOn = true;
        }
    }

    /// <summary>Records the scenes PBase's rotation picks instead of loading them.</summary>
    public class Rotation : TestScene
    {
        public readonly List<string> Asked = new List<string>();

        public override void GotoScene(string sceneName, string loadingSceneName = "LoadingScene")
        {
            Asked.Add(sceneName);
        }
    }

    public class HeartsTests : GameTest
    {
        static T Shown<T>() where T : Component
        {
            T found = null;
            Assert.True(Player.RunUntil(() => (found = Object.FindObjectOfType<T>()) != null && found.gameObject.activeInHierarchy, 10f));
            Player.Run(1f);
            return found;
        }

        // Presses the button of that name that is on screen (the snapshot has one set per language).
        static void Press(Component dialog, string button)
        {
            System.Array.Find(dialog.GetComponentsInChildren<Button>(true), b => b.name == button && b.gameObject.activeInHierarchy).onClick.Invoke();
        }

        [Fact]
        public void AFullSalonBarGivesAHeartAndTheFirstLetterLeadsToTheBall()
        {
            Salon salon = TestScene.Create<Salon>(PageNumber.P012);
            Player.Run(1f);
            salon.Bar.ChangeValue(1f);

            HintDialog_message letter = Shown<HintDialog_message>();
            Assert.Equal(1, GameProgressData.Instance.GetHeart());
            Assert.False(GameProgressData.Instance.IsFirstSendMessage());
            Press(letter, "board_ok");
            Assert.Equal("P003", Requested());
        }

        [Fact]
        public void AfterTheFirstLetterThreeHeartsOfferTheNextDate()
        {
            GameProgressData.Instance.SetFirstSendMessageDisable();
            GameProgressData.Instance.SetHeart(1);
            TestScene salon = TestScene.Create<TestScene>(PageNumber.P015);
            Player.Run(0.5f);
            salon.Pop();
            Player.Run(2f);
            Assert.Equal(2, GameProgressData.Instance.GetHeart());
            Assert.Null(Object.FindObjectOfType<HintDialog_ayr>());

            salon.Pop();
            HintDialog_ayr hearts = Shown<HintDialog_ayr>();
            Assert.Equal(StringsTemplate.Tem("hearts_002").text, WJUtils.FindComponent<Text>(hearts.gameObject, "text").text);
            Press(hearts, "board_ok");
            Assert.Equal("P003", Requested());
        }

        [Fact]
        public void ADateWithTwoHeartsOffersTheHeartStoreWhoseOkGoesToASalon()
        {
            GameProgressData.Instance.SetHeart(2);
            TestScene date = TestScene.Create<TestScene>(PageNumber.P001);
            Player.Run(0.5f);
            // As P001, P002 and P003 hold it when hearts are short.
            HintDialog_Store.CreateDialog(date, GameObject.Find("UI Root"), date.RandomGotoScene, () => date.GotoScene("P000"));

            HintDialog_Store store = Shown<HintDialog_Store>();
            Assert.True(WJUtils.FindGameObjectByNameInAllChildren(store.gameObject, "board_heart_02").activeSelf);
            Assert.False(WJUtils.FindGameObjectByNameInAllChildren(store.gameObject, "board_heart_03").activeSelf);
            Press(store, "board_ok");
            Assert.Contains(Requested(), new[] { "P011", "P012", "P013", "P016" });
            Assert.Equal(2, GameProgressData.Instance.GetHeart());
        }

        [Fact]
        public void TheHeartStoreOpensTheDatePackAndCloseGoesHome()
        {
            TestScene date = TestScene.Create<TestScene>(PageNumber.P002);
            Player.Run(0.5f);
            HintDialog_Store.CreateDialog(date, GameObject.Find("UI Root"), date.RandomGotoScene, () => date.GotoScene("P000"));
            Press(Shown<HintDialog_Store>(), "board_store");
            Player.Run(1f);
            TORVILOR.Store shop = Object.FindObjectOfType<TORVILOR.Store>();
            Assert.Equal(TORVILOR.Store.StoreType.Date, shop.mCurStoreType);
            Object.Destroy(shop.gameObject);

            HintDialog_Store.CreateDialog(date, GameObject.Find("UI Root"), date.RandomGotoScene, () => date.GotoScene("P000"));
            HintDialog_Store store = null;
            Assert.True(Player.RunUntil(() => (store = System.Array.Find(Object.FindObjectsOfType<HintDialog_Store>(), d => d.gameObject.activeSelf)) != null, 2f));
            Player.Run(1f);
            Press(store, "board_close");
            Assert.Equal("P000", Requested());
            Assert.False(store.gameObject.activeSelf);
        }

        [Fact]
        public void TheRotationGivesTwoFreeSalonsThenAPaidOneAndTheDatesInTurn()
        {
            Rotation salon = TestScene.Create<Rotation>(PageNumber.P011);
            Player.Step();
            for (int i = 0; i < 5; i++)
            {
                salon.RandomGotoScene();
            }
            string[] paid = { "P014", "P015" };
            Assert.DoesNotContain(salon.Asked[0], paid);
            Assert.NotEqual("P011", salon.Asked[0]);
            Assert.Contains(salon.Asked[1], paid);
            Assert.DoesNotContain(salon.Asked[2], paid);
            Assert.DoesNotContain(salon.Asked[3], paid);
            Assert.Contains(salon.Asked[4], paid);
            Assert.NotEqual(salon.Asked[1], salon.Asked[4]);
            Assert.Equal(3, new HashSet<string>(new[] { salon.Asked[0], salon.Asked[2], salon.Asked[3] }).Count);

            salon.Asked.Clear();
            salon.SpacGotoScnen();
            salon.SpacGotoScnen();
            salon.SpacGotoScnen();
            salon.SpacGotoScnen();
            Assert.Equal(new[] { "P003", "P001", "P002", "P003" }, salon.Asked);
        }

        [Fact]
        public void TheCameraButtonFramesTheSnapshotSavesItAndCloseMovesOn()
        {
            Salon salon = TestScene.Create<Salon>(PageNumber.P012);
            Player.Run(1f);
            GameObject photo = GameObject.Find("Photo");
            Click(photo);
            Assert.False(NativeServices.Ads.BannerVisible);
            Player.Run(1f);
            LBSnapshot snapshot = LBSnapshot.Current;
            Assert.True(snapshot.transform.Find("SnapshotBG").gameObject.activeSelf);

            Press(snapshot, "ButtonPhotos");
            Assert.Single(Album.Saved);
            Press(snapshot, "ButtonClose");
            Assert.True(salon.MovedOn);
            Assert.True(NativeServices.Ads.BannerVisible);
            Assert.Contains("ShowInterstitial(LevelComplete)", NativeServices.Ads.Calls);
            Player.Run(2f);
            Assert.False(snapshot.transform.Find("SnapshotBG").gameObject.activeSelf);
        }

        [Fact]
        public void ShowExplainsTheFrameTheFirstTimeThenMailsAtOnce()
        {
            TestScene.Create<Salon>(PageNumber.P013);
            Player.Run(1f);
            LBSnapshot.Current.ShowSnapshot(WJUtils.CaptureScreenWithWaterMark3DIsCapFullScreen("logo", false));
            Press(LBSnapshot.Current, "ButtonShow");
            ShowFrameDialog frame = Shown<ShowFrameDialog>();
            Assert.Empty(Mail.Sent);
            Press(frame, "show_nowgobut");
            Player.Run(1f);
            Assert.Single(Mail.Sent);

            Press(LBSnapshot.Current, "ButtonShow");
            Assert.Equal(2, Mail.Sent.Count);
            Assert.False(GameProgressData.Instance.IsPopShowDialog());
        }

        [Fact]
        public void TheAgeKeypadReportsTheAge()
        {
            // The second launch, with the seven sign-in days used up.
            PlayerPrefs.SetInt("LoginTimes", -2);
            PlayerPrefs.SetInt("GetSignInCount", 7);
            PlayerPrefs.SetInt("IsFirstClickPlay", 0);
            PlayerPrefs.Save();
            Relaunch();
            EnterScene("P000");
            AgeDialog age = Shown<AgeDialog>();
            Assert.Equal(-3, GameProgressData.AppraiseStart);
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
            TestScene.Create<TestScene>(PageNumber.P000);
            AgeDialog age = AgeDialog.ShowDialog(true, null);
            Player.Run(1f);
            GameObject ok = WJUtils.FindGameObjectByNameInAllChildren(age.gameObject, "ok");
            Text label = WJUtils.FindComponent<Text>(age.gameObject, "age_text");
            Press(age, "number_0");
            Assert.False(ok.activeSelf);
            Press(age, "number_1");
            Press(age, "number_2");
            Press(age, "number_3");
            Assert.Equal("12", label.text);
            Assert.True(ok.activeSelf);
            Press(age, "age_delete");
            Assert.Equal(string.Empty, label.text);
            Assert.False(ok.activeSelf);
        }

        [Fact]
        public void TheBackKeyInASalonGoesHome()
        {
            TestScene.Create<TestScene>(PageNumber.P012);
            Player.Run(0.5f);
            Player.PressKey(KeyCode.Escape);
            Assert.Equal("P000", Requested());
        }

        [Fact]
        public void TheBackKeyOnTheTitleAndHomeAsksTheNativeSide()
        {
            foreach (PageNumber page in new[] { PageNumber.P021, PageNumber.P000 })
            {
                TestScene.Create<TestScene>(page);
                Player.Run(0.5f);
                Player.PressKey(KeyCode.Escape);
                Player.Run(0.2f);
                Assert.Single(NativeActions.Calls, c => c == "CallAction_Void(16, )");
                Assert.False(LoadingScene.IsLoading);
                Player.Reset();
            }
        }
    }
}