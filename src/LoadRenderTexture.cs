/*
 * Builds eight 1024×1024 ARGB32 temporary render textures at Awake and fills each with a numbered
 * hair texture through the "Custom/getuv" shader. The draw runs before the coroutine's first
 * yield, so StartCoroutine performs all eight draws during Awake; only the 0.02-second wait is
 * deferred. The list is public, so other components read the results by position.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LoadRenderTexture : MonoBehaviour {

    public List<RenderTexture> renderList = new List<RenderTexture>();

    void Awake() {
        for (int i = 1; i < 9; i++) {
            RenderTexture rt = null;
            renderList.Add(CreateDrawTexture(rt));
        }
        for (int i = 0; i < renderList.Count; i++) {
            // List position i pairs with texture number i + 1, so entry 0 gets the name ending
            // "_01_uv2_d" and entry 7 the one ending "_08_uv2_d".
            StartCoroutine(RenderToTexture(renderList[i], Resources.Load<Texture>("Entities/DressUp/Texture/CH_Hair_0" + (i + 1) + "_uv2_d")));
        }
    }

    IEnumerator RenderToTexture(RenderTexture dest, Texture src) {
        Material mPaintMat = new Material(Shader.Find("Custom/getuv"));
        RenderTexture oldRt = RenderTexture.active;
        mPaintMat.color = Color.white;
        RenderTexture.active = dest;
        GL.PushMatrix();
        GL.LoadPixelMatrix(0, dest.width, dest.height, 0f);
        Graphics.DrawTexture(new Rect(0f, 0f, (float)src.width, (float)src.height), src, mPaintMat);
        GL.PopMatrix();
        RenderTexture.active = oldRt;
        yield return new WaitForSeconds(0.02f);
    }

    /// <summary>
    /// The passed texture is released first, but callers here pass null, so nothing is released and
    /// a fresh temporary texture is always taken.
    /// </summary>
    public RenderTexture CreateDrawTexture(RenderTexture drawTexture) {
        ReleseDrawTexture(drawTexture);
        drawTexture = RenderTexture.GetTemporary(1024, 1024, 24, RenderTextureFormat.ARGB32);
        drawTexture.name = "drawTexture";
        drawTexture.filterMode = FilterMode.Bilinear;
        drawTexture.wrapMode = TextureWrapMode.Clamp;
        Debug.Log(drawTexture.sRGB);
        drawTexture.Create();
        return drawTexture;
    }
    void ReleseDrawTexture(RenderTexture drawTexture) {
        if (drawTexture != null) {
            RenderTexture.ReleaseTemporary(drawTexture);
        }
    }
}
