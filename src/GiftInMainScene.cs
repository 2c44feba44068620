/*
 * Flies a sign-in gift from the UI layer to a marker in the scene art, then bursts it. Create
 * instantiates the holder prefab under "UI Root", attaches this component and stores the item and
 * callback. Awake gathers scene references, and Start spawns the item's gift prefab as a child and
 * calls FlyToTarget. Scene touch is off for the whole flight and comes back one second after the
 * shrink ends. mComplete fires with the day index as soon as the move lands, while the shrink is
 * still running.
 */
using UnityEngine;
using Spine.Unity;
using DG.Tweening;
using TORVILOR;

public class GiftInMainScene : MonoBehaviour
{
	/// <summary>
	/// Supplies dayIndex, which picks the target marker, and mGiftPrefabName, the prefab under
	/// UI/P023/ that Start spawns.
	/// </summary>
	public SignInItem mSignInItem;

	/// <summary>
	/// Optional; called with the item's dayIndex when the move reaches its target.
	/// </summary>
	public ED_Void_I mComplete;

	protected GameObject mUIRoot;

	protected GameObject mArt;

	protected Camera mUICamera;

	protected GameObject mGiftTargetPoint;

	protected PBase mPBase;

	protected GameObject gift;

	protected GameObject mHairCut;

	protected GameObject mMakeUp;

	protected GameObject mDressUp;

	protected SkeletonAnimation mHairCutSkeleton;

	protected SkeletonAnimation mMakeUpSkeleton;

	protected SkeletonAnimation mDressUpSkeleton;

	protected GameObject mHeartTarget;

	/// <summary>
	/// AddComponent on an active object runs Awake at once, before these two fields are set, so
	/// only Start and later code may read them.
	/// </summary>
	public static GiftInMainScene Create(SignInItem _signInItem, ED_Void_I complete)
	{
		GameObject _go = WJUtils.InstantiatePrefab("UI/P023/GiftInMainScene", GameObject.Find("UI Root"));
		GiftInMainScene _giftInMainScene = _go.AddComponent<GiftInMainScene>();
		_giftInMainScene.mSignInItem = _signInItem;
		_giftInMainScene.mComplete = complete;
		return _giftInMainScene;
	}

	protected void Awake()
	{
		this.mUIRoot = GameObject.Find("UI Root");
		this.mArt = GameObject.Find("Art");
		this.mPBase = GameObject.Find("PBase").GetComponent<PBase>();

		this.mGiftTargetPoint = WJUtils.FindGameObjectByName(this.mArt, "GiftTargetPoint");
		// The UI Canvas camera turns screen points back into UI world positions in FlyToTarget.
		this.mUICamera = this.mUIRoot.GetComponent<Canvas>().worldCamera;

		this.mHairCut = WJUtils.FindGameObjectByNameInAllChildren(this.mArt, "spine_06");
		this.mMakeUp = WJUtils.FindGameObjectByNameInAllChildren(this.mArt, "spine_03");
		this.mDressUp = WJUtils.FindGameObjectByNameInAllChildren(this.mArt, "spine_04");
	}

	protected void Start()
	{
		this.gift = WJUtils.InstantiatePrefab("UI/P023/" + this.mSignInItem.mGiftPrefabName, this.gameObject);
		this.FlyToTarget();
	}

	/// <summary>
	/// Day 1 flies to MakeUpGiftTarget, day 4 to HairCutTarget, day 7 to DressUpTarget, and any
	/// other day to HeartTarget; for example dayIndex 3 goes to HeartTarget. Every branch runs the
	/// same tween chain.
	/// </summary>
	protected void FlyToTarget()
	{
		this.mPBase.SetSceneTouchEnable(false);

		int _dayIndex = this.mSignInItem.dayIndex;
		if(_dayIndex == 1)
		{

			GameObject _target = WJUtils.FindGameObjectByNameInAllChildren(this.mGiftTargetPoint, "MakeUpGiftTarget");
			// The marker lives in the 3D art, so its position goes world to screen through the
			// main camera, then screen to world through the UI camera.
			Vector3 _targetScreenPos = Camera.main.WorldToScreenPoint(_target.transform.position);

			_targetScreenPos = this.mUICamera.ScreenToWorldPoint(_targetScreenPos);
			// The depth carried over from the main camera means nothing to the UI camera, so z is
			// forced to 0.
			_targetScreenPos.z = 0;
			// Stops any tween already on this transform so the new move does not compete with it.
			transform.DOKill();
			// Timing: 0.3 s delay, 1 s move, then particles with a 5 s lifetime and a sound, a 0.5
			// s shrink to zero, and a 1 s Invoke. That totals about 2.8 s with scene touch
			// disabled.
			transform.DOMove(_targetScreenPos, 1.0f).SetDelay(0.3f).OnComplete(() =>
			{
				Common.ShowParticles("Particles/general/gfx101_unlock01", this.gameObject, 5.0f);
                Common.PlaySoundEffect("general:011");
                transform.DOScale(Vector3.zero, 0.5f).OnComplete(()=>
					{
						this.Invoke("DelaySetSceneTouchEnable", 1);
					});


				// Runs while the shrink is still playing, so listeners get the day index about 1.5
				// s before touch is enabled again.
				if(this.mComplete != null)
					this.mComplete(_dayIndex);
			});
		}
		else if(_dayIndex == 4)
		{
			GameObject _target = WJUtils.FindGameObjectByNameInAllChildren(this.mGiftTargetPoint, "HairCutTarget");
			Vector3 _targetScreenPos = Camera.main.WorldToScreenPoint(_target.transform.position);

			_targetScreenPos = this.mUICamera.ScreenToWorldPoint(_targetScreenPos);
			_targetScreenPos.z = 0;

			transform.DOKill();
			transform.DOMove(_targetScreenPos, 1.0f).SetDelay(0.3f).OnComplete(() =>
			{
				Common.ShowParticles("Particles/general/gfx101_unlock01", this.gameObject, 5.0f);
                Common.PlaySoundEffect("general:011");
				transform.DOScale(Vector3.zero, 0.5f).OnComplete(()=>
					{
						this.Invoke("DelaySetSceneTouchEnable", 1);
					});

				if(this.mComplete != null)
					this.mComplete(_dayIndex );
			});
		}
		else if(_dayIndex == 7)
		{
			GameObject _target = WJUtils.FindGameObjectByNameInAllChildren(this.mGiftTargetPoint, "DressUpTarget");
			Vector3 _targetScreenPos = Camera.main.WorldToScreenPoint(_target.transform.position);

			_targetScreenPos = this.mUICamera.ScreenToWorldPoint(_targetScreenPos);
			_targetScreenPos.z = 0;

			transform.DOKill();
			transform.DOMove(_targetScreenPos, 1.0f).SetDelay(0.3f).OnComplete(() =>
			{
				Common.ShowParticles("Particles/general/gfx101_unlock01", this.gameObject, 5.0f);
                Common.PlaySoundEffect("general:011");
				transform.DOScale(Vector3.zero, 0.5f).OnComplete(()=>
					{
						this.Invoke("DelaySetSceneTouchEnable", 1);
					});

				if(this.mComplete != null)
					this.mComplete(_dayIndex );
				
			});
		}
		else
		{
			GameObject _target = WJUtils.FindGameObjectByNameInAllChildren(this.mGiftTargetPoint, "HeartTarget");
			Vector3 _targetScreenPos = Camera.main.WorldToScreenPoint(_target.transform.position);
			_targetScreenPos = this.mUICamera.ScreenToWorldPoint(_targetScreenPos);
			_targetScreenPos.z = 0;

			transform.DOKill();
			transform.DOMove(_targetScreenPos, 1.0f).SetDelay(0.3f).OnComplete(() =>
			{
				Common.ShowParticles("Particles/general/gfx101_unlock01", this.gameObject, 5.0f);
                Common.PlaySoundEffect("general:011");
                transform.DOScale(Vector3.zero, 0.5f).OnComplete(()=>
					{
						this.Invoke("DelaySetSceneTouchEnable", 1);
					});

				if(this.mComplete != null)
					this.mComplete(_dayIndex );
			});

		}
	}

	/// <summary>
	/// Reached only through Invoke by name; renaming it silently breaks those calls.
	/// </summary>
	protected void DelaySetSceneTouchEnable()
	{
		this.mPBase.SetSceneTouchEnable(true);
	}

}
