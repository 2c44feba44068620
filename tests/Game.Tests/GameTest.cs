using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Host;
using NativeServices;
using TORVILOR;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>Each test starts a fresh app run with its own empty data folder.</summary>
    public abstract class GameTest : IDisposable
    {
        protected readonly string DataPath;

        protected GameTest()
        {
            DataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(DataPath);
            Player.DataPath = DataPath;
            Boot.Relaunch();
        }

        /// <summary>Quits and launches the app again, keeping what was saved.</summary>
        protected static void Relaunch()
        {
            Boot.Relaunch();
        }

        public void Dispose()
        {
            Player.Reset();
            try { Directory.Delete(DataPath, true); } catch (IOException) { }
        }

        protected static GameProgressData Data
        {
            get { return MonoSingleton<GameProgressData>.Instance; }
        }

        /// <summary>The value the scene's heart bar shows.</summary>
        protected static float Bar
        {
            get { return UnityEngine.Object.FindObjectOfType<HeartProgressBar>().GetCurProgressBarValue(); }
        }

        /// <summary>Starts the app and runs until the title scene P021 has loaded.</summary>
        protected static void BootToTitle()
        {
            Boot.Start();
            Assert.True(Boot.RunUntilLoaded("P021"));
        }

        /// <summary>Boots to the title and goes to the scene as the game does.</summary>
        protected static void EnterScene(string scene)
        {
            BootToTitle();
            Assert.True(Boot.GotoScene(scene));
        }

        /// <summary>The same with that many hearts, for the dates (a date costs 3).</summary>
        protected static void EnterScene(string scene, int hearts)
        {
            BootToTitle();
            GameProgressData.Instance.SetHeart(hearts);
            Assert.True(Boot.GotoScene(scene));
        }

        /// <summary>
        /// Boots to the title and goes to the street as the game does; today's sign-in is done, so
        /// the street's opening pan runs at once.
        /// </summary>
        protected static void EnterStreet()
        {
            Data.SetSignInTime(SignInDate(DateTime.Today));
            BootToTitle();
            GotoStreet();
        }

        /// <summary>Goes to the street as the game does and runs until its opening pan is over.</summary>
        protected static void GotoStreet()
        {
            Assert.True(Boot.GotoScene("P000"));
            Assert.True(Player.RunUntil(() => !MainScene.isFirstMove, 10f));
        }

        /// <summary>The lines logged from now on that start with "Error" or contain one of the extra words.</summary>
        protected static List<string> CollectErrors(params string[] alsoContaining)
        {
            List<string> errors = new List<string>();
            Player.Log += line => { if (line.StartsWith("Error") || alsoContaining.Any(line.Contains)) errors.Add(line); };
            return errors;
        }

        /// <summary>The day as the sign-in records it.</summary>
        protected static string SignInDate(DateTime day)
        {
            return day.Year + "_" + day.Month + "_" + day.Day;
        }

        protected static PointerEventData Pointer(Vector2 at)
        {
            return Pointer(at, at);
        }

        protected static PointerEventData Pointer(Vector2 at, Vector2 from)
        {
            return new PointerEventData(EventSystem.current) { position = at, pressPosition = from };
        }

        protected static void Send<T>(GameObject target, ExecuteEvents.EventFunction<T> handler) where T : IEventSystemHandler
        {
            ExecuteEvents.Execute(target, new PointerEventData(EventSystem.current), handler);
        }

        protected static void Send<T>(GameObject target, Vector2 screen, ExecuteEvents.EventFunction<T> handler) where T : IEventSystemHandler
        {
            ExecuteEvents.Execute(target, Pointer(screen), handler);
        }

        protected static void Click(GameObject target)
        {
            Send(target, ExecuteEvents.pointerClickHandler);
        }

        /// <summary>A tap (down, up, click) on target at the screen point.</summary>
        protected static void Tap(GameObject target, Vector2 screen)
        {
            Send(target, screen, ExecuteEvents.pointerDownHandler);
            Send(target, screen, ExecuteEvents.pointerUpHandler);
            Send(target, screen, ExecuteEvents.pointerClickHandler);
        }

        /// <summary>The scene's item list.</summary>
        protected static ScrollContainer List
        {
            get { return GameObject.Find("UI Root").GetComponentInChildren<ScrollContainer>(); }
        }

        /// <summary>An item of a tab, the tab opened first as the user would.</summary>
        protected static UIMiniScrollItem Item(string type, string key)
        {
            ScrollTypeBox tab = List.mLocationTypeBoxs[type];
            if (tab.CurTypeBoxState != ScrollTypeBox.E_TypeBoxState.Selected)
            {
                Click(tab.gameObject);
                Player.Run(0.5f);
            }
            return List.LocationScrollItem[type].Single(item => item.itemData.key == key);
        }

        /// <summary>A tap on a list item (down, up, click), then half a second.</summary>
        protected static void Tap(UIMiniScrollItem item)
        {
            Tap(item.gameObject, Vector2.zero);
            Player.Run(0.5f);
        }

        /// <summary>
        /// Drags a list item's icon out of the list: pressed at from, the drag begun that many
        /// pixels sideways of it (across the list), then moved, ended and let go at to.
        /// </summary>
        protected static void DragOut(GameObject item, Vector2 from, Vector2 to, float sideways)
        {
            Send(item, from, ExecuteEvents.pointerDownHandler);
            ExecuteEvents.Execute(item, Pointer(from + new Vector2(sideways, 0f), from), ExecuteEvents.beginDragHandler);
            ExecuteEvents.Execute(item, Pointer(to, from), ExecuteEvents.dragHandler);
            ExecuteEvents.Execute(item, Pointer(to, from), ExecuteEvents.endDragHandler);
            ExecuteEvents.Execute(item, Pointer(to, from), ExecuteEvents.pointerUpHandler);
        }

        /// <summary>The scene the game handed to LoadingScene, once its loading flow has started.</summary>
        protected static string Requested(float seconds = 15f)
        {
            Assert.True(Player.RunUntil(() => LoadingScene.IsLoading, seconds));
            return (string)typeof(LoadingScene).GetField("sNextScene", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        }

        /// <summary>The store a scene's lock panel opens 1.5 s after the scene, plus 0.2 s.</summary>
        protected static TORVILOR.Store WaitForStore()
        {
            Assert.True(Player.RunUntil(() => UnityEngine.Object.FindObjectOfType<TORVILOR.Store>() != null, 5f));
            Player.Run(0.2f);
            return UnityEngine.Object.FindObjectOfType<TORVILOR.Store>();
        }

        /// <summary>Presses the store's Close and runs until the store is gone.</summary>
        protected static void CloseStore(TORVILOR.Store store)
        {
            Click(WJUtils.FindGameObjectByNameInAllChildren(store.gameObject, "Close"));
            Assert.True(Player.RunUntil(() => store == null, 3f));
        }

        /// <summary>Buys the pack through the game's purchase call, no store opened.</summary>
        protected static void Purchase(string pack)
        {
            string id = StoreTemplate.Tem(pack).IapId;
            WJUtils.InAppPurchase(0, id, null);
            Assert.True(Billing.CompletePurchase(id));
        }

        /// <summary>Presses the open store's item of that pack and completes its purchase.</summary>
        protected static void BuyFromStore(string pack)
        {
            WJUtils.FindComponent<Button>(UnityEngine.Object.FindObjectOfType<TORVILOR.Store>().gameObject, pack).onClick.Invoke();
            Assert.True(Billing.CompletePurchase(StoreTemplate.Tem(pack).IapId));
        }

        /// <summary>Buys the open store's full pack and runs the 3 s its purchase takes to play out.</summary>
        protected static void BuyAll()
        {
            BuyFromStore("GetAll");
            Player.Run(3f);
        }

        /// <summary>Presses the snapshot's close button once it is shown.</summary>
        protected static void CloseSnapshot()
        {
            GameObject close = GameObject.Find("UI Root/Snapshot").transform.Find("SnapshotBG/ButtonClose").gameObject;
            Assert.True(Player.RunUntil(() => close.activeInHierarchy, 10f));
            close.GetComponent<Button>().onClick.Invoke();
        }
    }
}
