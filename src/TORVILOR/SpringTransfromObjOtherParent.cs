/*
 * Rebinds the SpringSkeleton colliders by name like SpringTransfromObj, but searches under the
 * assigned parent object instead of an AActor ancestor. When a SpringTransfromObj sits on the same
 * object, its characterName and name list replace the ones set here. Nothing happens without both
 * a SpringSkeleton and a parent.
 */
using System.Collections.Generic;
using UnityEngine;

namespace TORVILOR
{
	public class SpringTransfromObjOtherParent : MonoBehaviour
	{
		public GameObject parent;

		public string characterName;

		protected SpringSkeleton mSpring;

		public List<string> transfromObj = new List<string>();

		private void Awake()
		{
			// The list is taken by reference, so both components then share one list object and
			// edits through either show in both.
			SpringTransfromObj springTransfromObj = GetComponent<SpringTransfromObj>();
			if (springTransfromObj != null)
			{
				characterName = springTransfromObj.characterName;
				transfromObj = springTransfromObj.transfromObj;
			}
			mSpring = GetComponent<SpringSkeleton>();
			// A missing skeleton or parent skips the rebinding silently, while a count mismatch
			// logs an error.
			if (!(mSpring == null) && !(parent == null))
			{
				if (transfromObj.Count == mSpring.SpringColliders.Length)
				{
					for (int i = 0; i < transfromObj.Count; i++)
					{
						mSpring.SpringColliders[i].transform = WJUtils.FindGameObjectByNameInAllChildren(parent.gameObject, transfromObj[i]).transform;
					}
				}
				else
				{
					Debug.LogError("弹性骨骼缺少Transfrom");
				}
			}
		}

		public Transform FindGameObjectByNameInAllParent(GameObject parent, string name)
		{
			if (parent == null || name == null)
			{
				return null;
			}
			// Walks upward recursively from the parent, returning the nearest ancestor with the
			// name, or null once the root is passed.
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

		/// <summary>
		/// Checks only the direct parent, returning it on a name match and null otherwise.
		/// </summary>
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
