/*
 * Removes a bubble once a particle hits it or HideSelf is called. Both paths disable its
 * colliders, set isHide, shrink its scale to zero over a random 2 to 3.5 seconds and then destroy
 * the object.
 */
using UnityEngine;
using DG.Tweening;

public class P011Bubble : MonoBehaviour {
    public delegate void EventCollision();
    public EventCollision OnCollision;

    public bool isHide = false;

    void OnParticleCollision(GameObject other) {
        // Disabling both colliders first keeps later particle hits from firing OnCollision and
        // starting another shrink.
        this.GetComponent<BoxCollider>().enabled = false;
        this.GetComponent<MeshCollider>().enabled = false;
        if(OnCollision != null) {
            OnCollision();
        }
        isHide = true;

        var t = DOTween.To(() => transform.localScale, sc => transform.localScale = sc, Vector3.zero, UnityEngine.Random.Range(2f, 3.5f)).OnComplete(() => {
            GameObject.Destroy(this.gameObject);
        });
    }

    public void HideSelf() {
        this.GetComponent<BoxCollider>().enabled = false;
        this.GetComponent<MeshCollider>().enabled = false;
        isHide = true;
        var t = DOTween.To(() => transform.localScale, sc => transform.localScale = sc, Vector3.zero, UnityEngine.Random.Range(2f, 3.5f)).OnComplete(() => {
            GameObject.Destroy(this.gameObject);
        });
    }
}
