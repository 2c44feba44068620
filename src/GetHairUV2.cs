/*
 * Copies a source texture into a render texture through the "Custom/getuv" shader material, once
 * at Awake using the two inspector fields. The paint material is static and only created in Awake,
 * so RenderToTexture needs an instance to have woken first. ClearTexture fills a render texture
 * with a color through another shader.
 */
using UnityEngine;

public class GetHairUV2 : MonoBehaviour {

    private Material mat;
    private RenderTexture mRenderTexture = null;
    private static Material mPaintMat;
    public RenderTexture renderTex;
    public Texture tex;
    void Awake() {
        // Every instance's Awake replaces the shared static material.
        mPaintMat = new Material(Shader.Find("Custom/getuv"));
        RenderToTexture(renderTex,tex);
    }

    public static void RenderToTexture(RenderTexture dest, Texture src) {
        RenderTexture oldRt = RenderTexture.active;
        mPaintMat.color = Color.white;
        RenderTexture.active = dest;
        GL.PushMatrix();
        // Sets a pixel-space projection with the origin at the top left, so the source is drawn
        // unscaled at its own size from the corner.
        GL.LoadPixelMatrix(0, dest.width, dest.height, 0f);
        Graphics.DrawTexture(new Rect(0f, 0f, (float)src.width, (float)src.height), src, mPaintMat);
        GL.PopMatrix();
        RenderTexture.active = oldRt;
    }

    public void ClearTexture(RenderTexture rtt, Color color) {
        Texture mLineTexture = Resources.Load<Texture>("Textures/none_texture");
        RenderTexture oldRt = RenderTexture.active;
        RenderTexture.active = rtt;
        GL.PushMatrix();
        GL.LoadPixelMatrix(0, rtt.width, rtt.width, 0f);
        Material mateirial = new UnityEngine.Material(Shader.Find("LBShader/CoverDest"));
        mateirial.color = color;
        Graphics.DrawTexture(new Rect(0f, 0f, (float)rtt.width, (float)rtt.width), mLineTexture, mateirial);
        GL.PopMatrix();
        RenderTexture.active = oldRt;
    }
}
