/*
 * A menu that sends every button under the horizontal and vertical parents to one handler, which
 * chooses its action by the button's name. On Start it opens the snapshot page, finds its instance
 * and hides it. If a PBase object is present, it subscribes to the page's before, after and close
 * snapshot events. Each of those handlers passes the notification on to PBase. The camera button
 * takes a snapshot and shows the snapshot page. The home button waits 0.2 seconds and then opens
 * the loading page for scene "P001".
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace TORVILOR
{
    public class PopupMenu : MonoBehaviour
    {
        /// <summary>
        /// 横向按钮父物体
        /// </summary>
        [SerializeField]
        private Transform parentHorizontal;
        /// <summary>
        /// 纵向按钮父物体
        /// </summary>
        [SerializeField]
        private Transform parentVertical;
        [SerializeField]
        public SnapshotUITest mSnapshotUITest;
        [SerializeField]
        public PBase mPbase;
        void Start()
        {
            // Passing true includes inactive buttons, so buttons that are hidden at start are
            // wired too.
            Button[] horButtons = parentHorizontal.GetComponentsInChildren<Button>(true);
            Button[] verButton = parentVertical.GetComponentsInChildren<Button>(true);
            RegistClickEventForButtons(horButtons);
            RegistClickEventForButtons(verButton);

            // If nothing named "PBase" is found, mPbase keeps whatever was assigned in the
            // inspector.
            if (GameObject.Find("PBase") != null)
            {
                mPbase = GameObject.Find("PBase").GetComponent<PBase>();
            }
            MonoSingleton<PageManager>.Instance.OpenPage<SnapshotUITest>();
            // Depends on OpenPage having created an active object with exactly this clone name.
            // The page is hidden straight away, until a snapshot is taken.
            mSnapshotUITest = GameObject.Find("SnapshotUITest(Clone)").GetComponent<SnapshotUITest>();
            mSnapshotUITest.Hide();
            // Handlers are subscribed only when mPbase exists, because each one calls mPbase
            // directly.
            if (mPbase != null)
            {
                // 注册快照前事件
                mSnapshotUITest.OnNotitySnapshotBefore += new ED_Void(NotitySnapShotBefore);
                // 注册快照后事件
                mSnapshotUITest.OnNotitySnapshotAfter += new ED_Void(NotitySnapShotAfter);
                // 注册快照关闭事件
                mSnapshotUITest.OnNotitySnapshotClose += new ED_Void(NotitySnapShotClose);
            }
        }
        /// <summary>
        /// 为按钮添加事件监听
        /// </summary>
        private void RegistClickEventForButtons(Button[] arr)
        {
            for (int j = 0; j < arr.Length; j++)
            {
                // Copying the loop variable gives each closure its own index. A shared j would
                // equal arr.Length by click time.
                int index = j;
                arr[j].onClick.AddListener(() => { OnBtnClick(arr[index].name); });
            }
        }
        /// <summary>
        /// 按钮点击事件(通用)
        /// </summary>
        /// <param name="btnName">按钮名字</param>
        private void OnBtnClick(string btnName)
        {
            if (btnName.Equals("CameraBtn"))
            {
                Debug.Log("\"" + btnName + "\" 被点击!!!");
                OnClickTakePhoto();
            }
            else if (btnName.Equals("HomeBtn"))
            {
                Debug.Log("\"" + btnName + "\" 被点击!!!");
                OnClickGoHome();
            }
            // This starts a new if chain, not an else-if. "CameraBtn" and "HomeBtn" therefore also
            // reach the final else and log twice. "ShopCenterBtn" opens the shop and also logs.
            // Only "AboutUsBtn" skips the final log.
            if (btnName.Equals("ShopCenterBtn"))
            {
                MonoSingleton<PageManager>.Instance.OpenPage<ShopCenterUI>();
            }
            if (btnName.Equals("AboutUsBtn"))
            {
                MonoSingleton<PageManager>.Instance.OpenPage<InfoDialogUI>();
            }
            else
            {
                Debug.Log("\"" + btnName + "\" 被点击!!!");
            }
        }
        /// <summary>
        /// 截屏
        /// </summary>
        private void OnClickTakePhoto()
        {
            // The snapshot is triggered first, and then the page is opened to show it.
            mSnapshotUITest.DoSnapShot();
            MonoSingleton<PageManager>.Instance.OpenPage<SnapshotUITest>();
        }
        /// <summary>
        /// 返回主界面
        /// </summary>
        private void OnClickGoHome()
        {
            StartCoroutine(GoToNextScene(0.2f, "P001"));
        }
        /// <summary>
        /// 延时切换下一个场景
        /// </summary>
        /// <param name="time">延时时间</param>
        /// <param name="name">场景名字</param>
        IEnumerator GoToNextScene(float time,string name)
        {
            yield return new WaitForSeconds(time);
            // The scene name is handed to the loading page, which takes care of the scene switch.
            MonoSingleton<PageManager>.Instance.OpenPage<LoadingSceneUI>(name);
        }
        /// <summary>
        /// 快照准备处理
        /// </summary>
        public void NotitySnapShotBefore()
        {
            // Runs only through the event subscribed in Start, so mPbase is set whenever this
            // runs.
            mPbase.OnNotifySnapshotBefore();
        }
        /// <summary>
        /// 快照后处理
        /// </summary>
        public void NotitySnapShotAfter()
        {
            mPbase.OnNotifySnapshotAfter();
        }
        /// <summary>
        /// 快照界面关闭后处理
        /// </summary>
        public void NotitySnapShotClose()
        {
            mPbase.OnNotifySnapshotClose();
        }
    }
}
