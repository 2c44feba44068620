/*
 * Simulates a rope of child bone transforms without physics forces. Awake gathers the bones and
 * gives each one a kinematic rigidbody, a trigger sphere collider and a RopeCollision. Each
 * LateUpdate pins the end bones to their slots and drops the inner bones by a gravity step
 * weighted per bone. It then runs a forward pass and a backward pass that pull each inner bone
 * back within MaxDistance of its neighbour.
 */
using System.Collections.Generic;
using UnityEngine;

public class Rope:MonoBehaviour {
	public float GravityFactor = -0.03f;
	//皮骨的起始点
	public Transform TopSlot;
	//皮骨的结束点
	public Transform EndSlot;
	//皮骨的间距
	public float MaxDistance = 0.1f;
	//绳骨的宽度
	public float BoneRadius = 0.03f;
	//绳骨的数组
	protected List<Transform> mBones = new List<Transform>();

	public List<Transform> Bones{
		get{ return mBones;}
	}

	/// <summary>
	/// 绳子的尾部力矢量
	/// </summary>
	public Vector3 DragForce{
		get{ return Bones [Bones.Count - 1].position - Bones [0].position;}
	}

	void Awake(){
		Refresh ();
	}

	void LateUpdate(){

		float maxsqr = MaxDistance * MaxDistance;
		Vector3 pre_pos, cur_pos;

		//固定首位两端节点的位置
		if (TopSlot)
			Bones [0].position = TopSlot.transform.position;
		if (EndSlot)
			Bones [Bones.Count - 1].position = EndSlot.transform.position;

		//考虑骨头的重量所产生的拉伸
		for (int i = 1, l= Bones.Count - 1; i < l; i++) {
			// The drop is per frame, not per second: with GravityFactor -0.03 and GravityScale 1,
			// a bone sinks 0.03 units each frame, and a touching bone whose scale has eased to 0
			// stops sinking.
			Bones [i].position += new Vector3 (0, GravityFactor * Bones [i].GetComponent<RopeCollision> ().GravityScale, 0);
		}

		//从前向后进行长度修正
		for (int i = 1, l= Bones.Count - 1; i < l; i++) {
			pre_pos = Bones [i - 1].position;
			cur_pos = Bones [i].position;
			if ((pre_pos - cur_pos).sqrMagnitude > maxsqr) {
				// For example, with MaxDistance 0.1, the previous bone at x 0 and this one at x
				// 0.25, this bone is moved to x 0.1 along the same direction.
				Bones [i].position = pre_pos + (cur_pos - pre_pos).normalized * MaxDistance;
			}
		}

		//从后向前进行长度修正
		for (int i = Bones.Count - 2; i > 0; i--) {
			pre_pos = Bones [i].position;
			cur_pos = Bones [i + 1].position;
			if ((pre_pos - cur_pos).sqrMagnitude > maxsqr) {
				Bones [i].position = cur_pos + (pre_pos - cur_pos).normalized * MaxDistance;
			}
		}
	}

	/// <summary>
	/// 重设骨头的重置之类
	/// </summary>
	public void Refresh(){
		
		var smr = GetComponentInChildren<SkinnedMeshRenderer> ();
		mBones.Clear ();

		for (int i = 0; i < this.transform.childCount; i++) {
			Transform trans = this.transform.GetChild (i);
			if (trans == smr.transform)
				continue;
			//加 刚体组件 和 碰撞组件
			if (trans.GetComponent<Rigidbody> () == null)
				trans.gameObject.AddComponent<Rigidbody> ();
			trans.GetComponent<Rigidbody> ().isKinematic = true;
			var collider = trans.gameObject.GetComponent<SphereCollider>();
			if (collider == null)
				collider=trans.gameObject.AddComponent<SphereCollider> ();
			collider.radius = BoneRadius;
			collider.isTrigger = true;

			var rc = trans.gameObject.GetComponent<RopeCollision> ();
			if (rc == null)
				rc=trans.gameObject.AddComponent<RopeCollision> ();

			trans.gameObject.layer = LayerMask.NameToLayer ("Rope");

			mBones.Add (trans);
		}
	}

}
