using System;
using System.Collections.Generic;
using System.Linq;
using NativeServices;
using TORVILOR;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The store, the discount store, the item and tab locks and the info dialog, in the game's
    /// own scenes: the nail salon's lock, the prince's dress-up list (its Mcravat tab is locked,
    /// free by video, sold in the Eyre pack), the princess's necklaces and the street.
    /// </summary>
    public class StoreTests : GameTest
    {
        static GameObject Find(string name)
        {
            return WJUtils.FindGameObjectByNameInAllChildren(GameObject.Find("UI Root"), name);
        }

        static ScrollTypeBox Tab(string type)
        {
            return List.mLocationTypeBoxs[type];
        }

        static TORVILOR.Store OpenStore()
        {
            return GameObject.Find("UI Root").GetComponentInChildren<TORVILOR.Store>();
        }

        static void Price(string pack, string price)
        {
            Billing.Products.Add(new Dictionary<string, object> { { "productID", StoreTemplate.Tem(pack).IapId }, { "productPrice", price } });
        }

        // Enters a dress-up scene; its list's tabs and items are built in the first second.
        static void Open(string scene)
        {
            EnterScene(scene);
            Player.Run(2f);
        }

        [Fact]
        public void TheLockedNailSalonOpensTheStoreAtTheNailPackAndAnUnpaidTapUnlocksNothing()
        {
            Price("Nail", "$2.99");
            EnterScene("P014");
            WaitForStore();
            GameObject nail = Find("Item01").transform.GetChild(0).gameObject;
            Assert.Equal("Nail", nail.name);
            Assert.Equal("Eyre", Find("Item02").transform.GetChild(0).name);
            Assert.Equal("$2.99", nail.transform.Find("Price").GetComponent<Text>().text);
            Assert.Equal("$5.99", nail.transform.Find("originPrice").GetComponent<Text>().text);
            // A pack with no price in the product list shows "unknown".
            Assert.Equal("unknown", Find("Spa").transform.Find("Price").GetComponent<Text>().text);

            int hearts = Data.GetHeart();
            nail.GetComponent<Button>().onClick.Invoke();
            Player.Run(3f);
            Assert.True(Billing.IsPending(StoreTemplate.Tem("Nail").IapId));
            Assert.False(Common.IsNailPurchased());
            Assert.Equal(hearts, Data.GetHeart());
            Assert.False(nail.transform.Find("Purchased").gameObject.activeSelf);
            Assert.NotNull(UnityEngine.Object.FindObjectOfType<SceneLockPanel>());
        }

        [Fact]
        public void TheFullPackBoughtFromALockedTabUnlocksEverythingAndTheStoreCloses()
        {
            Open("P016");
            string hidden = null;
            TORVILOR.Store.OnHide += key => hidden = key;
            Assert.Equal(ScrollTypeBox.E_TypeBoxState.Lock, Tab("Mcravat").CurTypeBoxState);
            Click(Tab("Mcravat").gameObject);
            Player.Run(1.5f);
            Assert.Equal("Eyre", Find("Item01").transform.GetChild(0).name);

            BuyAll();
            Assert.Equal(9999, Data.GetHeart());
            Assert.True(Common.IsInAppPurchased());
            Assert.Null(OpenStore());
            Assert.Equal("Mcravat", hidden);
            // The tab is free now and, being what the store was opened for, selected.
            Assert.Equal(ScrollTypeBox.E_TypeBoxState.Selected, Tab("Mcravat").CurTypeBoxState);
            Assert.DoesNotContain(List.LocationScrollItem["Mcravat"], item => item.CurState == UIMiniScrollItem.ItemState.Lock);

            // A new store shows every pack bought.
            TORVILOR.Store.ShowMainStore(string.Empty, "GetAll");
            Player.Run(1.5f);
            foreach (string pack in new[] { "Costume", "Eyre", "Nail", "Spa", "Date", "Libby", "GetAll" })
            {
                Assert.True(Find(pack).transform.Find("Purchased").gameObject.activeSelf, pack);
            }
        }

        [Fact]
        public void AGetFreeTabStaysLockedUntilAVideoIsWatchedToTheEnd()
        {
            Open("P016");
            ScrollTypeBox tab = Tab("Mcravat");
            RewardVideo.MakeReady(false);
            Player.Run(1.1f);
            Assert.Equal(ScrollTypeBox.E_TypeBoxState.GetFree, tab.CurTypeBoxState);
            Click(tab.gameObject);
            Player.Run(1.1f);
            Assert.Equal(ScrollTypeBox.E_TypeBoxState.Lock, tab.CurTypeBoxState);

            RewardVideo.MakeReady();
            Player.Run(1.1f);
            Click(tab.gameObject);
            Player.Run(1.1f);
            Assert.Equal(new[] { "ScrollType_GetFree_Mcravat", "ScrollType_GetFree_Mcravat" }, RewardVideo.Plays);
            Assert.True(WJUtils.IsGetFreeUnlocked("ScrollType_GetFree_Mcravat"));
            Assert.Equal(ScrollTypeBox.E_TypeBoxState.Selected, tab.CurTypeBoxState);
            Assert.False(Common.IsEyrePurchased());
        }

        [Fact]
        public void TheItemsOfOneListShowTheirLockStates()
        {
            Open("P012");
            Dictionary<string, List<UIMiniScrollItem>> lists = List.LocationScrollItem;
            Assert.Equal(new[] { "P012crown", "P012hair", "Maxiskirt", "Mask", "Necklace", "Shoes" }, lists.Keys);
            // The first necklace (none, as she starts) is free and worn; the others are sold in the
            // Costume pack.
            List<UIMiniScrollItem> necklaces = lists["Necklace"];
            Assert.Equal(UIMiniScrollItem.ItemState.Selected, necklaces[0].CurState);
            foreach (UIMiniScrollItem item in necklaces.Skip(1))
            {
                Assert.Equal(UIMiniScrollItem.ItemState.Lock, item.CurState);
                Assert.True(item.transform.Find("Lock").gameObject.activeSelf);
            }
            // A free list: nothing locked, and its sign-in reward waits as a gift.
            Assert.DoesNotContain(lists["Maxiskirt"], item => item.CurState == UIMiniScrollItem.ItemState.Lock);
            Assert.Contains(lists["Maxiskirt"], item => item.itemData.IsGift && item.CurState == UIMiniScrollItem.ItemState.Gift);
        }

        [Fact]
        public void TheGiftCarriageOpensTheDiscountStoreCountingDownToMidnight()
        {
            EnterStreet();
            GameObject fly = Find("Fly");
            Vector3 start = fly.transform.localPosition;
            // The carriage sets off 2 s after the pan.
            Assert.True(Player.RunUntil(() => fly.transform.localPosition.x > start.x + 10f, 5f));
            Send(fly, ExecuteEvents.pointerDownHandler);
            Player.Run(1f);
            string shown = Find("LeftTime").GetComponent<Text>().text;
            DateTime now = DateTime.Now;

            int[] hms = shown.Split(':').Select(int.Parse).ToArray();
            double expected = (now.Date.AddDays(1) - now).TotalSeconds;
            // Within 2 s, allowing the countdown to roll over at midnight.
            double off = Math.Abs(expected - (hms[0] * 3600 + hms[1] * 60 + hms[2]));
            Assert.True(off <= 2 || off >= 86398, shown + " at " + now.ToString("T"));
        }

        [Fact]
        public void TheInfoDialogsButtonsMailOpenTheUrlAndAskForARating()
        {
            EnterStreet();
            Click(GameObject.Find("mianBtn"));
            Player.Run(0.5f);
            Click(GameObject.Find("infoBtn"));
            Player.Run(1f);
            Find("buttonlikeUs").GetComponent<Button>().onClick.Invoke();
            Find("buttonContactUs").GetComponent<Button>().onClick.Invoke();
            Find("buttonrateUs").GetComponent<Button>().onClick.Invoke();
            Find("buttonhuawei").GetComponent<Button>().onClick.Invoke();
            Assert.Equal(new[] { "http://www.facebook.com/ExampleGamesStudio" }, Urls.Opened);
            Assert.Single(Mail.Sent);
            Assert.StartsWith("contact@studio.example|Feedback", Mail.Sent[0]);
            Assert.Single(Rating.Prompts);
            Assert.Contains("OpenGiftCode()", NativeActions.Calls);
            // The gift code is only granted when a code is redeemed.
            Assert.False(Common.IsInAppPurchased());
        }
    }
}
