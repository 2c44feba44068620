/*
 * Keeps a brush's index and child references and switches it between a scale pulse and its resting
 * size: enabling eases the scale to the TweenScale start value, then hands control to that
 * component, and disabling stops the component and eases back to unit scale.
 */
using UnityEngine;
using DG.Tweening;

public class BrushData : MonoBehaviour
{
    [HideInInspector]
    public int index;
    [HideInInspector]
    public GameObject brush;
    [HideInInspector]
    public GameObject collisionPos;
    [HideInInspector]
    public ParticleSystem particle;

    public Vector3 originPos;
    public Vector3 originRot;
    
    public TweenScale tweenScale;

    void Awake()
    {
        // The index is the name's last character, so "Brush3" gives 3; only one digit is read, and
        // a name ending in a non-digit makes int.Parse throw.
        index = int.Parse( gameObject.name.Substring(gameObject.name.Length-1,1) );
        brush = gameObject;
        collisionPos = WJUtils.FindGameObjectByName(gameObject, "collisionPos");
        tweenScale = GetComponent<TweenScale>();
    }

    public void TweenAnimation(bool isPlay)
    {
        if (isPlay)
        {
            // All brushes share the id "brush", so this cancels pending brush scale tweens on
            // every brush, not just this one.
            DOTween.Kill("brush");
            DOTween.To(() => { return transform.localScale; }, (sc) => { transform.localScale = sc; }, tweenScale.from, 0.5f).OnComplete(() =>
            {
                tweenScale.enabled = true;
                tweenScale.DoMove(null);
            }).SetId("brush");
        }
        else
        {
            DOTween.Kill("brush");
            tweenScale.Stop();
            tweenScale.enabled = false;
            DOTween.To(() => { return transform.localScale; }, (sc) => { transform.localScale = sc; }, Vector3.one, 0.5f);
        }
    }
}
