/*
 * A two-button message popup built from the "HintDialog_ayr" prefab. The text comes from a
 * caller-supplied key, and OK and close each take an optional callback. Both handlers first turn
 * off raycasts on both buttons, then play a sound, run their callback and hide the dialog.
 */
using UnityEngine;
using UnityEngine.UI;
using TORVILOR;

namespace TORVILOR
{
public class HintDialog_ayr : PopupBoxBase
{
    protected PBase mCurScene;
    protected string mTextKey;

    protected Button mOkBtn;
    protected Button mCloseBtn;
    protected Text mDetailsText;

    protected ED_Void OnClickOkBtnCallBack;
    protected ED_Void OnclickCloseBtnCallBack;

    public static HintDialog_ayr CreateDialog(PBase curScene, GameObject parent, string textKey, ED_Void _okCallback = null, ED_Void _closeCallback = null)
    {
        HintDialog_ayr dialog;
        GameObject goItem = WJUtils.InstantiatePrefab("UI/Prefabs/HintDialog_ayr", parent);
        // The component is added at runtime. mTextKey and the callbacks are set afterwards and
        // first read in SuperStart and the click handlers.
        dialog = goItem.AddComponent<HintDialog_ayr>();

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
        // Disabling both buttons first means neither can fire again while the dialog is hiding.
        mOkBtn.GetComponent<Image>().raycastTarget = false;
        mCloseBtn.GetComponent<Image>().raycastTarget = false;
        Common.PlaySoundEffect("general:004");
        if (OnClickOkBtnCallBack != null)
        {
            OnClickOkBtnCallBack();
        }

        Hide(null);
    }
    protected void OnClickCloseButton()
    {
        mOkBtn.GetComponent<Image>().raycastTarget = false;
        mCloseBtn.GetComponent<Image>().raycastTarget = false;
        Common.PlaySoundEffect("");
        // The close callback, like OK's, runs before Hide starts.
        if (OnclickCloseBtnCallBack != null)
        {
            OnclickCloseBtnCallBack();
        }

        Hide(null);
    }
}
}
