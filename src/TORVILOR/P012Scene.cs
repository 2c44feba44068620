/*
 * Runs a dress-up page: a side scroll menu lists items by type, and public methods play each
 * type's particle effect, sound and princess animation and advance a heart progress bar. Setup
 * follows the page lifecycle. Init on awake finds nodes and builds the UI, the start step fills
 * the per-type dress-up dictionary from the princess, and the menu slides in once loading
 * finishes. When the progress bar's particle effect completes, a hint dialog opens and the next
 * button appears. The first next click plays animations and takes a snapshot, and closing that
 * snapshot moves on through RandomGotoScene.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.UI;

namespace TORVILOR
{
	/// <summary>
	/// P012Scene 模块
	/// </summary>
	public class P012Scene : PBase
	{	
		public GameObject mArt;						  // Art 节点
		public GameObject mUIRoot;					  // UI Root 节点
		public Camera mUICamera;					  // UI Camera
		public GameObject mPrincessRoot;			  // PrincessRoot 节点
		public GameObject mPrincess;				  // Princess 节点
		public P012PrincessRole mPrincessRole;		  // mPrincess 上的脚本链接
		/// <summary>
		/// Local position that the princess root moves to after the menu has slid in.
		/// </summary>
		public Vector3 mPrincessMovePos;			  // 公主根节点移动到的位置
		public RotateTweenAni mArrowTween;			  // 箭头动画的脚本链接
		protected ScrollContainer mScrollContainer;   // ScrollContainer 脚本链接
		protected HeartProgressBar mHeartProgress;    // mHeartProgress脚本链接
		/// <summary>
		/// Can grow past 1; it is clamped only when passed to the bar.
		/// </summary>
		protected float progressValue;                // 进度条的值
		/// <summary>
		/// Set once when progressValue first reaches 1; it stops the finger tip from showing again.
		/// </summary>
		protected bool isFull;                        // 进度条是否满了
		protected NextButton mNextButton;             // 下一步按钮的脚本链接
		protected PlayProgressBarParticles mPlayProgressBarParticles;  // mPlayProgressBarParticles脚本链接
		protected FingerTip mScrollContainerFingerTip;  // 手指动画脚本链接
		protected bool isClickNextBtn;                  // 是否点击第下一步按钮，用于判断是否快照关闭后自跳转
		[Header("进度条每次增长")]
		public float mAddProgress = 0.1f;             // 进度条每次点击增长值
		/// <summary>
		/// Caches one particle system per item type so that later picks replay it instead of
		/// creating another.
		/// </summary>
		protected Dictionary<string, ParticleSystem> mLocationParticleSystem = new Dictionary<string, ParticleSystem>(); // 对应位置的特效脚本
		Dictionary<string, string> mFDressUpDic = new Dictionary<string, string>(); // 记录每次切换右侧菜单中所选类型中的key值
		public List<string> mSelectedList = new List<string>();  

		protected override PageNumber GetPageNum()
		{
			return PageNumber.P012;
		}

		/// <summary>
		/// Init has to run here because InitFDressUpDic on start reads mPrincessRole, which Init
		/// assigns.
		/// </summary>
		protected override void SuperAwake()
		{
			base.SuperAwake();
			Init();
		}

		protected override void SuperStart()
		{
			base.SuperStart();
			WJUtils.UmengEvent("gameInFree", new string[] { PageNumber.P012.ToString() });
			InitFDressUpDic();
		}

		/// <summary>
		/// The menu animation only starts after loading finishes.
		/// </summary>
		protected override void OnFinishLoading()
		{
			base.OnFinishLoading();
			Common.PlaySoundEffect("libbyvo:011");
			InitScrollContainer();
		}

		/// <summary>
		/// Unsubscribes from the handler that Init added and stores the princess's current outfit.
		/// </summary>
		protected override void SuperDestroy()
		{
			mPlayProgressBarParticles.OnEffectComplete -= PopHintDialog;
			mPrincessRole.SaveDressUp();
			base.SuperDestroy();
		}

		/// <summary>
		/// The arrow is scaled to zero so it does not appear in the snapshot, and it is restored
		/// afterwards.
		/// </summary>
		public override void OnNotifySnapshotBefore()
		{
			base.OnNotifySnapshotBefore();
			mArrowTween.transform.localScale = Vector3.zero;
		}

		public override void OnNotifySnapshotAfter()
		{
			base.OnNotifySnapshotAfter();
			mArrowTween.transform.localScale = Vector3.one;
		}

		/// <summary>
		/// Reached through the progress bar particles' OnEffectComplete, which Init subscribes to.
		/// </summary>
		protected override void PopHintDialog()
		{
			base.PopHintDialog();
			mNextButton.gameObject.SetActive(true);
		}

		protected override void PopHintDialogClickOkEvent()
		{
			base.PopHintDialogClickOkEvent();
			mPrincessRole.ClickOkRandomAni();
		}
		#region 事件冒泡
		public event PBase.ClickGetFree OnClickGetFree;
		public event PBase.ClickGetFree OnClickStoreHide;

		/// <summary>
		/// Forwards only the lock key to subscribers; rewarded goes no further than the base call.
		/// </summary>
		protected override void OnNotityGetFree(string getFreeLockKey,int rewarded)
		{
			base.OnNotityGetFree(getFreeLockKey,rewarded);
			if(OnClickGetFree != null)
				OnClickGetFree(getFreeLockKey);
		}

		protected override void OnNotityStoreHide(string lockKey)
		{
			base.OnNotityStoreHide(lockKey);
			if(OnClickStoreHide != null)
				OnClickStoreHide(lockKey);
		}
		#endregion
		/// <summary>
		/// Keys are the dress-up type names that InitFDressUpDic adds, and values are the selected
		/// item keys.
		/// </summary>
		public Dictionary<string, string> MFDressUpDic
		{
			get { return mFDressUpDic; }
			set{ mFDressUpDic = value; }
		}

		//初始化界面中所需要的脚本和变量 
		protected void Init()
		{
			// Order matters: later lookups depend on mArt, mUIRoot and mPrincessRoot being found
			// first.
			mArt = GameObject.Find("Art");
			mUIRoot = GameObject.Find("UI Root");
			mUICamera = mUIRoot.FindComponent<Camera>("Camera");
			mPrincessRoot = mArt.FindGameObjectByName("PrincessRoot");
			mPrincess = mPrincessRoot.FindGameObjectByName("Princess");
			mPrincessRole = mPrincess.GetComponent<P012PrincessRole>();
			mHeartProgress = HeartProgressBar.AddHeartProgressBar(GameObject.Find("UI Root"), true);
			mArrowTween = mArt.FindComponent<RotateTweenAni>("general_PR_Arrow");
			mArrowTween.gameObject.SetActive(false);
			// The next button starts hidden and is shown by PopHintDialog once the bar effect
			// ends.
			mNextButton = NextButton.CreateNextButton(this, mUIRoot, OnClickFirstNextButton, NextButton.E_Strength.Weak);
			mNextButton.gameObject.SetActive(false);
			// 找到ScrollContainer控件
			mScrollContainer = mUIRoot.FindGameObjectByName("ScrollContainer").GetComponent<ScrollContainer>();
			mPlayProgressBarParticles = mHeartProgress.GetComponent<PlayProgressBarParticles>();
			// Paired with the unsubscribe in SuperDestroy.
			mPlayProgressBarParticles.OnEffectComplete += PopHintDialog;
		}

		protected override void AutoInitGameMenu()
		{
			base.AutoInitGameMenu();
			// 显示游戏菜单
			GameMenu.AddGameMenu(this);
		}

		protected void InitScrollContainer()
		{
			// Places the menu at its hidden position, 50 units further along x on iPhone X, before
			// it slides in.
			mScrollContainerFingerTip = mScrollContainer.gameObject.FindComponent<FingerTip>("finger");
			if(isIphoneX)
			{
				mScrollContainer.transform.localPosition = mUIRoot.FindGameObjectByNameInAllChildren("ScrollHidePos").transform.localPosition + new Vector3(50, 0, 0);
			}
			else
			{
				mScrollContainer.transform.localPosition = mUIRoot.FindGameObjectByNameInAllChildren("ScrollHidePos").transform.localPosition;
			}

			mScrollContainer.gameObject.SetActive(true);
			mScrollContainer.mTakeBackBtn.SetActive(false);
			mScrollContainer.OnTypeChange += OnChangeType;

			// After a 1 second delay, the Maxiskirt box's scroll is set to the top (1) when the
			// current sign-in gift's type is one of the menu's type boxes, and to the bottom (0)
			// otherwise or when there is no gift. The box used is Maxiskirt in every case.
			Schedule.scheduleOnce(this.gameObject, (aa) =>
			{	// 签到弹框滑倒指定类型的tag
				var giftKey = MonoSingleton<GameProgressData>.Instance.GetCurrentSignInGift();
				if (giftKey != string.Empty)
				{
					var type = ScrollItemTemplate.Tem(giftKey).Type;
					if (mScrollContainer.mLocationTypeBoxs.ContainsKey(type))
					{
						mScrollContainer.mLocationTypeBoxs[PrincessRole.E_DressUpType.Maxiskirt.ToString()].mScrollRect.verticalNormalizedPosition = 1;
					}
					else
					{
						mScrollContainer.mLocationTypeBoxs[PrincessRole.E_DressUpType.Maxiskirt.ToString()].mScrollRect.verticalNormalizedPosition = 0;
					}
				}
				else
				{
					mScrollContainer.mLocationTypeBoxs[PrincessRole.E_DressUpType.Maxiskirt.ToString()].mScrollRect.verticalNormalizedPosition = 0;
				}
				// Once the menu is shown, the same gift test decides the MoveComplete flag for the
				// Maxiskirt box.
				mScrollContainer.Show(() =>
				{	// 签到弹框滑倒指定类型的tag
					if (giftKey != string.Empty)
					{
						var type = ScrollItemTemplate.Tem(giftKey).Type;
						if (mScrollContainer.mLocationTypeBoxs.ContainsKey(type))
						{
							// A gift type found among the boxes gives true; every other case gives
							// false.
							mScrollContainer.MoveComplete(mScrollContainer.mLocationTypeBoxs[PrincessRole.E_DressUpType.Maxiskirt.ToString()], true);
						}
						else
						{
							mScrollContainer.MoveComplete(mScrollContainer.mLocationTypeBoxs[PrincessRole.E_DressUpType.Maxiskirt.ToString()], false);
						}
					}
					else
					{
						mScrollContainer.MoveComplete(mScrollContainer.mLocationTypeBoxs[PrincessRole.E_DressUpType.Maxiskirt.ToString()], false);
					}
					mScrollContainer.mTakeBackBtn.SetActive(true);
					PlayFingerTip(PrincessRole.E_DressUpType.Maxiskirt.ToString());
					// The princess moves aside over 0.3 s, and only then does the arrow appear and
					// turn 4 times.
					mPrincessRoot.transform.DOLocalMove(mPrincessMovePos, 0.3f).OnComplete(() =>
					{
						mArrowTween.gameObject.SetActive(true);
						mArrowTween.ArrowShowTween(4);
					});
				}, 0.3f);

			}, 1f);
		}

		// 初始化字典記錄右侧菜单中对应key值
		protected void InitFDressUpDic()
		{
			// Casts the enum values 1 to 6 to their names and stores the princess's current item
			// for each name.
			for (int i = 1; i < 7; i++)
			{
				string dressType = ((PrincessRole.E_DressUpType)i).ToString();
				MFDressUpDic[dressType] = mPrincessRole.GetCurDressUpByType(dressType);
			}
		}

		/// <summary>
		/// Returns the stored item key for a type and fills a default first when the entry is
		/// empty. The type must already be a key, or the dictionary indexer throws
		/// KeyNotFoundException.
		/// </summary>
		public string QueryDressUpByType(string dressUpType)
		{
			if (MFDressUpDic[dressUpType] == string.Empty)
			{
				if (dressUpType == PrincessRole.E_DressUpType.Fhair.ToString())
				{
				}
				else if (dressUpType == PrincessRole.E_DressUpType.Necklace.ToString()
						 || dressUpType == PrincessRole.E_DressUpType.Mask.ToString()
						 || dressUpType == PrincessRole.E_DressUpType.Maxiskirt.ToString()
						 || dressUpType == PrincessRole.E_DressUpType.Shoes.ToString()
						)
				{
					// For example, "Shoes" becomes "Shoes_01".
					MFDressUpDic[dressUpType] = dressUpType + "_01";
				}
				else if (dressUpType == PrincessRole.E_DressUpType.Crown.ToString())
				{
					MFDressUpDic[dressUpType] = "P012crown_01";
				}
				else
				{
					// An empty Fhair entry is left empty, while any other type not listed above is
					// read again from the princess.
					MFDressUpDic[dressUpType] = mPrincessRole.GetCurDressUpByType(dressUpType);
				}
			}
			return MFDressUpDic[dressUpType];
		}

		/// <summary>
		/// Each call adds mAddProgress, so with the default 0.1 about ten calls fill the bar.
		/// </summary>
		public void HeartProgressBarChangeValue()
		{
			progressValue = progressValue + this.mAddProgress;
			mHeartProgress.ChangeValue(Mathf.Clamp(progressValue, 0, 1));
			if (progressValue >= 1 && isFull == false)
			{
				isFull = true;
				StopFingerTip();
			}
		}

		/// <summary>
		/// Opens a different tip depending on whether the bar is full. Confirming goes to scene
		/// P011.
		/// </summary>
		public void OnClickLastHairItem()
		{
			if (isFull == true)
			{
				HintDialog.CreateDialog(this, mUIRoot, "tips_001_002", () =>
				{
					GotoScene(PageNumber.P011.ToString(), LoadingSceneName.LoadingScene);
				}, () =>
				{
					// Cancelling resets the Fhair entry to the princess's current hair and redraws
					// the open list.
					MFDressUpDic[PrincessRole.E_DressUpType.Fhair.ToString()] = mPrincessRole.GetCurDressUpByType(PrincessRole.E_DressUpType.Fhair.ToString());
					mScrollContainer.RefreshCurScrollList();
				});
			}
			else
			{
				HintDialog.CreateDialog(this, mUIRoot, "tips_001", () =>
				{
					GotoScene(PageNumber.P011.ToString(), LoadingSceneName.LoadingScene);
				}, () =>
				{
					MFDressUpDic[PrincessRole.E_DressUpType.Fhair.ToString()] = mPrincessRole.GetCurDressUpByType(PrincessRole.E_DressUpType.Fhair.ToString());
					mScrollContainer.RefreshCurScrollList();
				});
			}

		}

		/// <summary>
		/// Picks the effect, parent node and sound from the item's type. Mask, Necklace and both
		/// hair and crown types attach to mArt, and the dress and shoes attach to the princess.
		/// </summary>
		public void PlayParticleSystem(UIMiniScrollItem item)
		{
			string type = item.itemData.Type;
			string key = item.itemData.key;
			// 設置父節點
			GameObject parent = mPrincess;
			// 特效名
			string particleName = string.Empty;
			ParticleSystem particleSystem = null;
			switch (type)
			{
				case "Mask":
					particleName = "Particles/p012_Dress/gfx125_changemask";
					parent = mArt;
					Common.PlaySoundEffect("general:017");
					break;
				case "Necklace":
					particleName = "Particles/p012_Dress/gfx126_changeneck";
					parent = mArt;
					Common.PlaySoundEffect("general:017");
					break;
				case "Maxiskirt":
					particleName = "Particles/p012_Dress/gfx127_changedress";
					Common.PlaySoundEffect("general:015");
					break;
				case "Shoes":
					particleName = "Particles/p012_Dress/gfx128_changeshoes";
					Common.PlaySoundEffect("general:016");
					break;
				case "P012hair":
					particleName = "Particles/p011_Haircut/gfx121_changehair_2";
					parent = mArt;
					Common.PlaySoundEffect("general:016");
					break;
				case "P012crown":
					particleName = "Particles/p011_Haircut/gfx121_changehair";
					parent = mArt;
					Common.PlaySoundEffect("general:017");
					break;
			}

			// The first pick of a type creates the effect. Removing AutoDestructParticleSystem
			// keeps it alive so the cache stays valid.
			if (mLocationParticleSystem.ContainsKey(type))
			{
				particleSystem = mLocationParticleSystem[type];
			}
			else
			{
				particleSystem = Common.ShowParticles(particleName, parent);
				if (particleSystem.GetComponent<AutoDestructParticleSystem>())
				{
					Destroy(particleSystem.GetComponent<AutoDestructParticleSystem>());
				}
				// 调整头发特效在长发上位置
				if (type == "P012hair")
				{
					// Hair and crown effects get fixed local offsets under mArt.
					particleSystem.transform.localPosition = new Vector3(-0.057f, 1.694f, -0.645f);
				}
				if (type == "P012crown")
				{
					particleSystem.transform.localPosition = new Vector3(0f, 1.568f, -0.645f);
				}
				mLocationParticleSystem.Add(type, particleSystem);
			}

			if (particleSystem != null)
			{
				// Stopping and toggling the object active restarts the effect from the beginning
				// even while it is still playing.
				particleSystem.Stop();
				particleSystem.gameObject.SetActive(false);
				particleSystem.gameObject.SetActive(true);
				particleSystem.Play();
			}
		}

		public void PlaySound(UIMiniScrollItem item)
		{
			string type = item.itemData.Type;
			switch (type)
			{
				case "Shoes":
					if (Common.IsPlaySoundEffect(""))
						Common.PlaySoundEffect("");
					break;
				default:
					if (Common.IsPlaySoundEffect(""))
						Common.PlaySoundEffect("");
					break;
			}
		}

		/// <summary>
		/// Maps the type to an animation number (1 for Mask, hair and crown, 2 for Necklace, 3 for
		/// Maxiskirt, 4 for Shoes), but only when the princess reports that one is needed.
		/// </summary>
		public void PlayExchangeAni(UIMiniScrollItem item)
		{
			string type = item.itemData.Type;

			if (mPrincessRole.IsNeedPlayChangeAni())
			{
				if (type == PrincessRole.E_DressUpType.Mask.ToString()
					|| type == "P012hair"
					|| type == "P012crown")
				{
					mPrincessRole.PlayExchangeAni(1);
				}
				else if (type == "Necklace")
				{
					mPrincessRole.PlayExchangeAni(2);
				}
				else if (type == "Maxiskirt")
				{
					mPrincessRole.PlayExchangeAni(3);
				}
				else if (type == "Shoes")
				{
					mPrincessRole.PlayExchangeAni(4);
				}
			}
		}

		/// <summary>
		/// Clears the arrow's alpha and deactivates it, and does nothing if it is already inactive.
		/// </summary>
		public void ArrowHide()
		{
			if (mArrowTween.gameObject.activeSelf == true)
			{
				mArrowTween.HideArrow();
				mArrowTween.gameObject.SetActive(false);
			}
		}

		/// <summary>
		/// Starts the ending sequence: an animation now, another after 3 s, then a snapshot 2 s
		/// later. Listeners are removed and touch is turned off so the button cannot fire again
		/// meanwhile.
		/// </summary>
		protected void OnClickFirstNextButton()
		{
			Common.PlaySoundEffect("libbyvo:014");
			Invoke("DelayPlayAnimation", 3f);
			isClickNextBtn = true;
			mPrincessRole.PlayRandomDressUpAni();
			mNextButton.GetComponentInChildren<Button>().onClick.RemoveAllListeners();
			SetSceneTouchEnable(false);
		}

		protected void DelayPlayAnimation()
		{
			mPrincessRole.PlayRandomDressUpAni();
			Invoke("DelaySnapshot", 2f);
		}

		/// <summary>
		/// The second-click handler is attached only after the snapshot starts.
		/// </summary>
		protected void DelaySnapshot()
		{
			DoSnapshot();
			mNextButton.GetComponentInChildren<Button>().onClick.AddListener(OnClickSeoundNextButton);
		}

		/// <summary>
		/// isClickNextBtn is set by the first next click, so closing the snapshot after that click
		/// leaves the scene without a second press.
		/// </summary>
		public override void OnNotifySnapshotClose()
		{
			base.OnNotifySnapshotClose();
			if (isClickNextBtn)
				OnClickSeoundNextButton();
		}

		/// <summary>
		/// Removes its own listener and blocks touch before leaving, so a repeated call cannot fire
		/// the scene change twice through the button.
		/// </summary>
		protected void OnClickSeoundNextButton()
		{
			mNextButton.GetComponentInChildren<Button>().onClick.RemoveAllListeners();
			SetSceneTouchEnable(false);
			DelayGotoScene();
		}

		protected void DelayGotoScene()
		{
			RandomGotoScene();
			WJUtils.UmengEvent("gameFinishFree", new string[] { PageNumber.P012.ToString() });
		}

		/// <summary>
		/// Moves the finger hint to the newly selected type.
		/// </summary>
		protected void OnChangeType(ScrollTypeBox scrollType)
		{
			StopFingerTip();
			PlayFingerTip(scrollType.mScrollItemType);
		}

		public void PlayFingerTip(string typeStr)
		{
			// No hint is shown after the bar is full.
			if (isFull == false)
			{
				if (typeStr == PrincessRole.E_DressUpType.Mask.ToString()
					|| typeStr == "P012crown"
					|| typeStr == "P012hair"
					|| typeStr == PrincessRole.E_DressUpType.Necklace.ToString())
				{
					mScrollContainerFingerTip.transform.localPosition = new Vector3(-168.6f, 28.9f, 0);
				}
				else if (typeStr == PrincessRole.E_DressUpType.Shoes.ToString())
				{
					mScrollContainerFingerTip.transform.localPosition = new Vector3(-168.6f, 133.7f, 0);
				}
				else if (typeStr == PrincessRole.E_DressUpType.Maxiskirt.ToString())
				{
					mScrollContainerFingerTip.transform.localPosition = new Vector3(-168.6f, -70, 0);
				}
				// A type matching none of the branches keeps the hint at its previous position.
				mScrollContainerFingerTip.EnableTip = true;

			}
		}

		public void StopFingerTip()
		{
			mScrollContainerFingerTip.EnableTip = false;
		}
	}
}
