// The maker's colour picker used by the hair test scene: hands out the colour currently picked.
using UnityEngine;

/// <summary>
/// A colour picker in the scene; GetColor returns the colour picked on the last one that woke, or
/// white when there is none.
/// </summary>
public class ColorSelector : MonoBehaviour
{
    public Color selectedColor = Color.white;

    private static ColorSelector sCurrent;

    void Awake()
    {
        sCurrent = this;
    }

    public static Color GetColor()
    {
        return sCurrent != null ? sCurrent.selectedColor : Color.white;
    }
}
