/*
 * Drives the main street with synthetic pointer events and checks four things: camera panning,
 * which scene a tap or button asks for, the roles' tap reactions, and the nail lock and store
 * button after purchases. The helpers build a PointerEventData for each event and send it straight
 * to a target with ExecuteEvents. They then advance the game with Player.Run so tweens and
 * animations settle before the asserts. The persistence tests call Relaunch and EnterStreet again,
 * so saved state is read by a freshly built street.
 */
using System;
using System.Linq;
using TORVILOR;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

namespace Game.Tests
{
    public class MainStreetTests : GameTest
    {
        /// <summary>
        /// Read anew on each access, so it shows the pan reached after the last Player.Run.
        /// </summary>
        static float CameraX
        {
            get { return Camera.main.transform.position.x; }
        }

        static void Send<T>(GameObject target, ExecuteEvents.EventFunction<T> handler, Vector2 position, Vector2 delta) where T : IEventSystemHandler
        {
            // Only position and delta are set; Drag relies on delta alone and leaves position at
            // zero.
            PointerEventData data = new PointerEventData(EventSystem.current) { position = position, delta = delta };
            ExecuteEvents.Execute(target, data, handler);
        }

        // A one-step drag on the street's touch catcher, by delta screen pixels.
        static void Drag(float deltaX)
        {
            GameObject touch = GameObject.Find("MainTouch");
            // Down comes before the drag so the catcher sees a pressed pointer. The 0.3 s run lets
            // the pan follow before release, and the 0.5 s run after release lets any spring-back
            // play.
            Send(touch, ExecuteEvents.pointerDownHandler, Vector2.zero, Vector2.zero);
            Send(touch, ExecuteEvents.dragHandler, Vector2.zero, new Vector2(deltaX, 0));
            Player.Run(0.3f);
            Send(touch, ExecuteEvents.pointerUpHandler, Vector2.zero, Vector2.zero);
            Player.Run(0.5f);
        }

        // A tap (down, up, click) on target, or on the touch catcher over what the street camera
        // shows of it.
        static void Tap(string target, bool onStreet = true)
        {
            // With onStreet, the target's world position is projected through Camera.main and the
            // tap goes to MainTouch at that screen point, so the catcher must resolve what lies
            // under it. Otherwise the named object is tapped directly at the screen origin.
            Vector3 screen = onStreet ? Camera.main.WorldToScreenPoint(GameObject.Find(target).transform.position) : Vector3.zero;
            Tap(GameObject.Find(onStreet ? "MainTouch" : target), screen);
        }

        [Fact]
        public void ADragPansTheCameraAndItSpringsBackPastTheEnd()
        {
            EnterStreet();
            // The start x that the pans in the later tests are measured from.
            Assert.Equal(-6.26f, CameraX, 2);
            // Dragging left by 400 px moves the camera 2 units right.
            Drag(-400f);
            // That is 2 / 400 = 0.005 world units per pixel, the factor the other tests divide by.
            Assert.Equal(-4.26f, CameraX, 2);
            // Far past the left end: held at the limit (-10 on a 16:9 screen), then back inside.
            Drag(4000f);
            Assert.Equal(-9.8f, CameraX, 2);
        }

        [Fact]
        public void ATapOnTheNailSalonAsksForP014ThroughTheLoadingFlow()
        {
            EnterStreet();
            // Pans from -6.26 to 7.75: (7.75 + 6.26) / 0.005 = 2802 px. The value is negated
            // because a left drag moves the camera right, which brings item_05 into view before
            // the tap.
            Drag(-(7.75f + 6.26f) / 0.005f);
            Tap("item_05");
            // Up to 10 s are allowed, since the request passes through the loading flow.
            Assert.Equal("P014", Requested(10f));
        }

        [Fact]
        public void TheDebugPanelsSceneButtonAsksForItsScene()
        {
            // Set before EnterStreet so the debug panel exists once the street is built.
            MainScene.isGUI = true;
            EnterStreet();
            // Pressed by its label, not through the touch catcher.
            Player.PressGuiButton("P014_Nail");
            Assert.Equal("P014", Requested(10f));
        }

        [Theory]
        [InlineData("CH_Horse", "horse_idle", "horse_horse")]
        [InlineData("PrinceRoot", "prince_mainidle", "prince_main")]
        public void ATapOnTheHorseOrThePrincePlaysOneOfItsReactionsThenItsIdle(string target, string idle, string reaction)
        {
            EnterStreet();
            // The Animator may sit on a child of the named root.
            Animator model = GameObject.Find(target).GetComponentInChildren<Animator>();
            Assert.True(model.GetCurrentAnimatorStateInfo(0).IsName(idle));
            // The tap's reaction ends, back to the idle, before the street goes on to the next date.
            Tap(target);
            AnimatorStateInfo state = model.GetCurrentAnimatorStateInfo(0);
            // The reaction is any one of four numbered states, reaction1 to reaction4, so any of
            // them passes.
            Assert.Contains(Enumerable.Range(1, 4), i => state.IsName(reaction + i));
            // A clip length plus a 0.2 s margin covers the whole reaction.
            Player.Run(Host.Build.ClipLength + 0.2f);
            Assert.True(model.GetCurrentAnimatorStateInfo(0).IsName(idle));
        }

        [Fact]
        public void TheNailLockFliesOffOnceThePackIsBought()
        {
            EnterStreet();
            // Bought while the camera is still at its start x, with the lock out of view.
            Purchase("Nail");
            Player.Run(1f);
            // Off screen it waits; brought into view it flies off and is gone.
            Assert.NotNull(GameObject.Find("NailLock"));
            Assert.False(Data.IsFlyNailLock());
            // The same 2802 px pan as the nail salon test brings item_05 and its lock into view.
            Drag(-(7.75f + 6.26f) / 0.005f);
            Player.Run(1.5f);
            Assert.Null(GameObject.Find("NailLock"));
            Assert.True(Data.IsFlyNailLock());
            // The spa's lock stays, since only the bought pack's lock goes.
            Assert.NotNull(GameObject.Find("SpaLock"));

            Relaunch();
            EnterStreet();
            // After a relaunch the lock exists but is inactive. GameObject.Find skips inactive
            // objects, hence the lookup by path through Transform.Find.
            Assert.False(GameObject.Find("Art").transform.Find("ItemList/item_05/NailLock").gameObject.activeSelf);
        }

        [Fact]
        public void AFirstRunShowsTheGuideAndItsTapOpensTheMakeUpSalon()
        {
            EnterStreet();
            // The guide shows only after a delay on a first run.
            Player.Run(2f);
            Assert.True(GameObject.Find("fingerUI").activeSelf);
            // Tapped directly with onStreet false, since Click is found and hit as its own object,
            // not through the street camera.
            Tap("Click", false);
            Assert.Equal("P013", Requested(10f));
        }

        [Fact]
        public void TheMenusStoreButtonGoesOnceEverythingIsBought()
        {
            EnterStreet();
            // The 0.5 s run lets the menu open before storeBtn is tapped, and the 1.5 s run lets
            // the store open before BuyAll.
            Tap("mianBtn", false);
            Player.Run(0.5f);
            Tap("storeBtn", false);
            Player.Run(1.5f);
            BuyAll();
            Transform menu = GameObject.Find("MainMenu").transform;
            // storeBtn is removed from V, while infoBtn beside it stays.
            Assert.Null(menu.Find("V/storeBtn"));
            Assert.NotNull(menu.Find("V/infoBtn"));

            // On the next run the menu starts without it.
            Relaunch();
            EnterStreet();
            Assert.Null(GameObject.Find("MainMenu").transform.Find("V/storeBtn"));
        }

        [Fact]
        public void TheMenusHomeButtonAsksForTheTitle()
        {
            EnterStreet();
            Tap("mianBtn", false);
            Player.Run(0.5f);
            Tap("homeBtn", false);
            // Home asks for the title scene, P021.
            Assert.Equal("P021", Requested(10f));
        }
    }
}
