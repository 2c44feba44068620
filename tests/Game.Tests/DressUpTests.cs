using System.Linq;
using Host;
using TORVILOR;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The dress-up scenes: the princess P012 and the prince P016, reached from the title as the
    /// game goes there, and the crown workshop P017, reached by loading its scene.
    /// </summary>
    public class DressUpTests : GameTest
    {
        static void Open(string scene)
        {
            EnterScene(scene);
            // The list's tabs and items are built in the first second.
            Player.Run(2f);
        }

        static PrincessRole Princess
        {
            get { return Object.FindObjectOfType<P012Scene>().mPrincessRole; }
        }

        static int Worn(GameObject role, string name)
        {
            return role.GetComponentsInChildren<Transform>().Count(t => t.name == name);
        }

        [Fact]
        public void ADressPickedInTheListIsPutOnFillsTheBarAndIsStillOnNextTime()
        {
            Open("P012");
            Assert.Equal(string.Empty, Princess.GetCurDressUpByType("Maxiskirt"));
            Tap(Item("Maxiskirt", "Maxiskirt_03"));
            Assert.Equal("Maxiskirt_03", Princess.GetCurDressUpByType("Maxiskirt"));
            Assert.Equal(1, Worn(Princess.gameObject, "NewMaxiskirt"));
            Assert.Equal(0.1f, Bar, 3);
            Assert.Equal(UIMiniScrollItem.ItemState.Selected, Item("Maxiskirt", "Maxiskirt_03").CurState);
            // Another dress adds to the bar; the first one again adds nothing.
            Tap(Item("Maxiskirt", "Maxiskirt_02"));
            Tap(Item("Maxiskirt", "Maxiskirt_03"));
            Assert.Equal(0.2f, Bar, 3);

            // Leaving saves the outfit; the next visit, after a relaunch, puts it on again.
            Assert.True(Boot.GotoScene("P021"));
            Assert.Equal("Maxiskirt_03", Data.QueryDress("Maxiskirt"));
            Relaunch();
            Open("P012");
            Assert.Equal("Maxiskirt_03", Princess.GetCurDressUpByType("Maxiskirt"));
            Assert.Equal(1, Worn(Princess.gameObject, "NewMaxiskirt"));
            Assert.Equal(UIMiniScrollItem.ItemState.Selected, Item("Maxiskirt", "Maxiskirt_03").CurState);
        }

        [Fact]
        public void TakingOffASparklingDressTakesItsSparklesOffToo()
        {
            Open("P012");
            Tap(Item("Maxiskirt", "Maxiskirt_02"));
            Assert.Equal(1, Worn(Princess.gameObject, "NewMaxiskirtEffect"));
            // A second tap on the worn dress takes it off.
            Tap(Item("Maxiskirt", "Maxiskirt_02"));
            Player.Run(0.5f);
            Assert.Equal(string.Empty, Princess.GetCurDressUpByType("Maxiskirt"));
            Assert.Equal(0, Worn(Princess.gameObject, "NewMaxiskirtEffect"));
        }

        [Fact]
        public void TheHairTabsSalonItemAsksToGoToTheHairSalonAndOkGoesThere()
        {
            Open("P012");
            Tap(Item("P012hair", "P012hair_01"));
            GameObject dialog = GameObject.Find("UI Root").GetComponentInChildren<HintDialog>().gameObject;
            WJUtils.FindComponent<Button>(dialog, "board_ok").onClick.Invoke();
            Assert.True(Boot.RunUntilLoaded("P011"));
        }

        [Fact]
        public void ACostumePackItemStaysLockedWithoutAPurchase()
        {
            Open("P012");
            // The locked tab opens the store first; closed, the item's lock opens it again.
            UIMiniScrollItem necklace = Item("Necklace", "Necklace_02");
            CloseStore(GameObject.Find("UI Root").GetComponentInChildren<TORVILOR.Store>());
            Assert.Equal(UIMiniScrollItem.ItemState.Lock, necklace.CurState);
            Tap(necklace);
            Player.Run(1f);
            Assert.NotNull(GameObject.Find("UI Root").GetComponentInChildren<TORVILOR.Store>());
            Assert.Equal(string.Empty, Princess.GetCurDressUpByType("Necklace"));
            Assert.Equal(0f, Bar, 3);
            Assert.Equal(UIMiniScrollItem.ItemState.Lock, necklace.CurState);

            // Closed unbought: nothing is logged and the banner comes back.
            var errors = CollectErrors();
            CloseStore(GameObject.Find("UI Root").GetComponentInChildren<TORVILOR.Store>());
            Assert.Empty(errors);
            Assert.True(NativeServices.Ads.BannerVisible);
            Assert.Equal(UIMiniScrollItem.ItemState.Lock, necklace.CurState);
        }

        [Fact]
        public void ThePrincesOutfitIsSavedWhenHeLeavesAndPutOnNextTime()
        {
            Open("P016");
            PrinceRole prince = Object.FindObjectOfType<P016Scene>().mPrinceRole;
            var errors = CollectErrors();
            Tap(Item("Mcloth", "Mcloth_03"));
            Assert.Equal("Mcloth_03", prince.GetCurDressUpByType("Mcloth"));
            Assert.Equal(1, Worn(prince.gameObject, "NewCloth"));
            Assert.Equal(0.1f, Bar, 3);
            // The change plays, then the idle; the random poses start again 5 seconds later.
            var animator = prince.GetComponent<CustomAnimator>();
            Assert.False(animator.IsPlaying("prince_idle"));
            Player.Run(3.5f);
            Assert.True(animator.IsPlaying("prince_idle"));
            Player.Run(5f);
            Assert.False(animator.IsPlaying("prince_idle"));
            Assert.Empty(errors);

            Assert.True(Boot.GotoScene("P021"));
            Assert.Equal("Mcloth_03", Data.QueryDress("Mcloth"));
            Relaunch();
            Open("P016");
            prince = Object.FindObjectOfType<P016Scene>().mPrinceRole;
            Assert.Equal("Mcloth_03", prince.GetCurDressUpByType("Mcloth"));
            Assert.Equal(UIMiniScrollItem.ItemState.Selected, Item("Mcloth", "Mcloth_03").CurState);
        }

        /// <summary>Drags an item's icon out of the list and drops it on a point of the 3D scene.</summary>
        static void Drop(UIMiniScrollItem item, Vector3 world)
        {
            Vector2 at = Camera.main.WorldToScreenPoint(world);
            DragOut(item.gameObject, at + new Vector2(300, 0), at, -20f);
            Player.Run(0.5f);
        }

        [Theory]
        [InlineData("Mask", "Mask", "Mask_02", "Mask_01")]
        [InlineData("P012crown", "Crown", "P012crown_02", "P012crown_01")]
        public void TheEmptyEntryDraggedOntoTheHeadTakesThePieceOffAndAddsNothing(string list, string type, string piece, string empty)
        {
            Open("P012");
            Tap(Item(list, piece));
            Assert.Equal(piece, Princess.GetCurDressUpByType(type));
            Assert.Equal(0.1f, Bar, 3);
            Transform head = Princess.transform.parent.Find("HeadCollider");
            Drop(Item(list, empty), head.position);
            Assert.Equal(string.Empty, Princess.GetCurDressUpByType(type));
            Assert.Equal(0.1f, Bar, 3);
        }

        [Fact]
        public void ANewGemOnTheCrownAddsToTheBarAndTheSameGemAgainAddsNothing()
        {
            Open("P017");
            CrownData crown = Object.FindObjectOfType<P017Scene>().curCorwn;
            Transform slot1 = crown.diaParentList[0].transform;
            Transform slot2 = crown.diaParentList[1].transform;

            Drop(Item("CrownDiamond", "CrownDiamond_01"), slot1.position);
            Assert.Equal("01", slot1.GetChild(0).name);
            Assert.Equal(0.17f, Bar, 3);
            // The same gem in another slot, or again in its own, adds nothing; another gem does.
            Drop(Item("CrownDiamond", "CrownDiamond_01"), slot2.position);
            Drop(Item("CrownDiamond", "CrownDiamond_01"), slot1.position);
            Assert.Equal("01", slot2.GetChild(0).name);
            Assert.Equal(0.17f, Bar, 3);
            Drop(Item("CrownDiamond", "CrownDiamond_02"), slot1.position);
            Assert.Equal("02", slot1.GetChild(0).name);
            Assert.Equal(1, slot1.childCount);
            Assert.Equal(0.34f, Bar, 3);
        }
    }
}
