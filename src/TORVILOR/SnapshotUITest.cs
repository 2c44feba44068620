/*
 * Is a pop-up page that takes a screenshot from the main camera and offers to share, email or save
 * it. DoSnapShot shows the child panel, calls OnNotitySnapshotBefore, captures the screen into a
 * RawImage and then calls OnNotitySnapshotAfter. Listeners can therefore change the scene just
 * before and just after the capture. Closing pulses the close button, shrinks snapBG, releases the
 * screenshot and closes the page through PageManager.
 */
using UnityEngine;
using UnityEngine.UI;
using TORVILOR;
using DG.Tweening;

namespace TORVILOR
{
    public class SnapshotUITest : APageBase
    {
        [SerializeField]
        private RawImage snapTexture;
        [SerializeField]
        private Button closeBtn;
        [SerializeField]
        private Button emailBtn; 
        [SerializeField]
        private Button sharBtn;
        [SerializeField]
        private Button showBtn;
        [SerializeField]
        private Button photoBtn;
        [SerializeField]
        private GameObject mask;
        [SerializeField]
        private Transform snapBG;

        [SerializeField]
        protected GameObject mSnapshotUITestChild;

        private Texture2D captureTex;

        /// <summary>
        /// Optional callbacks; each is checked for null before it is called.
        /// </summary>
        public ED_Void OnNotitySnapshotBefore;
        public ED_Void OnNotitySnapshotAfter; 
        public ED_Void OnNotitySnapshotClose;

        #region 生命周期
        public override void Init(object[] parmas = null)
        {
            base.Init(parmas);

            pageType = PageType.PopBox;

            closeBtn.onClick.AddListener(OnClosePage);
            emailBtn.onClick.AddListener(OnClickEmail);
            sharBtn.onClick.AddListener(OnClickShare);
            showBtn.onClick.AddListener(OnClickShow);
            photoBtn.onClick.AddListener(OnClickPhoto); 

            // Found by name under this page; Show and Hide toggle it.
            mSnapshotUITestChild = WJUtils.FindGameObjectByName(gameObject, "SnapshotUITest");
        }

        public override void OpenPage(object[] parmas = null)
        {
            base.OpenPage(parmas); 
        }
        #endregion
        public void Show()
        {
            if(!mSnapshotUITestChild.activeSelf)
            {
                mSnapshotUITestChild.SetActive(true);
            }
        }

        public void Hide()
        {
            if(mSnapshotUITestChild.activeSelf)
            {
                mSnapshotUITestChild.SetActive(false);
            } 
        }

        public void DoSnapShot()
        {
            // Show runs before the capture and before OnNotitySnapshotBefore, so listeners find
            // the panel active.
            Show();
            if (OnNotitySnapshotBefore != null)
            {
                OnNotitySnapshotBefore();
            }

            // A previous close may have shrunk snapBG to zero, so its scale is restored before it
            // is seen again.
            snapBG.localScale = Vector3.one;
            mask.SetActive(true);
            Common.PlaySoundEffect("general:009");

            //截图
            captureTex = WJUtils.CaptureScreen(Camera.main, false); 
            snapTexture.texture = captureTex;

            if (OnNotitySnapshotAfter != null)
            {
                OnNotitySnapshotAfter();
            }

            WJUtils.UmengEvent("useCamera");
        }
        #region UI事件处理
        //将截图界面关闭
        void OnClosePage()
        {
            if(OnNotitySnapshotClose != null)
            {
                OnNotitySnapshotClose();
            }

            // The close button scales to 0.8 and back in two 0.1 s yoyo loops, then snapBG shrinks
            // to zero over 0.5 s with an InBack ease. Only after that is the mask hidden, the
            // screenshot released and the page closed.
            closeBtn.transform.DOScale(closeBtn.transform.localScale * 0.8f, 0.1f).SetLoops(2, LoopType.Yoyo).OnComplete(delegate ()
            {
                DOTween.To(delegate ()
                {
                    return snapBG.localScale;
                }, delegate (Vector3 scale)
                {
                    snapBG.localScale = scale;
                }, Vector3.zero, 0.5f)
                .SetEase(Ease.InBack)
                .OnComplete(delegate ()
                {
                    mask.SetActive(false);
                    WJUtils.ReleaseLastScreenshot();
                    //关闭截图界面
                    PageManager.Instance.ClosePage<SnapshotUITest>();
                });
            });
        }
        //邮件
        void OnClickEmail()
        {
            // Opens a feedback email whose text ends with this app's version name.
            WJUtils.SendEMail("contact@studio.example|Feedback about Princess Royal Ball – Crush with Lovely Prince!(Android) V" + WJUtils.GetThisAppVerName());
        }

        //分享
        void OnClickShare()
        {
            // The screenshot is saved first, and the value that call returns is passed on to the
            // share call.
            WJUtils.SharePhoto(WJUtils.SaveLastScreenshot(false), string.Empty, "YOUR_FACEBOOK_APP_ID") ;
        }

        //显示
        void OnClickShow()
        {
            
        }

        //存入相册
        void OnClickPhoto()
        {
            WJUtils.SaveLastScreenshotToSystemAlbum("Princess Royal Ball – Crush with Lovely Prince");
        }
        #endregion
    }
}
