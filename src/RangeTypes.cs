// The maker's serializable minimum/maximum holders, set in the inspector and read by the game's scripts.
using System;
using UnityEngine;

[Serializable]
public class RangeOfFloats
{
    public float Minimum;
    public float Maximum;
}

[Serializable]
public class RangeOfBool
{
    public bool Minimum;
    public bool Maximum;
}

/// <summary>
/// A value kept with the limits it may take (AnimationCamera clamps Value to them).
/// </summary>
[Serializable]
public class ValueOfFloats
{
    public float Minimum;
    public float Maximum;
    public float Value;
}

/// <summary>
/// A pair of vectors: the start and the end of a range.
/// </summary>
[Serializable]
public class DoubleVector
{
    public Vector3 Minimum;
    public Vector3 Maximum;
}

/// <summary>
/// A pair of objects: SwitchGameObjct hides Origin and shows Dest.
/// </summary>
[Serializable]
public class RangeOfGameObject
{
    public GameObject Origin;
    public GameObject Dest;
}

namespace Utils
{
    [Serializable]
    public class RangeOfIntegers
    {
        public int Minimum;
        public int Maximum;
    }
}
