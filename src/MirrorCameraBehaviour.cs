/*
 * Turns this object every frame to look along the view camera's forward direction, reflected about
 * the mirror's forward normal. The camera defaults to the main camera and the mirror to the
 * parent.
 */
using UnityEngine;

public class MirrorCameraBehaviour : MonoBehaviour {
	
	public Transform mirrorTrans;
	public Transform viewCameraTrans;
	
	// Use this for initialization
	void Start ()
	{
		if(viewCameraTrans == null)
			viewCameraTrans = Camera.main.transform;
		if(mirrorTrans == null)
			mirrorTrans = transform.parent;
	}

	// Update is called once per frame
	void Update ()
	{
		if(viewCameraTrans == null || mirrorTrans == null)
			return;
		
		Vector3 reflected = Vector3.Reflect(viewCameraTrans.forward, mirrorTrans.forward);
		Quaternion orientation = Quaternion.LookRotation(reflected);
		
		transform.rotation = orientation;
	}
}
