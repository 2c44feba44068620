/*
 * A pop-up page that captures the main camera's screen into a texture each time it opens. It shows
 * the capture, plays a sound and reports a "useCamera" event. Its buttons send a feedback email,
 * share the last screenshot, or save it to the system album. Closing plays a tweened shrink, then
 * releases the screenshot and asks the PageManager to close the page.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace TORVILOR
{
    /// <summary>
    /// 截图范围.
    /// </summary>
    public class SnapshotUI : APageBase
    {
        [SerializeField]
        RawImage snapTexture;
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

        Texture2D captureTex;

        public override void Init(params object[] parmas)
        {
            base.Init(parmas);
            // Set after base.Init, so it replaces any page type the base assigned.
            this.pageType = PageType.PopBox;

            closeBtn.onClick.AddListener(OnClosePage);
            emailBtn.onClick.AddListener(OnClickEmail);
            sharBtn.onClick.AddListener(OnClickShare);
            showBtn.onClick.AddListener(OnClickShow);
            photoBtn.onClick.AddListener(OnClickPhoto);
        }
        public override void OpenPage(params object[] parmas)
        {
            base.OpenPage(parmas);
            DoSnapShot();
        }

        private void DoSnapShot()
        {
            // The closing tween shrinks this to zero, so resetting it here makes a reopened page
            // visible again.
            snapBG.localScale = Vector3.one;
            mask.SetActive(true);
            Common.PlaySoundEffect("general:009");
            // The capture is stored in captureTex and shown directly by the RawImage.
            captureTex = WJUtils.CaptureScreen(Camera.main, false, -1);
            snapTexture.texture = captureTex;

            WJUtils.UmengEvent("useCamera");
        }

        private void OnClosePage()
        {
            // The close button pulses to 0.8 scale and back over two 0.1 s loops. The background
            // then shrinks to zero over 0.5 s. The mask is hidden, the screenshot released and the
            // page closed only when that shrink finishes.
            closeBtn.transform.DOScale(closeBtn.transform.localScale * 0.8f, 0.1f).SetLoops(2, LoopType.Yoyo).OnComplete(()=>{
                DOTween.To(() => snapBG.localScale, (scale) => { snapBG.localScale = scale; }, Vector3.zero, 0.5f).SetEase(Ease.InBack).OnComplete(()=>{
                    mask.SetActive(false);
                    WJUtils.ReleaseLastScreenshot();
                    MonoSingleton<PageManager>.Instance.ClosePage<SnapshotUI>(null);
                });
            });
        }

        private void OnClickEmail()
        {
            WJUtils.SendEMail("feedback@studio.example|Feedback about Princess Libby's Royal Ball – Crush with Lovely Prince!(Android) V" + WJUtils.GetThisAppVerName());
        }
        private void OnClickShare()
        {
            // Saves the screenshot taken in DoSnapShot and shares the returned file path.
            string path = WJUtils.SaveLastScreenshot(false);
            WJUtils.SharePhoto(path, string.Empty, "YOUR_FACEBOOK_APP_ID");
           
        }
        private void OnClickShow()
        {
        }
        private void OnClickPhoto()
        {
            
             WJUtils.SaveLastScreenshotToSystemAlbum("Princess Libby's Royal Ball – Crush with Lovely Prince");
            
            
        }


    }
}
