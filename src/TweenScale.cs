/*
 * Scales the object from one vector to another with DOTween. It starts at Start or through Play
 * and is stopped by Stop. The ease comes from the curve when useAnimationCurve is set, otherwise
 * from the Ease enum.
 */
using UnityEngine;
using DG.Tweening;

public class TweenScale : MonoBehaviour
{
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

    public void DoMove(ED_Void callBack = null)
    {
        transform.localScale = from;
        // The tween takes the GameObject's name as its id, and Stop kills it by that id.
        self = (transform.DOScale(to, duration).SetDelay(delay).SetLoops(loopTimes,style).OnComplete(()=> {
            if (callBack != null)
            {
                callBack();
            }
        })).SetId(this.gameObject.name);
        if (useAnimationCurve)
        {
            self.SetEase(animationCurve);
        }
        else
        {
            self.SetEase(method);
        }
    }
    public void Stop()
    {
        // Kills every tween that shares this id, so objects with the same name stop together.
        DOTween.Kill(this.gameObject.name);
    }
    public void Play()
    {
        DoMove();
    }
	// Update is called once per frame
	void Update ()
    {
	    if (Input.GetKeyDown(KeyCode.A))
	    {
            this.Play();
	    }
	}
}
