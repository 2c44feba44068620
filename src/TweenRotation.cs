/*
 * Rotates the object in local Euler angles from one vector to another with DOTween. The rotation
 * restarts on Start, on enable and when A is pressed. The ease comes from the curve when
 * useAnimationCurve is set, otherwise from the Ease enum.
 */
using DG.Tweening;
using UnityEngine;

public class TweenRotation : MonoBehaviour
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

    void OnEnable()
    {
        transform.DOKill();
        DoMove();
    }

    public void DoMove(ED_Void callBack = null)
    {
        transform.localEulerAngles = from;
        // FastBeyond360 lets the rotation pass a full turn, so a to of (0,0,720) from zero spins
        // twice rather than taking the shortest path.
        self = transform.DOLocalRotate(to, duration, RotateMode.FastBeyond360).SetDelay(delay).SetLoops(loopTimes, style).OnComplete(() => {
            if (callBack != null)
            {
                callBack();
            }
        });
        if (useAnimationCurve)
        {
            self.SetEase(animationCurve);
        }
        else
        {
            self.SetEase(method);
        }
    }
    // Update is called once per frame
    void Update ()
    {
	    if (Input.GetKeyDown(KeyCode.A))
	    {
	        transform.DOKill();
	        DoMove();
        }
	}
}
