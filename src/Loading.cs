/*
 * Static Start spawns the loading prefab under uiRoot and stores its LoadingTexContainer and
 * callback. The instance's Unity Start then shows the container with that callback.
 */
using UnityEngine;

public class Loading : MonoBehaviour
{
	protected LoadingTexContainer container;
	protected ED_Void callBack;
	public static void Start(GameObject uiRoot,  ED_Void callBack)
	{
		GameObject _loding = WJUtils.InstantiatePrefab("UI/Loading/LoadingTexContainer", uiRoot);
		Loading _loding1 = _loding.GetComponent<Loading>();
		_loding1.container = _loding.GetComponent<LoadingTexContainer>();
		_loding1.callBack = callBack;
	}

	void Start()
	{
		container.Show(callBack);
	}
}
