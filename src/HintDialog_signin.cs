/*
 * Shows a sign-in reward popup. The reward icon comes from the given item's template and the text
 * from a fixed string key. OK runs the callback before hiding.
 */
using UnityEngine;
using UnityEngine.UI;
using TORVILOR;
/// <summary>
/// 签到面板
/// </summary>
public class HintDialog_signin : PopupBoxBase
{
    protected PBase mCurScene;
    protected string mTextKey;

    protected Button mOkBtn;
    protected Text mDetailsText;

    protected Image mIcon;

    protected SignInItem mItem;
    protected ED_Void OnClickOkBtnCallBack;

    public static HintDialog_signin CreateDialog(PBase curScene, GameObject parent, SignInItem item,  ED_Void callback = null)
    {
        HintDialog_signin dialog;
        GameObject goItem = WJUtils.InstantiatePrefab("UI/Prefabs/HintDialog_signin", parent);
        // The component is added at runtime and mItem is set only after AddComponent returns. That
        // is why Initialize, which reads mItem, runs in SuperStart instead of SuperAwake.
        dialog = goItem.AddComponent<HintDialog_signin>();

        dialog.mCurScene = curScene;
        dialog.mItem = item;
        dialog.OnClickOkBtnCallBack = callback;
        dialog.Show();
        return dialog;
    }

    protected override void SuperAwake()
    {
        base.SuperAwake();
    }

    protected override void SuperStart()
    {
        base.SuperStart();
        Initialize();
        SetText();
    }

    protected void Initialize()
    {
        mDetailsText = WJUtils.FindComponent<Text>(gameObject, "text");
        mOkBtn = WJUtils.FindComponent<Button>(gameObject, "board_ok");
        mOkBtn.onClick.AddListener(OnClickOkButton);
        mIcon= WJUtils.FindComponent<Image>(gameObject, "icon_reward"); ;
        // Finds the sprite by the template's RewardIcon name in the "General" atlas. SetNativeSize
        // then resizes the Image to match that sprite.
        mIcon.sprite = GameUtils.GetAtlasByType("General").GetSprite(mItem.signInTemplate.RewardIcon);
        mIcon.SetNativeSize();
    }

    protected void SetText()
    {
        mDetailsText.text = StringsTemplate.Tem("infor_015").text;
    }

    protected void OnClickOkButton()
    {
        Common.PlaySoundEffect("general:004");
        if (OnClickOkBtnCallBack != null)
        {
            OnClickOkBtnCallBack();
        }
        Hide(null);
      
    }
}
