/*
 * Builds per-step fly-in and fly-out tween settings from pairs of child marker transforms. Start
 * copies the scene's two template params, then, for each step name, looks for children named
 * name+"In" and name+"Out". It stores an in param (Out marker to In marker) and an out param (In
 * marker to Out marker), keyed by the step name, for the states to read.
 */
using System.Collections.Generic;
using UnityEngine;
using TORVILOR;

public class PointContainer :MonoBehaviour{
	private P011Scene scene;
	public string[] nameArr = new string[]{"cut","shampo","wash","blow","roll","perm"};

	public Dictionary<string,DTAnimationParam> inAniDic = new Dictionary<string,DTAnimationParam>();

	public Dictionary<string,DTAnimationParam> outAniDic = new Dictionary<string,DTAnimationParam>();

	protected GameObject inContainer;

	protected GameObject outContainer;

	protected DTAnimationParam testInParam;

	protected DTAnimationParam testOutParam;

	void Start () {
		scene = GameObject.Find ("PBase").GetComponent<P011Scene> ();

		testInParam = new DTAnimationParam ();
		testInParam=scene.CopyDtAnimationParam (testInParam, scene.mOriginInParam);

		testOutParam = new DTAnimationParam ();
		testOutParam=scene.CopyDtAnimationParam (testOutParam, scene.mOriginOutParam);

		for (int i = 0; i < nameArr.Length; i++) {
			InitDTAnimationParam (nameArr [i]);
		}
	}

	protected void InitDTAnimationParam(string name){
		GameObject inPoint = WJUtils.FindGameObjectByNameInAllChildren (gameObject, name + "In");
		GameObject outPoint = WJUtils.FindGameObjectByNameInAllChildren (gameObject, name + "Out");

		// A step missing either marker gets no entry, so a later dictionary lookup of that name
		// throws.
		if (inPoint != null && outPoint != null) {
			DTAnimationParam param = new DTAnimationParam ();
			param = scene.CopyDtAnimationParam (param, testInParam);
			param.start = outPoint.transform;
			param.end = inPoint.transform;

			// Duration scales with path length relative to the template's own path. For example, a
			// template whose start and end are 2 units apart taking 1 s, with markers 3 units
			// apart, gives 1.5 s.
			float keepTime=Vector3.Distance (inPoint.transform.position, outPoint.transform.position)*1f/Vector3.Distance(testInParam.start.position,testInParam.end.position)*testInParam.keepTime;
			param.keepTime = keepTime;
			inAniDic.Add (name, param);

			param = new DTAnimationParam ();
			param = scene.CopyDtAnimationParam (param, testOutParam);

			param.start = inPoint.transform;
			param.end = outPoint.transform;
			keepTime=Vector3.Distance (inPoint.transform.position, outPoint.transform.position)*1f/Vector3.Distance(testOutParam.start.position,testOutParam.end.position)*testOutParam.keepTime;
			param.keepTime = keepTime;
			outAniDic.Add (name, param);
		}
	}
}
