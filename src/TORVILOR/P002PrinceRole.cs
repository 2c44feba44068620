/*
 * Drives the seated prince character in a dinner scene by switching his animator controllers,
 * playing numbered "Dinner" clips through a CustomAnimator, and reacting to clip callbacks.
 * InitRole runs from SuperAwake and caches the hands, the spoon, the scene and a prop drink that
 * later methods rely on. Eat and Drink start a clip, move props in and out of his hand, and when
 * the clip ends raise the scene's heart value and reopen the emotion box. An idle loop of random
 * clips is scheduled with InvokeRepeating, and each interaction cancels it or restarts it. Shared
 * flags (CanEat, IsPrincePlayAni, IsFinish, isPlayCheerAni, aniIndex) decide which later calls are
 * allowed to act.
 */
using System;
using DG.Tweening;
using UnityEngine;

namespace TORVILOR
{
	public class P002PrinceRole : PrinceRole
	{
		/// <summary>
		/// Found by the name "PBase" in InitRole; gives access to the princess, the emotion box,
		/// the heart value and the scene's art root.
		/// </summary>
		private P002Scene mCurScene;

		protected GameObject mArt;

		protected GameObject mFoodRoot;

		public GameObject plate;

		public GameObject mPrinceSpoon;

		public GameObject mSpoon;

		public GameObject mLeftHand;

		public GameObject mRightHand;

		public GameObject mSpoonLocation;

		public GameObject mPrinceDrink;

		public GameObject mWaterLocation;

		/// <summary>
		/// Set by Eat, used by EatBegin and EatEnd, and cleared by EatEnd.
		/// </summary>
		protected FoodItem mCurretFoodItem;

		protected DrinkFood mCurrentDrinkItem;

		protected Vector3 mDrinkOriginPos;

		protected Quaternion mDrinkOriginRotate;

		protected Vector3 mDrinkOriginScale;

		protected GameObject mDrinkOriginParent;

		/// <summary>
		/// Captured once in InitRole so the spoon can be put back under its table parent after it
		/// has been held.
		/// </summary>
		protected Transform mSpoonOriginParent;

		protected Vector3 mSpoonOriginPos;

		protected Quaternion mSpoonOriginRotate;

		protected Vector3 mSpoonOriginScale;

		protected bool isPlayCheerAni;

		/// <summary>
		/// Interaction clip index set by PlayIneractAni and reset to 0 when that clip ends; the
		/// effect handlers act only while it is 1.
		/// </summary>
		protected int aniIndex;

		protected GameObject finger0;

		protected GameObject finger1;

		protected BlinkEye mBlinkEye;

		protected DragObject mRoleDragObject;

		/// <summary>
		/// Child "location_food" of the drink prop made in InitRole; it is hidden except during the
		/// cheers clip.
		/// </summary>
		protected GameObject mDrinkInHand;

		protected CustomAnimator mDrinkInHandCusomANimator;

		/// <summary>
		/// Cleared by Eat and Drink and set again 0.2 s after their clip ends, through DelayCanEat.
		/// </summary>
		private bool canEat = true;

		private bool isPrincePlayAni;

		private bool isFinish;

		public bool CanEat
		{
			get
			{
				return canEat;
			}
			set
			{
				canEat = value;
			}
		}

		public bool IsPrincePlayAni
		{
			get
			{
				return isPrincePlayAni;
			}
			set
			{
				isPrincePlayAni = value;
			}
		}

		public bool IsFinish
		{
			get
			{
				return isFinish;
			}
			set
			{
				isFinish = value;
			}
		}

		protected override void SuperAwake()
		{
			base.SuperAwake();
			InitRole();
		}

		protected override void SuperStart()
		{
			base.SuperStart();
		}

		protected override void SuperDestroy()
		{
			base.SuperDestroy();
		}

		protected void InitRole()
		{
			mArt = GameObject.Find("Art");
			mAnimator = base.gameObject.GetComponent<Animator>();
			// The sitting controller is used first; PlayEatAni later replaces it with the dinner
			// controller.
			mAnimator.runtimeAnimatorController = GameUtils.ResourcesLoadAnimatorController("Entities/Character/Animation/PrinceToSit");
			mCustomAnimator = base.gameObject.AddComponent<CustomAnimator>();
			mCurScene = GameObject.Find("PBase").GetComponent<P002Scene>();
			mFoodRoot = WJUtils.FindGameObjectByNameInAllChildren(mArt, "Food");
			plate = WJUtils.FindGameObjectByNameInAllChildren(mFoodRoot, "PrincePlate");
			mLeftHand = WJUtils.FindGameObjectByNameInAllChildren(base.gameObject, "Bip002_L_Hand");
			mRightHand = WJUtils.FindGameObjectByNameInAllChildren(base.gameObject, "Bip002_R_Hand");
			mSpoonLocation = WJUtils.FindGameObjectByName(mRightHand, "location_spoon");
			mWaterLocation = WJUtils.FindGameObjectByName(mRightHand, "location_water");
			mPrinceSpoon = WJUtils.FindGameObjectByNameInAllChildren(mFoodRoot, "PrinceSpoon");
			mSpoon = WJUtils.FindGameObjectByNameInAllChildren(mPrinceSpoon, "location_spoon");
			// The drink prefab is instantiated under the right hand's water location as a prop.
			// Its drag, physics and DrinkFood components are removed so that the copy cannot be
			// picked up or act as a real drink.
			mDrinkOriginParent = WJUtils.InstantiatePrefab("Entities/Items/Prefab/P002/P002_PR_Food_03", mWaterLocation);
			if (mDrinkOriginParent.GetComponent<DragRigidBody>() != null)
			{
				UnityEngine.Object.Destroy(mDrinkOriginParent.GetComponent<DragRigidBody>());
			}
			if (mDrinkOriginParent.GetComponent<Rigidbody>() != null)
			{
				UnityEngine.Object.Destroy(mDrinkOriginParent.GetComponent<Rigidbody>());
			}
			if (mDrinkOriginParent.GetComponent<DrinkFood>() != null)
			{
				UnityEngine.Object.Destroy(mDrinkOriginParent.GetComponent<DrinkFood>());
			}
			// The prefab must carry a CustomAnimator with an Animator beside it, or this line and
			// the next one throw.
			mDrinkInHandCusomANimator = mDrinkOriginParent.GetComponent<CustomAnimator>();
			mDrinkInHandCusomANimator.GetComponent<Animator>().enabled = true;
			mDrinkInHand = WJUtils.FindGameObjectByNameInAllChildren(mDrinkOriginParent, "location_food");
			mDrinkInHand.SetActive(false);
			finger0 = WJUtils.FindGameObjectByNameInAllChildren(base.gameObject, "Bip002_L_Finger0");
			finger1 = WJUtils.FindGameObjectByNameInAllChildren(base.gameObject, "Bip002_R_Finger0");
			mBlinkEye = base.gameObject.GetComponent<BlinkEye>();
			// Read before the spoon is ever moved, so it holds the spoon's table parent.
			mSpoonOriginParent = mSpoon.transform.parent;
		}

		protected bool OnClickRole(DragObject sender)
		{
			PlayRandomAni();
			return false;
		}

		public void PlayAnimation(string name, ED_Void callBack = null)
		{
			mCustomAnimator.Play(name, delegate
			{
				if (callBack != null)
				{
					callBack();
				}
			});
		}

		public void PlaySitAni()
		{
			mCustomAnimator.PlayAnimation("Sit", 1);
		}

		/// <summary>
		/// Switches to the dinner controller, makes the parent object respond to taps without
		/// dragging, and starts the idle loop. PlaySitAni has to come first because this method
		/// replaces the controller.
		/// </summary>
		public void PlayEatAni()
		{
			mAnimator.runtimeAnimatorController = GameUtils.ResourcesLoadAnimatorController("Entities/Character/Animation/PrinceDinner");
			mBlinkEye.EnableTip = true;
			mCustomAnimator.PlayAnimation("Dinner", 101);
			mRoleDragObject = base.transform.parent.gameObject.AddComponent<DragObject>();
			mRoleDragObject.CanDragMove = false;
			mRoleDragObject.NoTouchEffect = true;
			mRoleDragObject.haveGoBack = false;
			mRoleDragObject.OnTouchEnd += OnClickRole;
			if (mHair != null)
			{
				if (mHair.GetComponent<MeshCollider>() != null)
				{
					Debug.Log("去除头发 MeshCollider");
					mHair.GetComponent<MeshCollider>().enabled = false;
				}
				if (mHair.GetComponentInChildren<MeshCollider>() != null)
				{
					Debug.Log("去除头发 MeshCollider");
					mHair.GetComponentInChildren<MeshCollider>().enabled = false;
				}
			}
			// The first random clip comes after 5 seconds and the next ones every 11 seconds.
			InvokeRepeating("PlayRandomAni", 5f, 11f);
			GameObject gameObject = WJUtils.FindGameObjectByNameInAllChildren(mCurScene.mArt, "P002_BU_Dininghall_Chair_01");
			// Moves the chair to its parent's origin; OnChairMove later tweens it to a set offset.
			gameObject.transform.localPosition = Vector3.zero;
		}

		/// <summary>
		/// When the interaction clip ends, the prince goes back to clip 101 and the emotion box
		/// reopens. The idle loops of both the prince and the princess are restarted before the
		/// caller's callback runs.
		/// </summary>
		public void PlayIneractAni(int index, ED_Void callback = null)
		{
			aniIndex = index;
			StopAniEffect();
			mBlinkEye.EnableTip = false;
			mCustomAnimator.PlayAnimation("Dinner", index, delegate
			{
				aniIndex = 0;
				mCustomAnimator.PlayAnimation("Dinner", 101);
				mCurScene.mEmotionBox.ForceOpen();
				mCurScene.mPrincess.PlayRandomAniInvokeRepeating();
				PlayRandomAniInvokeRepeating();
				if (callback != null)
				{
					callback();
				}
			});
		}

		public void PlayEndInteractAni(int index, ED_Void callback = null)
		{
			// The idle loop is cancelled and, unlike in PlayIneractAni, not started again.
			CancelInvoke("PlayRandomAni");
			StopAniEffect();
			mBlinkEye.EnableTip = false;
			mCustomAnimator.PlayAnimation("Dinner", index, delegate
			{
				mCustomAnimator.PlayAnimation("Dinner", 101);
				if (callback != null)
				{
					callback();
				}
			});
		}

		public void PlayTakePhotoIneractAni(int index, ED_Void callback = null)
		{
			mBlinkEye.EnableTip = false;
			// Cancelling also plays clip 101 at once; the requested clip then replaces it.
			CancleInvokePlayRandomAni();
			StopAniEffect();
			mCustomAnimator.PlayAnimation("Dinner", index, delegate
			{
				if (callback != null)
				{
					callback();
				}
			});
		}

		public void PlayTakePhotoToSitAni(ED_Void callback = null)
		{
			mBlinkEye.EnableTip = false;
			CancleInvokePlayRandomAni();
			mCustomAnimator.PlayAnimation("Dinner", 8, delegate
			{
				if (callback != null)
				{
					callback();
				}
			});
		}

		public void PlayCheersIneractAni(ED_Void callback = null)
		{
			mBlinkEye.EnableTip = false;
			CancleInvokePlayRandomAni();
			Debug.Log("   PlayCheersIneractAni  男主播放碰杯动画    ");
			StopAniEffect();
			mCustomAnimator.PlayAnimation("Dinner", 4, delegate
			{
				if (callback != null)
				{
					callback();
				}
			});
		}

		public void PlayIneractToIdleAni()
		{
			mBlinkEye.EnableTip = false;
			PlayRandomAniInvokeRepeating();
			mBlinkEye.EnableTip = true;
			mCustomAnimator.PlayAnimation("Dinner", 101);
			mCurScene.mEmotionBox.ForceOpen();
		}

		/// <summary>
		/// Acts only while the "prince_residle" state is playing on layer 0, so scheduled calls
		/// that come during any other clip do nothing. The clip number is 301 plus the value from
		/// WJUtils.RandomInt(2); a return of 1, for example, picks clip 302.
		/// </summary>
		public void PlayRandomAni()
		{
			if (mCustomAnimator.IsPlaying("prince_residle", 0))
			{
				mBlinkEye.EnableTip = false;
				int num = WJUtils.RandomInt(2) + 301;
				mCustomAnimator.PlayAnimation("Dinner", num, delegate
				{
					mBlinkEye.EnableTip = true;
					mCustomAnimator.PlayAnimation("Dinner", 101);
				});
			}
		}

		public void CancleInvokePlayRandomAni()
		{
			CancelInvoke("PlayRandomAni");
			mCustomAnimator.PlayAnimation("Dinner", 101);
		}

		public void PlayRandomAniInvokeRepeating()
		{
			// Cancelling first keeps repeated calls from stacking several schedules, which would
			// make the random clips play more often.
			CancelInvoke("PlayRandomAni");
			InvokeRepeating("PlayRandomAni", 5f, 11f);
		}

		/// <summary>
		/// The weight is written only when it differs from the target: 1 turns on the "Talk" layer
		/// and StopTalkAni sets it back to 0.
		/// </summary>
		public void PlayTalkAni()
		{
			if (mAnimator.GetLayerWeight(mAnimator.GetLayerIndex("Talk")) != 1f)
			{
				mAnimator.SetLayerWeight(mAnimator.GetLayerIndex("Talk"), 1f);
			}
		}

		public void StopTalkAni()
		{
			if (mAnimator.GetLayerWeight(mAnimator.GetLayerIndex("Talk")) != 0f)
			{
				mAnimator.SetLayerWeight(mAnimator.GetLayerIndex("Talk"), 0f);
			}
		}

		public void PlayIdleAni()
		{
			mBlinkEye.EnableTip = false;
			mBlinkEye.EnableTip = true;
			mCustomAnimator.PlayAnimation("Dinner", 101);
		}

		/// <summary>
		/// A null food leaves all state unchanged. Otherwise the food is scaled to zero and clip
		/// 202 plays. When the clip ends, the prince scores, the spoon goes back under its table
		/// parent if it is still held, and the emotion box reopens only if the princess is not
		/// animating.
		/// </summary>
		public void Eat(FoodItem food)
		{
			if (food == null)
			{
				return;
			}
			CanEat = false;
			mCurScene.mEmotionBox.ForceClose();
			Debug.Log("<color=red>  王子吃食物</color>");
			mCurretFoodItem = food;
			food.transform.localScale = Vector3.zero;
			IsPrincePlayAni = true;
			if (!mBlinkEye.EnableTip)
			{
				mBlinkEye.EnableTip = true;
			}
			mCustomAnimator.PlayAnimation("Dinner", 202, delegate
			{
				Invoke("DelayCanEat", 0.2f);
				IsPrincePlayAni = false;
				mCurScene.AddHeartValue();
				Common.PlaySoundEffect("general:009");
				// This brings the spoon back even when EatEnd skipped its restore because IsFinish
				// was set; the spoon's local pose is not reset here.
				if (mSpoon.transform.parent != mSpoonOriginParent)
				{
					mSpoon.transform.SetParent(mSpoonOriginParent);
				}
				mCustomAnimator.PlayAnimation("Dinner", 101);
				if (!mCurScene.mPrincess.IsPrincessPlayAni)
				{
					mCurScene.mEmotionBox.ForceOpen();
				}
			});
		}

		/// <summary>
		/// Works like Eat with clip 201, but the drink itself is not hidden. It is returned through
		/// SetDrinkToOriginPos, and mCurrentDrinkItem is cleared when the clip ends.
		/// </summary>
		public void Drink(DrinkFood drink)
		{
			if (drink == null)
			{
				return;
			}
			CanEat = false;
			mCurScene.mEmotionBox.ForceClose();
			IsPrincePlayAni = true;
			mCurrentDrinkItem = drink;
			mCustomAnimator.PlayAnimation("Dinner", 201, delegate
			{
				Invoke("DelayCanEat", 0.2f);
				mCurScene.AddHeartValue();
				Common.PlaySoundEffect("general:009");
				mCustomAnimator.PlayAnimation("Dinner", 101);
				IsPrincePlayAni = false;
				drink.SetDrinkToOriginPos();
				mCurrentDrinkItem = null;
				if (!mCurScene.mPrincess.IsPrincessPlayAni)
				{
					mCurScene.mEmotionBox.ForceOpen();
				}
			});
		}

		public void SetPlateAndForkEnable(bool _enable)
		{
		}

		protected void DelayCanEat()
		{
			CanEat = true;
		}

		/// <summary>
		/// Must run before EatEnd, because it records the spoon's local pose, which EatEnd
		/// restores. It then snaps the spoon into the right hand's spoon location with zero offset
		/// and unit scale.
		/// </summary>
		public void EatBegin()
		{
			if (mCurretFoodItem != null)
			{
				mSpoonOriginPos = mSpoon.transform.localPosition;
				mSpoonOriginRotate = mSpoon.transform.localRotation;
				mSpoonOriginScale = mSpoon.transform.localScale;
				mSpoon.transform.SetParent(mSpoonLocation.transform);
				mSpoon.transform.localPosition = Vector3.zero;
				mSpoon.transform.localRotation = Quaternion.Euler(Vector3.zero);
				mSpoon.transform.localScale = Vector3.one;
				mCurretFoodItem.EatFoodAnimation(null);
			}
		}

		public void EatEnd()
		{
			// Skipped when no food is current or IsFinish is set, so an EatEnd without an Eat, or
			// a second EatEnd, does nothing.
			if (mCurretFoodItem != null && !IsFinish)
			{
				mSpoon.transform.SetParent(mSpoonOriginParent);
				mSpoon.transform.localPosition = mSpoonOriginPos;
				mSpoon.transform.localRotation = mSpoonOriginRotate;
				mSpoon.transform.localScale = mSpoonOriginScale;
				PlayRandomAniInvokeRepeating();
				if (mCurretFoodItem != null)
				{
					mCurretFoodItem.EatFoodEnd();
				}
				mCurretFoodItem = null;
			}
		}

		/// <summary>
		/// Hides the table drink's "location_food" and shows the prop copy in the hand. The prop
		/// grows from zero to full scale over 0.1 s after a 0.05 s delay.
		/// </summary>
		public void OnPlayCheersAniBegin()
		{
			isPlayCheerAni = true;
			// The second lookup searches inside the result of the first, so mPrinceDrink ends up
			// as the table drink's "location_food" child.
			mPrinceDrink = WJUtils.FindGameObjectByNameInAllChildren(mCurScene.mFoodRoot, "P002_PR_Food_03");
			mPrinceDrink = WJUtils.FindGameObjectByNameInAllChildren(mPrinceDrink, "location_food");
			if (mPrinceDrink != null)
			{
				mPrinceDrink.transform.localScale = Vector3.zero;
				mPrinceDrink.gameObject.SetActive(false);
			}
			mDrinkInHand.gameObject.SetActive(true);
			mDrinkInHand.transform.SetParent(mWaterLocation.transform);
			mDrinkInHand.transform.localPosition = Vector3.zero;
			mDrinkInHand.transform.localRotation = Quaternion.Euler(Vector3.zero);
			mDrinkInHand.transform.localScale = Vector3.zero;
			if (mDrinkInHandCusomANimator != null)
			{
				mDrinkInHandCusomANimator.GetComponent<Animator>().enabled = true;
				mDrinkInHandCusomANimator.PlayAnimation("Drink", 1);
			}
			// DOKill stops any scale tween still running from an earlier call, so two tweens never
			// fight over the prop's scale.
			mDrinkInHand.transform.DOKill();
			mDrinkInHand.transform.DOScale(Vector3.one, 0.1f).SetDelay(0.05f).OnComplete(delegate
			{
				mDrinkInHand.transform.localScale = Vector3.one;
			});
		}

		public void OnPlayCheersDrinkAni()
		{
			if (!isFinish && isPlayCheerAni && !(mDrinkInHand == null) && !(mDrinkInHandCusomANimator == null))
			{
				Debug.Log("<color=red> OnPlayCheersDrinkAni  !!!!!!!!!!!!!!!!!!!!!!!!!!!!!!   </color>");
				mDrinkInHandCusomANimator.PlayAnimation("Drink", 2);
			}
		}

		/// <summary>
		/// isPlayCheerAni makes this run once for each OnPlayCheersAniBegin. It shows the table
		/// drink again, plays Drink state 1 and then disables the prop's Animator. The hand copy
		/// goes back under its prop parent and is hidden.
		/// </summary>
		public void OnPlayCheersAniEnd()
		{
			if (!IsFinish && isPlayCheerAni)
			{
				isPlayCheerAni = false;
				if (mPrinceDrink != null)
				{
					mPrinceDrink.transform.localScale = Vector3.one;
					mPrinceDrink.gameObject.SetActive(true);
				}
				if (mDrinkInHandCusomANimator != null)
				{
					mDrinkInHandCusomANimator.PlayAnimation("Drink", 1, delegate
					{
						mDrinkInHandCusomANimator.GetComponent<Animator>().enabled = false;
					});
				}
				mDrinkInHand.transform.SetParent(mDrinkOriginParent.transform);
				mDrinkInHand.gameObject.SetActive(false);
			}
		}

		/// <summary>
		/// Needs a current drink from Drink; with a null mCurrentDrinkItem this call throws.
		/// </summary>
		public void OnDrinkBegin()
		{
			mCurrentDrinkItem.DrinkJuice();
		}

		/// <summary>
		/// The drink goes back to its origin only when the role is not finished. The idle loop
		/// restarts in either case.
		/// </summary>
		public void OnDrinkEnd()
		{
			if (!isFinish && mCurrentDrinkItem != null)
			{
				mCurrentDrinkItem.SetDrinkOrigin();
			}
			PlayRandomAniInvokeRepeating();
		}

		/// <summary>
		/// With aniIndex 1, the particle is created under the left finger on first use and named so
		/// later lookups find it, then it is played. With any other index, an existing particle is
		/// only stopped.
		/// </summary>
		public void OnPlayFirstEffect()
		{
			if (aniIndex == 1)
			{
				ParticleSystem particleSystem = WJUtils.FindComponent<ParticleSystem>(finger0, "firstEffect");
				if (particleSystem == null)
				{
					particleSystem = Common.ShowParticles("Particles/p002_Restaurant/gfx112_emotion01_left", finger0);
					particleSystem.name = "firstEffect";
				}
				particleSystem.gameObject.SetActive(true);
				particleSystem.Play();
				return;
			}
			ParticleSystem particleSystem2 = WJUtils.FindComponent<ParticleSystem>(finger0, "firstEffect");
			if (particleSystem2 != null)
			{
				particleSystem2.Stop();
			}
		}

		/// <summary>
		/// Same as OnPlayFirstEffect, but for the right finger's "secondEffect" particle.
		/// </summary>
		public void OnPlaySecondEffect()
		{
			if (aniIndex == 1)
			{
				ParticleSystem particleSystem = WJUtils.FindComponent<ParticleSystem>(finger1, "secondEffect");
				if (particleSystem == null)
				{
					particleSystem = Common.ShowParticles("Particles/p002_Restaurant/gfx112_emotion01", finger1);
					particleSystem.name = "secondEffect";
				}
				particleSystem.gameObject.SetActive(true);
				particleSystem.Play();
				return;
			}
			ParticleSystem particleSystem2 = WJUtils.FindComponent<ParticleSystem>(finger1, "secondEffect");
			if (particleSystem2 != null)
			{
				particleSystem2.Stop();
			}
		}

		public void OnStopFirstEffect()
		{
			if (aniIndex == 1)
			{
				ParticleSystem particleSystem = WJUtils.FindComponent<ParticleSystem>(finger0, "firstEffect");
				if (particleSystem != null)
				{
					particleSystem.Stop();
				}
			}
		}

		public void OnStopSecondEffect()
		{
			if (aniIndex == 1)
			{
				ParticleSystem particleSystem = WJUtils.FindComponent<ParticleSystem>(finger1, "secondEffect");
				if (particleSystem != null)
				{
					particleSystem.Stop();
				}
			}
		}

		/// <summary>
		/// Stops both finger particles whatever aniIndex is; particles that were never created are
		/// skipped.
		/// </summary>
		protected void StopAniEffect()
		{
			ParticleSystem particleSystem = WJUtils.FindComponent<ParticleSystem>(finger0, "firstEffect");
			if (particleSystem != null)
			{
				particleSystem.Stop();
			}
			ParticleSystem particleSystem2 = WJUtils.FindComponent<ParticleSystem>(finger1, "secondEffect");
			if (particleSystem2 != null)
			{
				particleSystem2.Stop();
			}
		}

		public void OnChairMove()
		{
			GameObject gameObject = WJUtils.FindGameObjectByNameInAllChildren(mCurScene.mArt, "P002_BU_Dininghall_Chair_01");
			// Moves the chair from the origin set in PlayEatAni to the offset over one second.
			gameObject.transform.DOLocalMove(new Vector3(-0.038f, 0f, 0.073f), 1f);
		}
	}
}
