/*
 * Serializable tween settings, plus two static DoMove overloads that move a transform in world
 * space, one taking the target from a Transform's position and one from a Vector3.
 */
using DG.Tweening;
using UnityEngine;

namespace TORVILOR
{
	[System.Serializable]
	public class DoTweenParam
	{
		public Transform start;

		public Transform end;

		public float duration;

		public Ease animationType = Ease.InElastic;

		public float delay;

		public bool useAnimationCurve;

		public AnimationCurve curve;
	}

	[System.Serializable]
	public class DoTweenParamVector
	{
		public Vector3 start;

		public Vector3 end;

		public float duration;

		public Ease animationType = Ease.InElastic;

		public float delay;

		public bool useAnimationCurve;

		public AnimationCurve curve;
	}

	public class DoTweenAnimation
	{
		public static void DoMove(Transform transform, DoTweenParam param, TweenCallback startCallback, TweenCallback completeCallback)
		{
			// A null transform or null param makes the call do nothing, and no callback fires.
			if (!(transform == null) && param != null)
			{
				// Stops tweens on this transform first, so the new move doesn't run against an
				// earlier one.
				transform.DOKill();
				// The target position is read once here; later movement of end is not followed.
				Tweener tweener = transform.DOMove(param.end.position, param.duration);
				// When useAnimationCurve is set, the custom curve replaces the Ease value.
				if (param.useAnimationCurve)
				{
					tweener.SetEase(param.curve);
				}
				else
				{
					tweener.SetEase(param.animationType);
				}
				// OnStart fires after this delay has passed.
				tweener.SetDelay(param.delay);
				tweener.OnStart(startCallback);
				tweener.OnComplete(completeCallback);
			}
		}

		public static void DoMove(Transform transform, DoTweenParamVector param, TweenCallback startCallback, TweenCallback completeCallback)
		{
			if (!(transform == null) && param != null)
			{
				transform.DOKill();
				Tweener tweener = transform.DOMove(param.end, param.duration);
				if (param.useAnimationCurve)
				{
					tweener.SetEase(param.curve);
				}
				else
				{
					tweener.SetEase(param.animationType);
				}
				tweener.SetDelay(param.delay);
				tweener.OnStart(startCallback);
				tweener.OnComplete(completeCallback);
			}
		}
	}
}
