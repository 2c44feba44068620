/*
 * Serves as the base for every page scene: one subclass per page supplies its number through
 * GetPageNum, and the base sets up the shared UI (snapshot, watermark), subscribes to store and ad
 * events, starts the page's music and shows ads once the loading scene has finished. Unity's
 * Awake, Start, Update and OnDestroy are private and forward to the virtual Super* methods, so
 * subclasses extend those and call the base versions to keep the subscriptions and cleanup. Scene
 * changes all go through GotoScene. The three static scene lists persist across pages and act as
 * rotating queues for RandomGotoScene and SpacGotoScnen.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections.Generic;
using System;
using TORVILOR;

public abstract class PBase : MonoBehaviour
{
    /// <summary>
    /// Set to true in Awake when the device type matches one of the names in IsIphoneXSeries;
    /// nothing here sets it back to false.
    /// </summary>
    public static bool isIphoneX = false;

    public static string PageName;

	/// <summary>
	/// Queue of the P011–P016 pages that can be entered without a purchase. The head is the next
	/// destination and each visited page is moved to the end; it is static, so the order carries
	/// over between pages.
	/// </summary>
	protected static List<string> nextFreeScene = new List<string>() { };

	/// <summary>
	/// Queue of pages held back until bought. InitNextScene fills it, and RandomGotoScene moves a
	/// page back into nextFreeScene once it is purchased.
	/// </summary>
	protected static List<string> nextPayScene = new List<string>() { };

	/// <summary>
	/// Rotation of P003, P001 and P002 used by SpacGotoScnen.
	/// </summary>
	protected static List<string> spacScene = new List<string>() { };

    protected Common.AdsPosition mAdPos = Common.AdsPosition.Bottom;

	public delegate void ClickGetFree(string getFreeLockKey);

	protected Snapshot mSnapshot;
	protected GameObject mSnapshotWaterMark;
	protected CanvasGroup mEventMask;
	protected GameObject mGameMenu;

	/// <summary>
	/// Selects which queue RandomGotoScene draws from and cycles through 1, 2 and 3. Values 1 and 2
	/// use the free queue and 3 uses the paid queue, so starting at 2 the pattern runs free, paid,
	/// free, free, paid.
	/// </summary>
	private static int randomIndex = 2;
	private bool isFinishLoading;
	public bool IsFinishLoading
	{
		get { return isFinishLoading; }
		set { isFinishLoading = value; }
	}

	protected Camera uiCamera;
	protected Texture2D captureTex;
	protected string texturePath;

	public static string lastNextScene;

	protected abstract PageNumber GetPageNum();

	private void Awake()
	{
        if (IsIphoneXSeries())
        {
            isIphoneX = true;
        }
		// The capture size keeps the screen height and uses a 4:3 width, e.g. a 1080-pixel-high
		// screen gives 1440 × 1080.
		WJUtils.SetCaptureScreenParm (false, new Vector2 ((int)(Screen.height * 1.3333333f), Screen.height));
		// Picks the watermark logo that DoSnapshot stamps onto captures, based on the configured
		// language.
		string lanName = IScriptableObjectReader<SettingReader, SettingAsset>.ScriptableObject.Language.ToString().ToLower();
		if (lanName == "chinese")
			texturePath = "Entities/Decoration/Texture/logo_cn";
		else
			texturePath = "Entities/Decoration/Texture/logo_eng";
		SuperAwake();
	}

	private void Start()
	{
		// The static PageName is overwritten by whichever page started last.
		PageName = QueryCurrentPage();
		InitNextScene();
		SuperStart();
	}

	private void OnDestroy()
	{
		SuperDestroy();
	}

	protected virtual void SuperAwake()
	{   
		GameObject rootUI = GameObject.Find("UI Root");
		if (rootUI)
		{
			UGUITools.SetUI(rootUI);
		}
		else
		{
			Debug.LogError("该场景没有UI Root 需要创建");
		}

        // The snapshot and watermark objects are created under "UI Root", so this needs the lookup
        // above to have found it.
        AutoInitGameMenu();
        AutoInitSnapShot();
		AutoInitSnapShotWatermark();
		AutoInitEventMask();	
		AutoInitTopAnchor();		

		// 支持通用事件监听事件
		WJUtils.OnGetFreeRewardVideoClose += OnNotityGetFree;
		// These handlers are on static events, so they remain attached after the page is gone
		// unless SuperDestroy removes them. Overrides of either method must call the base version.
		TORVILOR.Store.OnStorePurchasedCallback += OnNotityPurchased;
		TORVILOR.Store.OnHide += OnNotityStoreHide;
		WJUtils.onAdsClick += OnClickAds;

        WJUtils.onInterstitialStop += OnNotityInterstitialStop;
    }

	// 当游戏从其他场景加载第一帧时该函数首先会被调用
	protected virtual void SuperStart()
	{
		// Polls every 0.1 s until the loading screen reports it is done. OnIsLoadingCheck then
		// cancels the polling and calls OnFinishLoading exactly once.
		InvokeRepeating("OnIsLoadingCheck", 0.1f, 0.1f);
		// 播放 该场景的 背景音乐
		PlayBackgroundMusic();
	}
	
	protected virtual void OnFinishLoading()
	{	
		IsFinishLoading = true;
		ShowAds();
	}

	protected virtual void SuperUpdate()
	{

	}

	protected virtual void SuperDestroy()
	{
		// The scheduler lists are cleared only when an object named "Scheduler" exists in the
		// scene.
		if (GameObject.Find("Scheduler") != null)
		{
			Scheduler.Instance.scheduleList.Clear();
			Scheduler.Instance.actionList.Clear();
		}

		TORVILOR.Store.OnStorePurchasedCallback -= OnNotityPurchased;
		WJUtils.OnGetFreeRewardVideoClose -= OnNotityGetFree;
		TORVILOR.Store.OnHide -= OnNotityStoreHide;
		WJUtils.onAdsClick -= OnClickAds;
        WJUtils.onInterstitialStop -= OnNotityInterstitialStop;
		GameObject rootUI = GameObject.Find("UI Root");
		if (rootUI != null)
		{
			Destroy(rootUI);
		}
		// Kills every running tween, not only this page's, and stops all 2D sound effects before
		// the next scene begins.
		DOTween.KillAll();
		WJSound2D.StopAllEffect ();
	}

	protected void AutoInitTopAnchor()
	{
	}

	protected void AutoInitEventMask()
	{
	}

	protected virtual void AutoInitGameMenu()
	{
        if (mGameMenu != null)
        {
            Destroy(mGameMenu);
        }
    }

	protected void AutoInitSnapShot()
	{
        if (mSnapshot!=null){
            Destroy(mSnapshot.gameObject);
        }

        // Any earlier snapshot instance is destroyed first, so repeated calls keep a single
        // "Snapshot" under UI Root, and its close event is routed to OnNotifySnapshotClose.
        var go = WJUtils.InstantiatePrefab("UI/Snapshot",GameObject.Find("UI Root"));
        go.name = "Snapshot";
        mSnapshot = go.GetComponent<Snapshot>();
		mSnapshot.OnClickClose += OnSnapshotClickClose;
	}

	protected void AutoInitSnapShotWatermark()
	{
        if (mSnapshotWaterMark != null)
        {
            Destroy(mSnapshotWaterMark.gameObject);
        }

        var snapshotWaterMarkPrefabPath = "UI/SnapshotWaterMark";

        mSnapshotWaterMark = WJUtils.InstantiatePrefab(snapshotWaterMarkPrefabPath, GameObject.Find("UI Root"));
        mSnapshotWaterMark.name = "SnapshotWaterMark";
        // The watermark starts hidden. On P001 its icon image is additionally disabled.
        mSnapshotWaterMark.SetActive(false);

        if (GetPageNum() == PageNumber.P001)
        {
            Image watermarkIcon1 = WJUtils.FindComponent<Image>(mSnapshotWaterMark, "WatermarkIcon");
            watermarkIcon1.enabled = false;
        }	
	}

    /// <summary>
    /// Runs only while the free queue is empty, which in practice means once per session. Range(1,
    /// 7) returns 1–6, and the loop redraws duplicates until all six of P011–P016 are present in
    /// random order. Unpurchased P014 and P015 are then moved to the paid queue.
    /// </summary>
    protected void InitNextScene()
    {
        if (nextFreeScene.Count == 0)
        {
            nextFreeScene.Add("P01" + UnityEngine.Random.Range(1, 7));
            while(nextFreeScene.Count<6)
            {
                var nextScene = "P01" + UnityEngine.Random.Range(1, 7);
                if (!nextFreeScene.Contains(nextScene))
                {
                    nextFreeScene.Add(nextScene);
                }
            }


			if (!Common.IsNailPurchased())
			{
				nextFreeScene.Remove("P014");
				nextPayScene.Add("P014");
			}
			if(!Common.IsSpaPurchased())
			{
				nextFreeScene.Remove("P015");
				nextPayScene.Add("P015");
			}
		}
		if(spacScene.Count == 0)
		{
			spacScene.Add("P003");
			spacScene.Add("P001");
			spacScene.Add("P002");
		}

		DebugScene();
    }

    public void DebugScene()
	{
	}

    void LateUpdate()
	{
		// Escape is ignored while loading. P000 and P021 pass action code 16 to WJUtils, the
		// listed gameplay pages return to P000, and any other page does nothing.
		if (Input.GetKeyUp(KeyCode.Escape) && !LoadingScene.IsLoading)
		{
			switch (GetPageNum())
			{
				case PageNumber.P000:
				case PageNumber.P021:
					WJUtils.CallAction_Void(16, string.Empty);
					break;
				case PageNumber.P001:
				case PageNumber.P002:
				case PageNumber.P003:
				case PageNumber.P011:
				case PageNumber.P012:
				case PageNumber.P013:
				case PageNumber.P014:
				case PageNumber.P015:
				case PageNumber.P016:
					GotoScene("P000","LoadingScene");
					break;

			}
		}
	}
	
	/// <summary>
	/// Invoked by name from SuperStart's InvokeRepeating, so renaming it breaks the call silently.
	/// </summary>
	protected void OnIsLoadingCheck()
	{
		if (LoadingScene.IsLoading == false)
		{
			CancelInvoke("OnIsLoadingCheck");
			OnFinishLoading();
		}
	}
	
	protected void OnClickTakePhoto()
	{
		DoSnapshot();
	}
	
	protected void OnSnapshotClickClose()
	{
		OnNotifySnapshotClose();
	}
	
	protected void OnClickGohome()
	{
		GotoScene("P000","LoadingScene");
	}
	
	/// <summary>
	/// Hides the ads, the "AdsMask" object and UI input before the capture in DoSnapshot.
	/// OnNotifySnapshotAfter restores the mask and input once the capture is shown.
	/// </summary>
	public virtual void OnNotifySnapshotBefore()
	{
		HideAds();
		Common.PlaySoundEffect("general:008");
		 var adsMask = WJUtils.FindGameObjectByNameInAllChildren(GameObject.Find("UI Root"), "AdsMask");
        if (adsMask != null)
        {
            adsMask.SetActive(false);
        }
		SetSceneTouchEnable(false);
	}

	public virtual void OnNotifySnapshotAfter()
	{
		var adsMask = WJUtils.FindGameObjectByNameInAllChildren(GameObject.Find("UI Root"), "AdsMask");
		if (adsMask != null)
		{
			adsMask.SetActive(true);
		}
		SetSceneTouchEnable(true);
	}

	public virtual void OnNotifySnapshotClose()
	{
		// The ads come back for the listed pages. P014 and P015 bring them back only once their
		// content has been bought.
		if (GetPageNum() == PageNumber.P001 || GetPageNum()==PageNumber.P002 || GetPageNum()==PageNumber.P003 || GetPageNum()==PageNumber.P011
			|| GetPageNum()==PageNumber.P012 || GetPageNum()==PageNumber.P013 || GetPageNum()==PageNumber.P016)
		{
			Common.ShowAdsLastPos();
		}
		if (GetPageNum() == PageNumber.P015)
		{
			if (Common.IsSpaPurchased())
			{
				Common.ShowAdsLastPos();
			}
		}
		if (GetPageNum() == PageNumber.P014)
		{
			if (Common.IsNailPurchased())
			{
				Common.ShowAdsLastPos();
			}
		}
		Common.ShowChartBoost(true, false);
	}
	
	// 支持购买成功
	protected virtual void OnNotityPurchased()
	{
	}
	
	// 关闭SplashPanel 或 EmptyAdsPanel 触发该函数
	protected virtual void OnNotityGetFree(string getFreeLockKey, int rewarded)
	{
	}


	protected virtual void OnNotityStoreHide(string _lockKey)
	{
		if (!Common.IsAdsRemoved())
		{
			Common.ShowAdsLastPos();
		}
		
	}

	public string QueryCurrentPage()
	{
		return GetPageNum().ToString();
	}

    public static bool IsIphoneXSeries()
    {
        // Compares against four exact device-type strings, so any other name returns false.
        string deviceTpye = WJUtils.GetDeviceType();
        return deviceTpye == "iPhoneX" || deviceTpye == "iPhoneXS" || deviceTpye == "iPhoneXSMax" || deviceTpye == "iPhoneXR";
    }


    protected  virtual void OnClickAds(int num)
    {
		Debug.Log($"PPFF Umeng: 点击广告: {num}");
        switch (num)
        {
            case 1:
                WJUtils.UmengEvent("clickBanner");
                break;
            case 2:
                WJUtils.UmengEvent("clickInterstitial");
                break;
            case 3:
                WJUtils.UmengEvent("clickVideo");
                break;
            default:
                break;
        }
    }
    protected virtual void OnNotityInterstitialStop()
    {
        WJUtils.UmengEvent("watchInterstitial");
    }



    /// <summary>
    /// Disabling the EventSystem under "UI Root" blocks all UI clicks until it is enabled again.
    /// </summary>
    public void SetSceneTouchEnable(bool enable)
	{
		GameObject objTemp = GameObject.Find("UI Root");
		objTemp.GetComponentInChildren<UnityEngine.EventSystems.EventSystem>().enabled = enable;
	}

	public virtual void DoSnapshot()
	{
		Common.PlaySoundEffect("general:008");
		OnNotifySnapshotBefore();

		//create snapshot texture
		captureTex = WJUtils.CaptureScreenWithWaterMark3DIsCapFullScreen (texturePath, false);

		LBSnapshot.Current.ShowSnapshot(captureTex);
		WJUtils.UmengEvent("takeaphoto", "TakePhoto_");
		OnNotifySnapshotAfter();
	}



	protected Vector3 beginPos = Vector3.zero;

	protected void ShowAds()
	{
		if (GetPageNum() == PageNumber.P001 || GetPageNum() == PageNumber.P002 || GetPageNum() == PageNumber.P003 || GetPageNum() == PageNumber.P011
			|| GetPageNum() == PageNumber.P012 || GetPageNum() == PageNumber.P013 || GetPageNum() == PageNumber.P014
			|| GetPageNum() == PageNumber.P015 || GetPageNum() == PageNumber.P016)
		{
			Common.ShowAds(mAdPos);
		}
	}

	protected void HideAds()
	{
		WJUtils.HideAds();
	}
	[HideInInspector]
	public bool heartEnough;
	
	/// <summary>
	/// Hides the ads, records the current page in lastNextScene and blocks touches, so nothing else
	/// can be pressed during the 1.2 s delay before the loading overlay starts and the actual scene
	/// load is requested.
	/// </summary>
	public virtual void GotoScene(string sceneName, string loadingSceneName="LoadingScene")
	{
        HideAds ();
		lastNextScene = QueryCurrentPage();
        SetSceneTouchEnable(false);

		Schedule.scheduleOnce(this.gameObject, (float a) =>
		{
			Loading.Start(GameObject.Find("UI Root"), delegate
			{
				LoadingScene.GotoScene(sceneName, loadingSceneName, 0.1f);
			});
		}, 1.2f);

    }

    /// <summary>
    /// If the current page is P014 or P015 and it has now been bought, it is moved from the paid
    /// queue to the free queue. The current page is then pushed to the back of the chosen queue so
    /// it is not picked again right away. The head becomes the destination and is rotated to the
    /// end. If the paid queue is empty when its turn comes, randomIndex advances (3 → 4 → 1) and
    /// the call recurses into the free branch.
    /// </summary>
    public void RandomGotoScene()
	{
		if (QueryCurrentPage() == "P014" || QueryCurrentPage() == "P015")
		{
			var current = this.QueryCurrentPage();
			if (Common.IsNailPurchased() && current == "P014")
			{
				current = "P014";
			}
			else if (Common.IsSpaPurchased() && current == "P015")
			{
				current = "P015";
			}
			else
			{
				// A placeholder that no queue contains, so an unpurchased page stays in the paid
				// queue.
				current = " ";
			}

			if (nextPayScene.Contains(current))
			{
				nextPayScene.Remove(current);
				nextFreeScene.Add(current);
			}
		}

        if (randomIndex < 3)
		{
			if (nextFreeScene.Contains(this.QueryCurrentPage()))
			{
				nextFreeScene.Remove(this.QueryCurrentPage());
				nextFreeScene.Add(this.QueryCurrentPage());
			}

            // GotoScene loads later, and the scene name is captured here before the head is
            // rotated below.
            GotoScene(nextFreeScene[0],"LoadingScene");

			var next = nextFreeScene[0];
			if (nextFreeScene.Contains(next))
			{
				nextFreeScene.Remove(next);
				nextFreeScene.Add(next);
			}
			
        }
		else
		{
			if (nextPayScene.Count <= 0)
			{
				randomIndex++;
				if (randomIndex > 3)
				{
					randomIndex = 1;
				}
				this.RandomGotoScene();
				return;
			}
			
			if (nextPayScene.Contains(this.QueryCurrentPage()))
			{
				nextPayScene.Remove(this.QueryCurrentPage());
				nextPayScene.Add(this.QueryCurrentPage());
			}
            GotoScene(nextPayScene[0],"LoadingScene");
			var next = nextPayScene[0];
			if (nextPayScene.Contains(next))
			{
				nextPayScene.Remove(next);
				nextPayScene.Add(next);
			}
			


		}
        
        randomIndex++;
		if (randomIndex > 3)
		{
            randomIndex = 1;
        }

	}

	/// <summary>
	/// An explicit name is loaded and, if it is in the rotation, moved to the back. Without a name
	/// the head is loaded and rotated, so from the initial order successive calls visit P003, P001,
	/// P002 and then P003 again.
	/// </summary>
	public void SpacGotoScnen(string sceneName = null)
	{
		if(sceneName != null)
		{ 
			this.GotoScene(sceneName, "LoadingScene");
			if (spacScene.Contains(sceneName))
			{
				spacScene.Remove(sceneName);
				spacScene.Add(sceneName);
			}
				
		}
		else
		{
			string next = spacScene[0];
			this.GotoScene(next, "LoadingScene");
			spacScene.Remove(next);
			spacScene.Add(next);
		}
	}

	protected void PlayBackgroundMusic()
	{
		switch (GetPageNum())
		{
			case PageNumber.P000:
			case PageNumber.P021:
			// P000 and P021 share one track, P011–P016 another, P001 and P002 a third, and P003
			// has its own. Pages not listed here start no music.
			WJSound2D.PlayBackgroundMusic(SoundTemplate.Tem("000:001").Name,1);
			break;
			case PageNumber.P011:
			case PageNumber.P012:
			case PageNumber.P013:
			case PageNumber.P014:
			case PageNumber.P015:
			case PageNumber.P016:
			WJSound2D.PlayBackgroundMusic(SoundTemplate.Tem("general:001").Name,1);
			break;
			case PageNumber.P001:
			case PageNumber.P002:
			WJSound2D.PlayBackgroundMusic(SoundTemplate.Tem("general:002").Name,1);
			break;
			case PageNumber.P003:
			WJSound2D.PlayBackgroundMusic(SoundTemplate.Tem("003:001").Name,1);
			break;
		}
	}

	protected void SpendHeart()
	{
		var currentHeart = MonoSingleton<GameProgressData>.Instance.GetHeart();
		// A visit costs three hearts, the same threshold PopHintDialog checks before offering the
		// next scene.
		MonoSingleton<GameProgressData>.Instance.SetHeart(currentHeart - 3);
	}

	protected virtual void PopHintDialog()
	{
		// One heart is added every time. The very first call shows the message dialog, clears the
		// first-run flags and sends the player to P003. Later calls show a dialog only on
		// P011–P016 once at least 3 hearts are held, and its OK button advances the SpacGotoScnen
		// rotation and then runs the PopHintDialogClickOkEvent hook.
		MonoSingleton<GameProgressData>.Instance.AddHeart();
		if (MonoSingleton<GameProgressData>.Instance.IsFirstSendMessage())
		{
			MonoSingleton<GameProgressData>.Instance.SetFirstSendMessageDisable();
			MonoSingleton<GameProgressData>.Instance.DisenableFirstRunMainScene();
			HintDialog_message.CreateDialog(this, GameObject.Find("UI Root"), () => 
				this.SpacGotoScnen("P003"));
		}
		else
		{
			var currentHeart = MonoSingleton<GameProgressData>.Instance.GetHeart();
			if (currentHeart >= 3)
			{
				if ((GetPageNum() == PageNumber.P011 || GetPageNum() == PageNumber.P012 || GetPageNum() == PageNumber.P013 || GetPageNum() == PageNumber.P014))
				{
					Common.PlaySoundEffect("libbyvo:020");
					HintDialog_ayr.CreateDialog(this, GameObject.Find("UI Root"), "hearts_001",
						() =>
						{
							this.SpacGotoScnen();
							this.PopHintDialogClickOkEvent();
						}, null);
				}
				else if ((GetPageNum() == PageNumber.P015 || GetPageNum() == PageNumber.P016))
				{
					Common.PlaySoundEffect("eyrevo:013");
					HintDialog_ayr.CreateDialog(this, GameObject.Find("UI Root"), "hearts_002",
						() =>
						{
							this.SpacGotoScnen();
							this.PopHintDialogClickOkEvent();
						}, null);
				}
			}
		}
	}

	protected virtual void PopHintDialogClickOkEvent()
    {

    }

	//播放滑动手势特效
	public bool playSliderParticle = true;
	public void CancelSlider(bool isCancel)
	{
		playSliderParticle = !isCancel;
	}
	
	

	protected GameObject clickPoint;
	protected ParticleSystem sliderParticle;
	/// <summary>
	/// A press records its start point in UI Root local space. While the pointer is held, a trail
	/// particle is created once (stopped), starts only after the pointer has moved more than 1 unit
	/// and follows it. On release, a tap with no trail playing spawns a click particle, otherwise
	/// the trail stops.
	/// </summary>
	void Update()
	{
		SuperUpdate();

		if (Input.GetMouseButtonDown(0))
		{
			clickPoint = GameObject.Find("UI Root");
			beginPos = CurrMousePosition(clickPoint);
		}

		if (Input.GetMouseButton(0) && playSliderParticle)
		{
			if (clickPoint)
			{
				if (sliderParticle == null)
				{
					sliderParticle = Common.ShowParticles("Particles/general/gfx105_fingerslide", clickPoint, -1);
					sliderParticle.Stop();
				}
				
				if (sliderParticle)
				{
					if (!sliderParticle.isPlaying && Vector3.Distance(beginPos, CurrMousePosition(clickPoint)) > 1)
					{
						sliderParticle.Play();
					}
					sliderParticle.transform.localPosition = CurrMousePosition(clickPoint);
				}
			}
		}

		if (Input.GetMouseButtonUp(0))
		{
			if (clickPoint)
			{
				if (sliderParticle == null || !sliderParticle.isPlaying)
				{
					var clickParticle = Common.ShowParticles("Particles/general/gfx104_fingerclick", clickPoint, -1);
					clickParticle.transform.localPosition = CurrMousePosition(clickPoint);
				}
				else
				{
					sliderParticle.Stop();
				}
			}
		}
	}

	//获取点击点所在面板的坐标
	public Vector2 CurrMousePosition(GameObject thisTrans)
	{
		Vector2 localPos;
		RectTransform thisRect = thisTrans.GetComponent<RectTransform>();
		// Converts the screen pointer to local coordinates in the given object's RectTransform,
		// using the Camera found under that object by the name "Camera".
		RectTransformUtility.ScreenPointToLocalPointInRectangle(thisRect, Input.mousePosition, WJUtils.FindComponent<Camera>(thisTrans, "Camera"), out localPos);
		return localPos;
	}
}
