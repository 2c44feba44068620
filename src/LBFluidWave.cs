// The maker's liquid-surface component: keeps the level, the tint and the ripples started on it.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A water surface: BaseHeight is the liquid level, Color its tint, and each
/// AddWaveInLocalPosition starts a ripple at a point of the surface (kept in Waves).
/// </summary>
public class LBFluidWave : MonoBehaviour
{
    public float BaseHeight;
    public Color Color = Color.white;
    public List<Vector2> Waves = new List<Vector2>();

    public void AddWaveInLocalPosition(Vector2 localPosition)
    {
        Waves.Add(localPosition);
    }
}
