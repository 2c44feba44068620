/*
 * Gives a test panel of sliders direct control over a Filter. Awake shows the panel only when
 * isTest is set and looks up fourteen sliders by the names Slider01 to Slider04 under four group
 * objects. While isTest is on, Update copies every slider value into the matching Filter property
 * each frame. With isTest off the panel stays hidden and mFilter is never written here, so the
 * filter keeps its own values.
 */
using UnityEngine;
using TORVILOR;
using UnityEngine.UI;

public class FilterManager : MonoBehaviour {

    public GameObject MasterSaturation;
    public GameObject MasterBrightness;

    public GameObject Light;
    public GameObject Dark;

    public Filter mFilter;

    public bool isTest = false;

    public GameObject filterManager;
    void Awake() {
        // isTest is read here once and again on every Update, so turning it on later starts the
        // slider copying but does not show the panel.
        filterManager.gameObject.SetActive(isTest);
        //饱和度滑块
        MasterSaturationSlider = WJUtils.FindComponent<Slider>(MasterSaturation, "Slider01");
        SaturationRedSlider = WJUtils.FindComponent<Slider>(MasterSaturation, "Slider02");
        SaturationGreenSlider = WJUtils.FindComponent<Slider>(MasterSaturation, "Slider03");
        SaturationBlueSlider = WJUtils.FindComponent<Slider>(MasterSaturation, "Slider04");
        //亮度滑块
        MasterBrightnessSlider = WJUtils.FindComponent<Slider>(MasterBrightness, "Slider01");
        BrightnessLightSlider = WJUtils.FindComponent<Slider>(MasterBrightness, "Slider02");
        BrightnessGreySlider = WJUtils.FindComponent<Slider>(MasterBrightness, "Slider03");
        BrightnessDarkSlider = WJUtils.FindComponent<Slider>(MasterBrightness, "Slider04");
        //亮部色调
        BlanceRedCyanLightSlider = WJUtils.FindComponent<Slider>(Light, "Slider01");
        BlanceGreenMagentaLightSlider = WJUtils.FindComponent<Slider>(Light, "Slider02");
        BlanceBlueYellowLightSlider = WJUtils.FindComponent<Slider>(Light, "Slider03");
        //暗部色调
        BlanceRedCyanDarkSlider = WJUtils.FindComponent<Slider>(Dark, "Slider01");
        BlanceGreenMagentaDarkSlider = WJUtils.FindComponent<Slider>(Dark, "Slider02");
        BlanceBlueYellowDarkSlider = WJUtils.FindComponent<Slider>(Dark, "Slider03");
    }
    //饱和度滑块
    protected Slider MasterSaturationSlider;
    protected Slider SaturationRedSlider;
    protected Slider SaturationGreenSlider;
    protected Slider SaturationBlueSlider;
    //亮度滑块
    protected Slider MasterBrightnessSlider;
    protected Slider BrightnessLightSlider;
    protected Slider BrightnessGreySlider;
    protected Slider BrightnessDarkSlider;
    //亮部色调
    protected Slider BlanceRedCyanLightSlider;
    protected Slider BlanceGreenMagentaLightSlider;
    protected Slider BlanceBlueYellowLightSlider;
    //暗部色调
    protected Slider BlanceRedCyanDarkSlider;
    protected Slider BlanceGreenMagentaDarkSlider;
    protected Slider BlanceBlueYellowDarkSlider;
    void Update() {
        if(isTest)
        {
            //饱和度滑块
            mFilter.MasterSaturation = MasterSaturationSlider.value;
            mFilter.Saturation_Red = SaturationRedSlider.value;
            mFilter.Saturation_Green = SaturationGreenSlider.value;
            mFilter.Saturation_Blue = SaturationBlueSlider.value;
            //亮度滑块
            mFilter.MasterBrightness = MasterBrightnessSlider.value;
            mFilter.BrightBias_Light = BrightnessLightSlider.value;
            mFilter.BrightBias_Grey = BrightnessGreySlider.value;
            mFilter.BrightBias_Dark = BrightnessDarkSlider.value;
            //亮部色调
            mFilter.BlanceRedCyan_Light = BlanceRedCyanLightSlider.value;
            mFilter.BlanceGreenMagenta_Light = BlanceGreenMagentaLightSlider.value;
            mFilter.BlanceBlueYellow_Light = BlanceBlueYellowLightSlider.value;
            //暗部色调
            mFilter.BlanceRedCyan_Dark = BlanceRedCyanDarkSlider.value;
            mFilter.BlanceGreenMagenta_Dark = BlanceGreenMagentaDarkSlider.value;
            mFilter.BlanceBlueYellow_Dark = BlanceBlueYellowDarkSlider.value;
        }
    }

}
