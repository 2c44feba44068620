/*
 * Creates the in-game menu bar with a home button and a photo button. AddGameMenu instantiates the
 * "UI/GameMenu" prefab, whose Awake runs Init during instantiation, before curGame is assigned.
 * Init parents the bar under "UI Root" and slides it in from x = -50, attaching the click
 * handlers, which use curGame, only when the slide ends. The home button asks curGame to load
 * "P000", reports an event chosen by the current page and raises OnExit.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;

namespace TORVILOR
{
    public class GameMenu : MonoBehaviour
    {
        public event ED_Void OnExit;

        [HideInInspector]
        public PBase curGame;

        /// <summary>
        /// Final anchored position of the bar; Init moves it 50 units further right on iPhone X
        /// series screens, giving x = 123.3 with the default.
        /// </summary>
        public Vector3 pos = new Vector3(73.3f, -74.1F, 0f);
        protected GameObject UI_Root;
        protected GameObject homeBtn;
        protected GameObject photoBtn;

        public static GameMenu AddGameMenu(PBase pbase)
        {
            GameObject prefab = Instantiate<GameObject>(Resources.Load<GameObject>("UI/GameMenu"));
            GameMenu menu = prefab.GetComponent<GameMenu>();
            menu.curGame = pbase;
            return menu;
        }
        void Awake()
        {
            Init();
        }
        void Start()
        {
        }

        void Destroy()
        {

        }

        public void Init(params object[] parmas)
        {
            if (PBase.IsIphoneXSeries())
            {
                pos += new Vector3(50, 0, 0);
            }

            UI_Root = GameObject.Find("UI Root");
            homeBtn = WJUtils.FindGameObjectByName(gameObject, "Goback");
            photoBtn = WJUtils.FindGameObjectByName(gameObject, "Photo");
            transform.SetParent(UI_Root.transform);
            RectTransform _rect = transform.GetComponent<RectTransform>();
            _rect.anchoredPosition3D = new Vector3(-50f, pos.y, pos.z);
            transform.localScale = Vector3.one;

            DOTween.Kill(gameObject);
            // The 0.8 s slide drives anchoredPosition3D through a getter and setter; only x
            // changes, from -50 to pos.x, because y and z were already set to pos.
            DOTween.To(() => { return _rect.anchoredPosition3D; }, (Vector3 anch) => { _rect.anchoredPosition3D = anch; }, pos, .8F)
                .SetEase(Ease.OutSine)
                .OnComplete(() =>
                {
                    EventTriggerListener.Get(homeBtn.gameObject).onClick += OnClickGohome;
                    EventTriggerListener.Get(photoBtn.gameObject).onClick += OnClickTakePhoto;
                });
        }
        protected void OnClickGohome(GameObject go, PointerEventData data)
        {
            Common.PlaySoundEffect("general:003");
            // Turning off raycasts on the pressed button stops further clicks from reaching this
            // handler.
            go.GetComponent<Image>().raycastTarget = false;
            curGame.GotoScene("P000", "LoadingScene");
            // Pages P001 to P003 report only when curGame.heartEnough is true; P011 to P013 with
            // P016, and P014 with P015, each send their own event name, and any other page sends
            // none.
            if (curGame.QueryCurrentPage() == "P001"
            || curGame.QueryCurrentPage() == "P002"
            || curGame.QueryCurrentPage() == "P003")
            {
                if (curGame.heartEnough)
                {
                    WJUtils.UmengEvent("gameBackPlay", curGame.QueryCurrentPage());
                }
            }
            if (curGame.QueryCurrentPage() == "P011"
            || curGame.QueryCurrentPage() == "P012"
            || curGame.QueryCurrentPage() == "P013"
            || curGame.QueryCurrentPage() == "P016")
            {
                WJUtils.UmengEvent("gameBackFree", curGame.QueryCurrentPage());
            }
            if (curGame.QueryCurrentPage() == "P014"
            || curGame.QueryCurrentPage() == "P015")
            {
                WJUtils.UmengEvent("gameBackPay", curGame.QueryCurrentPage());
            }

            if (OnExit != null)
                OnExit();
        }
        protected void OnClickTakePhoto(GameObject go, PointerEventData data)
        {
            curGame.DoSnapshot();
        }
        public void SetTakePhotoBtnEnable(bool enable)
        {
            photoBtn.gameObject.SetActive(enable);
        }
    }
}
