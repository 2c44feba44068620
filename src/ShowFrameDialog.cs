/*
 * A popup that offers to go to the show. The closing button only hides it. The go button hides it
 * and hands the caller's OnClickOk callback to Hide. Opening it also tells GameProgressData not to
 * pop this dialog again.
 */
using UnityEngine;
using UnityEngine.UI;
using TORVILOR;
public class ShowFrameDialog : PopupBoxBase
{
    protected Button mCloseBtn;
    protected Button mGotoShowBtn;

    public ED_Void OnClickOk;



    public static ShowFrameDialog ShowDialog(ED_Void clickOkCallback)
    {
        GameObject go = WJUtils.InstantiatePrefab("UI/Prefabs/ShowFrame", GameObject.Find("UI Root"));
        // The component is added at runtime, so the ShowFrame prefab itself does not carry
        // ShowFrameDialog.
        ShowFrameDialog showFrameDialog = go.AddComponent<ShowFrameDialog>();
        showFrameDialog.OnClickOk = clickOkCallback;
 
        showFrameDialog.Show(null, PopupMode.ScaleOutbackWithAlpha);

        return showFrameDialog;
    }

    protected override void SuperAwake()
    {
        base.SuperAwake();


    }


    protected override void SuperStart()
    {
        base.SuperStart();
        // Buttons are looked up in SuperStart rather than SuperAwake. They are therefore wired
        // only once the popup has started.
        mCloseBtn = WJUtils.FindComponent<Button>(this.gameObject, "show_closebut");
        mGotoShowBtn = WJUtils.FindComponent<Button>(this.gameObject, "show_nowgobut");

        mCloseBtn.onClick.AddListener(OnClickCloseBtn);
        mGotoShowBtn.onClick.AddListener(OnClickOnBtn);

        // This is recorded as soon as the dialog starts, whichever button the player then presses.
        MonoSingleton<GameProgressData>.Instance.CantPopShowDialog();

    }


    protected void OnClickCloseBtn()
    {
        Common.PlaySoundEffect("general:004");
        Hide(null);
    }

    protected void OnClickOnBtn()
    {
        Common.PlaySoundEffect("general:004");
        // The callback is passed to Hide instead of being called here, and it is skipped when the
        // caller gave null.
        Hide(new ED_Void(
        () => {
            if (OnClickOk != null)
            {
                OnClickOk();
           }
        }));

    }

}
