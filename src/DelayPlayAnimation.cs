/*
 * Plays this object's Animation once, delay seconds after Start, through Schedule.scheduleOnce.
 * Nothing is scheduled if there is no Animation component.
 */
using UnityEngine;

public class DelayPlayAnimation : MonoBehaviour {

    public float delay;
    protected new Animation animation;

    void Awake()
    {
        animation = this.GetComponent<Animation>();
    }

	// Use this for initialization
	void Start () {
        if (animation)
        {
            Schedule.scheduleOnce(this.gameObject, (a) =>
            {
                animation.Play();
            }, delay);
        }
	}
}
