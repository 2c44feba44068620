/*
 * Moves the object in local space from one point to another with DOTween, restarting from the
 * start point on Start and on every enable. The ease comes from the curve when useAnimationCurve
 * is set, otherwise from the Ease enum.
 */
using UnityEngine;

using DG.Tweening;

namespace TORVILOR
{
public class TweenPosition : MonoBehaviour {

	public Vector3 from;
	public Vector3 to;
	public float duration = 1;
	public Tween self;
	public Ease method = Ease.Linear;
	public LoopType style = LoopType.Incremental;
	public int loopTimes = 1;
	public float delay;
	public bool useAnimationCurve;
	public AnimationCurve animationCurve;
	protected ED_Void callback;

	void Start()
	{
		DoMove();
	}

	void OnEnable()
	{
		// Kills the transform's tweens first so a re-enable does not stack a second move.
		transform.DOKill();
		DoMove();
	}

	public void DoMove(ED_Void callBack = null)
	{
		transform.localPosition = from;
		self = transform.DOLocalMove(to, duration).SetDelay(delay).SetLoops(loopTimes, style).OnComplete(()=> {
			if(callBack != null)
			{
				callBack();
			}        });
		if (useAnimationCurve)
		{
			self.SetEase(animationCurve);
		}
		else
		{
			self.SetEase(method);
		}
	}
}
}
