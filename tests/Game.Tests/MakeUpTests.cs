/*
 * Drives the make-up salon: enters it, opens list tabs, picks items and drags the brush over named
 * face parts. It then checks the paint, the progress bar, the selected list, the saved textures
 * and the next-scene flow. Enter waits until the brush is usable, Pick clicks a tab and then an
 * item, and Stroke moves the brush in screen space. Stroke also sets Player's mouse, so code
 * driven by events and code that polls the mouse see the same pointer. Every step is followed by
 * Player.Run so tweens and animations settle, and painted textures are checked across Relaunch.
 */
using System.IO;
using TORVILOR;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class MakeUpTests : GameTest
    {
        // Enters as the game does, and waits for the list to slide in with its first brush.
        static P013Scene Enter()
        {
            EnterScene("P013");
            P013Scene scene = Object.FindObjectOfType<P013Scene>();
            // Fails if the brush isn't usable within 5 s; the extra 0.5 s lets the list finish
            // sliding in.
            Assert.True(Player.RunUntil(() => scene.IsBrushEnable(), 5f));
            Player.Run(0.5f);
            return scene;
        }

        // Opens the tab and taps the item of that key.
        static void Pick(string type, string key)
        {
            ScrollContainer list = List;
            Click(list.mLocationTypeBoxs[type].gameObject);
            Player.Run(1f);
            // If no item has that key, Find returns null and the test fails at gameObject.
            Click(list.LocationScrollItem[type].Find(item => item.itemData.key == key).gameObject);
            Player.Run(1f);
        }

        static GameObject Brush()
        {
            // The brush lies somewhere under UI Root, so every child is searched.
            return WJUtils.FindGameObjectByNameInAllChildren(GameObject.Find("UI Root"), "Brush");
        }

        static GameObject FacePart(string name)
        {
            return WJUtils.FindGameObjectByNameInAllChildren(GameObject.Find("Art"), name);
        }

        // Drags the brush from its rest to the face part and back out: the pointer goes to the
        // part's screen spot, the brush follows it, and the next drag step sees it there.
        static void Stroke(string part)
        {
            GameObject brush = Brush();
            // The part's world position is projected through Camera.main to the screen spot the
            // brush is dragged to.
            Vector2 target = Camera.main.WorldToScreenPoint(FacePart(part).transform.position);
            PointerEventData data = new PointerEventData(EventSystem.current);
            // The drag starts where the brush rests, with its transform position taken as the
            // screen point.
            data.position = brush.transform.position;
            Player.SetMouse(data.position, true);
            ExecuteEvents.Execute(brush, data, ExecuteEvents.pointerDownHandler);
            ExecuteEvents.Execute(brush, data, ExecuteEvents.beginDragHandler);
            // The second point, 3 px further right, makes a move with a non-zero delta while over
            // the part.
            foreach (Vector2 at in new[] { target, target + new Vector2(3, 0) })
            {
                // Delta is worked out before position is overwritten, since it needs the previous
                // spot.
                data.delta = at - data.position;
                data.position = at;
                Player.SetMouse(at, true);
                ExecuteEvents.Execute(brush, data, ExecuteEvents.dragHandler);
                Player.Run(0.3f);
            }
            // The mouse is released before endDrag, so polling code sees the button up when the
            // drag ends.
            Player.SetMouse(data.position, false);
            ExecuteEvents.Execute(brush, data, ExecuteEvents.endDragHandler);
            ExecuteEvents.Execute(brush, data, ExecuteEvents.pointerUpHandler);
            Player.Run(1f);
        }

        [Fact]
        public void ALipstickStrokeOverTheLipsPaintsThemAndFillsTheBar()
        {
            P013Scene scene = Enter();
            // Set just before the stroke so the assert below sees only this stroke's effect.
            GameProgressData.AppraiseStart = -2;
            Pick("Lipcolor", "Lipcolor_03");
            Assert.Equal("Lipcolor_03", scene.CurMakeUpItem.itemData.key);
            Stroke("Lipstick");
            // Progress moves the launch counter's -2 on to 2.
            Assert.Equal(2, GameProgressData.AppraiseStart);

            // At the same 0.01 threshold the lips count as painted and the cheek does not, so the
            // stroke painted only the part it crossed.
            Assert.True(FacePart("Lipstick").GetComponent<XMCanvas>().IsFinishDraw(0.01f));
            Assert.False(FacePart("Blusher_r").GetComponent<XMCanvas>().IsFinishDraw(0.01f));
            // One new colour on the face is worth 0.1 of the bar.
            Assert.Equal(0.1f, Bar, 3);
            Assert.Contains("Lipcolor_03", scene.mSelectedList);

            // An eye shadow's stroke closes her eyes; at its end they open, for the clip's length,
            // and only then does she pose.
            Pick("Eyeshadow", "Eyeshadow_02");
            Stroke("Eyeshadow_r");
            P013PrincessRole role = Object.FindObjectOfType<P013PrincessRole>();
            Assert.True(role.mFaceCustomAnimator.IsPlaying("princess_eyes02", 1));
            Assert.True(role.mCustomAnimator.IsPlaying("princess_idle"));
            // Checked less than a clip length after the stroke, so she must have left idle within
            // that time.
            Player.Run(Host.Build.ClipLength - 0.8f);
            Assert.False(role.mCustomAnimator.IsPlaying("princess_idle"));
        }

        [Fact]
        public void TheBlusherTabGotFreePaintsWithItsFirstItemAndLocksNoRow()
        {
            P013Scene scene = Enter();
            // A reward video is made ready before the Blusher tab is clicked; the 1.1 s runs let
            // the list react.
            NativeServices.RewardVideo.MakeReady();
            Player.Run(1.1f);
            Click(List.mLocationTypeBoxs["Blusher"].gameObject);
            Player.Run(1.1f);
            // Opening the tab selects its first item, Blusher_02, without an item tap.
            Assert.Equal("Blusher_02", scene.CurMakeUpItem.itemData.key);
            Stroke("Blusher_r");
            Assert.True(FacePart("Blusher_r").GetComponent<XMCanvas>().IsFinishDraw(0.01f));
            // No row of the tab is left locked.
            Assert.DoesNotContain(List.LocationScrollItem["Blusher"], item => item.CurState == UIMiniScrollItem.ItemState.Lock);
        }

        [Fact]
        public void OnlyANewColourThatTouchesTheFaceAddsToTheBar()
        {
            P013Scene scene = Enter();
            Pick("Lipcolor", "Lipcolor_03");
            Stroke("Lipstick");
            // A second stroke in the same colour leaves the bar at 0.1.
            Stroke("Lipstick");
            Assert.Equal(0.1f, Bar, 3);

            // A stroke that misses the lips, then the eraser, then an earlier colour again.
            Pick("Lipcolor", "Lipcolor_04");
            // Blusher_r is a cheek, so a lip colour there touches no lips and adds nothing.
            Stroke("Blusher_r");
            Assert.Equal(0.1f, Bar, 3);
            Pick("Lipcolor", "Lipcolor_01");
            Stroke("Lipstick");
            Pick("Lipcolor", "Lipcolor_03");
            Stroke("Lipstick");
            Assert.Equal(0.1f, Bar, 3);

            Pick("Lipcolor", "Lipcolor_04");
            Stroke("Lipstick");
            // Only 04 on the lips is new: 0.1 + 0.1 = 0.2. The list holds just the two counted
            // colours, in order, with no eraser entry.
            Assert.Equal(0.2f, Bar, 3);
            Assert.Equal(new[] { "Lipcolor_03", "Lipcolor_04" }, scene.mSelectedList);
        }

        [Fact]
        public void HomeSavesThePaintedLipsAndTheNextVisitShowsThem()
        {
            Enter();
            Pick("Lipcolor", "Lipcolor_03");
            Stroke("Lipstick");
            string file = GameUtils.GetTextureToPersistentPath("Lipstick");
            // Nothing is written to disk while painting.
            Assert.False(File.Exists(file));

            // Goback in the cloned game menu saves the lips' texture, and no file is written for
            // the unpainted cheek.
            Click(WJUtils.FindGameObjectByNameInAllChildren(GameObject.Find("GameMenu(Clone)"), "Goback"));
            Assert.True(File.Exists(file));
            Assert.False(File.Exists(GameUtils.GetTextureToPersistentPath("Blusher_r")));

            Relaunch();
            Enter();
            // On the next visit the lips' material uses a texture named after the part, 64 px
            // wide.
            Texture lips = FacePart("Lipstick").GetComponent<Renderer>().material.GetTexture("_MainTex");
            Assert.Equal("Lipstick", lips.name);
            Assert.Equal(64, lips.width);
        }

        // Ten different lipsticks fill the bar (0.1 each).
        static void PaintTenLipsticks()
        {
            // Keys Lipcolor_02 to Lipcolor_11 give ten colours, so 10 × 0.1 = 1. The tab is
            // already open from Pick, so items are clicked directly.
            for (int i = 2; i <= 11; i++)
            {
                string key = "Lipcolor_" + i.ToString("00");
                Click(List.LocationScrollItem["Lipcolor"].Find(item => item.itemData.key == key).gameObject);
                Player.Run(0.5f);
                Stroke("Lipstick");
            }
        }

        [Fact]
        public void TheFirstFullBarShowsTheLetterWhoseOkLeadsToTheBall()
        {
            Enter();
            Pick("Lipcolor", "Lipcolor_02");
            PaintTenLipsticks();
            Assert.Equal(1f, Bar, 3);

            HintDialog_message letter = null;
            // Captures the letter once it appears, within 10 s of the bar filling.
            Assert.True(Player.RunUntil(() => (letter = Object.FindObjectOfType<HintDialog_message>()) != null, 10f));
            Player.Run(2f);
            // While the letter shows, the brush root is hidden and the first-message flag is
            // already used up.
            Assert.False(WJUtils.FindGameObjectByName(GameObject.Find("UI Root"), "BrushRoot").activeSelf);
            Assert.False(GameProgressData.Instance.IsFirstSendMessage());
            WJUtils.FindComponent<Button>(letter.gameObject, "board_ok").onClick.Invoke();
            Assert.Equal("P003", Requested());
        }

        [Fact]
        public void AfterTheLetterAFullBarOffersNextWhichSavesTakesThePhotoAndMovesOn()
        {
            Enter();
            // With the first-message flag turned off, a full bar shows Next instead of the letter.
            GameProgressData.Instance.SetFirstSendMessageDisable();
            Pick("Lipcolor", "Lipcolor_02");
            PaintTenLipsticks();
            // The true argument finds the button while it is still inactive.
            NextButton next = GameObject.Find("UI Root").GetComponentInChildren<NextButton>(true);
            Assert.True(Player.RunUntil(() => next.gameObject.activeInHierarchy, 10f));
            Assert.Null(Object.FindObjectOfType<HintDialog_message>());

            next.NextBtn.onClick.Invoke();
            // Two frames after Next, the lips' texture is saved and no loading has begun, so the
            // snapshot comes before the scene change.
            Player.Step();
            Player.Step();
            Assert.True(File.Exists(GameUtils.GetTextureToPersistentPath("Lipstick")));
            Assert.False(LoadingScene.IsLoading);
            Assert.True(Player.RunUntil(() => LBSnapshot.Current != null && LBSnapshot.Current.transform.Find("SnapshotBG").gameObject.activeSelf, 8f));
            CloseSnapshot();
            // After the snapshot closes, another P01 scene is asked for, never this one.
            string nextScene = Requested();
            Assert.StartsWith("P01", nextScene);
            Assert.NotEqual("P013", nextScene);
        }
    }
}
