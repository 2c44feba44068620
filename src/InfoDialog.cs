/*
 * Runs the info popup. ShowDialog puts it under UI Root and plays the opening timeline. SuperAwake
 * picks the title and like-button art by the language setting, then sends every child of the
 * timeline object whose name starts with "button" to OnButtonClick. OnButtonClick dispatches on
 * the button's name to close, like, contact, rate or the gift-code flow. Redeeming a gift code
 * grants the full purchase and removes ads. A PlayerPrefs flag records the redemption, and that
 * flag decides which of two gift-button objects is shown.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Playables;
using TORVILOR;
public class InfoDialog : PopupBoxBase
{
	public TimelineManager mTimeLineManager;
	protected Button buttonClose;
    protected GameObject buttonParent;
    //TImeLine部分
    protected PlayableDirector mPlayableDirector;
    protected Image mTittleEng;
    protected Image mTittleCn;
	public static void ShowDialog()
	{
		GameObject dialog = WJUtils.InstantiatePrefab ("UI/Prefabs/InfoDialog", GameObject.Find ("UI Root"));
        // z is set to -10 so the dialog is drawn in front of other UI under the same root.
        dialog.transform.localPosition = new Vector3 (0, 0, -10);
        dialog.GetComponent<InfoDialog> ().TimeLineShow (dialog.GetComponent<InfoDialog> ().mTimeLineManager,
                                                      "infoframe_timeline_openTimeline",
                                                      null,
                                                      DirectorWrapMode.None);
	}
	protected override void SuperAwake ()
	{
		base.SuperAwake ();
        mPlayableDirector = WJUtils.FindComponent<PlayableDirector>(this.gameObject, "infoframe_timeline");
        mTimeLineManager = mPlayableDirector.GetComponent<TimelineManager>();
        mTittleEng = WJUtils.FindComponent<Image>(this.gameObject, "info-Title-Eng");
        mTittleCn = WJUtils.FindComponent<Image>(this.gameObject, "info-Title-Ch");
        // The language enum is compared by its lowercased name, so only the value named Chinese
        // selects the Chinese art.
        if (IScriptableObjectReader<SettingReader, SettingAsset>.ScriptableObject.Language.ToString().ToLower() == "chinese")
        {
            mTittleEng.gameObject.SetActive(false);
            mTittleCn.gameObject.SetActive(true);

            Button likeUs = WJUtils.FindComponent<Button>(this.gameObject, "buttonlikeUs");
            WJUtils.FindGameObjectByNameInAllChildren(likeUs.gameObject, "info-LikeUs-Ch").SetActive(true);
            WJUtils.FindGameObjectByNameInAllChildren(likeUs.gameObject, "likeUs").SetActive(false);
        }
        else
        {
            Button likeUs = WJUtils.FindComponent<Button>(this.gameObject, "buttonlikeUs");
            WJUtils.FindGameObjectByNameInAllChildren(likeUs.gameObject, "info-LikeUs-Ch").SetActive(false);
            WJUtils.FindGameObjectByNameInAllChildren(likeUs.gameObject, "likeUs").SetActive(true);
            mTittleEng.gameObject.SetActive(true);
            mTittleCn.gameObject.SetActive(false);
        }
        // Only direct children of the timeline object are scanned. Buttons nested deeper are not
        // wired.
        buttonParent = mPlayableDirector.gameObject;
        for (int i = 0; i < buttonParent.transform.childCount; i++)
        {
            if (buttonParent.transform.GetChild(i).name.StartsWith("button"))
            {
                Debug.Log("<color=red> buttonParent.transform.GetChild(i).name      </color>"+ buttonParent.transform.GetChild(i).name);
                // button is declared inside the loop, so each listener captures its own Button
                // rather than the last one in the loop.
                var button = buttonParent.transform.GetChild(i).GetComponent<Button>();
                button.onClick.AddListener(() =>
                {
                    this.OnButtonClick(button);
                });
            }
            
        }
        // The flag is read once at setup. After a redemption, the success delegate swaps the two
        // objects itself.
        if(IsGotHuaWeiGift())
        {
            WJUtils.FindGameObjectByNameInAllChildren(this.gameObject, "button_huawei01").gameObject.SetActive(false);
            WJUtils.FindGameObjectByNameInAllChildren(this.gameObject, "button_huawei02").gameObject.SetActive(true);

        }
        else
        {
            WJUtils.FindGameObjectByNameInAllChildren(this.gameObject, "button_huawei01").gameObject.SetActive(true);
            WJUtils.FindGameObjectByNameInAllChildren(this.gameObject, "button_huawei02").gameObject.SetActive(false);

        }
		
        
	}

	protected override void SuperStart ()
	{
		base.SuperStart ();
        
    }

    protected void OnClickMask()
    {
       
        TimeLineHide(mTimeLineManager,
                   "infoframe_timeline_closeTimeline",
                   null,
                   DirectorWrapMode.None,
                   true);

    }
    public void OnButtonClick(Button curButton)
    {
        
        string clickButton = curButton.name;
      
        // Dispatch is by exact GameObject name, so renaming a button in the prefab silently
        // disconnects it.
        if (clickButton == "buttonclose")
        {
            // With raycasts off, the close button cannot receive further taps while the closing
            // timeline plays.
            curButton.GetComponent<Image>().raycastTarget = false;
            TimeLineHide(mTimeLineManager,
               "infoframe_timeline_closeTimeline",
               null,
               DirectorWrapMode.None,
               true);

        }
        //点赞
        else if (clickButton == "buttonlikeUs")
        {
            Common.PlaySoundEffect("general:004");
            WJUtils.OpenURL("http://www.facebook.com/ExampleGamesStudio");

        }
        //联系方式
        else if (clickButton == "buttonContactUs")
        {
            Common.PlaySoundEffect("general:004");

           // Recipient and subject travel as one string split by '|', and the app version name is
           // appended to the subject.
           WJUtils.SendEMail("contact@studio.example"
                                                   + "|Feedback about Princess Libby's Royal Ball – Crush with Lovely Prince!(Android) V"
                                                   + WJUtils.GetThisAppVerName());
        }
        //评分
        else if (clickButton == "buttonrateUs")
        {
            Common.PlaySoundEffect("general:004");
            WJUtils.PromptForRating(string.Empty, "If you like this game please rate it to keep free updates coming. Thanks!", "https://play.google.com/store/apps/details?id=com.example.libbyromanticnight");
        }
        //华为的礼品码
        else if(clickButton == "buttonhuawei")
        {
            Common.PlaySoundEffect("general:004");
            // The delegate is set before the gift-code entry opens, so it is ready when a code
            // succeeds. It clears itself at the end, so one registration grants the purchase at
            // most once.
            WJUtils.OnHuaWeiGiftCodeSuccessed = new WJUtils.HuaWeiGiftCodeDelegate(() => {
                // Marks the "GetAll" store item as purchased and turns off ads. Store listeners
                // are then notified so other screens, such as GiftFly and HeartContainer, can see
                // the new state.
                WJUtils.SetInAppPurchased(StoreTemplate.Tem("GetAll").IapId, true);
                WJUtils.SetAdsRemoved(true);
                WJUtils.RemoveAds();
                Store.NotifyPurchasedCallback();
                SetGotHuaWeiGift();

                WJUtils.FindComponent<Button>(this.gameObject, "buttonhuawei").enabled = false;
                WJUtils.FindGameObjectByNameInAllChildren(this.gameObject, "button_huawei01").gameObject.SetActive(false);
                WJUtils.FindGameObjectByNameInAllChildren(this.gameObject, "button_huawei02").gameObject.SetActive(true);
                WJUtils.OnHuaWeiGiftCodeSuccessed = null;
            });
            WJUtils.OpenHuaWeiGiftCode();
        }
    }
    protected bool IsGotHuaWeiGift()
    {
        // A missing key reads as 0, meaning no gift has been redeemed yet.
        return PlayerPrefs.GetInt("IsGotHuaWeiGift", 0) == 1;
    }
    protected void SetGotHuaWeiGift()
    {
        PlayerPrefs.SetInt("IsGotHuaWeiGift", 1);
        // Save writes the flag to disk at once rather than waiting for the application to quit.
        PlayerPrefs.Save();
    }
}
