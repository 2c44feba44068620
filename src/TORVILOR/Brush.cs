/*
 * Holds brush settings and the material that draws them. DefaultInit loads a fallback texture from
 * Resources if cursor is unset, builds a new material from the Brush shader, and pushes texture,
 * color and size into it. Each Set method updates its field and the matching shader property.
 */
namespace TORVILOR
{
    using UnityEngine;

    [System.Serializable]
    public class Brush 
    {
        //画笔材质
        public Material brushMatarial;
        [HideInInspector]
        public Shader brushShader;//画笔的shader
        public Texture2D cursor;//笔刷的贴图
        [HideInInspector]
        public RenderTexture drawTexture;//画板的贴图
        [Range(1, 100)]
        public float size;//笔刷的大小
        public Color brushColor;//画笔的颜色
        //笔刷Shader的记录值
        public BrushUvType brushUV = BrushUvType.UV2;
        public enum BrushUvType
        {
            UV1,
            UV2
        }
        public void DefaultInit()
        {
            if (cursor == null)
            {
                Debug.LogError("请设置画笔贴图");
                cursor = Resources.Load<Texture2D>("Textures/brushtexture");
            }
            // This loaded material is replaced below when the shader loads. If the shader is
            // missing, the method returns early, keeping this material and skipping texture, color
            // and size.
            brushMatarial = Resources.Load<Material>("Materails/BrushMaterial");

            brushShader = Resources.Load<Shader>("Shader/Brush");

            if (brushShader == null)
            {
                Debug.Log("画笔shader丢失: path ‘Resources/Shader/Brush’ 创建失败");
                return;
            }
            if (brushShader != null)
            {
                brushMatarial = new Material(brushShader);
                brushMatarial.name = "brushMat";
            }
            SetBrushTexture(cursor);
            SetBrushColor(brushColor);
            SetBrushSize(size);
        }
        //**********************笔刷设置*********************
        //设置笔刷的颜色
        public void SetBrushColor(Color _brushColor)
        {
            brushColor = _brushColor;
            // Every setter writes through brushMatarial, so it must exist, normally from
            // DefaultInit, before any Set call.
            brushMatarial.SetColor("_Color", _brushColor);
        }
        //设置笔刷纹理
        public void SetBrushTexture(Texture2D _brushTexture)
        {
            cursor = _brushTexture;
            brushMatarial.SetTexture("_BrushTex", _brushTexture);
        }
        //******************************画板设置****************************
        public void SetDrawTexture(RenderTexture _drawTexture)
        {
            drawTexture = _drawTexture;
            brushMatarial.SetTexture("_MainTex", _drawTexture);
        }
        public void SetBrushSize(float size)
        {
            // The 1–100 range applies only in the Inspector; values passed here are not clamped.
            this.size = size;
            brushMatarial.SetFloat("_Size", size);
        }
    }
}
