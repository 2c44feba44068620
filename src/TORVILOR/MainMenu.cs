/*
 * Drives an expandable button menu: a main toggle button slides a row of buttons out horizontally
 * and a column out vertically with DOTween, then slides them back and hides them. Awake finds the
 * scene and calls Init. Init collects the child buttons of the "H" and "V" containers, routes
 * every click through OnClickBtn, and subscribes to store events that OnDestroy removes again.
 * OpenMenu and CloseMenu share the isOpen flag and block button hit-testing for the length of the
 * tween, so a click cannot start a second slide from a half-moved position.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;
using UnityEngine.EventSystems;

namespace TORVILOR
{
    public class MainMenu : MonoBehaviour
    {
        protected MainScene scene;
        protected GameObject hContainer;
        protected GameObject vContainer;
        protected Button showBtn;
        protected Button moreGameBtn;
        protected Button mainBtn;
        /// <summary>
        /// OpenMenu and CloseMenu return early when this already has the requested value, and
        /// OnClickBtn uses it to pick between them.
        /// </summary>
        private bool isOpen = false;
        /// <summary>
        /// Captured in Init from showBtn before any tween runs; CloseMenu sends showBtn back to
        /// this x rather than undoing the offset, so its closed position cannot drift.
        /// </summary>
        protected Vector3 oldStoreBtnPos;
        protected Vector3 oldMoreGamePos;
        protected Button mVoiceBtn;

        /// <summary>
        /// Per-button spacing of the slide-out; button i moves by (i + 1) times this value, so x =
        /// 100 puts the first three horizontal buttons 100, 200 and 300 units out.
        /// </summary>
        public Vector2 buttonPosition = Vector2.zero;
        /// <summary>
        /// Length in seconds of every open and close tween, and also how long clicks stay blocked
        /// after each toggle.
        /// </summary>
        public float time = 0.3f;
        /// <summary>
        /// Easing for opening only; closing always uses Ease.InSine.
        /// </summary>
        public Ease ease = Ease.OutBack;

        protected List<Button> hListBtn = new List<Button>();
        protected List<Button> vListBtn = new List<Button>();

        void Awake()
        {
            // Requires a GameObject named "PBase" carrying MainScene; the scene is later used for
            // scene changes and snapshots.
            scene = GameObject.Find("PBase").GetComponent<MainScene>();

            if (PBase.IsIphoneXSeries())
            {
                this.GetComponent<RectTransform>().anchoredPosition3D += new Vector3(50, 0, 0);
            }

            Init();
        }

        public void Init(params object[] parmas)
        {
            // Containers are searched at any depth, but only their direct children are checked for
            // a Button below.
            hContainer = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "H");
            vContainer = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "V");

            //初始化 隐藏菜单
            hListBtn = new List<Button>();
            foreach (Transform btn in hContainer.transform)
            {
                if (btn.GetComponent<Button>())
                {
                    hListBtn.Add(btn.GetComponent<Button>());
                    EventTriggerListener.Get(btn.gameObject).onClick += OnClickBtn;
                    // Buttons start hidden; OpenMenu shows them and CloseMenu hides them again
                    // when their slide back ends.
                    btn.gameObject.SetActive(false);
                }
            }

            //初始化 隐藏菜单
            vListBtn = new List<Button>();
            foreach (Transform btn in vContainer.transform)
            {
                if (btn.GetComponent<Button>())
                {
                    vListBtn.Add(btn.GetComponent<Button>());
                    EventTriggerListener.Get(btn.gameObject).onClick += OnClickBtn;
                    btn.gameObject.SetActive(false);
                }
            }

            //show button
            showBtn = WJUtils.FindComponent<Button>(gameObject, "showBtn");
            EventTriggerListener.Get(showBtn.gameObject).onClick += OnClickBtn;
            oldStoreBtnPos = showBtn.transform.localPosition;

            //more game button
            moreGameBtn = WJUtils.FindComponent<Button>(gameObject, "moreGameBtn");
            EventTriggerListener.Get(moreGameBtn.gameObject).onClick += OnClickBtn;
            oldMoreGamePos = moreGameBtn.transform.localPosition;

            //main button
            mainBtn = WJUtils.FindComponent<Button>(gameObject, "mianBtn");
            EventTriggerListener.Get(mainBtn.gameObject).onClick += OnClickBtn;


            mVoiceBtn = WJUtils.FindComponent<Button>(gameObject, "voiceBtn");
            if (mVoiceBtn != null)
            {
                // Muted shows sound02, otherwise sound01, the same choice the click handler makes
                // after toggling.
                string id = WJSound2D.Mute ? "general_sound02" : "general_sound01";
                mVoiceBtn.GetComponent<Image>().sprite = GameUtils.GetAtlasByType("General").GetSprite(id);
            }
            // Destroys moreGameBtn, after which Unity's null check turns the moreGameBtn branches
            // in OpenMenu, CloseMenu and SetEnable into no-ops.
            RemoveBtn();

            // Each subscription is matched in OnDestroy so the static store events stop calling
            // into a destroyed menu.
            Store.OnStorePurchasedCallback += OnStorePurchased;
            Store.OnHide += OnStoreHide;
            DiscountStore.OnStorePurchasedCallback += OnStorePurchased;
        }

        private void OnDestroy()
        {
            Store.OnStorePurchasedCallback -= OnStorePurchased;
            Store.OnHide -= OnStoreHide;
            DiscountStore.OnStorePurchasedCallback -= OnStorePurchased;
        }

        /// <summary>
        /// 隐藏菜单
        /// </summary>
        protected virtual void RemoveBtn()
        {
            // Subclasses can override this to drop other buttons; here only the store button goes,
            // once a purchase is recorded.
            if (Common.IsInAppPurchased())
            {
                RemoveBtn("storeBtn");
            }

            Destroy(moreGameBtn.gameObject);
        }

        /// <summary>
        /// Removes listed buttons whose GameObject name equals name from both lists and destroys
        /// them, so later opens lay out only what remains.
        /// </summary>
        public void RemoveBtn(string name)
        {
            if (vListBtn.Count == 0 && hListBtn.Count == 0)
            {
                return;
            }

            for (int i = 0; i < vListBtn.Count; i++)
            {
                if (vListBtn[i].name == name)
                {
                    Button btn = vListBtn[i];
                    vListBtn.Remove(btn);
                    if (btn.gameObject)
                    {
                        Destroy(btn.gameObject);
                    }
                }
            }

            for (int i = 0; i < hListBtn.Count; i++)
            {
                if (hListBtn[i].name == name)
                {
                    Button btn = hListBtn[i];
                    hListBtn.Remove(btn);
                    if (btn.gameObject)
                    {
                        Destroy(btn.gameObject);
                    }
                }
            }
        }

        protected void OnStorePurchased()
        {
            //如果付费 应该隐藏
            if (Common.IsInAppPurchased())
            {
                // Closing first matters because CloseMenu undoes offsets by list index; removing a
                // middle button while open would move the later buttons back by less than they
                // moved out.
                if (isOpen)
                {
                    CloseMenu();
                }

                RemoveBtn("storeBtn");
            }
        }

        protected void OnStoreHide(string lockKey)
        {
            // Clears the flag that the store button's click sets.
            GameProgressData.isClickStoreBtn = false;
        }


        /// <summary>
        /// 点击事件
        /// </summary>
        protected virtual void OnClickBtn(GameObject btn, PointerEventData data)
        {
            // Dispatches on the clicked object's name; a name matching no branch does nothing.
            if (btn.name.Equals("mianBtn"))
            {
                if (isOpen)
                {
                    Common.PlaySoundEffect("general:013");
                    CloseMenu();
                }
                else
                {
                    Common.PlaySoundEffect("general:012");
                    OpenMenu();
                }
            }
            else if (btn.name.Equals("storeBtn"))
            {
                Common.PlaySoundEffect("general:003");
                //商店
                Store.ShowMainStore(string.Empty, "GetAll");
                WJUtils.UmengEvent("ItemsMain", new string[] { "ItemsMain_" });
                GameProgressData.isClickStoreBtn = true;
            }
            else if (btn.name.Equals("moreGameBtn"))
            {
                Common.PlaySoundEffect("general:003");
                //更多游戏
                string bundleId = "20181102plrb";
                string appURL = "market://search?q=examplestudio&c=apps";
                WJUtils.ShowMoreGameDialog(bundleId, appURL);
                WJUtils.UmengEvent("moregame");
            }
            else if (btn.name.Equals("homeBtn"))
            {
                Common.PlaySoundEffect("general:003");
                //主界面
                scene.GotoScene("P021", "LoadingScene");

            }
            else if (btn.name.Equals("voiceBtn"))
            {
                Common.PlaySoundEffect("general:003");
                // Toggles the global mute, then swaps the clicked button's sprite by the same rule
                // Init uses.
                WJSound2D.Mute = !WJSound2D.Mute;
                string id = WJSound2D.Mute ? "general_sound02" : "general_sound01";
                btn.GetComponent<Image>().sprite = GameUtils.GetAtlasByType("General").GetSprite(id);


            }
            else if (btn.name.Equals("photoBtn"))
            {
                scene.DoSnapshot();
            }
            else if (btn.name.Equals("infoBtn"))
            {
                //info
                InfoDialog.ShowDialog();
            }
            else if (btn.name.Equals("showBtn"))
            {
                Common.PlaySoundEffect("general:003");
                string bundleId = "20181102plrb";
                string appURL = "http://www.studio.example/award/award_show.action";
                WJUtils.ShowAwardDialog(bundleId, appURL);
                //评比游戏
            }

        }

        protected void CanClickBtn()
        {
            SetEnable(true);
        }

        /// <summary>
        /// 打开菜单
        /// </summary>
        public void OpenMenu()
        {
            if (isOpen)
                return;
            // Input is blocked and isOpen set before any tween starts, so the toggle cannot run
            // twice during one animation.
            SetEnable(false);
            isOpen = true;

            mainBtn.GetComponent<Image>().sprite = GameUtils.GetAtlasByType("General").GetSprite("general_list02");
            Schedule.scheduleOnce(gameObject, delegate (float dt)
            {
                SetEnable(true);

            }, time);

            //左边菜单
            if (showBtn != null)
            {
                // Slides showBtn by the row length times the spacing, e.g. 300 units for three
                // buttons at x = 100.
                showBtn.transform.DOLocalMoveX(showBtn.transform.localPosition.x + buttonPosition.x * hListBtn.Count, time).SetEase(ease).OnComplete(delegate ()
                {
                });
            }

            //底部菜单
            if (moreGameBtn != null)
            {
                moreGameBtn.transform.DOLocalMoveY(moreGameBtn.transform.localPosition.y + buttonPosition.y * vListBtn.Count, time).SetEase(ease);
            }

            //左边菜单
            for (int i = 0; i < hListBtn.Count; i++)
            {
                hListBtn[i].gameObject.SetActive(true);
                Transform go = hListBtn[i].transform;
                // Moves relative to the current x, so the button must be at rest when this starts,
                // which the click block guarantees.
                go.DOLocalMoveX(buttonPosition.x * (i + 1) + go.transform.localPosition.x, time).SetEase(ease);
            }

            //底部菜单
            for (int i = 0; i < vListBtn.Count; i++)
            {
                vListBtn[i].gameObject.SetActive(true);
                Transform go = vListBtn[i].transform;
                // Unlike the row, vertical buttons go to an absolute y of (i + 1) times the
                // spacing, so their closed y is 0, where CloseMenu returns them.
                go.DOLocalMoveY(buttonPosition.y * (i + 1), time).SetEase(ease);
            }
        }

        /// <summary>
        /// 关闭菜单
        /// </summary>
        protected void CloseMenu()
        {
            if (!isOpen)
                return;
            isOpen = false;
            SetEnable(false);
            mainBtn.GetComponent<Image>().sprite = GameUtils.GetAtlasByType("General").GetSprite("general_list01");
            Schedule.scheduleOnce(gameObject, delegate (float dt)
            {
                SetEnable(true);
            }, time);

            //左边菜单
            if (showBtn != null)
            {
                // Its completion also re-enables input, alongside the scheduled re-enable.
                showBtn.transform.DOLocalMoveX(oldStoreBtnPos.x, time).SetEase(Ease.InSine).OnComplete(delegate ()
                {
                    SetEnable(true);
                });
            }

            //底部菜单
            if (moreGameBtn != null)
            {
                moreGameBtn.transform.DOLocalMoveY(oldMoreGamePos.y, time).SetEase(Ease.InSine);
            }

            //左边菜单
            for (int i = 0; i < hListBtn.Count; i++)
            {
                hListBtn[i].gameObject.SetActive(true);
                Transform go = hListBtn[i].transform;
                // Subtracts the same (i + 1) offset OpenMenu added, so list order must not change
                // between opening and closing.
                go.DOLocalMoveX(go.transform.localPosition.x - buttonPosition.x * (i + 1), time).SetEase(Ease.InSine).OnComplete(delegate ()
                {
                    go.gameObject.SetActive(false);
                });
            }

            //底部菜单
            for (int i = 0; i < vListBtn.Count; i++)
            {
                vListBtn[i].gameObject.SetActive(true);
                Transform go = vListBtn[i].transform;
                go.DOLocalMoveY(0, time).SetEase(Ease.InSine).OnComplete(delegate ()
                {
                    go.gameObject.SetActive(false);
                });
            }
        }

        /// <summary>
        /// 打开界面可否点击按钮
        /// </summary>
        /// <param name="enable"></param>
        public void SetEnable(bool enable)
        {
            // Turning off raycastTarget on each button's Image stops the EventSystem hitting it,
            // blocking clicks without changing how the button is drawn.
            if (mainBtn) mainBtn.GetComponent<Image>().raycastTarget = enable;
            if (showBtn) showBtn.GetComponent<Image>().raycastTarget = enable;
            if (moreGameBtn) moreGameBtn.GetComponent<Image>().raycastTarget = enable;
            foreach (Button btn in hListBtn) btn.GetComponent<Image>().raycastTarget = enable;
            foreach (Button btn in vListBtn) btn.GetComponent<Image>().raycastTarget = enable;
        }
    }
}
