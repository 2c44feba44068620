// Stand-in for the pooling asset's SpawnPoolsDict and SpawnPool: named pools that spawn copies of prefabs loaded from Resources.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    // A pool is made the first time its name is asked for.
    public class SpawnPoolsDict
    {
        private readonly Dictionary<string, SpawnPool> pools = new Dictionary<string, SpawnPool>();

        public SpawnPool this[string key]
        {
            get
            {
                SpawnPool pool;
                if (!pools.TryGetValue(key, out pool))
                {
                    pool = new SpawnPool(key);
                    pools.Add(key, pool);
                }
                return pool;
            }
        }
    }

    public class SpawnPool
    {
        public string poolName;

        public SpawnPool(string poolName)
        {
            this.poolName = poolName;
        }

        // Nothing is ever handed back to the pool, so each spawn is a new active copy of the prefab;
        // null when no prefab is registered under that path, as Resources.Load gives.
        public Transform Spawn(string prefabName)
        {
            GameObject prefab = Resources.Load<GameObject>(prefabName);
            if (prefab == null)
            {
                Debug.LogError("SpawnPool " + poolName + ": no prefab named " + prefabName);
                return null;
            }
            GameObject instance = Object.Instantiate(prefab);
            instance.SetActive(true);
            return instance.transform;
        }
    }
}
