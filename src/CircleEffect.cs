using DG.Tweening;
using UnityEngine;

/// <summary>
/// Fades the renderer's own material alpha to 0 and back to 1, each half taking keepTime, looping
/// forever.
/// </summary>
public class CircleEffect : MonoBehaviour {
	public float keepTime = 1f;
	public Ease inType = Ease.InElastic;
	public Ease outType = Ease.OutElastic;
	protected Material mat;
	private Sequence TipTweenSequence;
	
	// Use this for initialization
	void Start () {
		// Reading .material gives this renderer its own material instance, so the fade does not
		// touch other objects sharing it.
		mat = gameObject.GetComponent<Renderer>().material;
		var mD = mat.color;
		mD.a = 0;
		// 开始渐变无边光
        TipTweenSequence = DOTween.Sequence();  
        TipTweenSequence.AppendInterval(0);  
        TipTweenSequence.Append(  
            DOTween.To(() => mat.color, co => mat.color = co, mD, keepTime).
            SetEase(inType)  
        );  
        TipTweenSequence.AppendInterval(0);  
        TipTweenSequence.Append(  
            DOTween.To(() => mat.color, co => mat.color = co, (mD + new Color(0, 0, 0, 1f)), keepTime)  
            .SetEase(outType)  
        );

        // -1 loops the sequence endlessly; it only stops through SetEnable(false) or a kill by the
        // "CircleEffect" id.
        TipTweenSequence.SetLoops(-1);
        TipTweenSequence.SetId("CircleEffect");

        TipTweenSequence.OnUpdate( () => {
		});
	}

	public void SetEnable(bool isEnable){
		if(isEnable) {
			TipTweenSequence.Restart();
			mat.color = new Color(mat.color.r,mat.color.g,mat.color.b,1);
			// The previous sequence is killed before Start builds a new looping one, so only one
			// sequence runs at a time.
			TipTweenSequence.Kill();
			Start();
		} else {
			TipTweenSequence.Pause();
		}
	}
}
