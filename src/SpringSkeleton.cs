// The maker's spring-bone (jiggle) component: holds the colliders its bones bounce against.
using System;
using UnityEngine;

/// <summary>
/// Spring bones on a character; SpringTransfromObj binds each collider to a bone of the
/// character it sits in by setting SpringColliders[i].transform.
/// </summary>
public class SpringSkeleton : MonoBehaviour
{
    [Serializable]
    public class SpringCollider
    {
        public Transform transform;
    }

    public SpringCollider[] SpringColliders = new SpringCollider[0];
}
