using System.Linq;
using Host;
using TORVILOR;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>The royal dinner P002: a date that costs 3 hearts, where feeding and emotions fill the heart bar.</summary>
    public class DinnerTests : GameTest
    {
        const string Cake = "P002_PR_Food_02";
        const string Fruit = "P002_PR_Food_04";

        P002Scene mScene;

        void Enter(int hearts)
        {
            EnterScene("P002", hearts);
            mScene = Object.FindObjectOfType<P002Scene>();
        }

        // Runs until dinner has begun (or an interaction has ended) and the food can be dragged.
        void UntilReady()
        {
            Assert.True(Player.RunUntil(() => mScene.mFoodRoot.GetComponentInChildren<DragRigidBody>().enabled
                && EventSystem.current.enabled, 30f));
        }

        static GameObject[] Dishes(string name)
        {
            return GameObject.Find("Art/Food").GetComponentsInChildren<FoodItem>(true)
                .Where(f => f.name == name && f.transform.parent.name == "Food").Select(f => f.gameObject).ToArray();
        }

        // Drags the dish over the role until the role takes it.
        void Feed(string dish, string role)
        {
            UntilReady();
            GameObject food = Dishes(dish).First(f => f.GetComponent<DragRigidBody>() != null);
            Vector2 to = Camera.main.WorldToScreenPoint(GameObject.Find("Art/Role2/" + role).transform.position);
            Drag(food, to);
            Assert.Null(food.GetComponent<DragRigidBody>());
            Player.SetMouse(to, false);
            Player.Run(1f);
        }

        // Drags the dish to the screen point and lets it go there.
        void Drop(GameObject food, Vector2 to)
        {
            Drag(food, to);
            Player.SetMouse(to, false);
            Send(food, to, ExecuteEvents.endDragHandler);
            Player.Run(1f);
        }

        // Picks the dish up where it is on screen and drags it to the point, a little each frame,
        // until a role takes it or a second has passed.
        void Drag(GameObject food, Vector2 to)
        {
            Vector2 from = Camera.main.WorldToScreenPoint(food.transform.position);
            Player.SetMouse(from, true);
            Send(food, from, ExecuteEvents.beginDragHandler);
            for (int i = 1; i <= 30 && food.GetComponent<DragRigidBody>() != null; i++)
            {
                Vector2 at = Vector2.Lerp(from, to, i / 10f);
                Player.SetMouse(at, true);
                Send(food, at, ExecuteEvents.dragHandler);
                Player.Step();
            }
        }

        // Presses an emotion once the box shows it, and lets the interaction play out.
        void Emotion(int index)
        {
            UntilReady();
            GameObject item = GameObject.Find("UI Root/EmotionBox").transform.Find("emotion0" + index).gameObject;
            Assert.True(Player.RunUntil(() => item.activeInHierarchy, 5f));
            item.transform.Find("normal").GetComponent<Button>().onClick.Invoke();
            Player.Run(1f);
            UntilReady();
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
            if (!store) return;

            // The dialog only hides when it opens the store; closed unbought, the store shows it again.
            GameObject dialog = GameObject.Find("UI Root/HintDialog_ayr_2(Clone)");
            WJUtils.FindComponent<Button>(dialog, "board_store").onClick.Invoke();
            TORVILOR.Store shop = WaitForStore();
            CloseStore(shop);
            Assert.NotNull(GameObject.Find("UI Root/HintDialog_ayr_2(Clone)"));
        }

        [Fact]
        public void FeedingThePrincessFillsTheBarByASixthAndPutsTheFoodOnHerPlate()
        {
            Enter(5);
            GameObject cake = Dishes(Cake)[0];
            Feed(Cake, "PrincessRoot");
            Assert.Equal("PrincessPlate", cake.transform.parent.name);
            Assert.True(Player.RunUntil(() => Bar > 0f, 10f));
            Player.Run(1f);
            Assert.Equal(1f / 6f, Bar, 3);
        }

        [Fact]
        public void ADrinkIsDrunkAndPutBackAndAnEatenDishIsClearedAndReplaced()
        {
            Enter(5);
            var errors = CollectErrors();

            // The clip's events: OnDrinkBegin puts the cup in his hand, OnDrinkEnd back in the glass.
            GameObject drink = Dishes("P002_PR_Food_03")[0];
            Transform cup = drink.transform.Find("location_food");
            Feed("P002_PR_Food_03", "PrinceRoot");
            Assert.Equal("location_water", cup.parent.name);
            Assert.True(Player.RunUntil(() => Bar > 0f, 10f));
            Player.Run(0.5f);
            Assert.Same(drink.transform, cup.parent);
            Assert.True(drink.GetComponent<DragRigidBody>().enabled && drink.GetComponent<Rigidbody>().useGravity);
            Assert.Equal(Vector3.one, drink.transform.localScale);

            // EatBegin starts the dish shrinking on her plate, EatEnd has it replaced on the table.
            GameObject cake = Dishes(Cake)[0];
            Feed(Cake, "PrincessRoot");

            // While she eats, a dish let go beside the table falls onto the Floor and is replaced;
            // one let go over the table stays on it.
            GameObject dropped = Dishes(Cake)[0];
            Drop(dropped, new Vector2(0f, 100f));
            Assert.True(Player.RunUntil(() => dropped == null, 2f));
            GameObject fruit = Dishes(Fruit)[0];
            Drop(fruit, new Vector2(600f, 200f));
            Assert.InRange(fruit.transform.position.y, 0.49f, 0.6f);
            Assert.True(Player.RunUntil(() => cake == null, 10f));
            Assert.Null(GameObject.Find("Art/Food/PrincessPlate").GetComponentInChildren<FoodItem>());
            Assert.Equal(3, Dishes(Cake).Length);
            Assert.True(Player.RunUntil(() => Bar > 0.3f, 5f));
            Assert.Empty(errors);
        }

        [Fact]
        public void PlateIsRefilledOnceOnlyOneDishOfATypeIsLeftShowing()
        {
            Enter(5);
            GameObject[] cakes = Dishes(Cake);
            cakes[0].SetActive(false);
            Player.Run(1f);
            Assert.False(cakes[0].activeSelf);

            cakes[1].SetActive(false);
            Player.Run(1f);
            Assert.True(cakes[0] == null && cakes[1] == null && cakes[2] != null);
            GameObject[] now = Dishes(Cake);
            Assert.Equal(3, now.Length);
            Assert.All(now, c => Assert.True(c.activeSelf && c.transform.localScale == Vector3.one));

            // The new dishes count in their turn.
            GameObject[] refills = now.Where(c => c != cakes[2]).ToArray();
            refills[0].SetActive(false);
            refills[1].SetActive(false);
            Player.Run(1f);
            Assert.True(refills[0] == null && refills[1] == null);
            Assert.Equal(3, Dishes(Cake).Length);
        }

        [Fact]
        public void SixActionsShowNextAndNextThenClosingTheSnapshotGoesHome()
        {
            Enter(5);
            Feed(Cake, "PrincessRoot");
            Feed(Fruit, "PrinceRoot");
            Emotion(4); // the toast fills nothing
            Emotion(1);
            Emotion(2);
            Emotion(3);
            Assert.Equal(5f / 6f, Bar, 3);
            Assert.Null(Object.FindObjectOfType<NextButton>());
            Emotion(5);
            NextButton next = Object.FindObjectOfType<NextButton>();
            Assert.NotNull(next);

            next.NextBtn.onClick.Invoke();
            CloseSnapshot();
            Assert.True(Boot.RunUntilLoaded("P000"));
        }
    }
}
