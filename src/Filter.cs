// The maker's colour-grading image filter: a component that keeps the grading values set on it.
using UnityEngine;

/// <summary>
/// Saturation, brightness and colour-balance settings of a screen filter; FilterManager writes
/// them from its test sliders. Nothing is drawn here, the values are kept.
/// </summary>
public class Filter : MonoBehaviour
{
    public float MasterSaturation;
    public float Saturation_Red;
    public float Saturation_Green;
    public float Saturation_Blue;

    public float MasterBrightness;
    public float BrightBias_Light;
    public float BrightBias_Grey;
    public float BrightBias_Dark;

    public float BlanceRedCyan_Light;
    public float BlanceGreenMagenta_Light;
    public float BlanceBlueYellow_Light;

    public float BlanceRedCyan_Dark;
    public float BlanceGreenMagenta_Dark;
    public float BlanceBlueYellow_Dark;
}
