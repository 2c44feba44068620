/*
 * Checks PageManager's page handling: pages are fetched or opened by type, and each check reads a
 * page's own active flag or the manager's current page. One test builds the popup menu's hierarchy
 * and presses its four buttons to see which page each one opens. The others open, close and reopen
 * pages directly, count the shop's hide and purchase events, and read the billing requests made by
 * the shop's restore button.
 */
using System.Linq;
using NativeServices;
using TORVILOR;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class PageTests : GameTest
    {
        // No scene script places PopupMenu: it is placed here as a scene would hold it, under the
        // scene's "UI Root", with its buttons under the two parents it reads.
        static Button[] PlacePopupMenu()
        {
            GameObject root = Host.Build.UI("UI Root", null, typeof(Canvas));
            PopupMenu menu = Host.Build.UI<PopupMenu>(root, "PopupMenu");
            GameObject horizontal = Host.Build.UI("Horizontal", menu.gameObject);
            GameObject vertical = Host.Build.UI("Vertical", menu.gameObject);
            // The two parents are assigned to the menu's fields by name, so the menu reads the
            // same transforms the buttons are built under.
            Host.Build.Set(menu, "parentHorizontal", horizontal.transform);
            Host.Build.Set(menu, "parentVertical", vertical.transform);
            // Index order matters to the test: 0 camera, 1 home, 2 shop centre, 3 about us; the
            // first two sit under the horizontal parent, the last two under the vertical one.
            Button[] buttons =
            {
                Host.Build.UI<Button>(horizontal, "CameraBtn"),
                Host.Build.UI<Button>(horizontal, "HomeBtn"),
                Host.Build.UI<Button>(vertical, "ShopCenterBtn"),
                Host.Build.UI<Button>(vertical, "AboutUsBtn"),
            };
            // One frame is stepped so the menu has had a frame in place before any button is
            // pressed.
            Player.Step();
            return buttons;
        }

        static bool Shown<T>() where T : APageBase
        {
            T page = PageManager.Instance.GetPage<T>();
            // This uses activeSelf, so a page counts by its own flag. A page never loaded gives
            // false rather than throwing.
            return page != null && page.gameObject.activeSelf;
        }

        [Fact]
        public void EachPopupMenuButtonOpensItsPage()
        {
            Button[] buttons = PlacePopupMenu();
            SnapshotUITest snapshot = PageManager.Instance.GetPage<SnapshotUITest>();
            // The snapshot page is loaded as a child of the scene's UI Root, and its inner panel
            // stays hidden until the camera button is pressed.
            Assert.Same(GameObject.Find("UI Root").transform, snapshot.transform.parent);
            GameObject panel = snapshot.transform.Find("SnapshotUITest").gameObject;
            Assert.False(panel.activeSelf);

            buttons[0].onClick.Invoke();
            Assert.True(panel.activeSelf);
            Assert.NotNull(snapshot.transform.Find("SnapshotUITest/SnapBG/SnapTexture").GetComponent<RawImage>().texture);

            buttons[2].onClick.Invoke();
            Assert.True(Shown<ShopCenterUI>());
            buttons[3].onClick.Invoke();
            Assert.True(Shown<InfoDialogUI>());

            // The home button does not show the loading page at once. It is shown within 0.3 s of
            // play, with a scene load under way.
            buttons[1].onClick.Invoke();
            Assert.False(Shown<LoadingSceneUI>());
            Player.Run(0.3f);
            Assert.True(Shown<LoadingSceneUI>());
            Assert.True(LoadingScene.IsLoading);
        }

        [Fact]
        public void OpeningAPageClosesAndHidesTheCurrentOneWhileAPopBoxLeavesItShown()
        {
            int storeHidden = 0;
            ShopCenterUI.OnStoreHide += () => storeHidden++;
            PageManager.Instance.OpenPage<ShopCenterUI>();

            // SnapshotUITest opens without displacing the shop: the shop stays shown, its hide
            // event does not fire, and the current page is still the shop.
            PageManager.Instance.OpenPage<SnapshotUITest>();
            Assert.True(Shown<ShopCenterUI>());
            Assert.Equal(0, storeHidden);
            Assert.IsType<ShopCenterUI>(PageManager.Instance.mCurrentPage);

            // InfoDialogUI does replace it: the shop is hidden and fires its hide event once,
            // while SnapshotUITest stays shown.
            PageManager.Instance.OpenPage<InfoDialogUI>();
            Assert.False(Shown<ShopCenterUI>());
            Assert.Equal(1, storeHidden);
            Assert.True(Shown<SnapshotUITest>());
            Assert.IsType<InfoDialogUI>(PageManager.Instance.mCurrentPage);
        }

        [Fact]
        public void APageLoadsOnceAndIsReused()
        {
            PageManager.Instance.OpenPage<InfoDialogUI>();
            Transform root = PageManager.Instance.mUIRoot;
            Assert.Equal("UI Root", root.name);
            InfoDialogUI page = PageManager.Instance.GetPage<InfoDialogUI>();

            PageManager.Instance.ClosePage<InfoDialogUI>();
            Assert.False(page.gameObject.activeSelf);
            PageManager.Instance.OpenPage<InfoDialogUI>();

            Assert.Same(page, PageManager.Instance.GetPage<InfoDialogUI>());
            Assert.True(page.gameObject.activeSelf);
            // Reopening reuses the same instance, so UI Root still holds a single child.
            Assert.Equal(1, root.childCount);
        }

        [Fact]
        public void ShopRestoreWithNothingPaidRestoresNothing()
        {
            int purchased = 0;
            ShopCenterUI.OnStorePurchasedCallback += () => purchased++;
            // Opened twice, one press asks once.
            PageManager.Instance.OpenPage<ShopCenterUI>();
            PageManager.Instance.OpenPage<ShopCenterUI>();
            ShopCenterUI shop = PageManager.Instance.GetPage<ShopCenterUI>();

            shop.transform.Find("BtnRestore").GetComponent<Button>().onClick.Invoke();
            // With nothing paid, no purchase callback fires after two seconds and the shop stays
            // open.
            Player.Run(2f);

            Assert.True(Billing.Requests.Single().IsRestore);
            Assert.Equal(0, purchased);
            Assert.True(shop.gameObject.activeSelf);
        }
    }
}
