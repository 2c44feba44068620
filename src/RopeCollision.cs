/*
 * Eases GravityScale toward 0 while the bone's trigger touches anything and back toward 1 after
 * exit, and Rope uses it to weight each bone's gravity step.
 */
using UnityEngine;

public class RopeCollision:MonoBehaviour{
	//比例系数
	public float GravityScale = 1;
	protected float DestGravityScale = 1;


	void OnTriggerEnter(Collider other){
		DestGravityScale = 0;
	}

	void OnTriggerStay(Collider other){
		DestGravityScale = 0;
	}

	void OnTriggerExit(Collider other){
		DestGravityScale = 1;
	}

	void Update()
	{
		GravityScale = Mathf.Lerp(GravityScale, DestGravityScale, Time.deltaTime * 4);
	}

}
