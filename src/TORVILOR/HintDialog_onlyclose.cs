/*
 * A single-button message popup. A caller-supplied string key sets the text, and the one
 * "board_ok" button plays a sound, stops taking raycasts, runs the optional callback and hides the
 * dialog.
 */
using UnityEngine;
using UnityEngine.UI;
using TORVILOR;

namespace TORVILOR
{
public class HintDialog_onlyclose : PopupBoxBase
{
    protected PBase mCurScene;
    protected string mTextKey;

    protected Button mOkBtn;
    protected Text mDetailsText;

    protected ED_Void OnClickOkBtnCallBack;

    public static HintDialog_onlyclose CreateDialog(PBase curScene, GameObject parent, string textKey, ED_Void callback= null)
    {
        HintDialog_onlyclose dialog;
        GameObject goItem = WJUtils.InstantiatePrefab("UI/Prefabs/HintDialog_onlyclose", parent);
        // The component is added at runtime and mTextKey is set after that, so SetText runs in
        // SuperStart, when the key is already assigned.
        dialog = goItem.AddComponent<HintDialog_onlyclose>();

        dialog.mCurScene = curScene;
        dialog.mTextKey = textKey;
        dialog.OnClickOkBtnCallBack = callback;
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
        mOkBtn.onClick.AddListener(OnClickOkButton);
    }

    protected void SetText()
    {
        mDetailsText.text = StringsTemplate.Tem(mTextKey).text;
    }

    protected void OnClickOkButton()
    {
        Common.PlaySoundEffect("general:004");
        // Switching off raycasts on the button keeps a second tap from running the callback twice
        // during the hide.
        mOkBtn.GetComponent<Image>().raycastTarget = false;
        if (OnClickOkBtnCallBack!=null)
        {
            OnClickOkBtnCallBack();
        }
        Hide(null);
    }
}
}
