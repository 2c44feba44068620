/*
 * On Awake, rebinds each collider of the SpringSkeleton on this object to a transform found by
 * name under the nearest AActor ancestor. Names in transfromObj pair with SpringColliders by
 * index, so entry i names the transform for collider i. Two helpers search the parent chain by
 * name.
 */
using System.Collections.Generic;
using UnityEngine;

namespace TORVILOR
{
	public class SpringTransfromObj : MonoBehaviour
	{
		public string characterName;

		protected SpringSkeleton mSpring;

		public List<string> transfromObj = new List<string>();

		private void Awake()
		{
			mSpring = GetComponent<SpringSkeleton>();
			if(!mSpring)
				return;
			Transform AActorParent = GPFUtils.FindGameObjectByComponentInAllParent<AActor>(this.gameObject);
			if (AActorParent == null)
				return;
			// Counts must match exactly; otherwise nothing is rebound and an error is logged.
			if (transfromObj.Count == mSpring.SpringColliders.Length)
			{
				for (int i = 0; i < transfromObj.Count; i++)
				{
					mSpring.SpringColliders[i].transform = WJUtils.FindGameObjectByNameInAllChildren(AActorParent.gameObject, transfromObj[i]).transform;
				}
			}
			else
			{
				Debug.LogError("弹性骨骼缺少Transfrom");
			}
		}

		public Transform FindGameObjectByNameInAllParent(GameObject parent, string name)
		{
			if (parent == null || name == null)
			{
				return null;
			}
			// The search starts at the parent, never the object itself; for a chain A/B/C, calling
			// with C and "A" checks B, then returns A.
			Transform parent2 = parent.transform.parent;
			if (parent2 == null)
			{
				return null;
			}
			if (parent2.name != name)
			{
				return FindGameObjectByNameInAllParent(parent2.gameObject, name);
			}
			return parent2;
		}

		protected Transform FindGameObjectByNameInParent(GameObject obj, string name)
		{
			if (obj == null || name == null)
			{
				return null;
			}
			if (obj.transform.parent != null && obj.transform.parent.name == name)
			{
				return obj.transform.parent;
			}
			return null;
		}
	}
}
