/*
 * Spins an arrow through a set number of full turns about its local Y axis while fading two
 * materials in and out, then calls an optional callback and hides itself. Every tween is given the
 * transform or one of the materials as its target, so kill, pause and play can act on them by
 * target.
 */
using UnityEngine;
using DG.Tweening;
namespace TORVILOR
{
	public class RotateTweenAni : MonoBehaviour
	{
		protected Material arrowmat1;
		protected Material arrowmat2;
		protected int index;
		[Header("箭头旋转一周时长")]public float mRotateDuration = 3f;
		[Header("箭头渐现时长")]public float mShowDuration = 0.6f;
		[Header("箭头渐隐时长")]public float mHideDuration = 0.6f;
		public int rorateCount = 4;
		public ED_Void CompleteCallback;

		private void Awake()
		{
			// Expects at least two renderers among the children and uses the first two. Reading
			// material gives each renderer its own instance, so the color changes affect only this
			// arrow.
			arrowmat1 = gameObject.GetComponentsInChildren<Renderer>()[0].material;
			arrowmat2 = gameObject.GetComponentsInChildren<Renderer>()[1].material;
		}

		/// <summary>
		/// Resets the turn count and callback, starts the first turn through Invoke with zero
		/// delay, and fades both materials in from alpha 0.
		/// </summary>
		public void ArrowShowTween(int _ratateCount = 4, ED_Void callback = null)
		{
			rorateCount = _ratateCount;
			CompleteCallback = callback;
			index = 0;
			Invoke("ArrowRotate", 0);
			arrowmat1.color = new Color(1, 1, 1, 0);
			arrowmat2.color = new Color(1, 1, 1, 0);
			DOTween.ToAlpha(() => arrowmat1.color, color => arrowmat1.color = color, 1, mShowDuration).SetDelay(0).SetTarget(arrowmat1);
			DOTween.ToAlpha(() => arrowmat2.color, color => arrowmat2.color = color, 1, mShowDuration).SetDelay(0).SetTarget(arrowmat2);
		}

		protected void ArrowRotate()
		{
			// index counts finished turns and is reset by each ArrowShowTween.
			if(index >= rorateCount)
			{
				if(CompleteCallback != null)  CompleteCallback();
				ArrowHideTween();
				return;
			}
			// One turn is a linear tween of -360 degrees on local Y lasting mRotateDuration, and
			// on completion the next turn starts by recursion.
			DOTween.To(() => transform.localEulerAngles, angle => transform.localEulerAngles = angle,
			   transform.localEulerAngles + new Vector3(0, -360, 0), mRotateDuration).OnComplete(()=>
			                                                                                {
						// With the defaults, a 0.6 s fade finishes inside a 3 s turn, so alpha is
						// exactly 1 or 0 at each turn's end and the arrow blinks out and in on
						// alternate turns. If alpha is between the two, neither fade starts.
						if(arrowmat1.color.a == 1)
						{
							DOTween.ToAlpha(() => arrowmat1.color, color => arrowmat1.color = color, 0, mHideDuration).SetTarget(arrowmat1);
							DOTween.ToAlpha(() => arrowmat2.color, color => arrowmat2.color = color, 0, mHideDuration).SetTarget(arrowmat2);
						}
						else if(arrowmat1.color.a == 0)
						{
							DOTween.ToAlpha(() => arrowmat1.color, color => arrowmat1.color = color, 1, mShowDuration).SetTarget(arrowmat1);
							DOTween.ToAlpha(() => arrowmat2.color, color => arrowmat2.color = color, 1, mShowDuration).SetTarget(arrowmat2);
						}
						index++;
						ArrowRotate();
					}).SetEase(Ease.Linear).SetTarget(transform);
		}

		public void ArrowHideTween()
		{
			// Stops a first turn that was queued but has not started yet.
			CancelInvoke("ArrowRotate");
			// Tweens built with DOTween.To and ToAlpha are given these objects as targets, so these
			// kills reach them.
			transform.DOKill();
			arrowmat1.DOKill();
			arrowmat2.DOKill();
			gameObject.SetActive(false);
		}

		/// <summary>
		/// Pauses and resumes by target, so fades and turns continue from where they stopped.
		/// </summary>
		public void ArrowPauseTween()
		{
			transform.DOPause();
			arrowmat1.DOPause();
			arrowmat2.DOPause();
		}

		public void ArrowResumeTween()
		{
			transform.DOPlay();
			arrowmat1.DOPlay();
			arrowmat2.DOPlay();
		}

		/// <summary>
		/// Sets alpha directly with no tween. Any running fade can still change it afterwards.
		/// </summary>
		public void HideArrow()
		{
			arrowmat1.color = new Color(1, 1, 1, 0);
			arrowmat2.color = new Color(1, 1, 1, 0);

		}
		public void ShowArrow()
		{
			arrowmat1.color = new Color(1, 1, 1, 1);
			arrowmat2.color = new Color(1, 1, 1, 1);
		}
	}
}
