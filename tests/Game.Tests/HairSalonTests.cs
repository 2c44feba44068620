using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TORVILOR;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The hair salon P011, reached from the title scene as the game goes there: cut, shampoo,
    /// wash, blow-dry, curl, perm, then the part/colour list and the paint brush.
    /// </summary>
    public class HairSalonTests : GameTest
    {
        P011Scene mScene;
        readonly List<string> mStates = new List<string>();

        LiteSM Machine
        {
            get { return (LiteSM)typeof(P011Scene).GetField("mFSM", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(mScene); }
        }

        string State
        {
            get
            {
                string state = Machine.CurrentState;
                if (state != null && (mStates.Count == 0 || mStates[mStates.Count - 1] != state))
                {
                    mStates.Add(state);
                }
                return state;
            }
        }

        // The scene's own progress, which unlike the heart bar's shown value is not clamped to 1.
        new float Bar
        {
            get { return (float)typeof(P011Scene).GetField("progressValue", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(mScene); }
        }

        Vector2 HairOnScreen
        {
            get { return Camera.main.WorldToScreenPoint(mScene.mPrincess._MHair.transform.position); }
        }

        void Open()
        {
            EnterScene("P011");
            mScene = Object.FindObjectOfType<P011Scene>();
            Assert.Equal("cuthair", State);
        }

        void WaitFor(string state, float seconds = 15f)
        {
            Assert.True(Player.RunUntil(() => State == state, seconds), "still in " + State);
        }

        static void Tap(GameObject target)
        {
            Click(target);
            Player.Run(0.5f);
        }

        // Presses the tool, drags the pointer to each point and holds it there for two moves (the
        // tool follows in a short tween, the scripts probe where it stands), then lets go.
        static void Drag(GameObject tool, params Vector2[] points)
        {
            Player.SetMouse(points[0], true);
            Send(tool, points[0], ExecuteEvents.pointerDownHandler);
            Send(tool, points[0], ExecuteEvents.beginDragHandler);
            foreach (Vector2 point in points)
            {
                for (int i = 0; i < 2; i++)
                {
                    Player.SetMouse(point, true);
                    Send(tool, point, ExecuteEvents.dragHandler);
                    Player.Run(0.25f);
                }
            }
            Release(tool, points[points.Length - 1]);
        }

        static void Release(GameObject tool, Vector2 point)
        {
            Player.SetMouse(point, false);
            Send(tool, point, ExecuteEvents.endDragHandler);
            Send(tool, point, ExecuteEvents.pointerUpHandler);
            Player.Step();
        }

        // A tool that flies into the Art once its handlers are on (its DragObject is added then).
        static GameObject ArtTool(string name)
        {
            DragObject drag = null;
            Assert.True(Player.RunUntil(() =>
            {
                GameObject tool = GameObject.Find("Art").FindGameObjectByNameInAllChildren(name + "(Clone)");
                drag = tool != null ? tool.GetComponentInChildren<DragObject>() : null;
                return drag != null;
            }, 10f), name);
            return drag.gameObject;
        }

        // A bottle or curler in the UI, once it has slid in.
        static GameObject UiTool(string name)
        {
            Player.Run(2f);
            return GameObject.Find("UI Root").FindGameObjectByNameInAllChildren(name).GetComponentInChildren<DragObject>().gameObject;
        }

        Vector2[] StrayLocks()
        {
            return mScene.mPrincess._MHair.GetComponentsInChildren<Transform>().Where(t => t.name == "mischair")
                .Select(t => (Vector2)Camera.main.WorldToScreenPoint(t.position)).ToArray();
        }

        // Every step from the scissors to the part/colour list, done as the user does them.
        void StyleThroughToTheList()
        {
            Drag(ArtTool("P011_PR_Scissors"), StrayLocks());
            WaitFor("shampoohair");

            Drag(UiTool("shampoo_01"), HairOnScreen);
            WaitFor("washhair");

            // The shower rinses a bubble every 0.2 s while it is held over the hair; let go once
            // most are gone.
            GameObject shower = ArtTool("P011_PR_Shower");
            GameObject bubbles = mScene.mPrincess._MHair.FindGameObjectByNameInAllChildren("bubbleRoot");
            Vector2 hair = HairOnScreen;
            Player.SetMouse(hair, true);
            Send(shower, hair, ExecuteEvents.pointerDownHandler);
            Send(shower, hair, ExecuteEvents.beginDragHandler);
            Assert.True(Player.RunUntil(() =>
            {
                Send(shower, hair, ExecuteEvents.dragHandler);
                return bubbles.transform.childCount <= 20;
            }, 20f));
            Release(shower, hair);
            WaitFor("blowhair");

            Drag(ArtTool("P011_PR_Dryer"), Enumerable.Repeat(HairOnScreen, 25).ToArray());
            WaitFor("rollHair");

            for (int i = 1; i <= 3; i++)
            {
                Drag(UiTool("Curler_0" + i), HairOnScreen);
                Player.Run(1f);
            }
            WaitFor("perm");
            WaitFor("partcohair", 20f);
            Player.Run(2f);
        }

        ScrollTypeBox Tab(string type)
        {
            return mScene.mScrollContainer.mLocationTypeBoxs[type];
        }

        // Picks a brush from the paint tab's list and strokes the hair with it.
        void Paint(int item)
        {
            Tap(mScene.mScrollContainer.LocationScrollItem["HairPartco"][item].gameObject);
            Drag(mScene.mBrush.mBrush, HairOnScreen);
            Player.Run(1f);
        }

        [Fact]
        public void TheScissorsMoveOnToShampooOnceEveryStrayLockIsCut()
        {
            Open();
            Vector2[] locks = StrayLocks();
            Assert.Equal(6, locks.Length);
            GameObject scissors = ArtTool("P011_PR_Scissors");

            Drag(scissors, locks.Take(5).ToArray());
            Player.Run(3f);
            Assert.Equal("cuthair", State);
            Assert.Equal(0f, Bar);

            Drag(scissors, locks.Skip(5).ToArray());
            WaitFor("shampoohair");
            Assert.Equal(0.1f, Bar, 3);
        }

        [Fact]
        public void EachStepHandsOnToTheNextUpToThePartAndColourList()
        {
            Open();
            // The wash ends with the shower let go at 6-20 bubbles; its finger hint goes with it.
            var errors = CollectErrors("MissingReference");
            StyleThroughToTheList();

            Assert.Empty(errors);
            Assert.Equal(new[] { "cuthair", "shampoohair", "washhair", "blowhair", "rollHair", "perm", "partcohair" }, mStates);
            // cut, wash and blow add 0.1 each; shampoo, curl and perm 0.17.
            Assert.Equal(0.81f, Bar, 3);
            Assert.Equal("Fhair_01", mScene.mPrincess._MHair.name);
            Assert.True(mScene.mScrollContainer.gameObject.activeInHierarchy);
        }

        [Fact]
        public void ThePaintTabStaysLockedWithoutTheLibbyPack()
        {
            Open();
            StyleThroughToTheList();

            Tap(Tab("HairPartco").gameObject);
            Assert.Null(mScene.CurColorItem);
            Assert.False(mScene.mBrush.mBrush.activeSelf);
            Assert.Contains(Object.FindObjectsOfType<Store>(), store => store.gameObject.activeInHierarchy);
        }

        [Fact]
        public void PaintingAColourAndLeavingSavesTheHairAndItsPaint()
        {
            Purchase("Libby");
            Open();
            StyleThroughToTheList();

            Tap(Tab("HairPartco").gameObject);
            Assert.Equal("HairPartco_01", mScene.CurColorItem.itemData.key);
            Drag(mScene.mBrush.mBrush, HairOnScreen);
            Player.Run(1f);
            Assert.Equal(0.98f, Bar, 3);
            Assert.Equal(string.Empty, Data.QueryDress("Fhair"));

            Tap(GameObject.Find("UI Root").FindGameObjectByNameInAllChildren("Goback"));
            Assert.Equal("Fhair_01", Data.QueryDress("Fhair"));
            Assert.Equal(string.Empty, Data.QueryDress("Crown"));
            Assert.NotNull(GameUtils.GetTextureForm("Fhair_01"));
            Assert.Equal("P000", Requested());
        }

        [Fact]
        public void AFullBarAddsOneHeart()
        {
            Purchase("Libby");
            Open();
            StyleThroughToTheList();
            int hearts = Data.GetHeart();

            Tap(Tab("HairPartco").gameObject);
            Drag(mScene.mBrush.mBrush, HairOnScreen);
            Player.Run(1f);
            // The same brush again adds nothing: each key counts once.
            Drag(mScene.mBrush.mBrush, HairOnScreen);
            Player.Run(6f);
            Assert.Equal(hearts, Data.GetHeart());

            Paint(1);
            Assert.True(Bar >= 1f);
            Assert.True(Player.RunUntil(() => Data.GetHeart() == hearts + 1, 10f));
            Player.Run(5f);
            Assert.Equal(hearts + 1, Data.GetHeart());
        }
    }
}
