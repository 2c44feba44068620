using System.Collections.Generic;
using System.Linq;
using Host;
using NativeServices;
using TORVILOR;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>The royal ball P003: a date that costs 3 hearts, where the moves dragged onto the bar are danced in order, then the fireworks.</summary>
    public class BallTests : GameTest
    {
        P003Scene mScene;
        DisplayBar mBar;
        NextButton mNext;

        void Enter(int hearts = 5)
        {
            EnterScene("P003", hearts);
            mScene = Object.FindObjectOfType<P003Scene>();
            mBar = Object.FindObjectOfType<DisplayBar>();
            mNext = GameObject.Find("UI Root").GetComponentsInChildren<NextButton>(true).Single();
            Player.Run(2f);
        }

        static Vector2 OnScreen(Transform t)
        {
            return RectTransformUtility.WorldToScreenPoint(null, t.position);
        }

        Transform Slot(int slot)
        {
            return mBar.transform.Find("Item" + (slot + 1));
        }

        // Drags dance n (0-based) sideways out of the action list and drops it on the bar's slot
        // (the slot's foreground, which the bar tests drops against).
        void Place(int dance, int slot)
        {
            Drop(dance, OnScreen(Slot(slot).Find("Item" + (slot + 1))));
        }

        void Drop(int dance, Vector2 to)
        {
            GameObject item = Object.FindObjectOfType<ActionScrollLayer>().GetComponentsInChildren<P003ScrollItem>()[dance].gameObject;
            DragOut(item, OnScreen(item.transform), to, 100f);
            Player.Run(2f);
        }

        [Fact]
        public void EnteringTakesThreeHearts()
        {
            Enter(5);
            Assert.Equal(2, GameProgressData.Instance.GetHeart());
            Assert.False(GameObject.Find("UI Root").FindGameObjectByNameInAllChildren("HintDialog_ayr_2(Clone)") != null);
        }

        [Fact]
        public void FourMovesOnTheBarShowNextAndTakingOneOffHidesIt()
        {
            Enter();
            // A drop away from the bar places nothing.
            Drop(4, OnScreen(mBar.transform) + new Vector2(0f, 400f));
            Assert.Empty(mBar.GetOrder());

            Place(2, 0);
            Place(0, 1);
            Place(5, 2);
            Assert.False(mNext.gameObject.activeSelf);
            Place(1, 3);
            Assert.True(mNext.gameObject.activeSelf);
            Assert.Equal(new[] { 2, 0, 5, 1 }, mBar.GetOrder());

            GameObject close = mBar.MarkList[1].node.transform.Find("Close(Clone)").gameObject;
            Click(close);
            Player.Run(1f);
            Assert.Equal(new[] { 2, 5, 1 }, mBar.GetOrder());
            Assert.False(mNext.gameObject.activeSelf);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void TheBarOpensFiveSlotsAndTenOnceTheFullPackIsBoughtOrTheVideoWatched(bool video)
        {
            Enter();
            if (video)
            {
                RewardVideo.MakeReady();
                Player.Run(2.5f);
            }
            Assert.Equal(5, mBar.MarkList.Count);
            // The fifth slot is locked; tapping the lock offers the video, or else the store.
            GameObject lockObj = Slot(4).Find("LockObject").gameObject;
            Assert.Null(Slot(3).Find("LockObject"));
            Send(lockObj, ExecuteEvents.pointerDownHandler);
            Player.Run(1.5f);
            if (video)
            {
                Assert.Equal(new[] { "ItemGetfree" }, RewardVideo.Plays);
            }
            else
            {
                Assert.Equal(5, mBar.MarkList.Count);
                GameObject.Find("UI Root").FindGameObjectByNameInAllChildren("GetAll").GetComponent<Button>().onClick.Invoke();
                Assert.Equal(5, mBar.MarkList.Count);
                Assert.True(Billing.CompletePurchase(StoreTemplate.Tem("GetAll").IapId));
            }
            Player.Run(3f);
            Assert.Equal(10, mBar.MarkList.Count);
            Assert.True(lockObj == null);
        }

        [Fact]
        public void NextDancesTheBarsOrderThenTheFireworksAndClosingTheSnapshotGoesHome()
        {
            Enter();
            Place(2, 0);
            Place(0, 1);
            Place(5, 2);
            Place(1, 3);
            Animator princess = GameObject.Find("Role/Manual/PrincessController").GetComponentInChildren<Animator>();
            List<int> danced = new List<int>();
            List<float> lasted = new List<float>();
            float since = 0f;
            bool ended = false;
            GameUtils.Instance.addEvent("DanceEnd", () => ended = true);
            // Dance n is move n + 1 on the dancers' animators; each lasts until the dancer leaves it.
            System.Func<bool> recorded = () =>
            {
                int move = princess.GetInteger("Dance");
                bool dancing = move >= 1 && move <= 10 && princess.GetCurrentAnimatorStateInfo(0).IsName("princess_dance" + move);
                if (dancing && (danced.Count == 0 || danced[danced.Count - 1] != move))
                {
                    danced.Add(move);
                    since = Time.time;
                }
                if (!dancing && lasted.Count < danced.Count)
                {
                    lasted.Add(Time.time - since);
                }
                return ended;
            };
            // Each dancer has a dance spot of its own.
            Transform spots = GameObject.Find("Art/PositionContainer").transform;
            spots.Find("Princess/dancePos").localPosition = Vector3.right;
            spots.Find("Prince/dancePos").localPosition = -Vector3.right;
            mNext.NextBtn.onClick.Invoke();
            // Once the dance starts the effect list comes in: a tap during the last move plays an effect.
            EffectScrollLayer effects = GameObject.Find("UI Root").GetComponentsInChildren<EffectScrollLayer>(true).Single();
            Assert.True(Player.RunUntil(() => !recorded() && danced.Count == 4 && effects.GetComponentsInChildren<P003ScrollItem>().Length == 6, 60f));
            Assert.Equal(Vector3.right, GameObject.Find("Role/Manual/PrincessController").transform.localPosition);
            Assert.Equal(-Vector3.right, GameObject.Find("Role/Manual/PrinceController").transform.localPosition);
            Click(effects.GetComponentsInChildren<P003ScrollItem>()[0].gameObject);
            Transform particles = GameObject.Find("Art/ParticleRoot").transform;
            Assert.Equal("gfx113_hall01(Clone)", particles.GetChild(0).name);
            Assert.True(Player.RunUntil(recorded, 90f));
            // The finale stops the effects.
            Assert.False(particles.GetComponentInChildren<ParticleSystem>(true).isPlaying);
            // The bar's moves in order, each for its clip's length (the role's end check runs on the
            // physics tick, a few frames late).
            Assert.Equal(new[] { 3, 1, 6, 2 }, danced);
            Assert.Equal(danced.Select(Host.Scenes.P003.DanceLength), lasted, (clip, move) => move >= clip && move < clip + 0.1f);
            Assert.False(mScene.fireWork.activeSelf);

            // The fireworks, then their camera and finger; a tap on them brings Next back.
            FireWork fireWork = mScene.fireWork.GetComponent<FireWork>();
            Assert.True(Player.RunUntil(() => P003Scene.fireCamera.activeSelf && fireWork.mfinger.activeSelf, 15f));
            Assert.False(mNext.gameObject.activeSelf);
            Send(mScene.fireWork, ExecuteEvents.pointerUpHandler);
            Assert.True(mNext.gameObject.activeSelf);

            mNext.NextBtn.onClick.Invoke();
            CloseSnapshot();
            Assert.True(Boot.RunUntilLoaded("P000"));
        }
    }
}
