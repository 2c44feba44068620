using System.IO;
using System.Linq;
using Host;
using NativeServices;
using TORVILOR;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>The photo studio P001: a date that costs 3 hearts, where the couple poses and the photo is edited and sent.</summary>
    public class PhotoTests : GameTest
    {
        P001Scene mScene;
        ScrollContainer mList;

        void Enter(int hearts)
        {
            EnterScene("P001", hearts);
            mScene = Object.FindObjectOfType<P001Scene>();
            mList = Object.FindObjectOfType<ScrollContainer>();
            if (hearts >= 3)
            {
                // The list slides in after a second; the camera button shows once it is in.
                Assert.True(Player.RunUntil(() => UI("TakePhotoBtn").activeSelf, 10f));
            }
        }

        static GameObject UI(string path)
        {
            return GameObject.Find("UI Root").transform.Find(path).gameObject;
        }

        // Opens the item's tab once the list is in, then taps the item when touch is back (a tap
        // blocks the next for 0.4 s).
        void Choose(string key)
        {
            string type = key.Substring(0, key.IndexOf('_'));
            Assert.True(Player.RunUntil(() => mList.isMoveComplete && mList.mLocationTypeBoxs.ContainsKey(type) && mList.LocationScrollItem.ContainsKey(type), 10f));
            if (mList.mCurItemType != type)
            {
                Click(mList.mLocationTypeBoxs[type].gameObject);
            }
            UIMiniScrollItem item = mList.LocationScrollItem[type].First(i => i.itemData.key == key);
            Assert.True(Player.RunUntil(() => mList.CanTouchItem && item.isActiveAndEnabled, 5f));
            Click(item.gameObject);
        }

        // Presses the camera button and runs until the edit panel and its filter list are in.
        void TakePhoto()
        {
            UI("TakePhotoBtn").GetComponent<Button>().onClick.Invoke();
            Assert.True(Player.RunUntil(() => UI("P001SnapshotUI").activeSelf && mList.LocationScrollItem.ContainsKey("Filter") && mList.isMoveComplete, 10f));
        }

        // Drags the sticker's icon out of the list (across it) and lets go at the photo's point.
        void Drag(string key, Vector3 world)
        {
            Assert.True(Player.RunUntil(() => mList.CanTouchItem, 5f));
            UIMiniScrollItem item = mList.LocationScrollItem["Picicon"].First(i => i.itemData.key == key);
            Vector2 at = mScene.mUICamera.WorldToScreenPoint(world);
            DragOut(item.gameObject, at + new Vector2(300f, 0f), at, -20f);
            Player.Run(1f);
        }

        static void Press(string button)
        {
            UI("P001SnapshotUI/SnapshotBG/BottonButtonsEng/" + button).GetComponent<Button>().onClick.Invoke();
            Player.Run(1f);
        }

        // Drags the pointer from one screen point to another over a few frames, then lets go.
        static void Swipe(Vector2 from, Vector2 to)
        {
            Player.SetMouse(from, true);
            Player.Step();
            for (int i = 1; i <= 5; i++)
            {
                Player.SetMouse(Vector2.Lerp(from, to, i / 5f), true);
                Player.Step();
            }
            Player.SetMouse(to, false);
            Player.Run(0.5f);
        }

        [Theory]
        [InlineData(5, 2, false)]
        [InlineData(2, 2, true)]
        public void EnteringTakesThreeHeartsOrOffersTheStore(int hearts, int left, bool store)
        {
            Enter(hearts);
            Player.Run(2f);
            Assert.Equal(left, GameProgressData.Instance.GetHeart());
            Assert.Equal(store, GameObject.Find("UI Root").FindGameObjectByNameInAllChildren("HintDialog_ayr_2(Clone)") != null);
        }

        [Fact]
        public void ChoosingAPoseOrABackgroundAppliesIt()
        {
            Enter(5);
            Animator princess = mScene.mPrincess.GetComponent<Animator>();
            Animator prince = mScene.mPrince.GetComponent<Animator>();
            Choose("FMove_05");
            Assert.Equal(5, princess.GetInteger("Photo"));
            // The pose plays for its clip's length, and pose 5 starts and stops the thumb's effect.
            Transform thumb = princess.transform.Find("Bip001/Bip001_L_Hand/Bip001_L_Finger0");
            Player.Run(1f);
            Assert.True(princess.GetCurrentAnimatorStateInfo(0).IsName("princess_photo5"));
            Assert.True(thumb.Find("movegfx02").GetComponent<ParticleSystem>().isPlaying);
            Player.Run(Host.Build.ClipLength - 0.8f);
            Assert.True(princess.GetCurrentAnimatorStateInfo(0).IsName("princess_idle"));
            Assert.False(thumb.Find("movegfx02").gameObject.activeSelf);
            Choose("ManMove_02");
            Assert.Equal(2, prince.GetInteger("Photo"));
            Choose("Commove_04");
            Assert.Equal(304, princess.GetInteger("Photo"));
            Assert.Equal(304, prince.GetInteger("Photo"));

            GameObject art = GameObject.Find("Art");
            GameObject camera = art.transform.Find("CameraPanel").gameObject;
            Choose("PhotoBg_03");
            Assert.Equal(new[] { false, true, false }, new[] { 1, 2, 3 }.Select(i => art.transform.Find("P001_BackGround_0" + i).gameObject.activeSelf));
            Choose("PhotoBg_04");
            Choose("PhotoBg_01");
            Assert.True(camera.activeSelf);
            Assert.Equal(new[] { false, false, false }, new[] { 1, 2, 3 }.Select(i => art.transform.Find("P001_BackGround_0" + i).gameObject.activeSelf));
            Choose("PhotoBg_02");
            Assert.False(camera.activeSelf);
            Assert.True(art.transform.Find("P001_BackGround_01").gameObject.activeSelf);
        }

        [Fact]
        public void APhotoIsSavedAsPaperAndEachButtonSendsItThenNextGoesHome()
        {
            Enter(5);
            TakePhoto();
            Choose("Picicon_03");

            // A sticker dragged onto the photo is placed where it was let go; one beside it is not.
            Vector3 spot = UI("P001SnapshotUI/SnapshotBG/Photo").transform.position + new Vector3(2f, 1.5f, 0f);
            Drag("Picicon_02", spot);
            Assert.Equal(2, mScene.PiciconList.Count);
            Assert.True(Vector2.Distance(spot, mScene.PiciconList.Last().transform.position) < 0.01f);
            Drag("Picicon_02", spot + new Vector3(4f, 0f, 0f));
            Assert.Equal(2, mScene.PiciconList.Count);
            string paper = GameUtils.GetTextureToPersistentPath("paper");

            // The sticker is copied onto the photo quad for the saved picture.
            Press("ButtonShare");
            Assert.Equal("DecoInPhoto(Clone)", GameObject.Find("PhotoPanel/Container").transform.GetChild(0).name);
            Assert.True(File.Exists(paper));
            Assert.Equal(paper, Share.Photos.Single().Path);
            Press("ButtonPhotos");
            Assert.Single(Album.Saved);
            Press("ButtonEmail");
            Assert.EndsWith("|" + paper, Mail.Sent.Single());

            // The show entry asks first; going on mails the entry with the photo.
            Press("ButtonShow");
            GameObject frame = GameObject.Find("UI Root").FindGameObjectByNameInAllChildren("ShowFrame(Clone)");
            frame.FindComponent<Button>("show_nowgobut").onClick.Invoke();
            Player.Run(1f);
            Assert.Equal("show@studio.example|Submit for Princess Libby Show|Tell us your story about Princess Libby.|" + paper, Mail.Sent.Last());

            Object.FindObjectOfType<NextButton>().NextBtn.onClick.Invoke();
            Assert.True(Boot.RunUntilLoaded("P000"));
        }

        [Fact]
        public void SwipingThePhotoStepsToTheNextUnlockedFilterAndBack()
        {
            Enter(5);
            TakePhoto();
            Material photo = UI("P001SnapshotUI/SnapshotBG/Photo").GetComponent<Renderer>().material;
            Vector2 middle = new Vector2(Screen.width / 2f, Screen.height / 2f);
            Swipe(middle, middle - new Vector2(200f, 0f));
            Assert.Equal("Filter_01", mScene.OnQueryItem("Filter"));
            Assert.Equal(1f, photo.GetFloat("_Blend"));
            Swipe(middle, middle + new Vector2(200f, 0f));
            Assert.Equal(string.Empty, mScene.OnQueryItem("Filter"));
            Assert.Equal(0f, photo.GetFloat("_Blend"));
        }

        [Fact]
        public void StickersStopAtFiftyAndTheFirstItemTakesTheLastOneOff()
        {
            Enter(5);
            TakePhoto();
            for (int i = 0; i < 51; i++)
            {
                Choose("Picicon_02");
            }
            Player.Run(1f);
            Assert.Equal(50, mScene.PiciconList.Count);
            GameObject last = mScene.PiciconList.Last();
            Choose("Picicon_01");
            Player.Run(1f);
            Assert.Equal(49, mScene.PiciconList.Count);
            Assert.False(last.activeSelf);
        }
    }
}
