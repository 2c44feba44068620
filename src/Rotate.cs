using UnityEngine;

public class Rotate : MonoBehaviour {
	
	public float speed = 30;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

        // Turns about world-independent local up at speed degrees per second, so the rate holds at
        // any frame rate; at 30 a full turn takes 12 seconds.
        transform.Rotate(Vector3.up, speed * Time.deltaTime);
    }
}
