using NativeServices;
using TORVILOR;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class NailSpaTests : GameTest
    {
        static Button LockButton(string name)
        {
            return WJUtils.FindComponent<Button>(Object.FindObjectOfType<SceneLockPanel>().gameObject, name);
        }

        // Drags a 3D tool over each point: the pointer goes to the point's screen spot, the tool
        // follows it, and the next drag step sees the tool there.
        static void DragOver(GameObject tool, params Vector3[] points)
        {
            PointerEventData data = new PointerEventData(EventSystem.current);
            ExecuteEvents.Execute(tool, data, ExecuteEvents.pointerDownHandler);
            ExecuteEvents.Execute(tool, data, ExecuteEvents.beginDragHandler);
            foreach (Vector3 point in points)
            {
                Vector3 screen = Camera.main.WorldToScreenPoint(point);
                Player.SetMouse(screen, true);
                data.position = screen;
                ExecuteEvents.Execute(tool, data, ExecuteEvents.dragHandler);
                Player.Run(0.3f);
                ExecuteEvents.Execute(tool, data, ExecuteEvents.dragHandler);
            }
            Player.SetMouse(data.position, false);
            ExecuteEvents.Execute(tool, data, ExecuteEvents.endDragHandler);
            ExecuteEvents.Execute(tool, data, ExecuteEvents.pointerUpHandler);
            // The tool flies back to its place.
            Player.Run(1f);
        }

        // Opens the list's tab and taps the item of that key once the list takes touches again.
        static void Pick(ScrollContainer list, string type, string key = null)
        {
            Assert.True(Player.RunUntil(() => list.CanTouchItem, 3f));
            if (list.mCurItemType != type)
            {
                Click(list.mLocationTypeBoxs[type].gameObject);
                Player.Run(1f);
            }
            if (key != null)
            {
                Click(list.LocationScrollItem[type].Find(item => item.itemData.key == key).gameObject);
                Player.Run(1f);
            }
        }

        // Strokes the shown brush over the finger's nail: it follows the pointer there, and the
        // next drag step paints under its tip.
        static void Stroke(P014Scene scene, int finger)
        {
            GameObject brush = scene.mBrush.originBrush.gameObject;
            Vector3 nail = scene.mHandCtrl.mFingernailElementArray[finger - 1].ShapeObject.transform.position;
            PointerEventData data = new PointerEventData(EventSystem.current) { position = Camera.main.WorldToScreenPoint(nail) };
            ExecuteEvents.Execute(brush, data, ExecuteEvents.pointerDownHandler);
            ExecuteEvents.Execute(brush, data, ExecuteEvents.beginDragHandler);
            for (int i = 0; i < 2; i++)
            {
                ExecuteEvents.Execute(brush, data, ExecuteEvents.dragHandler);
                Player.Run(0.3f);
            }
            ExecuteEvents.Execute(brush, data, ExecuteEvents.endDragHandler);
            ExecuteEvents.Execute(brush, data, ExecuteEvents.pointerUpHandler);
            Player.Run(1.5f);
        }

        static Vector3 Nail(int finger)
        {
            return GameObject.Find("NailColliderBox_" + finger).transform.position;
        }

        [Fact]
        public void EnteringTheNailSalonUnboughtLocksIt()
        {
            EnterScene("P014");
            TORVILOR.Store store = WaitForStore();
            Assert.NotNull(Object.FindObjectOfType<SceneLockPanel>());
            Assert.Equal("Nail", store.mCurStoreType.ToString());

            // The state machine starts behind the panel all the same (InitLiteSM runs unbought).
            // Closed without buying: the lock spins in and opens the store again.
            CloseStore(store);
            Button lockButton = LockButton("general_lock_a");
            Assert.True(Player.RunUntil(() => lockButton.interactable, 3f));
            lockButton.onClick.Invoke();
            CloseStore(WaitForStore());
            Player.Run(5f);
            Assert.NotNull(Object.FindObjectOfType<SceneLockPanel>());
            Assert.False(Common.IsNailPurchased());
            Assert.Empty(Billing.Requests);
        }

        [Fact]
        public void WithTheNailPackBoughtTheNailsAreFiledBuffedPaintedJewelledAndKeptForTheNextVisit()
        {
            EnterScene("P014");
            TORVILOR.Store store = WaitForStore();
            BuyFromStore("Nail");
            Assert.True(Common.IsNailPurchased());
            Assert.True(Player.RunUntil(() => store == null && Object.FindObjectOfType<SceneLockPanel>() == null, 5f));

            // The rings came off; the scissors slide in and wait at the hand.
            P014Scene scene = Object.FindObjectOfType<P014Scene>();
            Assert.Equal("manicure", scene.mFSM.CurrentState);
            Assert.True(Player.RunUntil(() => scene.mToolsRoot.transform.childCount == 1, 2f));
            GameObject scissors = scene.mToolsRoot.transform.GetChild(0).gameObject;
            Player.Run(1.5f);

            DragOver(scissors, Nail(1), Nail(2), Nail(3), Nail(4));
            Assert.Equal("manicure", scene.mFSM.CurrentState);
            DragOver(scissors, Nail(5));
            Assert.True(Player.RunUntil(() => scene.mFSM.CurrentState == "buffbar", 5f));
            Assert.Equal(0.1f, Bar, 3);
            Assert.True(scissors == null);

            // The buffer polishes every nail; then the hand moves up and the list comes in.
            Assert.True(Player.RunUntil(() => scene.mToolsRoot.transform.childCount == 1, 2f));
            Player.Run(1.5f);
            DragOver(scene.mToolsRoot.transform.GetChild(0).gameObject, Nail(1), Nail(2), Nail(3), Nail(4), Nail(5));
            Assert.True(Player.RunUntil(() => scene.mFSM.CurrentState == "nail", 5f));
            Player.Run(3f);
            var errors = CollectErrors();

            // A colour stroke paints the nail it crosses, a paper stroke puts a sticker on another.
            ScrollContainer list = scene.mScrollContatiner;
            FingernailElement[] nails = scene.mHandCtrl.mFingernailElementArray;
            Pick(list, "NailColor");
            Stroke(scene, 4);
            Assert.Equal(new[] { false, false, false, true, false }, System.Array.ConvertAll(nails, n => n.FingerCanvas.IsFinishDraw(0.01f)));
            Assert.Equal(0.3f, Bar, 3);
            Pick(list, "NailPaper");
            Stroke(scene, 2);
            Assert.Equal(new[] { false, true, false, false, false }, System.Array.ConvertAll(nails, n => n.TextureCanvas.IsFinishDraw(0.01f)));
            Assert.Equal(0.4f, Bar, 3);
            // Each stroke zooms onto the nail it paints and goes back to the hand when lifted.
            Assert.Equal(-1, scene.CameraFingerIndex);

            // Zoomed on a tapped nail, a gem goes on it and its handle opens; back on the whole
            // hand, the same gem again goes on another nail.
            Click(GameObject.Find("NailColliderBox_2"));
            Player.Run(1f);
            Pick(list, "NailDiamond", "NailDiamond_03");
            Assert.Equal("CH_Diamond_02(Clone)", nails[1].DiamondBindObject.transform.GetChild(0).name);
            Assert.NotNull(Object.FindObjectOfType<DiamondDeco>());
            Click(GameObject.Find("Art/MainBack"));
            Player.Run(1f);
            Assert.True(Object.FindObjectOfType<DiamondDeco>() == null);
            Pick(list, "NailDiamond", "NailDiamond_03");
            Assert.Equal(2, System.Array.FindAll(nails, n => n.DiamondBindObject.GetComponentInChildren<DiamondData>() != null).Length);
            Assert.Equal(2, scene.mHandCtrl.mDiamondWearList.Count);
            Assert.Equal(0.5f, Bar, 3);
            Assert.Empty(errors);

            // Three rings go on as a drop on a finger does (the host's fingers have no ring
            // colliders); the list's Ring_01 sends the last one off. Leaving keeps the rings and
            // the painted nail for the next visit.
            foreach (int finger in new[] { 1, 3, 4 })
            {
                scene.mHandCtrl.ChangeFingernailDeco("Ring", finger, null, DressupTemplate.Tem("Ring_03"));
            }
            Pick(list, "Ring", "Ring_01");
            Click(WJUtils.FindGameObjectByNameInAllChildren(GameObject.Find("GameMenu(Clone)"), "Goback"));
            Assert.True(System.IO.File.Exists(GameUtils.GetTextureToPersistentPath("Fingernail3")));

            Relaunch();
            EnterScene("P014");
            nails = Object.FindObjectOfType<HandCtrl>().mFingernailElementArray;
            Assert.Equal(new[] { 0, 1, 0, 1, 0 }, System.Array.ConvertAll(nails, e => e.RingBindObject.transform.childCount));
            Assert.Equal("Fingernail3", GameObject.Find("A_4").transform.GetChild(0).GetComponent<Renderer>().materials[1].GetTexture("_MainTex").name);
        }

        [Fact]
        public void FifteenWatchedVideosUnlockTheSpaAndItsIntroStarts()
        {
            EnterScene("P015");
            CloseStore(WaitForStore());
            Button getFree = LockButton("general_getfree_a");
            Assert.True(Player.RunUntil(() => getFree.gameObject.activeSelf && getFree.interactable, 5f));
            getFree.onClick.Invoke();
            Player.Step();
            GetFreePanel panel = Object.FindObjectOfType<GetFreePanel>();
            Button watch = WJUtils.FindComponent<Button>(panel.gameObject, "button_watch");
            Button get = WJUtils.FindComponent<Button>(panel.gameObject, "button_get");
            Text count = WJUtils.FindComponent<Text>(panel.gameObject, "text");
            Assert.True(Player.RunUntil(() => count.text == "0/15", 1f));

            for (int i = 1; i <= 15; i++)
            {
                Assert.False(get.gameObject.activeSelf);
                RewardVideo.MakeReady();
                Assert.True(Player.RunUntil(() => watch.gameObject.activeSelf, 2f));
                watch.onClick.Invoke();
                Assert.True(Player.RunUntil(() => PlayerPrefs.GetInt("GETFREE_VIDEO_TIMES") == i, 1f));
                if (i == 14)
                {
                    Player.Run(2f);
                    Assert.Equal("14/15", count.text);
                    Assert.False(Common.IsSpaPurchased());
                    Assert.NotNull(Object.FindObjectOfType<SceneLockPanel>());
                }
            }
            Assert.True(Player.RunUntil(() => get.gameObject.activeSelf, 2f));
            get.onClick.Invoke();
            Assert.Equal(1, PlayerPrefs.GetInt("VIDEO_P015_GetFree"));
            Assert.Equal(0, PlayerPrefs.GetInt("GETFREE_VIDEO_TIMES"));
            Assert.True(Common.IsSpaPurchased());

            // The prince walks to the tub; under the fade the bath replaces the start.
            GameObject walker = GameObject.Find("Art/CH_prince");
            Assert.True(Player.RunUntil(() => walker.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled, 10f));
            GameObject bathtub = WJUtils.FindGameObjectByNameInAllChildren(GameObject.Find("Art"), "P015_PR_Bathtub");
            Assert.True(Player.RunUntil(() => bathtub.activeSelf && !GameObject.Find("Art").transform.Find("Begin").gameObject.activeSelf, 10f));
            Assert.Null(Object.FindObjectOfType<SceneLockPanel>());
            Assert.True(panel == null);
        }
}
}
