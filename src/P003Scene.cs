/*
 * Scene controller for page P003. On awake it finds the objects under "Art" and "UI Root", wires
 * SceneManual and DirectorManual to the scroll layers, display bar, cameras and prince and
 * princess controllers, and blocks touch while hearts are below three. Popu runs after loading and
 * either spends a heart or shows the store hint dialog. Get-free and store-hide notifications are
 * passed on through OnClickGetFree and OnClickStoreHide to scroll items, which pause and resume
 * the scene through PausePlay and PauseGame. The next button schedules a random fire-role
 * animation and a photo, and closing that photo returns to P000.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using DG.Tweening;
using TORVILOR;


/// <summary>
/// P003 Control Center & Logic
/// </summary>
public class P003Scene : PBase
{
	/// <summary>
	/// When set, Init hides the camera manager and the SceneManual object and shows the firework
	/// and its camera instead.
	/// </summary>
	public bool testFireWork;
	protected GameObject UI_Root;
	public GameObject Art_Root;
	protected GameObject manualObj;
	[HideInInspector]public SceneManual sceneManual;					//场景总表现控制
	[HideInInspector]public DirectorManual directorManual;				//演出总控制
	protected GameObject autoObj;										//自动播放的
	protected NextButton nextBrn;
	public AnimationCamera startDanceCam;
	/// <summary>
	/// Static, so the most recent P003Scene to run Init decides which object every reader sees.
	/// </summary>
	public static GameObject fireCamera;
	public GameObject fireWork;
	protected CameraManager cameraManager;
	protected GameObject Entrance;										//门口灯效制作的东西
	protected CustomAnimator fireLight;
	public RandomIdleController randomEffect;
	protected DisplayBar displayBar;
	/// <summary>
	/// Static, so the cycle through particle prefabs 1 to 4 carries on across scene instances.
	/// </summary>
	static int randomEffectIndex = 1;
	public string effectKey = string.Empty;
	/// <summary>
	/// Set in OnNotifySnapshotBefore and read in OnNotifySnapshotAfter, so only a finger that was
	/// hidden for the snapshot is shown again.
	/// </summary>
	private bool haveFireWorkFinger;
	/// <summary>
	/// Stays true until the next-button photo has been requested; while true, closing a snapshot
	/// does not leave the scene.
	/// </summary>
	private bool isFirst = true;

	protected override PageNumber GetPageNum()
	{
		return PageNumber.P003;
	}

	protected override void SuperAwake()
	{
		base.SuperAwake();
		GameMenu.AddGameMenu (this);
		Init();
		// Touch stays off until Popu turns it back on, just before it decides whether to show the
		// store dialog.
		if (GameProgressData.Instance.GetHeart() < 3)
		{
			SetSceneTouchEnable(false);
		}
	}

	protected override void SuperStart()
	{
		base.SuperStart();			
	}

	protected override void OnFinishLoading()
	{
		base.OnFinishLoading();
		Common.PlaySoundEffect ("libbyvo:008");
		// Popu runs 1.5 seconds after the sound effect starts.
		Invoke("Popu",1.5f);
	}

	protected override void SuperDestroy()
	{
		GameUtils.Instance.clearEvent();
		base.SuperDestroy();		
	}

	public event PBase.ClickGetFree OnClickStoreHide;
	protected void Popu()
    {
		SetSceneTouchEnable(true);

		// Example: with 2 hearts the dialog offers a random scene or the P000 loading scene, and
		// heartEnough is cleared so the dialog comes back when the store closes.
		if (GameProgressData.Instance.GetHeart() < 3)
		{
			HintDialog_Store.CreateDialog(this, UI_Root, delegate()
			{
				RandomGotoScene();
			},
			delegate()
			{
				GotoScene("P000", "LoadingScene");
			});

			heartEnough = false;
		}
		else
		{

			heartEnough = true;
			// A heart is spent only on this path, that is with at least three hearts.
			SpendHeart();
			WJUtils.UmengEvent("gameInPlay", new string[] { "P003" });
		}
	}


	protected void Init()
	{
		Art_Root = GameObject.Find ("Art");
		UI_Root = GameObject.Find ("UI Root");

		randomEffect = GetComponent<RandomIdleController> ();
		// Each trigger re-enables the controller and spawns GameObject_01, 02, 03, 04 in turn
		// under Art; after 4 the index wraps back to 1.
		randomEffect.OnTrigger += delegate {
			randomEffect.isEnable = true;
			WJUtils.InstantiatePrefab ("Particles/11/GameObject_0" + randomEffectIndex, Art_Root);
			Common.PlaySoundEffect ("general:006");
			randomEffectIndex++;
			if(randomEffectIndex>4){
				randomEffectIndex = 1;
			}
		};

		fireLight = WJUtils.FindComponent<CustomAnimator>(Art_Root,"Fireworks_light");
		Entrance = WJUtils.FindGameObjectByName (Art_Root, "Entrance");
		cameraManager = WJUtils.FindComponent<CameraManager> (Art_Root, "CameraManager");
		fireWork = WJUtils.FindGameObjectByName (Art_Root, "FireWork");
		// Gives the FireWork component a back-reference to this scene.
		fireWork.GetComponent<FireWork> ().scene = this;
		fireCamera = WJUtils.FindGameObjectByNameInAllChildren (Art_Root, "fireCamera");

		WJUtils.FindComponent<AnimationCamera> (Art_Root, "StartDanceCamera");

		manualObj = WJUtils.FindGameObjectByName (this.gameObject, "SceneManual");

		sceneManual = manualObj.GetComponent<SceneManual>();
		directorManual = manualObj.GetComponent<DirectorManual>();

		if (testFireWork)
		{			
			cameraManager.gameObject.SetActive (false);
			fireWork.SetActive (true);
			fireCamera.SetActive (true);
			manualObj.gameObject.SetActive (false);
		}

		ActionScrollLayer actionliatLayer = WJUtils.FindComponent<ActionScrollLayer> (UI_Root, "ActionScrollLayer");
		EffectScrollLayer containerLayer = WJUtils.FindComponent<EffectScrollLayer> (UI_Root, "EffectScrollLayer");
		displayBar = FindObjectOfType<DisplayBar> ();


		// SceneManual gets the director as its role controller, plus the UI layers and display
		// bar, before its object is activated at the end of Init.
		sceneManual.roleController = directorManual;
		sceneManual.scrollLayer = actionliatLayer;
		sceneManual.container = containerLayer;
		sceneManual.bar = displayBar;

		GameObject autoRole = GameObject.Find ("Role/Auto");
		GameObject manualRole = GameObject.Find ("Role/Manual");
		UserControlAI tpri = WJUtils.FindComponent<UserControlAI> (manualRole, "PrinceController");
		UserControlAI tpriss = WJUtils.FindComponent<UserControlAI> (manualRole, "PrincessController");

		directorManual.followCamera = WJUtils.FindComponent<AnimationCamera> (Art_Root,"FollowCamera");
		directorManual.switchCamera = manualObj.GetComponent<SwitchGameObjct> ();
		directorManual.roleXML = GetComponent<RoleXML> ();
		directorManual.prince = tpri;
		directorManual.princess = tpriss;
		directorManual.cameraManager = cameraManager;

		// Each path through these purchase and free-unlock checks sets EnableNextNum to 4.
		bool isIapPurchased =  Common.IsInAppPurchased();
		if (isIapPurchased)
		{
			sceneManual.EnableNextNum = 4;
		} 
		else 
		{
			sceneManual.EnableNextNum = 4;
			bool isActionFreeGetted = WJUtils.IsGetFreeUnlocked("Action");
			if (isActionFreeGetted)
			{
				sceneManual.EnableNextNum = 4;
			} 
			else 
			{
				sceneManual.EnableNextNum = 4;
			}
		}
			

		sceneManual.gameObject.SetActive (true);

	}

	public event PBase.ClickGetFree OnClickGetFree;
	protected override void OnNotityGetFree(string getFreeLockKey, int rewarded)
	{
		// Restores normal time, which PausePlay(true) sets to zero before a reward video, both
		// before and after the base and subscriber handlers run.
		Time.timeScale = 1;
		base.OnNotityGetFree(getFreeLockKey, rewarded);
		if (OnClickGetFree != null)
		{
			OnClickGetFree(getFreeLockKey);
		}
		Time.timeScale = 1;
	}

	//协议获取
	protected override void OnNotityPurchased()
	{
		base.OnNotityPurchased();
		// Either purchase check sets heartEnough, which keeps OnNotityStoreHide from showing the
		// store dialog again.
		if (Common.IsInAppPurchased()|| Common.IsDatePurchased())
		{
			heartEnough = true;
			WJUtils.UmengEvent("gameInPlay", new string[] { "P003" });	
		}

	}

	//商店回调
	protected override void OnNotityStoreHide(string _lockKey)
	{
		Debug.Log("Store hide  ");
		// Scroll items hear of the store closing first; then, if hearts are still short, the hint
		// dialog reopens.
		if (OnClickStoreHide != null)
		{
			OnClickStoreHide(_lockKey);
		}
		if (!heartEnough)
		{
			HintDialog_Store.CreateDialog(this, UI_Root, delegate()
			{
				RandomGotoScene();
			},
			delegate()
			{
				GotoScene("P000", "LoadingScene");
			});
		}
	}

	/// <summary>
	/// Freezes the whole game through the time scale, unlike PauseGame, which pauses only the
	/// director and the display bar slider.
	/// </summary>
	public void PausePlay(bool isPause)
	{
		if(isPause)
		{
			Time.timeScale = 0;
		}
		else
		{
			Time.timeScale = 1;
		}
		Debug.Log("ppffGamePause   : " + Time.timeScale);
	}

	//商店进入时的暂停
	public void PauseGame(bool isPause)
	{
		if (isPause)
		{
			
			directorManual.PausePlay();
		}
		else
		{
			directorManual.Resume();
		}
		displayBar.PauseSliderAnimation (isPause);
	}

	
	protected override void SuperUpdate()
	{
		base.SuperUpdate();
	}

	/// 进入下一个
	public void ClickNextButton( GameObject  nextBtn)
	{
		// Hides the button and blocks touch; after 2.2 seconds the fire role plays a random
		// animation, and after 3 seconds a photo is requested and isFirst is cleared.
		nextBtn.SetActive (false);
		SetSceneTouchEnable (false);
		Schedule.scheduleOnce (this.gameObject, delegate(float a) {
			directorManual.fireRole.PlayRanomAnimation ();
		}, 2.2f);
		Schedule.scheduleOnce (this.gameObject, delegate(float a) {
			OnClickTakePhoto ();
            isFirst = false;
		}, 3);
	}

	public   override void OnNotifySnapshotClose() 
	{
		base.OnNotifySnapshotClose();
        // Only the snapshot taken after the next button leaves the scene; earlier snapshots keep
        // the player here.
        if (!isFirst)
        {
			GotoScene ("P000", "LoadingScene");
            WJUtils.UmengEvent("gameFinishPlay", new string[] { "P003" });

        }
	}

	public  override void OnNotifySnapshotBefore() 
	{		
		base.OnNotifySnapshotBefore();
		// Hides the firework's finger while the snapshot is taken, remembering whether it was
		// visible.
		if (fireWork.gameObject.activeSelf)
		{
			haveFireWorkFinger = fireWork.GetComponent<FireWork>().mfinger.gameObject.activeSelf;
			if (haveFireWorkFinger)
			{
				fireWork.GetComponent<FireWork>().mfinger.gameObject.SetActive (false);
			}
		}

	}

	public   override void OnNotifySnapshotAfter() 
	{		
		base.OnNotifySnapshotAfter();
		if (haveFireWorkFinger)
		{
			fireWork.GetComponent<FireWork>().mfinger.gameObject.SetActive (true);
			haveFireWorkFinger = false;
		}
	}

	public void ActiveEntrance(bool isEnable)
	{
		Entrance.SetActive (isEnable);
	}

	public void PlayFireLight()
	{
		// Plays Dance state 1 only when the integer is 100, then sets it back to 100 when done; a
		// call made while state 1 plays is ignored.
		if (fireLight.animator.GetInteger("Dance") == 100)
		{
			fireLight.PlayAnimation("Dance", 1, delegate{
				fireLight.PlayAnimation("Dance", 100,null);
			});
		}

	}
}
