/*
 * A pop-up page that shows a given texture in a RawImage, with a close button and a button that
 * saves the last screenshot to the device album. Init wires both buttons and looks up the child
 * named SnapshotUI, so it must run before Show, Hide or ShowSnapshot. Closing first notifies
 * OnNotitySnapshotClose and then deactivates that child.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

namespace TORVILOR
{
    public class P001SnapshotUI : APageBase
    {

        public static P001SnapshotUI Current = null;

        #region Fields

        [SerializeField]
        private RawImage snapTexture;
        #endregion

        [SerializeField]
        private Button mCloseBtn;

        [SerializeField]
        private Button mPhotoBtn; 

        #region Components
        [SerializeField]
        private Transform snapBG;
        #endregion

        [SerializeField]
        private GameObject mSnapshotUI;

        public ED_Void OnNotitySnapshotClose;

       private void OnClickPhoto()
       {
             WJUtils.SaveLastScreenshotToSystemAlbum("Princess Libby's Royal Ball – Crush with Lovely Prince");
       } 

       
        #region public method

        public override void Init(params object[] parmas)
        {
            base.Init(parmas);
            pageType = PageType.PopBox;
            mCloseBtn.onClick.AddListener(()=>{
                 OnClosePage();
            });

            mPhotoBtn.onClick.AddListener(()=>{
                 OnClickPhoto();
            });

            // Replaces any serialized reference; Show and Hide toggle this child rather than the
            // page object itself.
            mSnapshotUI = WJUtils.FindGameObjectByName(this.gameObject,"SnapshotUI");

        }

        public override void OpenPage(params object[] parmas)
        {
            base.OpenPage(parmas);
            this.gameObject.name = "P001SnapshotUI";
        }

        public void Show()
        {
            if(!mSnapshotUI.activeSelf)
            {
                mSnapshotUI.SetActive(true);
            }
        }

        public void Hide()
        {
            if(mSnapshotUI.activeSelf)
            {
                mSnapshotUI.SetActive(false);
            }
        }

        private void OnClosePage()
        {
            // Listeners run first, while the panel is still active.
            if(OnNotitySnapshotClose != null)
            {
                OnNotitySnapshotClose();
            }
            Hide();   
        }

        public void ShowSnapshot(Texture2D texture)
        {
            // The texture is set before activation so the panel never appears showing the previous
            // image.
            snapTexture.texture = texture;
            Show();
        }
        #endregion
    }
}
