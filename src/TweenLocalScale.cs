/*
 * Tweens local scale from one vector to another with DOTween, using a getter/setter tween eased
 * only by the animation curve. The tween targets the transform, so Stop can kill it through
 * DOKill. Play restarts the tween from the from value.
 */
using UnityEngine;
using DG.Tweening;
public class TweenLocalScale : MonoBehaviour
{
    public Vector3 from;
    public Vector3 to;
    public float duration = 1;
    public Tween self;
    public LoopType style = LoopType.Incremental;
    public int loopTimes = 1;
    public float delay;
    public AnimationCurve animationCurve;
    protected ED_Void callback;

    void Start()
    {
        DoMove();
    }

    public void DoMove(ED_Void callBack = null)
    {
        transform.localScale = from;
        DOTween.To(() => transform.localScale, (sc) =>
        {
            transform.localScale = sc;
        }, to, duration).SetTarget(transform).SetDelay(delay).SetLoops(loopTimes, style).OnComplete(()=> {
            if (callBack != null)
            {
                callBack();
            }
        }).SetEase(animationCurve);
    }
    public void Stop()
    {
        transform.DOKill();
    }
    public void Play()
    {
        DoMove();
    }
	// Update is called once per frame
	void Update ()
    {
        // Pressing A replays the tween from the start value.
        if (Input.GetKeyDown(KeyCode.A))
        {
            Play();
        }
	}
}
