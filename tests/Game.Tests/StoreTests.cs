using System;
using System.Collections.Generic;
using Host;
using Host.Prefabs;
using NativeServices;
using TORVILOR;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The store, the discount store, the item and tab locks and the info dialog, in a scene laid
    /// out as the salons hold them: the UI root with a hair-salon ScrollContainer (its HairPartco
    /// tab is locked, free by video, sold in the Libby pack) and a LockObject sold in the Nail pack.
    /// </summary>
    public class StoreTests : GameTest
    {
        const string FullPack = "lb20180926lrnfullversion";
        const string NailPack = "lb20180926lrnnail";

        static void LoadScene()
        {
            Player.RegisterScene("StoreTestScene", () =>
            {
                GameObject uiRoot = Build.UI("UI Root", null, typeof(Canvas));
                Build.Node("PBase");
                ScrollList.Container(uiRoot, ScrollBase.ScrollContainerType.HairCut);
                GameObject nail = Build.UI("NailLock", uiRoot, typeof(Image));
                LockObject lockObject = nail.AddComponent<LockObject>();
                lockObject.LockType = TORVILOR.Store.StoreType.Nail;
                lockObject.lockKey = "P014";
                lockObject.NeedGetFree = false;
                lockObject.LockObj = Build.UI("Lock", nail);
                lockObject.GetFreeObj = Build.UI("GetFree", nail);
            });
            SceneManager.LoadScene("StoreTestScene");
            Player.Run(1.5f);
        }

        static GameObject Find(string name)
        {
            return WJUtils.FindGameObjectByNameInAllChildren(GameObject.Find("UI Root"), name);
        }

        static ScrollTypeBox Tab(string type)
        {
            return GameObject.Find("UI Root").GetComponentInChildren<ScrollContainer>().mLocationTypeBoxs[type];
        }

        static TORVILOR.Store OpenStore()
        {
            return GameObject.Find("UI Root").GetComponentInChildren<TORVILOR.Store>();
        }

        static void Price(string productId, string price)
        {
            Billing.Products.Add(new Dictionary<string, object> { { "productID", productId }, { "productPrice", price } });
        }

        [Fact]
        public void ALockedNailObjectOpensTheStoreAtTheNailPackAndAnUnpaidTapUnlocksNothing()
        {
            Price(NailPack, "$2.99");
            LoadScene();
            Assert.True(Find("NailLock").transform.Find("Lock").gameObject.activeSelf);

            Send(Find("NailLock"), ExecuteEvents.pointerDownHandler);
            Player.Run(1.5f);
            Assert.NotNull(OpenStore());
            GameObject nail = Find("Item01").transform.GetChild(0).gameObject;
            Assert.Equal("Nail", nail.name);
            Assert.Equal("Eyre", Find("Item02").transform.GetChild(0).name);
            Assert.Equal("$2.99", nail.transform.Find("Price").GetComponent<Text>().text);
            Assert.Equal("$5.99", nail.transform.Find("originPrice").GetComponent<Text>().text);
            // A pack with no price in the product list shows "unknown".
            Assert.Equal("unknown", Find("Spa").transform.Find("Price").GetComponent<Text>().text);

            nail.GetComponent<Button>().onClick.Invoke();
            Player.Run(3f);
            Assert.True(Billing.IsPending(NailPack));
            Assert.False(Common.IsNailPurchased());
            Assert.Equal(0, Data.GetHeart());
            Assert.False(nail.transform.Find("Purchased").gameObject.activeSelf);
            Assert.True(Find("NailLock").transform.Find("Lock").gameObject.activeSelf);
            Assert.Equal(ScrollTypeBox.E_TypeBoxState.Lock, Tab("HairPartco").CurTypeBoxState);
        }

        [Fact]
        public void TheFullPackBoughtFromALockedTabUnlocksEverythingAndTheStoreCloses()
        {
            LoadScene();
            string hidden = null;
            TORVILOR.Store.OnHide += key => hidden = key;
            Assert.Equal(ScrollTypeBox.E_TypeBoxState.Lock, Tab("HairPartco").CurTypeBoxState);
            Send(Tab("HairPartco").gameObject, ExecuteEvents.pointerClickHandler);
            Player.Run(1.5f);
            Assert.Equal("Libby", Find("Item01").transform.GetChild(0).name);

            Find("GetAll").GetComponent<Button>().onClick.Invoke();
            Assert.True(Billing.CompletePurchase(FullPack));
            Player.Run(3f);
            Assert.Equal(9999, Data.GetHeart());
            Assert.True(Common.IsInAppPurchased());
            Assert.Null(OpenStore());
            Assert.Equal("HairPartco", hidden);
            // The tab is free now (and, being what the store was opened for, selected), and the
            // Nail lock is gone.
            Assert.Equal(ScrollTypeBox.E_TypeBoxState.Selected, Tab("HairPartco").CurTypeBoxState);
            Assert.Null(Find("NailLock"));
            foreach (UIMiniScrollItem item in GameObject.Find("UI Root").GetComponentInChildren<ScrollContainer>().LocationScrollItem["HairPartco"])
            {
                Assert.NotEqual(UIMiniScrollItem.ItemState.Lock, item.CurState);
            }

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
            LoadScene();
            ScrollTypeBox tab = Tab("HairPartco");
            RewardVideo.MakeReady(false);
            Player.Run(1.1f);
            Assert.Equal(ScrollTypeBox.E_TypeBoxState.GetFree, tab.CurTypeBoxState);
            Send(tab.gameObject, ExecuteEvents.pointerClickHandler);
            Player.Run(1.1f);
            Assert.Equal(ScrollTypeBox.E_TypeBoxState.Lock, tab.CurTypeBoxState);

            RewardVideo.MakeReady();
            Player.Run(1.1f);
            Send(tab.gameObject, ExecuteEvents.pointerClickHandler);
            Player.Run(1.1f);
            Assert.Equal(new[] { "ScrollType_GetFree_HairPartco", "ScrollType_GetFree_HairPartco" }, RewardVideo.Plays);
            Assert.True(WJUtils.IsGetFreeUnlocked("ScrollType_GetFree_HairPartco"));
            Assert.Equal(ScrollTypeBox.E_TypeBoxState.Selected, tab.CurTypeBoxState);
            Assert.False(Common.IsLibbyPurchased());
        }

        [Fact]
        public void TheItemsOfOneListShowTheirLockStates()
        {
            LoadScene();
            Dictionary<string, List<UIMiniScrollItem>> lists = GameObject.Find("UI Root").GetComponentInChildren<ScrollContainer>().LocationScrollItem;
            Assert.Equal(new[] { "Fhair", "HairColor", "HairPartco", "HairCrown" }, lists.Keys);
            foreach (UIMiniScrollItem item in lists["HairPartco"])
            {
                Assert.Equal(UIMiniScrollItem.ItemState.Lock, item.CurState);
                Assert.True(item.transform.Find("Lock").gameObject.activeSelf);
            }
            foreach (UIMiniScrollItem item in lists["Fhair"])
            {
                Assert.Equal(item.itemData.IsGift ? UIMiniScrollItem.ItemState.Gift : UIMiniScrollItem.ItemState.Normal, item.CurState);
            }
        }

        [Fact]
        public void TheDiscountStoreCountsDownToMidnight()
        {
            LoadScene();
            DiscountStore.ShowDiscountStore(null, null);
            Player.Run(1f);
            TimeSpan left = TimeSpan.Parse(Find("LeftTime").GetComponent<Text>().text);
            TimeSpan expected = DateTime.Today.AddDays(1) - DateTime.Now;
            Assert.InRange((expected - left).TotalSeconds, -2, 2);
        }

        [Fact]
        public void TheInfoDialogsButtonsMailOpenTheUrlAndAskForARating()
        {
            LoadScene();
            InfoDialog.ShowDialog();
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
