/*
 * Paints onto a render texture by blitting a brush material over it at the UV coordinates of
 * raycast hits, and binds that texture to a target material as _DrawTex. Start creates the
 * texture, hands it to the brush and the target, and fills it with the initial hair color through
 * InitColorMat. Painting comes either from the mouse in Update or from DrawPixel with a caller's
 * hit. Each stroke and each color change goes through BlitOnto, and the P key or SaveDrawTexture
 * writes the texture out as a PNG.
 */
using UnityEngine;
using System;

namespace TORVILOR
{
    public class Painter : MonoBehaviour
    {
        public Transform targetDraw;
        [SerializeField]
        private Brush brush;
        [SerializeField]
        private Camera rayCamera;

        [HideInInspector]
        public RenderTexture drawTexture;

        [SerializeField]
        private Vector2 drawTexture_Size;
        [SerializeField]
        private RenderTextureFormat drawTextureFormat;


        [TooltipAttribute("TestPropertiy")]
        [SerializeField]
        private GameObject testobjs;
        [SerializeField]
        private bool showTestObject = true;

        [Header("头发颜色")]
        public Color HairInitColor = Color.white;

        //头发背景材质
        [SerializeField]
        private Material InitColorMat;

        [HideInInspector]
        public Material targetDrawMaterial;

        
        public bool isDrawByPainterSelf = false;

        // Use this for initialization
        void Start()
        {

            if (rayCamera == null)
            {
                rayCamera = Camera.main;
            }

            // The texture must exist before the brush and target receive it below, and before
            // SetHairColor fills it at the end.
            if (drawTexture == null)
            {
                CreateDrawTexture(null);
            }

            //初始化brush
            brush.DefaultInit();
            brush.SetDrawTexture(drawTexture);

            if (targetDraw != null)
            {
                SetDrawTarget(targetDraw);
            }

            if (showTestObject)
            {
                var renderers = testobjs.GetComponentsInChildren<Renderer>();
                foreach (var renderer in renderers)
                {
                    //赋值drawTexture的测试展示效果材质

                    renderer.material.mainTexture = drawTexture;
                }
            }

            // Nothing else writes to the temporary texture before the first stroke, so this call
            // gives it defined contents.
            SetHairColor(HairInitColor);

        }

        //设置绘制目标
        public void SetDrawTarget(Transform _target)
        {
            targetDraw = _target;
            Renderer _renderer = targetDraw.GetComponent<Renderer>();
            if (_renderer == null)
            {
                return;
            }
            // Renderer.material gives this renderer its own material instance, so _DrawTex is set
            // only on this object. With no Renderer, targetDraw still changes but the material
            // does not.
            targetDrawMaterial = _renderer.material;

            targetDrawMaterial.SetTexture("_DrawTex", drawTexture);
        }

        private void Update()
        {
            if (isDrawByPainterSelf)
            {
                // Holding the button paints once per frame at the hit point.
                if (Input.GetMouseButton(0))
                {
                    DrawPixelBySelf();
                }
            }

            if (Input.GetKeyDown(KeyCode.P))
            {
                SaveDrawTexture();
            }

        }

        public void CreateDrawTexture(Action callback)
        {

            ReleseDrawTexture();

            // Sizes are truncated toward zero, so a size of (512.9, 256) gives a 512 by 256
            // texture with a 24-bit depth buffer.
            drawTexture = RenderTexture.GetTemporary((int)drawTexture_Size.x, (int)drawTexture_Size.y
                , 24, drawTextureFormat );

            drawTexture.name = "drawTexture";
            //线性滤镜
            drawTexture.filterMode = FilterMode.Bilinear;
            drawTexture.wrapMode = TextureWrapMode.Clamp;
            Debug.Log(drawTexture.sRGB);
            drawTexture.Create();
        }
        public void ReleseDrawTexture()
        {
            if (drawTexture != null)
            {
                RenderTexture.ReleaseTemporary(drawTexture);
            }
        }


        //DEBUG   主要的绘制Pixel
        private void DrawPixelBySelf()
        {
            //从鼠标位置发射射线
            Ray _ray = rayCamera.ScreenPointToRay(Input.mousePosition);
            RaycastHit hitInfo;
            // Only colliders on the Player layer are hit. textureCoord values are filled in for
            // MeshCollider hits and are zero for other collider types.
            if (Physics.Raycast(_ray, out hitInfo, Mathf.Infinity, (1 << LayerMask.NameToLayer("Player"))))
            {
                Vector2 drawUV = Vector2.zero;

                // The brush decides which mesh UV set maps the hit onto the texture.
                if (brush.brushUV == Brush.BrushUvType.UV1)
                {
                    drawUV = hitInfo.textureCoord;
                }
                else
                {
                    drawUV = hitInfo.textureCoord2;
                }

                SetPixel(drawTexture, drawUV, brush);
            }
        }

        //DEBUG
        public void DrawPixel(bool isRaycast, RaycastHit hit)
        {
            // When isRaycast is false nothing happens, so callers can pass their raycast result
            // straight in.
            if (isRaycast)
            {
                Vector2 drawUV = Vector2.zero;

                if (brush.brushUV == Brush.BrushUvType.UV1)
                {
                    drawUV = hit.textureCoord;
                }
                else
                {
                    drawUV = hit.textureCoord2;
                }
                SetPixel(drawTexture, drawUV, brush);

            }
        }

        //DEBUG
        public void ChangeStyle(string shaderName)
        {
            //从Resources加载shader并替换目标材质的shader
            if (targetDrawMaterial == null)
            {
                return;
            }
            Shader m_BaoMo = Resources.Load<Shader>("Shader/" + shaderName);
            targetDrawMaterial.shader = m_BaoMo;

        }

        //DEBUG
        //将画笔更新到 drawTexture 画板
        private void SetPixel(RenderTexture _texture, Vector2 _uv, Brush _brush)
        {
            if (brush == null)
            {
                return;
            }
            if (brush.brushMatarial == null)
            {
                return;
            }

            // The hit UV goes to the brush material as _UV, widened to a vector with zero z and w.
            _brush.brushMatarial.SetVector("_UV", _uv);
            // The brush material blends onto what is already painted.
            BlitOnto(_texture, _brush.brushMatarial);
        }

        // Blits the texture through the material back onto itself by way of a temporary texture:
        // a blit with the same texture as source and destination is undefined.
        private void BlitOnto(RenderTexture _texture, Material mat)
        {
            // The temporary copy has no depth buffer; only color is carried over.
            RenderTexture temp = RenderTexture.GetTemporary(_texture.width, _texture.height, 0, drawTextureFormat);
            // Graphics.Blit binds the source to the material's _MainTex, so the material reads the
            // current painting while it writes into temp.
            Graphics.Blit(_texture, temp, mat);
            Graphics.Blit(temp, _texture);
            RenderTexture.ReleaseTemporary(temp);
        }


        //DEBUG
        public void SaveDrawTexture()
        {
            if (drawTexture != null)
            {
                SaveRenderTextureToPNG("draw.png", drawTexture);
            }
        }
        public void SaveDrawTexture(string name)
        {
            if (drawTexture != null)
            {
                SaveRenderTextureToPNG(name, drawTexture);
            }
        }

        //DEBUG
        public void SetBrushColor(Color c)
        {
            brush.SetBrushColor(c);

        }
        //DEBUG
        public void SetBrushSize(float size)
        {
            brush.SetBrushSize(size);
        }


        //设置头发颜色
        public void SetHairColor(Color c,bool isthird = false)
        {
            HairInitColor = c;
            InitColorMat.SetColor("_Color", c);

            // With isthird set, ClearTexture replaces the texture with the color. Otherwise
            // InitColorMat is blitted over the existing painting.
            if (isthird)
            {
                ClearTexture(drawTexture, c);
            }
            else
            {
                BlitOnto(drawTexture, InitColorMat);
            }
        }


        //将RenderTexture保存为PNG
        private void SaveRenderTextureToPNG(string textureName, RenderTexture renderTexture)
        {
            Texture2D resultTexture = new Texture2D(renderTexture.width, renderTexture.height);

            //方式1 可用
            RenderTexture.active = renderTexture;

            // ReadPixels copies from the active render texture, which is why it was set just
            // above. Apply uploads the read pixels before saving.
            resultTexture.ReadPixels(new Rect(0, 0, renderTexture.width, renderTexture.height), 0, 0);
            resultTexture.Apply();

            GameUtils.SaveTextureToPersistent(resultTexture, textureName);
        }


        //DEBUG
        public void ClearTexture(RenderTexture rtt, Color color)
        {
            // The active render texture is saved and restored so that drawing here does not
            // redirect later rendering.
            RenderTexture curRT = RenderTexture.active;
            RenderTexture.active = rtt;
            GL.PushMatrix();
            // The pixel matrix puts y = 0 at the top, matching the rectangle drawn below.
            GL.LoadPixelMatrix(0, rtt.width, rtt.width, 0);
            // A new material is made on each call and tinted with the requested color.
            Material mat_o = new Material(Shader.Find("LBShader/CoverDest"));
            mat_o.color = color;
            Graphics.DrawTexture(new Rect(0, 0, rtt.width, rtt.width), Resources.Load<Texture>("Entities/Character/Texture/Clean"), mat_o);
            GL.PopMatrix();
            RenderTexture.active = curRT;
        }




    }
}
