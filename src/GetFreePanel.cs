/*
 * Runs a popup where the player watches reward videos until a stored counter reaches the
 * template's GetfreeTimes, then claims a lasting unlock for the template's key. Popup instantiates
 * the prefab, attaches this component and sets Template in the same call, before Start runs,
 * because Start reads Template.key. Start wires the buttons and refreshes the display every
 * second. The reward-video callback bumps a counter kept in PlayerPrefs. Claiming subtracts the
 * requirement and writes the VIDEO_<key>_GetFree flag that IsUnlock reads.
 */
using DG.Tweening;
using TORVILOR;
using UnityEngine;
using UnityEngine.UI;

public class GetFreePanel : PopupBoxBase
{
	protected Button mCloseBtn;

	protected GameObject mConnectSpr;

	protected Button mGetBtn;

	protected Button mWatchBtn;

	protected Text mScheduleLab;

	protected Image mScheduleSpr;

	public VideoGetFreeTemplate Template;

	private const string get_free_key = "_getfreepanel_";

	public static event ED_Void OnGetFreeCallback;

	public static void Popup(string lockKey)
	{
		GetFreePanel getFreePanel = WJUtils.InstantiatePrefab("UI/Prefabs/GetFreePanel", GameObject.Find("UI Root")).AddComponent<GetFreePanel>();
		getFreePanel.Template = VideoGetFreeTemplate.Tem(lockKey);
		getFreePanel.Show(0f, null, PopupBoxBase.PopupMode.ScaleOutback);
	}

	private void Start()
	{
		mConnectSpr = WJUtils.FindGameObjectByNameInAllChildren(base.gameObject, "button_connect");
		mCloseBtn = WJUtils.FindComponent<Button>(base.gameObject, "board_close");
		mCloseBtn.onClick.AddListener(OnClickClose);
		mGetBtn = WJUtils.FindComponent<Button>(base.gameObject, "button_get");
		mGetBtn.onClick.AddListener(OnClickGet);
		mWatchBtn = WJUtils.FindComponent<Button>(base.gameObject, "button_watch");
		mWatchBtn.onClick.AddListener(OnClickWatch);
		mScheduleLab = WJUtils.FindComponent<Text>(base.gameObject, "text");
		mScheduleSpr = WJUtils.FindComponent<Image>(base.gameObject, "program_self");
		// Key P015 gets the name_008 title; every other key gets name_007.
		WJUtils.FindComponent<Text>(base.gameObject, "GetFreePanel_name").text = StringsTemplate.Tem((!(Template.key == "P015")) ? "name_007" : "name_008").text;
		OnRefreshUI();
		// Cancelling first keeps a single repeating refresh running.
		CancelInvoke("OnRefreshUI");
		InvokeRepeating("OnRefreshUI", 1f, 1f);
		WJUtils.OnGetFreeRewardVideoCallback += OnNotityGetFree;
	}

	private void OnDestroy()
	{
		// Decrements the shared popup count only when mIsShowed is set, and unsubscribes so the
		// static callback no longer reaches this destroyed panel.
		if (mIsShowed)
		{
			PopupBoxBase.PopupCount--;
		}
		WJUtils.OnGetFreeRewardVideoCallback -= OnNotityGetFree;
	}

	private void OnNotityGetFree(string getFreeLockKey, int rewarded)
	{
		// Counts a view only for this panel's lock key and only when WJUtils reports it unlocked;
		// the refresh is then restarted, since OnClickWatch stopped it.
		if ("_getfreepanel_" == getFreeLockKey && WJUtils.IsGetFreeUnlocked(getFreeLockKey))
		{
			AddVideoTime();
		}
		OnRefreshUI();
		CancelInvoke("OnRefreshUI");
		InvokeRepeating("OnRefreshUI", 1f, 1f);
	}

	private void OnRefreshUI()
	{
		int num = GetVideoTimes();
		int getfreeTimes = Template.GetfreeTimes;
		// Example: 1 of 3 videos gives a fill target of 0.333 and the label 1/3; killing by the
		// image id stops the previous tween, so the per-second calls don't stack.
		float b = (float)num / (float)getfreeTimes;
		DOTween.Kill(mScheduleSpr);
		DOTween.To(() => mScheduleSpr.fillAmount, delegate(float f)
		{
			mScheduleSpr.fillAmount = f;
		}, b, 0.3f).SetId(mScheduleSpr).SetEase(Ease.Linear);
		// The counter can exceed the requirement, so the label is capped: 5 watched of 3 shows
		// 3/3.
		num = Mathf.Min(num, getfreeTimes);
		mScheduleLab.text = num + "/" + getfreeTimes;
		if (num >= getfreeTimes)
		{
			mConnectSpr.gameObject.SetActive(false);
			mWatchBtn.gameObject.SetActive(false);
			mGetBtn.gameObject.SetActive(true);
		}
		else if (WJUtils.IsGetFreeRewardVideoReady(false, string.Empty))
		{
			mConnectSpr.gameObject.SetActive(false);
			mGetBtn.gameObject.SetActive(false);
			mWatchBtn.gameObject.SetActive(true);
		}
		else
		{
			mWatchBtn.gameObject.SetActive(false);
			mGetBtn.gameObject.SetActive(false);
			mConnectSpr.gameObject.SetActive(true);
		}
	}

	private void OnClickClose()
	{
		mCloseBtn.interactable = false;
		Hide(null, true);
	}

	private void OnClickWatch()
	{
		CancelInvoke("OnRefreshUI");
		WJUtils.PlayGetFreeRewardVideo("_getfreepanel_", isMustPlay: true);
	}

	private void OnClickGet()
	{
		mGetBtn.interactable = false;
		// Disabling the raycaster blocks further clicks while the panel hides, so the reward can't
		// be claimed twice.
		base.gameObject.GetComponent<GraphicRaycaster>().enabled = false;
		GetUnlock();
		CancelInvoke("OnRefreshUI");
		OnClickClose();
		Common.ShowParticles("Particles/p022_Store/gfx179_buyitems", GameObject.Find("UI Root"), 2f, false);
		Common.PlaySoundEffect("022:001");
		Common.PlaySoundEffect("libbyvo:017");
		if (GetFreePanel.OnGetFreeCallback != null)
		{
			GetFreePanel.OnGetFreeCallback();
		}
	}

	private int GetVideoTimes()
	{
		return PlayerPrefs.GetInt("GETFREE_VIDEO_TIMES", 0);
	}

	private void AddVideoTime()
	{
		PlayerPrefs.SetInt("GETFREE_VIDEO_TIMES", GetVideoTimes() + 1);
		PlayerPrefs.Save();
	}

	private void GetUnlock()
	{
		// Leftover views carry over: 5 watched minus 3 required leaves 2, and the counter is
		// shared by every key.
		PlayerPrefs.SetInt("GETFREE_VIDEO_TIMES", Mathf.Max(0, GetVideoTimes() - Template.GetfreeTimes));
		PlayerPrefs.SetInt("VIDEO_" + Template.key + "_GetFree", 1);
		PlayerPrefs.Save();
	}

	public static bool IsUnlock(string key)
	{
		// While video get-free is disabled, this returns false whatever flag is stored.
		if (!Common.IsEnableVideoGetFree())
		{
			return false;
		}
		return PlayerPrefs.GetInt("VIDEO_" + key + "_GetFree", 0) == 1;
	}
}
