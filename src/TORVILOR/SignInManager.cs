/*
 * Shows and manages the daily sign-in popup. ShowSign checks the stored sign-in date and count,
 * and either reports straight away through the close callback or builds the popup under "UI Root".
 * Show and Hide pair up so that ads the popup hid are restored on close. The date is written by
 * SetSignInSitem and read back by IsSigned.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;


namespace TORVILOR{
public class SignInManager : MonoBehaviour
{


	public delegate void OnCloseSignIn();
	public OnCloseSignIn onCloseSignIn;

	public List<SignInItem> mSignInList = new List<SignInItem>();

	protected GameObject mSignScene;

	protected GameObject mTitleCn;
	protected GameObject mTitleEng;

	public GameObject mCanvasReward;

	public PBase mPBase;
	public static SignInItem mGiftSignInItem;
	
	public static bool isShowSignin;


	protected void Awake()
	{
		Initialize();
	}

	protected void Start()
	{
		
	}

	protected void OnDestroy()
	{
	}

	protected void Initialize()
	{
		// Requires an object named "PBase" that has a PBase component in the scene.
		mPBase = GameObject.Find("PBase").GetComponent<PBase>();

		mSignScene = WJUtils.FindGameObjectByName(gameObject, "SignInScene");

		mTitleCn = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "p023_title_ch");
		mTitleEng = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "p023_title_eng");
		//签到领取大奖图片
		mCanvasReward = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "canvas_reward");

		//中文
		if (IScriptableObjectReader<SettingReader, SettingAsset>.ScriptableObject.Language.ToString().ToLower() == "chinese")
		{
			mTitleCn.gameObject.SetActive(true);
			mTitleEng.gameObject.SetActive(false);
		}
		else
		{
			mTitleCn.gameObject.SetActive(false);
			mTitleEng.gameObject.SetActive(true);
		}
	}

	protected static int JudgeSignDay()
	{
		return MonoSingleton<GameProgressData>.Instance.GetSignInCount();
	}
	
	/// <summary>签到界面</summary>
	/// <returns>The sign.</returns>
	public static SignInManager ShowSign(OnCloseSignIn onCloseSignIn = null)
	{
		Debug.Log(" IsSigned()  $$$$$$$$$$$$$$$$   " + IsSigned());
		// After seven sign-ins, or once today is already signed, no popup is built, the callback
		// runs immediately and null is returned, so callers must accept null.
		if (IsSigned() || JudgeSignDay()>=7)
		{
			isShowSignin = false;
			if (onCloseSignIn != null)
			{
				onCloseSignIn();
			}
			return null;
		}
		else
			isShowSignin = true;
		// AddComponent runs Awake, and with it Initialize, before the callback is assigned and
		// Show is called.
		SignInManager go = WJUtils.InstantiatePrefab("UI/P023/SignIn", GameObject.Find("UI Root")).AddComponent<SignInManager>();
		go.name = "SignIn";
		go.onCloseSignIn = onCloseSignIn;
		go.Show();
		return go;
	}

	public static bool IsSigned()
	{
		//如果今天签了到，直接关闭，否则弹出签到界面
		Debug.Log("<color=red> GameProgressData.Instance.GetSignInTime()   </color>" + MonoSingleton<GameProgressData>.Instance.GetSignInTime());
		// Expects the Year_Month_Day format written by SetSignInSitem, with no zero padding. Only
		// a stored date earlier than today counts as unsigned, so a date later than today also
		// returns true.
		string[] signTime = MonoSingleton<GameProgressData>.Instance.GetSignInTime().Split(new char[] { '_' });
		int year = int.Parse(signTime[0]);
		int month = int.Parse(signTime[1]);
		int day = int.Parse(signTime[2]);
		DateTime signTimeHadSigned = new DateTime(year, month, day);
		if (signTimeHadSigned != DateTime.Today && signTimeHadSigned < DateTime.Today)
		{
			return false;
		}
		else
		{
			return true;
		}
	}

	public void SetSignInSitem()
	{
		System.DateTime now = System.DateTime.Today;//这里是签到的时间-当前天数
		string signInTime = now.Year + "_" + now.Month + "_" + now.Day;
		MonoSingleton<GameProgressData>.Instance.SetSignInTime(signInTime);
	}

	protected bool mHidAds;

	/// <summary>
	/// Records whether it hid the ads so that Hide brings them back only in that case.
	/// </summary>
	public void Show()
	{
		if (WJUtils.IsAdsVisible())
		{
			mHidAds = true;
			WJUtils.HideAds();
		}
	}

	public void Hide()
	{
		gameObject.SetActive(false);
        if (onCloseSignIn != null)
        {
			onCloseSignIn();
        }
        // The ads are restored only if this popup hid them and nothing has shown them again
        // meanwhile.
        if (mHidAds && !WJUtils.IsAdsVisible())
		{
			Common.ShowAdsLastPos();
		}

	}

	public static bool isNeedGiftFlyInMainScene = false;

	/// <summary>
	/// Resets the static flag and the gift item together; they persist across scenes until this is
	/// called.
	/// </summary>
	public static void SetGiftInMainSceneNull()
	{
		isNeedGiftFlyInMainScene = false;
		mGiftSignInItem = null;
	}
}
}
