/*
 * Animates popup windows in and out with DOTween, using a child named content and a child named
 * mask. Unity lifecycle messages keep the static PopupCount and forward to virtual Super* hooks.
 * Show records a PopupMode and runs the matching Show_ routine, and Hide runs the matching Hide_
 * routine. Both call OnBeginShow or OnBeginHide first, then OnShowedOver or OnHidedOver and the
 * caller's callback when the animation completes. The timeline variants use the same hooks but
 * play a timeline instead.
 */
using System;
using DG.Tweening;
using UnityEngine;

public class PopupBoxBase : MonoBehaviour
{
	public enum PopupMode
	{
		ScaleOutback,
		ScaleOutbackWithAlpha,
		RotateMoveWithAlpha
	}

	protected delegate void EventPopupModeCallback(ED_Void callback);

	public static int PopupCount;

	protected CanvasGroup mMask;

	protected float mMaskAlpha = 1f;

	protected GameObject mContent;

	protected CanvasGroup mContentCanvasGroup;

	protected bool mIsShowed;

	/// <summary>
	/// Mode of the last Show, which Hide reads; before any Show it holds ScaleOutback, the enum's
	/// first value, and the timeline methods leave it unchanged.
	/// </summary>
	protected PopupMode mPopupMode;

	private void Awake()
	{
		PopupCount++;
		SuperAwake();
	}

	private void Start()
	{
		SuperStart();
	}

	private void OnDestroy()
	{
		SuperDestroy();
		PopupCount--;
	}

	protected virtual void SuperAwake()
	{
		// Its CanvasGroup is needed only by the two alpha modes.
		mContent = WJUtils.FindGameObjectByName(base.gameObject, "content");
		if (mContent == null)
		{
			Debug.LogError("Need a content in the gameobject!");
		}
		mContentCanvasGroup = mContent.GetComponent<CanvasGroup>();
		GameObject gameObject = WJUtils.FindGameObjectByName(base.gameObject, "mask");
		mMask = gameObject.GetComponent<CanvasGroup>();
		// A mask without a CanvasGroup gets one added, so the fades still have an alpha to drive.
		if (mMask == null)
		{
			mMask = gameObject.AddComponent<CanvasGroup>();
			Debug.LogError("Need a mask in the gameobject!");
		}
		// Starts hidden; OnBeginShow activates the object again.
		base.gameObject.SetActive(false);
	}

	protected virtual void SuperStart()
	{
	}

	protected virtual void SuperDestroy()
	{
	}

	protected virtual void OnShowedOver()
	{
		mIsShowed = true;
	}

	protected virtual void OnHidedOver()
	{
		base.gameObject.SetActive(false);
		mIsShowed = false;
	}

	protected virtual void OnBeginShow()
	{
		Common.PlaySoundEffect("general:012");
		base.gameObject.SetActive(true);
	}

	protected virtual void OnBeginHide()
	{
		Common.PlaySoundEffect("general:013");
	}

	protected void FadeinMask(float duration)
	{
		// Mask tweens carry mMask as their id, so this stops a fade still running from an earlier
		// show or hide before alpha is reset to 0.
		DOTween.Kill(mMask);
		mMask.alpha = 0f;
		DOTween.To(() => mMask.alpha, delegate(float a)
		{
			mMask.alpha = a;
		}, mMaskAlpha, duration).SetEase(Ease.InOutSine)
			.SetId(mMask);
	}

	protected void FadeoutMask(float duration)
	{
		// Unlike FadeinMask there is no reset: interrupting a fade-in at 0.4 fades from 0.4 to 0.
		DOTween.Kill(mMask);
		DOTween.To(() => mMask.alpha, delegate(float a)
		{
			mMask.alpha = a;
		}, 0f, duration).SetEase(Ease.Linear)
			.SetId(mMask);
	}

	protected void Show_ScaleOutback(ED_Void callback)
	{
		// Content grows from 0.3 to full size in 0.6 s with overshoot; the callback fires at 0.6 s
		// while the 1 s mask fade runs another 0.4 s.
		mContent.transform.localScale = Vector3.one * 0.3f;
		DOTween.Kill(mContent.transform);
		mContent.transform.DOScale(1f, 0.6f).SetEase(Ease.OutBack).OnComplete(delegate
		{
			if (callback != null)
			{
				callback();
			}
		});
		FadeinMask(1f);
	}

	protected void Hide_ScaleOutback(ED_Void callback)
	{
		DOTween.Kill(mContent.transform);
		mContent.transform.DOScale(0.3f, 0.6f).SetEase(Ease.InBack).OnComplete(delegate
		{
			if (callback != null)
			{
				callback();
			}
		});
		FadeoutMask(0.3f);
	}

	protected void Show_ScaleOutbackWithAlpha(ED_Void callback)
	{
		if (mContentCanvasGroup == null)
		{
			Debug.LogError("Need mContentCanvasGroup!!!!");
		}
		mContentCanvasGroup.alpha = 0f;
		// Scale and alpha both wait 0.2 s, so the callback fires at 0.2 + 0.35 = 0.55 s, while the
		// mask fade starts at once.
		mContent.transform.localScale = Vector3.one * 0.2f;
		DOTween.Kill(mContent.transform);
		mContent.transform.DOScale(1f, 0.35f).SetEase(Ease.OutBack)
			.SetDelay(0.2f)
			.OnComplete(delegate
			{
				if (callback != null)
				{
					callback();
				}
			});
		DOTween.Kill(mContentCanvasGroup);
		DOTween.To(() => mContentCanvasGroup.alpha, delegate(float a)
		{
			mContentCanvasGroup.alpha = a;
		}, 1f, 0.3f).SetDelay(0.2f)
			.SetEase(Ease.Linear)
			.SetId(mContentCanvasGroup);
		FadeinMask(0.3f);
	}

	protected void Hide_ScaleOutbackWithAlpha(ED_Void callback)
	{
		if (mContentCanvasGroup == null)
		{
			Debug.LogError("Need mContentCanvasGroup!!!!");
		}
		DOTween.Kill(mContent.transform);
		// Shrinks only to 0.85 while alpha goes to 0; the callback fires when the 0.35 s scale
		// tween ends.
		mContent.transform.DOScale(0.85f, 0.35f).SetEase(Ease.InBack).OnComplete(delegate
		{
			if (callback != null)
			{
				callback();
			}
		});
		DOTween.Kill(mContentCanvasGroup);
		DOTween.To(() => mContentCanvasGroup.alpha, delegate(float a)
		{
			mContentCanvasGroup.alpha = a;
		}, 0f, 0.3f).SetEase(Ease.Linear)
			.SetId(mContentCanvasGroup);
		FadeoutMask(0.3f);
	}

	protected void Show_RotateMoveWithAlpha(ED_Void callback)
	{
		if (mContentCanvasGroup == null)
		{
			Debug.LogError("Need mContentCanvasGroup!!!!");
		}
		mContentCanvasGroup.alpha = 0f;
		mContent.transform.localRotation = Quaternion.Euler(0f, 0f, -5f);
		Transform transform = mContent.transform;
		// Content is pushed down 220 units and moved back up by the same relative amount; with a
		// resting y of 0 it travels from -220 to 0.
		transform.localPosition -= Vector3.up * 220f;
		DOTween.Kill(mContent.transform);
		mContent.transform.DOLocalMove(Vector3.up * 220f, 0.6f).SetEase(Ease.InOutSine)
			.SetRelative(true);
		// The rotation runs from 0.3 s to 0.6 s, ending with the move, and carries the callback.
		mContent.transform.DOLocalRotate(Vector3.zero, 0.3f).SetEase(Ease.InOutSine)
			.SetDelay(0.3f)
			.OnComplete(delegate
			{
				if (callback != null)
				{
					callback();
				}
			});
		DOTween.Kill(mContentCanvasGroup);
		DOTween.To(() => mContentCanvasGroup.alpha, delegate(float a)
		{
			mContentCanvasGroup.alpha = a;
		}, 1f, 0.5f).SetEase(Ease.Linear)
			.SetId(mContentCanvasGroup);
		FadeinMask(1f);
	}

	protected void Hide_RotateMoveWithAlpha(ED_Void callback)
	{
		if (mContentCanvasGroup == null)
		{
			Debug.LogError("Need mContentCanvasGroup!!!!");
		}
		DOTween.Kill(mContent.transform);
		mContent.transform.DOLocalMove(-Vector3.up * 220f, 0.6f).SetEase(Ease.InOutSine)
			.SetRelative(true)
			.OnComplete(delegate
			{
				// Restores the 220 units moved down, so the next Show starts from the same resting
				// position.
				mContent.transform.localPosition += Vector3.up * 220f;
			});
		mContent.transform.DOLocalRotate(new Vector3(0f, 0f, -5f), 0.3f).SetEase(Ease.InOutSine)
			.SetDelay(0.3f)
			.OnComplete(delegate
			{
				if (callback != null)
				{
					callback();
				}
			});
		DOTween.Kill(mContentCanvasGroup);
		DOTween.To(() => mContentCanvasGroup.alpha, delegate(float a)
		{
			mContentCanvasGroup.alpha = a;
		}, 0f, 0.5f).SetEase(Ease.Linear)
			.SetId(mContentCanvasGroup);
		FadeoutMask(0.3f);
	}

	public void Show(float delay, ED_Void onshowed, PopupMode mode = PopupMode.ScaleOutback)
	{
		// A tween on a dummy value serves as a timer; activation and the show sound are deferred
		// with the rest of Show.
		DOTween.To(() => 0, delegate
		{
		}, 0, delay).OnComplete(delegate
		{
			Show(onshowed, mode);
		});
	}

	public void Show(ED_Void onshowed = null, PopupMode mode = PopupMode.ScaleOutback)
	{
		EventPopupModeCallback eventPopupModeCallback = null;
		mPopupMode = mode;
		switch (mPopupMode)
		{
		case PopupMode.ScaleOutback:
			eventPopupModeCallback = Show_ScaleOutback;
			break;
		case PopupMode.ScaleOutbackWithAlpha:
			eventPopupModeCallback = Show_ScaleOutbackWithAlpha;
			break;
		case PopupMode.RotateMoveWithAlpha:
			eventPopupModeCallback = Show_RotateMoveWithAlpha;
			break;
		}
		// Activates the object before the tweens start; on completion, mIsShowed is set before the
		// caller's callback runs.
		OnBeginShow();
		eventPopupModeCallback(delegate
		{
			OnShowedOver();
			if (onshowed != null)
			{
				onshowed();
			}
		});
	}

	public void Hide(ED_Void onhide = null, bool autoDestroy = false)
	{
		EventPopupModeCallback eventPopupModeCallback = null;
		switch (mPopupMode)
		{
		case PopupMode.ScaleOutback:
			eventPopupModeCallback = Hide_ScaleOutback;
			break;
		case PopupMode.ScaleOutbackWithAlpha:
			eventPopupModeCallback = Hide_ScaleOutbackWithAlpha;
			break;
		case PopupMode.RotateMoveWithAlpha:
			eventPopupModeCallback = Hide_RotateMoveWithAlpha;
			break;
		}
		OnBeginHide();
		eventPopupModeCallback(delegate
		{
			OnHidedOver();
			if (onhide != null)
			{
				onhide();
			}
			// Destruction comes after OnHidedOver and onhide, so both still run on a live object.
			if (autoDestroy)
			{
				UnityEngine.Object.Destroy(base.gameObject);
			}
		});
	}

	public void TimeLineShow(TimelineManager timeLineManager, string openAssetName, ED_Void onshowed, UnityEngine.Playables.DirectorWrapMode mWrapMode)
	{
		// The named timeline replaces the tweens, and its completion callback ends the show.
		OnBeginShow();
		timeLineManager.PlayTimeline(openAssetName, delegate
		{
			OnShowedOver();
			if (onshowed != null)
			{
				onshowed();
			}
		}, mWrapMode);
	}

	public void TimeLineHide(TimelineManager timeLineManager, string openAssetName, ED_Void onhide, UnityEngine.Playables.DirectorWrapMode mWrapMode, bool autoDestroy = false)
	{
		// Deactivation, onhide and optional destruction run when PlayTimeline invokes its
		// callback, as in Hide.
		OnBeginHide();
		timeLineManager.PlayTimeline(openAssetName, delegate
		{
			OnHidedOver();
			if (onhide != null)
			{
				onhide();
			}
			if (autoDestroy)
			{
				UnityEngine.Object.Destroy(base.gameObject);
			}
		}, mWrapMode);
	}
}
