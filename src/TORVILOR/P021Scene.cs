/*
 * Drives the P021 start screen. Init caches buttons and timeline directors, shifts buttons for
 * certain devices, wires click handlers and picks the logo by language. SuperStart plays intro
 * timeline A, then swaps to B and schedules role setup at B's end and EnterSecondScene mPopUITime
 * seconds before that. The speed button jumps straight to the same end state. EnterSecondScene
 * shows the menu and logo, hides intro clothing and stops intro voices, and the play button then
 * loads P000.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.Playables;
using Spine.Unity;
using DG.Tweening;
using Spine;

namespace TORVILOR
{
	public class P021Scene : PBase
	{
		public GameObject mArt;

		public GameObject mUIRoot;

		public GameObject mPrinceRoot;
		public GameObject mPrincessRoot;
		public P021PrinceRole mPrinceRole;
		public P021PrincessRole mPrincessRole;
		public GameObject mHorse;

		/// <summary>
		/// Seconds before timeline B ends at which the menu appears. With the default 7 and a 30 s
		/// timeline B, EnterSecondScene runs 23 s into B.
		/// </summary>
		[Header("距离动画结束的时间")]
		public float mPopUITime = 7;
	
		protected P021Horse mP021Horse;
		protected GameObject mHorseParent;

		protected GameObject mButtonManager;
	
		protected Button mSpeedBtn;

		protected Button mForParentBtn;
		protected Button mInfoBtn;
		protected Button mStoreBtn;
		protected Button mPriBtn;
		protected Button mVoiceBtn;
		protected Button mPlayBtn;

		protected GameObject mB8;

		protected GameObject mLogo;

		protected GameObject mLogoEng;
		protected GameObject mLogoCn;

		/// <summary>
		/// The logo variant chosen by language in Init; EnterSecondScene and
		/// AnimationState_Complete animate only this one.
		/// </summary>
		protected GameObject mLogoCururent;
		protected SkeletonAnimation mLogoSkeletonAnimation;

		/// <summary>
		/// Plays the play button's born, idle and click timelines.
		/// </summary>
		protected TimelineManager mPlayBtnTimelingManager;

		protected PlayableDirector mPlayableDirectorA;
		protected PlayableDirector mPlayableDirectorB;

		/// <summary>
		/// Kept so each play-button phase can stop the previous phase's particle effect.
		/// </summary>
		protected ParticleSystem mBornParticles;
		protected ParticleSystem mIdleParticles;
		protected ParticleSystem mClickParticles;

		public GameObject mHealthProtrait;

		protected override PageNumber GetPageNum()
		{
			return PageNumber.P021;
		}

		protected override void  SuperAwake()
		{
			base.SuperAwake();
			this.Init();
		}

		protected override void SuperStart()
		{
			base.SuperStart();
			HideAds();
			this.PlayBeginAnimation();
			// "IsFirst" defaults to 1, so the install event is sent only until the flag is stored
			// as 0.
			if (PlayerPrefs.GetInt("IsFirst", 1) == 1)
			{
				WJUtils.UmengEvent("Installation", "Instal_");
				PlayerPrefs.SetInt("IsFirst", 0);
			}
		}

		protected override void OnFinishLoading()
		{
			base.OnFinishLoading();
			// HideAds runs both here and in SuperStart.
			HideAds();
		}

		protected override void SuperDestroy()
		{
			// Removes the Store.OnHide handler added in Init so the event no longer calls into
			// this destroyed scene.
			Store.OnHide -= Store_OnHide;
			WJUtils.HideMoreGameButton();
			base.SuperDestroy();
		}

		protected void Init()
		{
			// On the first run of the main scene, the heart count is set to 2.
			if(GameProgressData.Instance.IsFirstRunMainScene())
				GameProgressData.Instance.SetHeart(2);

			this.mArt = GameObject.Find("Art");
			this.mUIRoot = GameObject.Find("UI Root");

			this.mHealthProtrait = WJUtils.FindGameObjectByName(this.mUIRoot, "healthProtrait");
            this.mHealthProtrait.gameObject.SetActive(false);

			this.mSpeedBtn = WJUtils.FindComponent<Button>(this.mUIRoot, "button_speed");
			this.mForParentBtn = WJUtils.FindComponent<Button>(this.mUIRoot, "button_forparent");
			this.mInfoBtn = WJUtils.FindComponent<Button>(this.mUIRoot, "button_info");
			this.mStoreBtn = WJUtils.FindComponent<Button>(this.mUIRoot, "button_store");
			this.mPriBtn = WJUtils.FindComponent<Button>(this.mUIRoot, "button_pri");
			this.mVoiceBtn = WJUtils.FindComponent<Button>(this.mUIRoot, "button_voice");

			this.mPlayBtn = WJUtils.FindComponent<Button>(this.mUIRoot, "button_play");
			this.mPlayBtnTimelingManager = mPlayBtn.GetComponent<TimelineManager>();

			// On iPhone X series screens, mSpeedBtn, mVoiceBtn and mInfoBtn move 50 units left,
			// and mStoreBtn, mForParentBtn and mPriBtn move 50 units right.
			if(IsIphoneXSeries())
			{
				this.mSpeedBtn.GetComponent<RectTransform>().anchoredPosition -= new Vector2(50, 0);
				this.mVoiceBtn.GetComponent<RectTransform>().anchoredPosition -= new Vector2(50, 0);

				this.mStoreBtn.GetComponent<RectTransform>().anchoredPosition += new Vector2(50, 0);

				this.mInfoBtn.GetComponent<RectTransform>().anchoredPosition -= new Vector2(50, 0);
				this.mForParentBtn.GetComponent<RectTransform>().anchoredPosition += new Vector2(50, 0);
				this.mPriBtn.GetComponent<RectTransform>().anchoredPosition += new Vector2(50, 0);
			}

			// On these device types only the info button moves a further 100 units left.
			if(WJUtils.GetDeviceType() == "iPhone5" || WJUtils.GetDeviceType() == "iPhoneSE" || WJUtils.GetDeviceType() == "iPhone5s" 
				|| WJUtils.GetDeviceType() == "iPhone5c" || WJUtils.GetDeviceType() == "iPhone6")
			{
                Debug.Log("GetDeviceType  " + WJUtils.GetDeviceType());
				this.mInfoBtn.GetComponent<RectTransform>().anchoredPosition -= new Vector2(100, 0);
			}

			this.mSpeedBtn.onClick.AddListener(this.OnClickSpeedBtn);
			this.mForParentBtn.onClick.AddListener(this.OnClickForParentBnt);
			this.mInfoBtn.onClick.AddListener(this.OnClickInfoBtn);
			this.mStoreBtn.onClick.AddListener(this.OnClickStoreBtn);
			this.mPriBtn.onClick.AddListener(this.OnClickPriBtn);
			this.mVoiceBtn.onClick.AddListener(this.OnClickVoiceBtn);
			this.mPlayBtn.onClick.AddListener(this.OnClickPlayBtn);

			this.mLogo = WJUtils.FindGameObjectByName(this.mUIRoot, "LOGO");
			this.mLogo.gameObject.SetActive(false);
			this.mLogoEng = WJUtils.FindGameObjectByName(mLogo, "LOGO_en");
			this.mLogoCn  = WJUtils.FindGameObjectByName(mLogo, "LOGO_cn");

			// Any language other than "chinese" shows the English logo.
			string language = SettingReader.ScriptableObject.Language.ToString().ToLower();
			if(language == "chinese")
			{
				this.mLogoCn.gameObject.SetActive(true);
				this.mLogoEng.gameObject.SetActive(false);
				mLogoCururent = this.mLogoCn;
			}
			else
			{
				this.mLogoCn.gameObject.SetActive(false);
				this.mLogoEng.gameObject.SetActive(true);
				mLogoCururent = this.mLogoEng;

			}

			// Starts hidden; PlayBeginAnimation shows it during the intro.
			this.mSpeedBtn.gameObject.SetActive(false);

			this.mPlayableDirectorA = WJUtils.FindComponent<PlayableDirector>(mArt.gameObject, "A");
			this.mPlayableDirectorB = WJUtils.FindComponent<PlayableDirector>(mArt.gameObject, "B");
			this.mB8 = WJUtils.FindGameObjectByName(this.mPlayableDirectorB.gameObject, "B10");

			// These lookups depend on the exact hierarchy names under director B, including the
			// numeric suffixes.
			this.mPrinceRoot = WJUtils.FindGameObjectByNameInAllChildren(this.mPlayableDirectorB.gameObject, "prince (2)");
			this.mPrincessRoot = WJUtils.FindGameObjectByNameInAllChildren(this.mPlayableDirectorB.gameObject, "princess (4)");

			this.mPrinceRole = WJUtils.FindGameObjectByNameInAllChildren(this.mPrinceRoot, "CH_Ayr").GetComponent<P021PrinceRole>();
			this.mPrincessRole = WJUtils.FindGameObjectByNameInAllChildren(this.mPrincessRoot, "CH_Libby").GetComponent<P021PrincessRole>();

			this.mHorseParent = WJUtils.FindGameObjectByName(this.mB8, "Horse (2)");
			this.mHorse = WJUtils.FindGameObjectByName(this.mHorseParent, "CH_Horse");
			this.mP021Horse = mHorse.GetComponent<P021Horse>();

			// The voice icon shows the mute state at load; OnClickVoiceBtn uses the same mapping
			// after each toggle.
			if(WJSound2D.Mute)
			{
				this.mVoiceBtn.GetComponent<Image>().sprite = GameUtils.GetAtlasByType("General").GetSprite("p006_voice02");
			}
			else
			{
				this.mVoiceBtn.GetComponent<Image>().sprite = GameUtils.GetAtlasByType("General").GetSprite("p006_voice01");
			}
			this.mVoiceBtn.GetComponent<Image>().SetNativeSize();

			// Brings back the more-games button whenever the store closes; removed again in
			// SuperDestroy.
			Store.OnHide += Store_OnHide;
		}

		/// <summary>
		/// Uses nested one-shot schedules. After A's duration, A is hidden and B plays. Counting
		/// from then, EnterSecondScene runs at B's duration minus mPopUITime and role setup at B's
		/// duration. For example, with A at 10 s, B at 30 s and mPopUITime 7, the menu appears at
		/// 33 s and the roles start at 40 s.
		/// </summary>
		protected void PlayBeginAnimation()
		{
			SetSecondSceneAllBtnEnable(false);
			// Schedules are bound to the director objects so OnClickSpeedBtn can cancel them with
			// stopAllSchedule.
			Schedule.scheduleOnce(this.mPlayableDirectorA.gameObject, (float aa)=>
				{
					this.mPlayableDirectorA.gameObject.SetActive(false);
					this.mPlayableDirectorB.gameObject.SetActive(true);

					this.mPlayableDirectorB.Play();
					Schedule.scheduleOnce(this.mPlayableDirectorB.gameObject, (float bb)=>
						{
							this.mPrinceRole.InitRole();
							this.mPrincessRole.InitRole();
							this.mP021Horse.InitHorse();
						}, (float)this.mPlayableDirectorB.duration);

					Schedule.scheduleOnce(this.mPlayableDirectorB.gameObject, (float cc)=>
						{
							EnterSecondScene();
						}, (float)this.mPlayableDirectorB.duration - this.mPopUITime);
				}, (float)this.mPlayableDirectorA.duration);

			if(!GameProgressData.Instance.IsGuide())
				DelayShowSpeedBtn();

			DelayShowSpeedBtn();
		}

		/// <summary>
		/// Reached from the schedule in PlayBeginAnimation or from OnClickSpeedBtn, which stops
		/// those schedules first. It also hides the speed button, so that path is closed
		/// afterwards.
		/// </summary>
		protected void EnterSecondScene()
		{
			SetSecondSceneAllBtnEnable(true);
			mLogo.gameObject.SetActive(true);
			Common.PlaySoundEffect("021:003");

			// The logo plays "aniIn" once; AnimationState_Complete then switches it to a looping
			// "aniIdle".
			this.mLogoCururent.GetComponent<SkeletonAnimation>().loop = false;
			this.mLogoCururent.GetComponent<SkeletonAnimation>().AnimationName = "aniIn";
			this.mLogoCururent.GetComponent<SkeletonAnimation>().AnimationState.Complete += AnimationState_Complete;

			Common.ShowMoreGameButton();
			this.mSpeedBtn.gameObject.SetActive(false);

			// Hides the intro-only clothing objects on both characters.
			WJUtils.FindGameObjectByName(this.mPrinceRoot, "CH_MCloth_01").SetActive(false);
			WJUtils.FindGameObjectByName(this.mPrinceRoot, "CH_MShirt_01").SetActive(false);
			WJUtils.FindGameObjectByName(this.mPrinceRoot, "CH_MTrousers_01").SetActive(false);
			WJUtils.FindGameObjectByName(this.mPrinceRoot, "CH_MShoes_01").SetActive(false);

			WJUtils.FindGameObjectByName(this.mPrincessRoot, "CH_Dress_11").SetActive(false);
			WJUtils.FindGameObjectByName(this.mPrincessRoot, "CH_Shoes_04").SetActive(false);

			// Stops each intro voice clip that may still be playing, which matters when the menu
			// is reached early through the speed button.
			if(Common.IsPlaySoundEffect("libbyvo:016"))
			{
				Common.StopSoundEffect("libbyvo:016");
			}

			if(Common.IsPlaySoundEffect("eyrevo:012"))
			{
				Common.StopSoundEffect("eyrevo:012");
			}

			if(Common.IsPlaySoundEffect("asidevo:001"))
			{
				Common.StopSoundEffect("asidevo:001");
			}

			if(Common.IsPlaySoundEffect("asidevo:002"))
			{
				Common.StopSoundEffect("asidevo:002");
			}

			if(Common.IsPlaySoundEffect("asidevo:003"))
			{
				Common.StopSoundEffect("asidevo:003");
			}


			if(Common.IsPlaySoundEffect("asidevo:004"))
			{
				Common.StopSoundEffect("asidevo:004");
			}


			if(Common.IsPlaySoundEffect("asidevo:005"))
			{
				Common.StopSoundEffect("asidevo:005");
			}

			if(Common.IsPlaySoundEffect("021:001_1"))
			{
				Common.StopSoundEffect("021:001_1");
			}
		}

		void AnimationState_Complete(TrackEntry trackEntry)
		{
			this.mLogoCururent.GetComponent<SkeletonAnimation>().loop = true;
			this.mLogoCururent.GetComponent<SkeletonAnimation>().AnimationName = "aniIdle";
		}

		protected bool OnClickHorse(DragObject sender)
		{
			return false;
		}

		/// <summary>
		/// With enable false the menu buttons are hidden; healthProtrait is hidden in both cases.
		/// After an in-app purchase the store button stays hidden, and on enable mPriBtn moves 90
		/// units left.
		/// </summary>
		protected void SetSecondSceneAllBtnEnable(bool enable)
		{
			this.mInfoBtn.gameObject.SetActive(enable);
			this.mForParentBtn.gameObject.SetActive(enable);
			this.mPriBtn.gameObject.SetActive(enable);
            this.mHealthProtrait.gameObject.SetActive(false);


            if (Common.IsInAppPurchased())
			{
				this.mStoreBtn.gameObject.SetActive(false);
				if(enable)
				{
					Debug.Log("mPriBtn   anchoredPosition" + this.mPriBtn.GetComponent<RectTransform>().anchoredPosition);
					this.mPriBtn.GetComponent<RectTransform>().anchoredPosition -= new Vector2(90, 0);
				}
			}
			else
			{
				this.mStoreBtn.gameObject.SetActive(enable);
			}

			this.mVoiceBtn.gameObject.SetActive(enable);


			this.mPlayBtn.gameObject.SetActive(enable);

			if(enable)
			{
				// The play button is visible but not clickable until its born timeline ends. The
				// callback then swaps born particles for idle particles and loops the idle
				// timeline.
				this.mPlayBtn.interactable = false;

				this.mBornParticles = Common.ShowParticles("Particles/p021_Beginning/gfx175_startpopout", this.mPlayBtn.gameObject, -1, false);
				this.mPlayBtnTimelingManager.PlayTimeline("button_play_TimelineBorn", (TimelineManager aa)=>
					{
						this.mPlayBtn.interactable = true;
						this.mPlayBtn.gameObject.SetActive(true);

						this.mBornParticles.Stop();
						this.mIdleParticles = Common.ShowParticles("Particles/p021_Beginning/gfx176_startidle", this.mPlayBtn.gameObject, -1, false);
						this.mPlayBtnTimelingManager.PlayTimeline("button_play_TimelineIdle", null, DirectorWrapMode.Loop);
					});
			}

		}

		protected void DelayShowSpeedBtn()
		{
			this.mSpeedBtn.gameObject.SetActive(true);
		}

		/// <summary>
		/// After a purchase, hides the store button and moves mPriBtn 90 units left, as
		/// SetSecondSceneAllBtnEnable does.
		/// </summary>
		protected override void OnNotityPurchased()
		{
			base.OnNotityPurchased();
			if (Common.IsInAppPurchased())
			{
				this.mStoreBtn.gameObject.SetActive(false);
				Debug.Log("mPriBtn   anchoredPosition" + this.mPriBtn.GetComponent<RectTransform>().anchoredPosition);
				this.mPriBtn.GetComponent<RectTransform>().anchoredPosition -= new Vector2(90, 0);
			}
		}

		/// <summary>
		/// Skips the intro. Stops both directors and their schedules, runs the role setup the timer
		/// would have run, and forces the B10 shot before entering the menu.
		/// </summary>
		protected void OnClickSpeedBtn()
		{
			this.mSpeedBtn.interactable = false;
			mSpeedBtn.gameObject.SetActive(false);

			Common.PlaySoundEffect("general:004");

			this.mPlayableDirectorA.Stop();
			this.mPlayableDirectorA.gameObject.SetActive(false);
			this.mPlayableDirectorB.Stop();
			this.mPlayableDirectorB.gameObject.SetActive(true);

			Schedule.stopAllSchedule(this.mPlayableDirectorA.gameObject);
			Schedule.stopAllSchedule(this.mPlayableDirectorB.gameObject);

			this.mPrinceRole.InitRole();
			this.mPrincessRole.InitRole();
			this.mP021Horse.InitHorse();
			GameObject _flow = WJUtils.FindGameObjectByNameInAllChildren(this.mPrincessRole.gameObject, "Flower");
			_flow.gameObject.SetActive(false);

			GameObject _b10 = WJUtils.FindGameObjectByNameInAllChildren(this.mPlayableDirectorB.gameObject, "B10");
			// Hides every child of director B whose name starts with "B", then shows B10 alone.
			for (int i = 0; i < this.mPlayableDirectorB.transform.childCount; i++)
			{
				if(this.mPlayableDirectorB.transform.GetChild(i).name.StartsWith("B"))
				{
					this.mPlayableDirectorB.transform.GetChild(i).gameObject.SetActive(false);	
				}	
			}
			_b10.gameObject.SetActive(true);
			GameObject _cameraB10 = WJUtils.FindGameObjectByNameInAllChildren(_b10, "B10_Camera");
			// Places B10_Camera at a fixed pose and field of view for the menu shot.
			_cameraB10.transform.localPosition = new Vector3(-0.00000005960464f, 2.109999f, -9.59f);
			_cameraB10.transform.localEulerAngles = new Vector3(8.695001f, 0, 0.001f);
			_cameraB10.GetComponent<Camera>().fieldOfView = 46.6f;

			this.EnterSecondScene();

			// Scene touch and the voice button stay off during the 1 s fade. Touch returns when
			// the fade ends, and the voice button 2 s after that, about 3 s in all.
			SetSceneTouchEnable(false);
			this.mVoiceBtn.interactable = false;
			ScreenFade.ShowScreenFade(ScreenFade.FadeMode.FadeOut, Color.black, 1, (ScreenFade aa)=>
				{
					SetSceneTouchEnable(true);
					Invoke("DelaySetmVioceBtnEnable", 2);
				});
		}

		/// <summary>
		/// Reached only through Invoke by name from OnClickSpeedBtn.
		/// </summary>
		protected void DelaySetmVioceBtnEnable()
		{
			this.mVoiceBtn.interactable = true;
		}

		protected void OnClickForParentBnt()
		{
			Common.PlaySoundEffect("general:003");
			WJUtils.ShowForParentDialog("20181102plrb", "http://torvilor.com/for_parents.html");
		}

		protected void OnClickInfoBtn()
		{
			InfoDialog.ShowDialog();
		}

		protected void OnClickStoreBtn()
		{
			// The more-games button stays hidden while the store is open; Store_OnHide shows it
			// again.
			WJUtils.HideMoreGameButton();
			Store.ShowMainStore(string.Empty, "GetAll");
		}

		void Store_OnHide(string _lockKey)
		{
			Common.ShowMoreGameButton();
		}

		protected void OnClickPriBtn()
		{
			Common.PlaySoundEffect("general:004");

			// The page opened depends on the same language check Init uses for the logo.
			string language = SettingReader.ScriptableObject.Language.ToString().ToLower();
			if(language == "chinese")
			{
				WJUtils.OpenURL("http://torvilor.com/?page_id=2580");
			}
			else
			{
				WJUtils.OpenURL("http://torvilor.com/?page_id=746");
			}
		}

		protected void OnClickVoiceBtn()
		{
			Common.PlaySoundEffect("general:004");
			// Toggles mute first, then picks the icon: "p006_voice02" when muted, "p006_voice01"
			// otherwise. SetNativeSize fits the Image to the new sprite.
			WJSound2D.Mute = !WJSound2D.Mute;
			if(WJSound2D.Mute)
			{
				this.mVoiceBtn.GetComponent<Image>().sprite = GameUtils.GetAtlasByType("General").GetSprite("p006_voice02");
			}
			else
			{
				this.mVoiceBtn.GetComponent<Image>().sprite = GameUtils.GetAtlasByType("General").GetSprite("p006_voice01");
			}
			this.mVoiceBtn.GetComponent<Image>().SetNativeSize();
		}

		/// <summary>
		/// mIdleParticles exists here because the button only becomes interactable in the
		/// born-timeline callback that creates it.
		/// </summary>
		protected void OnClickPlayBtn()
		{
			Common.PlaySoundEffect("021:003");

			this.mPlayBtn.interactable = false;
			this.mIdleParticles.Stop();
			this.mClickParticles = Common.ShowParticles("Particles/p021_Beginning/gfx177_startclick", this.mPlayBtn.gameObject, -1, false);
			// The scene change to P000 waits until the click timeline has finished, and the button
			// stays non-interactable meanwhile.
			this.mPlayBtnTimelingManager.PlayTimeline("button_play_TimelineClick", (TimelineManager aa)=>
				{
					this.mPlayBtn.interactable = false;
					this.GotoScene("P000");

					this.mClickParticles.Stop();
				});
		}

	}
}
