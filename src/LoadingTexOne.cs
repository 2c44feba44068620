/*
 * Makes each tile show its own slice of one shared background texture. On Awake a tile measures
 * its own corners against two reference points and sets its RawImage uvRect from them, so the
 * tiles together rebuild the full picture.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingTexOne : MonoBehaviour
{
    public bool isloading = false;
    public RectTransform point01;
    public RectTransform point02;

    public int VNum;
    public int HNum;

    public RawImage image;

    public float width;
    public float height;
    public RectTransform _Rect;
    public Vector2 size;
    public float W = 1192;
    public float H = 824;

    void Awake()
    {
        image = GetComponent<RawImage>();
        image.texture = Resources.Load<Texture>("Entities/Decoration/Texture/p022_bg");
        image.color = Color.white;
        _Rect = GetComponent<RectTransform>();
        size = _Rect.sizeDelta;
        width = image.GetComponent<RectTransform>().sizeDelta.x;
        height = image.GetComponent<RectTransform>().sizeDelta.y;
        CreatPoint();
    }

    /// <summary>
    /// leftDown and rightUp are zero-size children placed at the tile's corners. Their world
    /// positions, divided by the span from point01 to point02, give the UV origin and size. For
    /// example, a span in x from 0 to 1000 with tile corners at 250 and 500 gives x1 0.25 and x2
    /// 0.25. point01 and point02 must be assigned and must differ in both x and y.
    /// </summary>
    void CreatPoint()
    {
        float x = size.x / 2;
        float y = size.y / 2;
        GameObject childGo1 = new GameObject("leftDown");
        childGo1.transform.parent = transform;
        RectTransform rt = childGo1.AddComponent<RectTransform>();
        rt.anchoredPosition = new Vector2(-x, -y);
        rt.sizeDelta = Vector2.zero;

        GameObject childGo2 = new GameObject("rightUp");
        childGo2.transform.parent = transform;
        rt = childGo2.AddComponent<RectTransform>();
        rt.anchoredPosition = new Vector2(x, y);
        rt.sizeDelta = Vector2.zero;

        float x1 = (childGo1.transform.position.x - point01.position.x) * 1f / (point02.position.x - point01.position.x);
        float y1 = (childGo1.transform.position.y - point01.position.y) * 1f / (point02.position.y - point01.position.y);

        float x2 = (childGo2.transform.position.x - childGo1.transform.position.x) * 1f / (point02.position.x - point01.position.x);
        float y2 = (childGo2.transform.position.y - childGo1.transform.position.y) * 1f / (point02.position.y - point01.position.y);

        image.uvRect = new Rect(x1, y1, x2, y2);

        // Tiles not flagged isloading start edge-on at 90 degrees, ready to be turned into view.
        if (!(isloading))
        {
            transform.localEulerAngles = new Vector3(0, 90, 0);
        }
    }

    /// <summary>
    /// Converts a pixel rectangle in a W by H image to UV space. For example, uv (596, 412) with wh
    /// (596, 412) gives Rect(0.5, 0.5, 0.5, 0.5).
    /// </summary>
    public void SetUV(Vector2 uv, Vector2 wh)
    {
        image.uvRect = new Rect(uv.x * 1f / W, uv.y * 1f / H, wh.x * 1f / W, wh.y * 1f / H);
    }
}
