/*
 * Timeline behaviour that resolves two exposed GameObject references when the graph starts. Once
 * the behaviour begins playing, it snaps son under parent with zero local position and identity
 * local rotation.
 */
using UnityEngine;
using UnityEngine.Timeline;
using UnityEngine.Playables;

public class SetFloweParent : BasicPlayableBehaviour {

	public ExposedReference<GameObject>	parent;
	public ExposedReference<GameObject>	son;
	GameObject _son;
	GameObject _parent;

	public override void OnGraphStart(Playable playable)
	{
		// Resolved once here, and OnBehaviourPlay then uses the cached objects.
		_son = son.Resolve(playable.GetGraph().GetResolver());
		_parent = parent.Resolve(playable.GetGraph().GetResolver());
	}

	public override void OnGraphStop(Playable playable)
	{
	}

	public override void PrepareFrame(Playable playable, FrameData info)
	{
	}

	public override void ProcessFrame(Playable playable, FrameData info, object playerData){

	}

	public override void OnBehaviourPlay(Playable playable, FrameData info){
		_son.transform.parent = _parent.transform;
		_son.transform.localPosition = Vector3.zero;
		// Euler angles of zero give the identity rotation.
		_son.transform.localRotation = Quaternion.Euler (Vector3.zero);
	}

	public override void OnBehaviourPause(Playable playable, FrameData info){
		Debug.Log ("Play State Paused");
	}
}
