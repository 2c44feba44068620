/*
 * Lets the player paint onto this object's mesh and measures how much of it has been covered.
 * Awake takes the renderer's material, loads the transparent texture and brush, creates the
 * RenderTexture painted into, and builds a grid of coverage flags; Start clears it. DrawPoint
 * casts a ray, maps the hit UV to pixels, stamps the brush into the RenderTexture and marks the
 * tile hit. IsFinishDraw compares the covered tile ratio to a threshold. SaveResultToTexture
 * composites the material's textures into a caller-supplied Texture2D.
 */
using UnityEngine;
namespace TORVILOR
{
	/// <summary>
	/// RaycastHit.textureCoord is filled only for hits on a non-convex MeshCollider, so painting
	/// depends on this component.
	/// </summary>
	[RequireComponent(typeof(MeshCollider))]
	public class XMCanvas : MonoBehaviour
	{
		protected RenderTexture mRenderTexture = null;
		protected Texture mNoneTexture = null;
		protected Material mPaintMat = null;
		
		public Material CanvasMaterial {
			get
			{
				return mCanvasMaterial;
			}
			set
			{
				mCanvasMaterial = value;
				// Every material assigned here shows the painted RenderTexture through _DrawTex.
				mCanvasMaterial.SetTexture ("_DrawTex", mRenderTexture);
				mCanvasMaterial.SetFloat ("_BeginDraw", 1.0f);
			}
		}
		protected Vector2 mTileLocationSize = new Vector2(0, 0);
		protected int mFillNumU = 0;
		protected int mFillNumV = 0;
		/// <summary>
		/// One flag per tile, stored row by row. mCurFillCount counts how many flags are set.
		/// </summary>
		protected bool[] mFillSign = null;
		protected int mCurFillCount = 0;
		public Texture PaintBrush = null;
		public int TextureWith = 256;
		public int TextureHeigth = 256;
		/// <summary>
		/// Side length of a coverage tile in pixels.
		/// </summary>
		public int FillTileSpace = 50; // 分多少格子比较上色
		/// <summary>
		/// Covered tile ratio, from 0 to 1, that IsFinishDraw needs.
		/// </summary>
		public float FillRate = 1.0f; // 通关比例
		public string PaintShader = "LBShader/Draw Texture";
		public Color ClearColor = new Color (0, 0, 0, 0);
		protected Material mCanvasMaterial = null;
		void Awake()
		{
			// The material is set before CreateBoard, so its setter binds a null texture.
			// CreateBoard then binds the real RenderTexture because mCanvasMaterial is already
			// set.
			SetDefaultCanvasMaterial();
			CreateNoneTexture ();
			CreateBoard(); // create the rendertexture
			CreateFilledSign();
			SetPaintBrushShader (PaintShader);
		}
		void Start()
		{
			Clear();
		}

		void OnDestroy()
		{
			// Frees the RenderTexture's GPU memory before destroying the object.
			mRenderTexture.Release();
			GameObject.Destroy(mRenderTexture);
			mNoneTexture = null;
			mRenderTexture = null;
		}
		// 新建填充格子
		protected void CreateFilledSign()
		{
			// Integer division drops the remainder. Example: 256 / 50 = 5, giving a 5x5 grid of 25
			// tiles, each 0.2 wide in UV space.
			mFillNumU = TextureWith / FillTileSpace;
			mFillNumV = TextureHeigth / FillTileSpace;
			mFillSign = new bool[mFillNumU * mFillNumV];
			for (int i = 0; i < mFillSign.Length; i++) 
			{
				mFillSign [i] = false;
			}
			mTileLocationSize = new Vector2 (1.0f/mFillNumU, 1.0f/mFillNumV);
		}
		// 新建透明贴图
		protected void CreateNoneTexture()
		{
			mNoneTexture = Resources.Load<Texture>("Textures/none_texture");
			if (PaintBrush == null) {
				PaintBrush = Resources.Load<Texture> ("Effect/Texture/Brush");
			}
		}
		// 创建画板
		protected void CreateBoard()
		{
			// create the texture to paint on
			mRenderTexture = new RenderTexture(TextureWith, TextureHeigth, 16, RenderTextureFormat.ARGB32);
			mRenderTexture.Create ();
			if (mCanvasMaterial != null) {
				mCanvasMaterial.SetTexture ("_DrawTex", mRenderTexture);
				mCanvasMaterial.SetFloat ("_BeginDraw", 1.0f);
			}
		}

		public void ClearTexture(RenderTexture rtt, Color color)
		{
			RenderTexture current = RenderTexture.active;
			RenderTexture.active = rtt;
			GL.PushMatrix ();
			// The pixel matrix puts the origin at the top-left, with y growing downward.
			GL.LoadPixelMatrix (0, rtt.width, rtt.width, 0);
			Material mat = new Material (Shader.Find("LBShader/CoverDest"));
			mat.color = color;
			// Covers the whole target with the transparent texture, tinted with the given colour
			// by the CoverDest material.
			Graphics.DrawTexture(new Rect(0, 0, rtt.width, rtt.width), mNoneTexture, mat);
			GL.PopMatrix ();
			RenderTexture.active = current;		
		}
		// pos in pixel
		protected void RenderToTexture(RenderTexture dest, Texture src, Vector2 posInPixel, Color color, Vector2 scale)
		{
			//计算笔刷贴图大小像素
			Vector2 scaleInPixel;
			// The brush's pixel size is its texture size times scale. For example, a 64-pixel
			// brush at scale 0.5 covers 32 pixels.
			scaleInPixel.x = scale.x * src.width;
			scaleInPixel.y = scale.y * src.height;

			RenderTexture current = RenderTexture.active;
			mPaintMat.color = Color.white;
			RenderTexture.active = dest;
			GL.PushMatrix();
			GL.LoadPixelMatrix(0, dest.width, dest.height, 0);
			// The brush rectangle is centred on posInPixel. The earlier active render target is
			// restored afterwards.
			Graphics.DrawTexture(new Rect(posInPixel.x - scaleInPixel.x/2, posInPixel.y - scaleInPixel.y/2, scaleInPixel.x, scaleInPixel.y), src, mPaintMat);

			GL.PopMatrix();
			RenderTexture.active = current;
		}

		public void SetDefaultCanvasMaterial()
		{
			CanvasMaterial = GetComponent<Renderer> ().material;
		}
		public void SetPaintBrushShader(string name)
		{
			mPaintMat = new Material (Shader.Find(name));
		}
		public bool DrawPoint(Vector3 worldPos, Color color, Vector2 scale)
		{
			// The ray runs from the main camera through worldPos.
			Ray ray = new Ray (Camera.main.transform.position, (worldPos - Camera.main.transform.position).normalized);
			return DrawPoint (ray, color, scale);
		}

		public bool DrawPoint(Vector3 worldPos, Color color, Vector2 scale, Camera cam)
		{
			Ray ray = new Ray (cam.transform.position, (worldPos - cam.transform.position).normalized);
			return DrawPoint (ray, color, scale);
		}
		// 画点笔刷上色
		public bool DrawPoint(Ray ray, Color color, Vector2 scale)
		{
			RaycastHit[] rCastHit;
            bool isDraw = false;
			rCastHit = Physics.RaycastAll (ray);
			for (int i = 0; i < rCastHit.Length; i++) {
				var meshCollider    = rCastHit [i].collider as MeshCollider;
				// Only hits on this object's own non-convex collider count. Each such hit paints,
				// and the method returns true if any did.
				if (meshCollider != null && meshCollider.gameObject == gameObject && !meshCollider.convex)
                {
                    isDraw = true;
					Vector2 paintPos = rCastHit [i].textureCoord;
					// V is flipped because the pixel matrix has y pointing down. Example: UV (0.5,
					// 0.25) on 256x256 becomes pixel (128, 192).
					RenderToTexture (mRenderTexture, PaintBrush, new Vector2 (paintPos.x * TextureWith, (1.0f - paintPos.y) * TextureHeigth), color, scale);
					int tagIdX = (int)(paintPos.x / mTileLocationSize.x);
					int tagIdY = (int)(paintPos.y / mTileLocationSize.y);
					// Example with 5x5 tiles: UV (0.45, 0.7) gives tile column 2 and row 3, so the
					// index is 3*5 + 2 = 17. The count rises only the first time a tile is hit.
					int tagId = tagIdY * mFillNumU + tagIdX;
					if (!mFillSign [tagId]) {
						mFillSign [tagId] = true;
						mCurFillCount++;
					}

					Debug.DrawLine (ray.origin, rCastHit [i].point, Color.red, 1.0f);
				}
			}
            return isDraw;
		}

		public bool IsFinishDraw()
		{
			Debug.Log ("Draw Rate:" + (float)mCurFillCount/(float)(mFillSign.Length));
			// Example: 20 of 25 tiles is 0.8, which fails the default FillRate of 1.0.
			return ((float)mCurFillCount/(float)(mFillSign.Length) >= FillRate);
		}

		public bool IsFinishDraw(float passingRate)
		{
			Debug.Log ("Draw Rate:" + (float)mCurFillCount/(float)(mFillSign.Length));
			return ((float)mCurFillCount/(float)(mFillSign.Length) >= passingRate);
		}
			
		public void BlendToTarget()
		{
			if (mCanvasMaterial != null) {
				// Sets a shader flag that the canvas material's shader reads. No texture is
				// changed here.
				mCanvasMaterial.SetFloat ("_IsBlendToTarget", 1.0f);
			}
		}

		public void Clear()
		{
			// A Unity object tests false once destroyed, so Clear after OnDestroy skips the
			// texture.
			if (mRenderTexture) {
				ClearTexture(mRenderTexture, ClearColor);
			}
			if (mFillSign != null) {
				for (int i = 0; i < mFillSign.Length; i++) {
					mFillSign [i] = false;
				}
			}
			mCurFillCount = 0;
		}

		/// <summary>
		/// Wipes the paint only. Coverage flags and the count are kept.
		/// </summary>
		public void ClearDrawRender()
		{
			if (mRenderTexture) {
				ClearTexture(mRenderTexture, ClearColor);
			}
		}

		public void SetTargetTexture(string path)
		{
			if (mCanvasMaterial != null) {

				// The texture is loaded from Resources by path.
				mCanvasMaterial.SetTexture ("_TargetTex", Resources.Load<Texture>(path));
			}
		}

		public void SetOriginTexture(string path)
		{
			if (mCanvasMaterial != null) {
				mCanvasMaterial.SetTexture ("_MainTex", Resources.Load<Texture>(path));
			}
		}

		public void SaveResultToTexture(ref Texture2D savedTexture)
		{
			Material mat = new Material (Shader.Find("Custom/CanvasCleanEffectSave"));
			mat.SetTexture ("_MainTex", mCanvasMaterial.GetTexture("_MainTex"));
			mat.SetTexture ("_TargetTex", mCanvasMaterial.GetTexture("_TargetTex"));
			mat.SetTexture ("_DrawTex", mCanvasMaterial.GetTexture("_DrawTex"));
			mat.SetFloat ("_BeginDraw", 1.0f);
			Texture mainTexture = mCanvasMaterial.GetTexture ("_MainTex");
			RenderTexture current = RenderTexture.active;
			// The temporary target matches the size of _MainTex.
			RenderTexture rtt = new RenderTexture(mainTexture.width, mainTexture.height, 0, RenderTextureFormat.ARGB32);
			rtt.Create ();
			RenderTexture.active = rtt;
			GL.PushMatrix();
			GL.LoadPixelMatrix(0, rtt.width, rtt.height, 0);
			Graphics.DrawTexture(new Rect(0, 0, mainTexture.width, mainTexture.height), mainTexture, mat);
			GL.PopMatrix();
			Texture2D drawTexture = savedTexture;
			// ReadPixels copies from the active render target, so it must come before the earlier
			// target is restored. savedTexture must already exist and be at least the target's
			// size.
			drawTexture.ReadPixels (new Rect (0, 0, rtt.width, rtt.height), 0, 0);
			drawTexture.Apply ();
			RenderTexture.active = current;
			// The temporary target and material are freed after each save.
			rtt.Release ();
			GameObject.Destroy (rtt);
			GameObject.Destroy (mat);
		}
	}
}
