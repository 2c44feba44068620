/*
 * Shows a purchase-reminder popup from a prefab that already carries this component, lights up to
 * three heart icons from the saved heart count, and offers OK, close and store buttons. Every
 * button plays the same sound and turns off raycasts on all three buttons before hiding, so a
 * second tap during the hide does nothing. OK runs its callback before hiding, close runs its
 * callback after the hide finishes, and the store button opens the main store after the hide.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TORVILOR;
/// <summary>
/// 弹窗提醒购买
/// </summary>
public class HintDialog_Store : PopupBoxBase
{
    protected PBase mCurScene;

    protected Button mOkBtn;
    protected Button mCloseBtn;
    protected Button mStoreBtn;

    protected Text mDetailsText;

    protected ED_Void OnClickOkBtnCallBack;
    protected ED_Void OnclickCloseBtnCallBack;

    public static HintDialog_Store CreateDialog(PBase curScene, GameObject parent, ED_Void _okCallback = null, ED_Void _closeCallback = null)
    {
        HintDialog_Store dialog;
        GameObject goItem = WJUtils.InstantiatePrefab("UI/Prefabs/HintDialog_ayr_2", parent);
        // GetComponent is used rather than AddComponent, so the prefab must already contain a
        // HintDialog_Store component.
        dialog = goItem.GetComponent<HintDialog_Store>();

        dialog.mCurScene = curScene;
        dialog.OnClickOkBtnCallBack = _okCallback;
        dialog.OnclickCloseBtnCallBack = _closeCallback;
        return dialog;
    }
    #region 初始化部分
    protected override void SuperAwake()
    {
        base.SuperAwake();
        Initialize();
        InitHeart();

        Show(()=> { });
    }

    protected override void SuperStart()
    {
        base.SuperStart();
        SetText();
    }
    protected override void SuperDestroy()
    {
        base.SuperDestroy();
        // Drops the callbacks on destroy so the dialog keeps no references to the caller's
        // delegates.
        OnClickOkBtnCallBack = null;
        OnclickCloseBtnCallBack = null;
    }
    protected void Initialize()
    {
        mDetailsText = WJUtils.FindComponent<Text>(gameObject, "text");
        mOkBtn = WJUtils.FindComponent<Button>(gameObject, "board_ok");
        mCloseBtn = WJUtils.FindComponent<Button>(gameObject, "board_close");
        mStoreBtn = WJUtils.FindComponent<Button>(gameObject, "board_store");
        mOkBtn.onClick.AddListener(OnClickOkButton);
        mCloseBtn.onClick.AddListener(OnClickCloseButton);
        mStoreBtn.onClick.AddListener(OnClickStoreButton);
        Common.ShowParticles("Particles/general/gfx02_store", mStoreBtn.gameObject, -1, false);
    }

    protected void InitHeart()
    {
        List<GameObject> heards = new List<GameObject>();
        // Looks up board_heart_01 to board_heart_03. Missing children are skipped, so the list can
        // hold fewer than three.
        for (int i = 1; i < 4; i++)
        {
            GameObject heart = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "board_heart_0" + i);
            if (heart)
            {
                heards.Add(heart);
            }  
        }

        int temNumber = GameProgressData.Instance.GetHeart();
        // Clamped to 0..3. For example, a count of 5 lights all three hearts, while 0 or a
        // negative count returns without activating any.
        temNumber= Mathf.Clamp(temNumber, 0, 3);
        if (temNumber < 1)
        {
            return;
        }
        else
        {
            // The list is indexed by position, so lighting n hearts needs the first n heart
            // objects to exist in the prefab.
            for (int i = 0; i < temNumber; i++)
            {
                heards[i].SetActive(true);
            }
        }
    }
    #endregion
    protected void SetText()
    {
  
        // The text comes from the fixed key "tips_002"; callers cannot supply a key.
        mDetailsText.text = StringsTemplate.Tem("tips_002").text;
    }

    protected void OnClickOkButton()
    {
        Common.PlaySoundEffect("general:004");
        SetEnable(false);
       
        if (OnClickOkBtnCallBack != null)
        {
            OnClickOkBtnCallBack();
        }

        Hide(null);
    }
    protected void OnClickCloseButton()
    {
        Common.PlaySoundEffect("general:004");
        SetEnable(false);

        // The close callback waits for the hide to finish, unlike OK, whose callback runs before
        // Hide starts.
        Hide(()=> {
            if (OnclickCloseBtnCallBack != null)
            {
                OnclickCloseBtnCallBack();
            }
        });

    }

    protected void OnClickStoreButton()
    {
        Common.PlaySoundEffect("general:004");
        SetEnable(false);
    
        Hide(() =>
        {
            // The main store opens only after this dialog has finished hiding.
            Store.ShowMainStore(string.Empty, "Date");
        });
    }

    protected  void SetEnable(bool isEnable)
    {
        // Blocks clicks by turning off raycast hits on each button's Image. The Button components
        // themselves stay enabled.
        mOkBtn.GetComponent<Image>().raycastTarget = isEnable;
        mCloseBtn.GetComponent<Image>().raycastTarget = isEnable;
        mStoreBtn.GetComponent<Image>().raycastTarget = isEnable;
    }
}
