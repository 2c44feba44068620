/*
 * Test panel that wires UI controls to a Painter and to the person's material. Start pushes the
 * initial hair color, brush color, brush size and _LightWeight value, fills the text fields, and
 * then registers listeners. Color buttons take ColorSelector.GetColor() and update the swatch, the
 * Painter and the text field. Typed colors go through ParseColor, and sliders update the Painter
 * or the material along with their labels.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TORVILOR
{
/// <summary>
/// 试色 temp
/// </summary>
public class Test_Hair001 : MonoBehaviour
{

    public Transform person;
    public Painter painter;
    public Image painterColor;
    public Button pickHirColor;

    public Image brushColor;
    public Button pickBrushColor;

    public Slider brushSize;
    public Slider lightWeight;

    public InputField color1;
    public InputField color2;

    public Text brushSizetex;
    public Text lightWeighttex;

    // Use this for initialization
    void Start()
    {
        painter.SetHairColor(painterColor.color, false);
        painter.SetBrushColor(brushColor.color);
        painter.SetBrushSize(brushSize.value);
        // Renderer.material gives this renderer its own material instance, so _LightWeight changes
        // affect only this person.
        person.GetComponent<Renderer>().material.SetFloat("_LightWeight", lightWeight.value);
        var pc = painterColor.color;
        color1.text = FormartColorStr(pc);
        var bc = brushColor.color;
        color2.text = FormartColorStr(bc);
        brushSizetex.text = brushSize.value.ToString();
        lightWeighttex.text = lightWeight.value.ToString();
        pickHirColor.onClick.AddListener(() =>
        {
            painterColor.color = ColorSelector.GetColor();
            painter.SetHairColor(painterColor.color, false);
            var c = painterColor.color;
            color1.text = FormartColorStr(c);
        });
        color1.onEndEdit.AddListener((string t) =>
        {
            // The typed text is not rewritten, so the field keeps what was entered even when it
            // parses to black.
            painterColor.color = ParseColor(t);
            painter.SetHairColor(painterColor.color, false);
        });
        pickBrushColor.onClick.AddListener(() =>
        {
            brushColor.color = ColorSelector.GetColor();
            painter.SetBrushColor(brushColor.color);
            var c = brushColor.color;
            color2.text = FormartColorStr(c);
        });
        color2.onEndEdit.AddListener((string t) =>
        {
            brushColor.color = ParseColor(t);
            painter.SetBrushColor(brushColor.color);
        });
        brushSize.onValueChanged.AddListener((float v) =>
        {
            painter.SetBrushSize(v);
            brushSizetex.text = v.ToString();
        });
        lightWeight.onValueChanged.AddListener((float v) =>
        {
            person.GetComponent<Renderer>().material.SetFloat("_LightWeight", v);
            // This label shows one decimal, while Start shows the slider's raw value.
            lightWeighttex.text = string.Format("{0:F1}", v);
        });
    }

    string FormartColorStr(Color c)
    {
        var color2 = string.Empty;
        // Each channel is scaled to 0–255 and rounded to a whole number. Negatives show as 0 and
        // values above 1 are not clamped, so (1, 0.2, 0) gives "255,51,0".
        color2 += string.Format("{0:F0}", (c.r * 255f) < 0 ? 0 : (c.r * 255f)) + ",";
        color2 += string.Format("{0:F0}", (c.g * 255f) < 0 ? 0 : (c.g * 255f)) + ",";
        color2 += string.Format("{0:F0}", (c.b * 255f) < 0 ? 0 : (c.b * 255f));
        return color2;
    }

    Color ParseColor(string t)
    {

        var s = t.Split(',');
        if (s.Length < 3)
        {
            // Falls back to the full-width comma '，' when the ASCII comma yields fewer than three
            // parts.
            s = t.Split('，');
        }
        if (s.Length < 3)
        {
            // Fewer than three parts gives opaque black. Extra parts are ignored, and a
            // non-numeric part makes float.Parse throw.
            return new Color(0.0f, 0.0f, 0.0f, 1);
        }

        var r = float.Parse(s[0]);
        var g = float.Parse(s[1]);
        var b = float.Parse(s[2]);

        // Dividing by 255 maps back to 0–1, so "255,51,0" gives (1, 0.2, 0) with alpha 1. Values
        // above 255 are not clamped.
        var color = new Color(r / 255, g / 255, b / 255);
        return color;
    }
}
}
