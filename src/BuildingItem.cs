/*
 * Drives one tappable building. At start it finds the building's Spine animation under the Art
 * object, keeps only the language variant chosen in the settings, and loops its idle clip. Taps
 * reported by MainTouchEventDelegate are re-raised through clickBuild, and PlayClick then plays
 * the click clip with a particle effect and runs a callback later.
 */
using UnityEngine;
using Spine;
using Spine.Unity;
using DG.Tweening;
using TORVILOR;
public class BuildingItem : MonoBehaviour
{
	public delegate void ClickBuild(BuildingItem build);
	public  event ClickBuild clickBuild;
	protected MainScene scene;
	protected GameObject spineRoot;
	protected SkeletonAnimation spineEn;
	protected SkeletonAnimation spineCn;
	protected SkeletonAnimation originSpine;
	protected TORVILOR.MainTouchEventDelegate mainDelegate;
	void Start()
	{
		scene = GameObject.Find("PBase").GetComponent<MainScene>();
		GameObject art = GameObject.Find("Art");
		// The text after the first underscore in this object's name picks the Spine root, so an
		// object named build_3 looks for spine_3. A name with no underscore throws here.
		spineRoot = WJUtils.FindGameObjectByNameInAllChildren(art, "spine_" + this.gameObject.name.Split('_')[1]);
		spineEn = WJUtils.FindGameObjectByName(spineRoot, "EN").GetComponentInChildren<SkeletonAnimation>();
		spineCn = WJUtils.FindGameObjectByName(spineRoot, "CN").GetComponentInChildren<SkeletonAnimation>();
		// originSpine is assigned only when both variants are found, and PlayClick depends on it.
		if(spineEn && spineCn)
		{
			if (IScriptableObjectReader<SettingReader, SettingAsset>.ScriptableObject.Language.ToString().ToLower() == "chinese")
			{
                spineEn.gameObject.SetActive(false);
				originSpine = spineCn;
			}
			else
			{
				spineCn.gameObject.SetActive(false);
				originSpine = spineEn;
			}
			originSpine.loop = true;
			originSpine.AnimationName = "aniIdle";
		}
		 
		mainDelegate = GetComponent<TORVILOR.MainTouchEventDelegate>();
		mainDelegate.OnClickObj += new TORVILOR.MainTouchEventDelegate.ED_ClickObj(OnClickBuild);
	}
	void OnClickBuild(GameObject build)
	{
		if (clickBuild!=null)
		{
			clickBuild(this);
		}
	}
	public void PlayClick(ED_Void callBack)
	{
		originSpine.loop = false;
		originSpine.AnimationName = "aniClick";
		// The building's point on screen from the main camera is mapped back through the UI
		// camera, so the particle appears over the building inside UI_Root.
		Vector3 pos = Camera.main.WorldToScreenPoint(gameObject.transform.position);
		pos = scene.UICamera.ScreenToWorldPoint(pos);
		var par =  Common.ShowParticles("Particles/p000_Main/gfx106_clicksalon", scene.UI_Root);
		par.transform.position = pos;
		// The callback runs 1.2 seconds after the click, whatever the click clip's length.
		Schedule.scheduleOnce(this.gameObject, (remainTime) => {
			if (callBack != null)
				callBack();
		}, 1.2f);
	}
}
