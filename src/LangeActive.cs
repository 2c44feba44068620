/*
 * Activates objects whose names end in eng only when GameUtils.IsChinese() is false, and all
 * others only when it is true.
 */
using TORVILOR;
using UnityEngine;

public class LangeActive : MonoBehaviour
{
	private void Start()
	{
		base.gameObject.SetActive(GameUtils.IsChinese() ? (!base.gameObject.name.EndsWith("eng")) : base.gameObject.name.EndsWith("eng"));
	}
}
