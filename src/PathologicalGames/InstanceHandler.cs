using UnityEngine;

namespace PathologicalGames
{
	/// <summary>
	/// Manages custom instance handling. It is useful to change Instantiate() and Destroy() to your own
	/// implementation when in a project that uses it.
	/// </summary>
	public static class InstanceHandler
	{
		public delegate GameObject InstantiateDelegate(GameObject     prefab, Vector3 pos, Quaternion rot);     // new handler delegate type
		public delegate void       DestroyDelegate(GameObject        instance);                                // new handler delegate type

		/// <summary>
		/// When set, these replace Instantiate and Destroy for every pooled object. When null,
		/// Unity's defaults are used. With several instantiate handlers added, only the last one's
		/// return value is used.
		/// </summary>
		public static InstanceHandler.InstantiateDelegate InstantiateDelegates;
		public static InstanceHandler.DestroyDelegate     DestroyDelegates;

	
		internal static GameObject InstantiatePrefab(GameObject prefab, Vector3 pos, Quaternion rot)
		{
			if (InstanceHandler.InstantiateDelegates != null) {
				return InstanceHandler.InstantiateDelegates(prefab, pos, rot);  // use the user defined Instantiate implementation
			}
			return Object.Instantiate(prefab, pos, rot) as GameObject;          // use the default Instantiate
		}
	
	
		internal static void DestroyInstance(GameObject instance)
		{
			if (InstanceHandler.DestroyDelegates != null) {
				InstanceHandler.DestroyDelegates(instance);                     // use the user defined Destroy implementation
			} else {
				Object.Destroy(instance);                                       // use the default Destroy
			}
		}
	}
}
