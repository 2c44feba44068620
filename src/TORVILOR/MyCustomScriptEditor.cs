/*
 * Closed, [Serializable] subclasses of ReorderableList<T>, one per element type, give each list a
 * non-generic type to declare fields with. ReorderableList<T> keeps its items in the public List
 * field. ReorderableListBase is their shared base type and has no members.
 */
using System.Collections.Generic;
using UnityEngine;

namespace TORVILOR
{
    [System.Serializable]
    public class RRangeGameObjectList : ReorderableList<RangeOfGameObject> { }
    [System.Serializable]
    public class RTransformList : ReorderableList<Transform> { }
    [System.Serializable]
    public class RGameObjectList : ReorderableList<GameObject> { }
    [System.Serializable]
    public class RParticleList : ReorderableList<ParticleSystem> { }
    [System.Serializable]
    public class RStringList : ReorderableList<string> { }
    [System.Serializable]
    public class RVectorList : ReorderableList<Vector3> { }

    #region ReorderableList
    public class ReorderableList<T> : ReorderableListBase
    {
        public List<T> List;
    }

    public class ReorderableListBase
    {
    }
    #endregion
}
