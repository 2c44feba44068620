/*
 * Shows a generic two-button message popup whose text comes from a caller-supplied string key.
 * CreateDialog adds the component to a freshly instantiated prefab, stores the key and callbacks,
 * and calls Show. SuperAwake then finds the buttons, and SuperStart fills the text. Either button
 * disables raycasts on both buttons, runs its own callback, then hides the dialog.
 */
using UnityEngine;
using UnityEngine.UI;
using TORVILOR;

namespace TORVILOR
{
public class HintDialog : PopupBoxBase
{
    protected PBase mCurScene;

    protected string mTextKey;

    protected Button mOkBtn;
    protected Button mCloseBtn;
    protected Text mDetailsText;

    protected ED_Void OnClickOkBtnCallBack;
    protected ED_Void OnclickCloseBtnCallBack;

    public static HintDialog CreateDialog(PBase curScene, GameObject parent, string textKey, ED_Void _okCallback = null, ED_Void _closeCallback =null)
    {     
        HintDialog dialog;
        GameObject goItem = WJUtils.InstantiatePrefab("UI/Prefabs/HintDialog", parent);
        // mTextKey is assigned after AddComponent, so SetText reads it in SuperStart rather than
        // during the awake setup.
        dialog = goItem.AddComponent<HintDialog>();
             
        dialog.mCurScene = curScene;
        dialog.mTextKey = textKey;
        dialog.OnClickOkBtnCallBack = _okCallback;
        dialog.OnclickCloseBtnCallBack = _closeCallback;
        dialog.Show();
        return dialog;
        
    }
    protected override void SuperAwake()
    {
        base.SuperAwake();
        Initialize();
    }
    protected override void SuperStart()
    {
        base.SuperStart();
        SetText();
    }

    protected void Initialize()
    {
        mDetailsText = WJUtils.FindComponent<Text>(gameObject, "text");
        mOkBtn = WJUtils.FindComponent<Button>(gameObject, "board_ok");
        mCloseBtn = WJUtils.FindComponent<Button>(gameObject, "board_close");
        mOkBtn.onClick.AddListener(OnClickOkButton);
        mCloseBtn.onClick.AddListener(OnClickCloseButton);
    }

    protected void SetText()
    {
        mDetailsText.text = StringsTemplate.Tem(mTextKey).text;
    }

    protected void OnClickOkButton()
    {
        Common.PlaySoundEffect("general:004");
        // Both buttons stop receiving raycasts, so neither can be tapped again while the dialog
        // hides.
        mOkBtn.GetComponent<Image>().raycastTarget = false;
        mCloseBtn.GetComponent<Image>().raycastTarget = false;
        // The callback runs before Hide is called, while the dialog is still on screen.
        if (OnClickOkBtnCallBack!=null)
        {
            OnClickOkBtnCallBack();
        }

        Hide(null);
    }
    protected void OnClickCloseButton()
    {
        Common.PlaySoundEffect("general:004");
        mOkBtn.GetComponent<Image>().raycastTarget = false;
        mCloseBtn.GetComponent<Image>().raycastTarget = false;
        if (OnclickCloseBtnCallBack != null)
        {
            OnclickCloseBtnCallBack();
        }

        Hide(null);
    }
}
}
