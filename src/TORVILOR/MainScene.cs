/*
 * Runs the main hub scene. On awake it finds the art and UI roots, hooks touch, store, click and
 * random-idle events, collects building items, game bubbles and hearts, and picks camera bounds
 * from the screen aspect. On start it shows the sign-in dialog. When that closes, it either pans
 * the camera across the scene (first visit or pending sign-in gift) or snaps it to a spot chosen
 * by the previous scene; both paths end by scheduling the repeating gift flyer. Dragging moves the
 * camera inside the bounds and reveals the game bubbles near the middle, while clicking a
 * building, bubble or role disables touch and leaves the scene. After loading, each frame lets
 * purchased lock icons that are on screen fly away.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Playables;

namespace TORVILOR{
	public class MainScene : PBase {
		/// <summary>
		/// Static, so it keeps its value across scene loads; CameraMove sets it false once the
		/// first pan ends, and while it is true OnFinishLoading skips showing the bubbles.
		/// </summary>
		public static bool isFirstMove = true;
		public static bool canFlyGift = true;//礼物检测生成

		protected SignInManager signInManager;
		protected MainPageUI mainPageUI;
		[HideInInspector] public GameObject Art_Root;
		[HideInInspector] public GameObject UI_Root;
		protected MainTouch mainTouch;
		/// <summary>
		/// Guards ShowGameBubble so the reveal and the click hookup happen once per scene instance,
		/// whether triggered by loading, a gift or dragging.
		/// </summary>
		protected bool isBubbleShow;

		protected GameObject mainCamera;
		protected GiftFly giftFly;


		protected GameObject itemListObj;
		protected GameObject HeartContainer;
		protected MainTouchEventDelegate horseDelegate;
		protected MainTouchEventDelegate roleDelegate;
		protected CustomAnimator horseAnimation;
		protected CustomAnimator princeAnimation;
		protected CustomAnimator princessAnimation;
		protected RandomIdleController randomSound;
		/// <summary>
		/// Counter for the idle sound key, cycling 1 to 7: "main:001" through "main:007", then back
		/// to 1.
		/// </summary>
		private int sceneRandomSound = 1;
		/// <summary>
		/// Set in Init from the aspect ratio: 3 for about 4:3 or narrower, 1 up to about 16:9, 2
		/// for wider screens; SetCameraInitPosition reads it for the two edge buildings.
		/// </summary>
		protected int screenType;

		/// <summary>
		/// Repeat period in seconds for FlyGift; both camera paths start it with a 2 second first
		/// delay.
		/// </summary>
		public float checkGiftFlyTime = 20.0f;


		protected bool canTouch = true;
		protected List<BuildingItem> itemList = new List<BuildingItem> ();
		/// <summary>
		/// Camera x limits for dragging; these defaults are always replaced in Init by the
		/// aspect-based values.
		/// </summary>
		protected float broundX_L = -10.5f;	//便利可以看到顶端小面积缝隙
		protected float broundX_R = 10.5f;	//便利可以看到顶端小面积缝隙
		protected List<GameObject> bubbleList = new List<GameObject>();
		protected List<GameObject> heartList = new List<GameObject>();
		/// <summary>
		/// Bubbles appear once the camera x lies strictly between this value and its negation, e.g.
		/// between -5 and 5 on a 16:9 screen.
		/// </summary>
		protected float startBubbleShowPos = -4f;
		/// <summary>
		/// Where CameraMove's second tween stops when a sign-in gift is pending: day 1 uses the
		/// make-up value, day 4 hair, day 7 dress-up, days 2, 3, 5 and 6 the heart value; any other
		/// day falls back to -6.26.
		/// </summary>
		[Header("签到礼物是化妆")]
		public float mMakeUpGiftTargetPosX = -6.26f;
		[Header("签到礼物是美发")]
		public float mHairCutGiftTargetPosX = 9.04f;
		[Header("签到礼物是换装")]
		public float mDressUpGiftTargetPosX = 3.18f;
		[Header("签到礼物是爱心")]
		public float mMakeGiftTargetPosX = -0.49f;
		/// <summary>
		/// Static switch for the OnGUI button panel and the heart count label.
		/// </summary>
		public static bool isGUI;

		protected override PageNumber GetPageNum() {
			return PageNumber.P000;
		}

		/// <summary>
		/// Init must run first, because InitHeart searches under Art_Root, which Init assigns.
		/// </summary>
		protected override void SuperAwake() {
			base.SuperAwake();
			Init();
			InitHeart();
		}

	
		protected override void SuperStart() {
			base.SuperStart();
			// Runs when the sign-in dialog closes; the camera path is decided only then, so the
			// pan never starts under the dialog.
			PopSignInDialog ((() => {
				Debug.Log("<color=red>  SignInManager.isNeedGiftFlyInMainScene </color>" + SignInManager.isNeedGiftFlyInMainScene);
				if(isFirstMove || SignInManager.isNeedGiftFlyInMainScene)//暂时是这么处理的，玩家未签到的话也是隔一次进入游玩场景会有一次签到
				{
					Debug.Log("<color=red>需要移动屏幕   !!!!!!!!!!!!!!!!!</color>");
					CameraMove();
				}
				else
				{
					Debug.Log("<color=red>不需要移动屏幕 !!!!!!!!!!!!!!!!!!!</color>");
					// Snaps the camera to the building matching the scene held in lastNextScene,
					// with no pan.
					SetCameraInitPosition(lastNextScene);
				}
			}));


			// Each AppraiseStart value acts once: 1 registers notifications and becomes -2; 2
			// shows the age dialog and becomes -3, but only when no sign-in dialog is showing, so
			// otherwise it waits for a later visit.
			if (GameProgressData.AppraiseStart == 1){
				Debug.Log("***通知***");

				WJUtils.RegisterNotification();
				GameProgressData.AppraiseStart = -2;
			}
			else if (GameProgressData.AppraiseStart == 2 && !SignInManager.isShowSignin){//没有签到弹窗时年龄弹窗
				Debug.Log("***年龄***");
				
				AgeDialog.ShowDialog (GameUtils.IsChinese(), null);
				GameProgressData.AppraiseStart = -3;
			}
		}

		protected override void OnFinishLoading(){
			base.OnFinishLoading ();
			// Returning from P001, P002 or P003 shows the game bubbles at once instead of waiting
			// for a drag.
			if (!isFirstMove) {
				if (lastNextScene == "P001" || lastNextScene == "P002" || lastNextScene == "P003") {
					ShowGameBubble ();
				}
			}

			Text heartText = WJUtils.FindComponent<Text> (UI_Root, "heartCount");
			heartText.text = "心: " + MonoSingleton<GameProgressData>.Instance.GetHeart();
			heartText.gameObject.SetActive (isGUI);
		}

		protected override void SuperDestroy() {
			base.SuperDestroy();
			CloseUIPage();
		}

		protected override void SuperUpdate() {
			base.SuperUpdate();
			// Locks are checked only after loading ends, so camera positions used for the
			// on-screen test are final.
			if (IsFinishLoading) {
				LockFluOut();
			}
		}

		public Camera UICamera{
			get{ return uiCamera; }
		}

		///设置该场景是否触摸
		public bool CanTouch {
			get{
				return canTouch;
			}
			// Besides the flag, this enables or disables mainTouch, so dragging stops too; every
			// click that leaves the scene sets it false.
			set{
				canTouch = value;
				mainTouch.Enable(value);				
			}
		}

		protected void Init(){
			// Any purchase resets hearts to 9999 on every awake of this scene.
			if (Common.IsInAppPurchased() || Common.IsDatePurchased()) {
				MonoSingleton<GameProgressData>.Instance.SetHeart(9999);
			}

			DiscountStore.OnStorePurchasedCallback += OnNotityPurchased;//指添加有参数，没有参数的用OnStoreClosedCallback
			DiscountStore.OnHide += OnNotityStoreHide;//指添加有参数，没有参数的用OnStoreClosedCallback

			Art_Root = GameObject.Find ("Art");
			UI_Root = GameObject.Find ("UI Root");
			UI_Root.transform.position = new Vector3 (999, 999, 0);

			spaLock = WJUtils.FindGameObjectByNameInAllChildren (Art_Root, "SpaLock");
			nailLock = WJUtils.FindGameObjectByNameInAllChildren (Art_Root, "NailLock");
			// Needs spaLock and nailLock assigned just above, since InitLock may hide them.
			InitLock ();

			//------------------背景音乐   //随机出来声音
			randomSound = GetComponent<RandomIdleController> ();
			randomSound.isEnable = true;
			// Plays the next idle sound and turns the controller back on so it keeps triggering.
			randomSound.OnTrigger += () => {
				Common.PlaySoundEffect ("main:00" + sceneRandomSound);
				sceneRandomSound += 1;
				if(sceneRandomSound > 7) sceneRandomSound = 1;
				randomSound.isEnable = true;
			};

			uiCamera = WJUtils.FindComponent<Camera> (UI_Root, "Camera");
			giftFly = WJUtils.FindComponent<GiftFly> (UI_Root, "Gift");
			mainCamera = WJUtils.FindGameObjectByNameInAllChildren (Art_Root, "Camera");
			mainTouch = WJUtils.FindComponent<MainTouch> (UI_Root, "MainTouch");
			mainTouch._OnMoving += OnMainTouchMoving;
			mainTouch._OnTouchGround += OnMainTouchClickGround;
			mainTouch._OnTouchBegin += OnMainTouchBegin;
			mainTouch._OnTouchEnd += OnMainTouchEnd;

			horseDelegate = WJUtils.FindComponent<MainTouchEventDelegate> (Art_Root, "CH_Horse");
			horseAnimation = horseDelegate.GetComponent<CustomAnimator> ();
			roleDelegate = WJUtils.FindComponent<MainTouchEventDelegate> (Art_Root, "PrinceRoot");
			princeAnimation = WJUtils.FindComponent<CustomAnimator> (Art_Root, "Prince");
			princessAnimation = WJUtils.FindComponent<CustomAnimator> (Art_Root, "Princess");
			horseDelegate.OnClickObj += OnClickRole;
			roleDelegate.OnClickObj += OnClickRole;
			//随机idle
			RandomIdleController randomIdle = roleDelegate.GetComponent<RandomIdleController>();
			randomIdle.isEnable = true;
			// Each trigger tries a random role animation and turns the controller back on.
			randomIdle.OnTrigger += () => {
				RandomRoleAndHorsePlay(roleDelegate.gameObject);
				randomIdle.isEnable = true;
			};

			//****************************逻辑相关
			itemListObj = WJUtils.FindGameObjectByNameInAllChildren (Art_Root, "ItemList");
			// Only children named "item..." with a BuildingItem are kept, in hierarchy order; the
			// guide later clicks itemList[2], the third such child.
			foreach (Transform child in itemListObj.transform) {
				if (child.name.StartsWith ("item") && child.GetComponent<BuildingItem> ()) {
					itemList.Add (child.GetComponent<BuildingItem> ());
					child.GetComponent<BuildingItem> ().clickBuild += OnClickMainItem;
				}
			}
			// Example: 1920x1080 gives 1.78, under 16/9 + 0.05 = 1.83, so type 1 with bounds -10
			// to 9.9; 1024x768 gives 1.33, under 1.38, so type 3; 2436x1125 gives 2.17, so type 2.
			float ratio = Screen.width * 1.0f / Screen.height;
			if (ratio < Mathf.Abs (4.0f / 3) + 0.05f) {
				screenType = 3;
				broundX_L = -11.4f;
				broundX_R = 11.4f;
				startBubbleShowPos = -4f;
			} else if (ratio < Mathf.Abs (16f / 9) + 0.05f) {
				screenType = 1;
				broundX_L = -10f;
				broundX_R = 9.9f;
				startBubbleShowPos = -5f;
			} else {
				screenType = 2;
				broundX_L = -9f;
				broundX_R = 8.9f;
				startBubbleShowPos = -6f;
			}
		}

		/// <summary>
		/// Bubble order here sets their reveal delays in ShowGameBubble; only children named
		/// "game..." and "heart..." are collected.
		/// </summary>
		private void InitHeart()
		{
			HeartContainer = WJUtils.FindGameObjectByNameInAllChildren (Art_Root, "HeartContainer");
			GameObject gameList = WJUtils.FindGameObjectByNameInAllChildren (Art_Root, "GameList");
			foreach (Transform child in gameList.transform) {
				if(child.name.StartsWith("game"))
				{
					bubbleList.Add(child.gameObject);
				}
			}
			foreach (Transform child in HeartContainer.transform) {
				if(child.name.StartsWith("heart"))
				{
					heartList.Add(child.gameObject);
				}
			}
		}

		/// <summary>
		/// Locks that already flew in an earlier visit are hidden and flagged, so LockFluOut never
		/// animates them again.
		/// </summary>
		protected void InitLock(){
			if (MonoSingleton<GameProgressData>.Instance.IsFlySpaLock()) {
				spalockFly = true;
				spaLock.gameObject.SetActive (false);
			}
			if (MonoSingleton<GameProgressData>.Instance.IsFlyNailLock()) {
				naillockFly = true;
				nailLock.gameObject.SetActive (false);
			}
		}

		/// <summary>
		/// Disables scene touch, pans to the left bound over 3.2 s, then to a target x over 1.5 s.
		/// Only after the second tween does it clear isFirstMove, restore touch, spawn the gift or
		/// the first-run guide, and start the gift timer.
		/// </summary>
		protected void CameraMove(){
			SetSceneTouchEnable (false);
			GameObject camera = UnityEngine.Camera.main.gameObject;
			camera.transform.DOLocalMoveX (broundX_L, 3.2f).SetEase (Ease.InOutSine).OnComplete (() => {
				float cameraTargetX = -6.26f;
				if(SignInManager.isNeedGiftFlyInMainScene) {
					int dayIndex = SignInManager.mGiftSignInItem.dayIndex;
					if (dayIndex == 1) {
						cameraTargetX = mMakeUpGiftTargetPosX;
					} else if (dayIndex == 4) {
						cameraTargetX = mHairCutGiftTargetPosX;
					} else if (dayIndex == 7) {
						cameraTargetX = mDressUpGiftTargetPosX;
					} else if (dayIndex == 2 || dayIndex == 3 || dayIndex == 5 || dayIndex == 6) {
						cameraTargetX = mMakeGiftTargetPosX;
					}
				}
				camera.transform.DOLocalMoveX (cameraTargetX, 1.5f).SetEase (Ease.InOutSine).OnComplete (() => {
					isFirstMove = false;
					SetSceneTouchEnable (true);
					if(SignInManager.isNeedGiftFlyInMainScene) {
						// Days 2, 3, 5 and 6 refresh the heart display and reveal the bubbles; day
						// 1 on a first run shows the guide that clicks itemList[2].
						GiftInMainScene.Create(SignInManager.mGiftSignInItem, (int dayIndex) => {
							if (dayIndex == 2 || dayIndex == 3 || dayIndex == 5 || dayIndex == 6) {
								WJUtils.FindComponent<HeartContainer> (Art_Root, "HeartContainer_pro").ChangeValue ();
								ShowGameBubble ();
							}
							if(dayIndex == 1 && MonoSingleton<GameProgressData>.Instance.IsFirstRunMainScene()) {
								Guide.Show (UI_Root, () => {
									OnClickMainItem (itemList [2]);
								});
							}
						});
						SignInManager.SetGiftInMainSceneNull ();
					} else {
						if(MonoSingleton<GameProgressData>.Instance.IsFirstRunMainScene()) {
							Guide.Show (UI_Root, () => {
								OnClickMainItem (itemList [2]);
							});
						}
					}
					// InvokeRepeating finds FlyGift by name, so renaming that method silently
					// stops the gift timer.
					InvokeRepeating("FlyGift", 2, checkGiftFlyTime);
				});
			});
		}


		#region 交互页面管理

		protected void InitUIPage() {
		}

		/// <summary>
		/// The DiscountStore events are static members, so removing these handlers stops the store
		/// from calling into a destroyed scene.
		/// </summary>
		protected void CloseUIPage() {
			mainTouch._OnMoving -= OnMainTouchMoving;
			mainTouch._OnTouchGround -= OnMainTouchClickGround;
			mainTouch._OnTouchBegin -= OnMainTouchBegin;
			mainTouch._OnTouchEnd -= OnMainTouchEnd;
			DiscountStore.OnStorePurchasedCallback -= OnNotityPurchased;//指添加有参数，没有参数的用OnStoreClosedCallback
			DiscountStore.OnHide -= OnNotityStoreHide;//指添加有参数，没有参数的用OnStoreClosedCallback
		}

		protected override void OnNotityPurchased(){
			base.OnNotityPurchased ();
		}
		/// <summary>
		/// After the store hides, a completed purchase refreshes the hearts to 9999 and updates the
		/// heart container.
		/// </summary>
		protected override void OnNotityStoreHide(string _lockKey){
			base.OnNotityStoreHide (_lockKey);
			if (Common.IsInAppPurchased () || Common.IsDatePurchased ()) {
				ShowHeart ();
				MonoSingleton<GameProgressData>.Instance.SetHeart (9999);
				WJUtils.FindComponent<HeartContainer> (Art_Root, "HeartContainer_pro").ChangeValue();
			}
		}

		public override void GotoScene(string sceneName, string loadingSceneName = "LoadingScene") {
			// Stops the random idle sounds before the scene changes.
			randomSound.isEnable = false;
			base.GotoScene(sceneName, loadingSceneName);
		}

		#endregion 交互页面管理


		#region 随机出lg现特效

		protected void OnClickRole( GameObject player){
			ClickRoleOrHorse();
			RandomRoleAndHorsePlay (player);
		}
		/// <summary>
		/// Only starts while the idle clip plays, so clicks during a random clip are ignored.
		/// Random.Range on ints excludes the max: the horse gets 1 to 4 then returns to 101. Prince
		/// and princess share one index from 1 to 3, so they act as a pair, then go back to 100.
		/// </summary>
		protected void RandomRoleAndHorsePlay(GameObject player){
			if (player.name == "CH_Horse") {
				if(horseAnimation.IsPlaying("horse_idle")){
					horseAnimation.PlayAnimation ("Horse", Random.Range (1, 5), (CustomAnimator animator) => {
						horseAnimation.PlayAnimation ("Horse", 101);
					});
				}
			} else {
				if (princeAnimation.IsPlaying ("prince_mainidle")) {
					int index = Random.Range (1, 4);
					princeAnimation.PlayAnimation ("main", index, (CustomAnimator animator) => {
						princeAnimation.PlayAnimation ("main", 100);
					});
					princessAnimation.PlayAnimation ("main", index, (CustomAnimator animator) => {
						princessAnimation.PlayAnimation ("main", 100);
					});
				}
			}
		}
		
		/// <summary>
		/// Disables touch and the bubble's pulse, places a click effect, and changes scene after
		/// the bubble's click timeline ends; note game_02 goes to P003 and game_03 to P002.
		/// </summary>
		protected void OnClickBubbleGame(GameObject bubble){
			Common.PlaySoundEffect ("general:006");
			CanTouch = false;
			bubble.GetComponent<TweenScale> ().enabled = false;
			// Main camera world to screen, then UI camera screen to world, so the UI-layer
			// particle sits over the bubble.
			Vector3 p = Camera.main.WorldToScreenPoint (bubble.transform.position);
			p = uiCamera.ScreenToWorldPoint (p);
			GameObject part = Common.ShowParticles ("Particles/p000_Main/gfx107_clickgame", UI_Root).gameObject;
			part.transform.position = p;
			TimelineManager manager = bubble.GetComponent<TimelineManager> ();
			manager.PlayTimeline ("game_clickTimeline", (TimelineManager m) => {
				switch(bubble.name){
				case "game_01":
					SpacGotoScnen("P001");
					break;
				case "game_02":
					SpacGotoScnen("P003");
					break;
				case "game_03":
					SpacGotoScnen("P002");
					break;
				}
			});
		}

		/// <summary>
		/// Bubble i starts after 0.3 * i seconds, e.g. the third at 0.6 s. Each plays the timeline
		/// named after it, then its pulse tween and particle effect start.
		/// </summary>
		protected void ShowGameBubble(){
			if (isBubbleShow) return;
			isBubbleShow = true;
			ShowHeart ();
			for (int i = 0; i < bubbleList.Count; i++) {
				GameObject bubble = bubbleList [i];
				WJAction action = WJAction.runAction (bubble, null, 0.3f * i);
				action.overCall += () => {
					Common.PlaySoundEffect("general:012");
					bubble.gameObject.GetComponent<TimelineManager>().PlayTimeline (bubble.gameObject.name + "Timeline",(TimelineManager m) => {
						bubble.gameObject.GetComponent<TweenScale>().enabled = true;
						GameObject part = Common.ShowParticles ("Particles/p000_Main/gfx10_" + bubble.gameObject.name, bubble).gameObject;
					}, DirectorWrapMode.None);
					// The click handler is added only after the bubble appears, once per scene.
					bubble.gameObject.GetComponent<MainTouchEventDelegate>().OnClickObj += OnClickBubbleGame;
				};
			}
		}

		protected void ShowHeart(){
		}
		#endregion 随机出lg现特效


		#region 菜单栏

		protected override void AutoInitGameMenu() {
		}

		#endregion 菜单栏


		#region 礼物马车出现

		/// <summary>
		/// Only raises the flag; GiftFly decides when the gift actually flies.
		/// </summary>
		protected void FlyGift(){
			giftFly.CanFly = true;
		}

		/// <summary>
		/// Maps the previous scene to a camera x. The two edge buildings depend on screenType, e.g.
		/// P015 on 16:9 gives -9.8, just inside the -10 bound. Unknown names use -6.26. It then
		/// runs the first-run guide and starts the gift timer, as CameraMove does after its pan.
		/// </summary>
		protected void SetCameraInitPosition(string sceneName) {
			float posx = 0f;
			switch (sceneName) {
			case "P015":
				if (screenType == 1) {
					posx = -9.8f;
				} else if (screenType == 2) {
					posx = -8.8f;
				} else {
					posx = -11.2f;
				}
				break;
			case "P016":
				posx = -7.6f;
				break;
			case "P013":
				posx = -6.26f;
				break;
			case "P012":
				posx = 4.55f;
				break;
			case "P014":
				posx = 7.75f;
				break;
			case "P011":
				if (screenType == 1) {
					posx = 9.7f;
				} else if (screenType == 2) {
					posx = 8.7f;
				} else {
					posx = 11.2f;
				}
				break;
			case "P001":
			case "P002":
			case "P003":
				posx = 0.37f;
				break;
			default:
				posx = -6.26f;
				break;
			}
			Camera.main.transform.localPosition = new Vector3 (posx, 0, -5.3f);
			if(MonoSingleton<GameProgressData>.Instance.IsFirstRunMainScene()) {
				Guide.Show (UI_Root, () => {
					OnClickMainItem (itemList [2]);
				});
			}
			InvokeRepeating("FlyGift", 2, checkGiftFlyTime);
		}
		#endregion 礼物马车出现

		#region 

		protected GameObject spaLock;
		protected GameObject nailLock;
		protected bool spalockFly = false;
		protected bool naillockFly = false;
		/// <summary>
		/// Records the flight in memory and in saved progress, so InitLock hides it next time. It
		/// then fades the sprite's alpha to 0 over 0.4 s after a 0.6 s delay while sliding it 0.5
		/// right over 1 s, then destroys it. Any object other than spaLock counts as the nail lock.
		/// </summary>
		protected void LockFlyOut(GameObject lockObj){
			if (lockObj == spaLock) {
				spalockFly = true;
				MonoSingleton<GameProgressData>.Instance.SetFlySpaLock();
			} else {
				naillockFly = true;
				MonoSingleton<GameProgressData>.Instance.SetFlyNailLock();
			}
			Vector3 offset = new Vector3 (0.5f, 0, 0);
			DOTween.To(() => lockObj.GetComponent<SpriteRenderer>().color, co => lockObj.GetComponent<SpriteRenderer>().color = co, new Color(1,1,1,0), 0.4f).SetDelay(0.6f);
			lockObj.transform.DOLocalMove (lockObj.transform.localPosition + offset, 1.0f).SetEase (Ease.OutCubic).OnComplete (() => {
				GameObject.Destroy (lockObj);
			});
		}

		/// <summary>
		/// A lock flies when it still exists, has not flown, is purchased, and its screen x is in
		/// the middle three fifths, e.g. between 384 and 1536 on a 1920 wide screen.
		/// </summary>
		protected void LockFluOut(){
			// Unity's bool conversion on spaLock is false once the object is destroyed, so a
			// finished lock is skipped.
			if (spaLock && !spalockFly && Common.IsSpaPurchased()) {
				Vector3 pos = Camera.main.WorldToScreenPoint (spaLock.transform.position);
				if (pos.x > Screen.width / 5f && pos.x < Screen.width / 5f * 4) {
					LockFlyOut (spaLock);
				}
			}
			if (nailLock && !naillockFly && Common.IsNailPurchased()) {
				Vector3 pos = Camera.main.WorldToScreenPoint (nailLock.transform.position);
				if (pos.x > Screen.width / 5f && pos.x < Screen.width / 5f * 4) {
					LockFlyOut (nailLock);
				}
			}
		}
		#endregion 


		#region 建筑物单击处理

		/// <summary>
		/// Plays the building's click animation and then maps item_01 to item_06 to their scenes;
		/// touch stays off from the click on.
		/// </summary>
		protected void OnClickMainItem(BuildingItem build){
			Common.PlaySoundEffect ("general:006");
			CanTouch = false;
			build.PlayClick (() => {
				switch(build.name){
				case "item_01":
					GotoScene ("P015","LoadingScene");
					break;
				case "item_02":
					GotoScene ("P016","LoadingScene");
					break;
				case "item_03":
					GotoScene ("P013","LoadingScene");
					break;
				case "item_04":
					GotoScene ("P012","LoadingScene");
					break;
				case "item_05":
					GotoScene ("P014","LoadingScene");
					break;
				case "item_06":
					GotoScene ("P011","LoadingScene");
					break;
				}
			});
		}

		/// <summary>
		/// Places the salon click effect over RolePoint in UI space, then calls SpacGotoScnen after
		/// 1.2 s.
		/// </summary>
		protected void ClickRoleOrHorse(){
			Common.PlaySoundEffect ("general:006");
			CanTouch = false;
			GameObject role = WJUtils.FindGameObjectByNameInAllChildren (Art_Root, "RolePoint");
			Vector3 p = Camera.main.WorldToScreenPoint (role.transform.position);
			p = UICamera.ScreenToWorldPoint (p);
			p.z = 0;
			GameObject part = Common.ShowParticles ("Particles/p000_Main/gfx106_clicksalon", UI_Root).gameObject;
			part.transform.position = p;
			Schedule.scheduleOnce (gameObject, (float t) => {
				SpacGotoScnen ();
			}, 1.2f);

		}

		#endregion



		#region 场景监控
		protected void OnMainTouchClickGround(Vector3 posInWorld){
		}

		/// <summary>
		/// Drag target for the camera; each touch begins from the camera's current position, and
		/// moves accumulate into it.
		/// </summary>
		protected Vector3 mTouchCameraPos = Vector3.zero;
		protected void OnMainTouchBegin(){
			mTouchCameraPos = mainCamera.transform.position;
		}

		/// <summary>
		/// A target within 0.2 of either bound is pulled 0.2 inward with a 0.3 s tween, e.g. -10
		/// becomes -9.8 when the bounds are -10 to 9.9.
		/// </summary>
		protected void OnMainTouchEnd(){
			if( mTouchCameraPos.x < broundX_L + 0.2f || mTouchCameraPos.x > broundX_R - 0.2f ){
				mTouchCameraPos.x = Mathf.Clamp( mTouchCameraPos.x, broundX_L + 0.2f, broundX_R - 0.2f );
				DG.Tweening.DOTween.Kill (Camera.main.transform, false);
				mainCamera.transform.DOMove (mTouchCameraPos, 0.3f);
			}
		}

		/// <summary>
		/// Dragging right moves the camera left; 0.00005 world units per NGUI unit, so a delta of
		/// 20000 moves 1.0. The previous tween is killed so only the newest one steers the camera.
		/// The bubble check uses the camera's current position, not the target.
		/// </summary>
		protected void OnMainTouchMoving(Vector2 deltaInNgui){
			mTouchCameraPos.x -= deltaInNgui.x * 0.00005f;
			mTouchCameraPos.x = Mathf.Clamp(mTouchCameraPos.x, broundX_L, broundX_R);
		
			DG.Tweening.DOTween.Kill (mainCamera.transform);
			mainCamera.transform.DOMove (mTouchCameraPos, 0.15f);
			if (mainCamera.transform.position.x > startBubbleShowPos) {
				if (mainCamera.transform.position.x < startBubbleShowPos * -1 && !isBubbleShow) {
					ShowGameBubble ();
				}
			}
		}

		/// <summary>
		/// Switches whether the touch surface receives UI raycasts, separate from the CanTouch
		/// flag.
		/// </summary>
		public void SetMainTouchEnable(bool enable){
			mainTouch.GetComponent<Image> ().raycastTarget = enable;
		}

		#endregion

		#region  签到

		/// <summary>
		/// Keeps the returned manager; the callback runs when the sign-in dialog closes.
		/// </summary>
		protected void PopSignInDialog(SignInManager.OnCloseSignIn callback){
			signInManager = SignInManager.ShowSign (callback);
		}
		#endregion
		/// <summary>
		/// With isGUI set, draws a grid of buttons that jump to scenes, open stores and dialogs,
		/// change hearts, set IAP disabled or delete all PlayerPrefs.
		/// </summary>
		protected void OnGUI(){
			if (isGUI) {
				if (GUI.Button (new Rect (50f, 400f, 100f, 50f), new GUIContent ("P001_Photo"))) {
					GotoScene ("P001", "LoadingScene");
				}
				if (GUI.Button (new Rect (50f, 450f, 100f, 50f), new GUIContent ("P002_Restaurant"))) {
					GotoScene ("P002", "LoadingScene");
				}
				if (GUI.Button (new Rect (50f, 500f, 100f, 50f), new GUIContent ("P003_Dance"))) {
					GotoScene ("P003", "LoadingScene");
				}
				if (GUI.Button (new Rect (50f, 550f, 100f, 50f), new GUIContent ("P011_Hair"))) {
					GotoScene ("P011", "LoadingScene");
				}
				if (GUI.Button (new Rect (50f, 600f, 100f, 50f), new GUIContent ("P012_DressUp"))) {
					GotoScene ("P012", "LoadingScene");
				}
				if (GUI.Button (new Rect (50f, 650f, 100f, 50f), new GUIContent ("P013_MakeUp"))) {
					GotoScene ("P013", "LoadingScene");
				}
				if (GUI.Button (new Rect (150f, 400f, 100f, 50f), new GUIContent ("P014_Nail"))) {
					GotoScene ("P014", "LoadingScene");
				}
				if (GUI.Button (new Rect (150f, 450f, 100f, 50f), new GUIContent ("P015_Spa"))) {
					GotoScene ("P015", "LoadingScene");
				}
				if (GUI.Button (new Rect (150f, 500f, 100f, 50f), new GUIContent ("P016_PrinceDress"))) {
					GotoScene ("P016", "LoadingScene");
				}
				if (GUI.Button (new Rect (150f, 550f, 100f, 50f), new GUIContent ("商店"))) {
					Store.ShowMainStore (string.Empty, "GetAll");
				}
				if (GUI.Button (new Rect (150f, 600f, 100f, 50f), new GUIContent ("中文年龄弹窗"))) {
					AgeDialog.ShowDialog (true, null);
				}
				if (GUI.Button (new Rect (150f, 650f, 100f, 50f), new GUIContent ("英文年龄弹窗"))) {
					AgeDialog.ShowDialog (false, null);
				}

				if (GUI.Button (new Rect (250f, 400f, 100f, 50f), new GUIContent ("签到"))) {
					SignInManager.ShowSign (null);
				}
				if (GUI.Button (new Rect (250f, 450f, 100f, 50f), new GUIContent ("打开LockGame"))) {
					SceneLockPanel.Popup ("P014", Store.StoreType.Nail);
				}
				if (GUI.Button (new Rect (250f, 500f, 100f, 50f), new GUIContent ("打开打折商店"))) {
					DiscountStore.ShowDiscountStore (null, null);
				}
				if (GUI.Button (new Rect (250f, 550f, 100f, 50f), new GUIContent ("加心99"))) {
					MonoSingleton<GameProgressData>.Instance.SetHeart (MonoSingleton<GameProgressData>.Instance.GetHeart() + 1);
				}
				if (GUI.Button (new Rect (250f, 650f, 100f, 50f), new GUIContent ("解锁全部"))) {
					WJUtils.SetIapDisabled (true);
				}
				if (GUI.Button (new Rect (350f, 650f, 100f, 50f), new GUIContent ("清除数据"))) {
					// DeleteAll then Save writes the emptied prefs to disk at once.
					PlayerPrefs.DeleteAll ();
					PlayerPrefs.Save ();
				}
			}
		}
	}
}
