// Stand-in for UnityEngine's renderers, Material, Shader, Mesh, MeshFilter, Canvas, CanvasGroup, GL and Graphics: they keep the values set on them and draw nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        // Never changed in place, so a copy made by Instantiate does not share slots with its original.
        Material[] mShared = new Material[0];

        public bool enabled { get; set; } = true;
        public int sortingOrder { get; set; }

        public int sortingLayerID { get; set; }

        public string sortingLayerName
        {
            get { return SortingLayers.NameOf(sortingLayerID); }
            set { sortingLayerID = SortingLayers.IdOf(value); }
        }

        // A renderer nobody gave a material has one blank material, as the scene's art would.
        Material[] Slots()
        {
            if (mShared.Length == 0)
            {
                Material blank = new Material((Shader)null);
                blank.name = "Default-Material";
                mShared = new Material[] { blank };
            }
            return mShared;
        }

        public Material sharedMaterial
        {
            get { return Slots()[0]; }
            set
            {
                Material[] slots = (Material[])Slots().Clone();
                slots[0] = value;
                mShared = slots;
            }
        }

        public Material[] sharedMaterials
        {
            get { return (Material[])Slots().Clone(); }
            set { mShared = value == null ? new Material[0] : (Material[])value.Clone(); }
        }

        // Reading material(s) gives this renderer its own copies the first time, as Unity does.
        public Material material
        {
            get
            {
                Material[] slots = Slots();
                if (slots[0] != null && slots[0].owner != this)
                {
                    slots = (Material[])slots.Clone();
                    slots[0] = slots[0].InstanceFor(this);
                    mShared = slots;
                }
                return slots[0];
            }
            set { sharedMaterial = value; }
        }

        public Material[] materials
        {
            get
            {
                Material[] slots = (Material[])Slots().Clone();
                for (int i = 0; i < slots.Length; i++)
                {
                    if (slots[i] != null && slots[i].owner != this)
                    {
                        slots[i] = slots[i].InstanceFor(this);
                    }
                }
                mShared = slots;
                return (Material[])slots.Clone();
            }
            set { sharedMaterials = value; }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh { get; set; }
        public Transform[] bones { get; set; }
        public Transform rootBone { get; set; }

        // Copies the mesh as posed; without a pose to apply, that is the shared mesh itself.
        public void BakeMesh(Mesh mesh)
        {
            if (mesh != null && sharedMesh != null)
            {
                mesh.CopyFrom(sharedMesh);
            }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = new Color(1f, 1f, 1f, 1f);
    }

    public class Shader : Object
    {
        static readonly Dictionary<string, Shader> found = new Dictionary<string, Shader>();

        public Shader()
        {
        }

        // Every name is found: the same shader object for the same name.
        public static Shader Find(string name)
        {
            Shader shader;
            if (name == null)
            {
                return null;
            }
            // Unity's Shader.Find returns null for a name no shader has; this stub creates and
            // caches a shader for any non-null name.
            if (!found.TryGetValue(name, out shader) || shader == null)
            {
                shader = new Shader();
                shader.name = name;
                found[name] = shader;
            }
            return shader;
        }
    }

    public class Material : Object
    {
        internal Renderer owner;
        Dictionary<string, object> mProps = new Dictionary<string, object>();

        public Shader shader { get; set; }
        public int renderQueue { get; set; } = 2000;

        public Material()
        {
        }

        public Material(Shader shader)
        {
            this.shader = shader;
        }

        public Material(Material source)
        {
            if (source != null)
            {
                shader = source.shader;
                renderQueue = source.renderQueue;
                mProps = new Dictionary<string, object>(source.mProps);
                name = source.name;
            }
        }

        internal Material InstanceFor(Renderer renderer)
        {
            Material copy = new Material(this);
            copy.name = name + " (Instance)";
            copy.owner = renderer;
            return copy;
        }

        public Color color
        {
            get { return GetColor("_Color"); }
            set { SetColor("_Color", value); }
        }

        public Texture mainTexture
        {
            get { return GetTexture("_MainTex"); }
            set { SetTexture("_MainTex", value); }
        }

        public bool HasProperty(string name)
        {
            // True only for names set through this material; Unity asks the shader instead, so a
            // property the shader declares counts before anything is set.
            return name != null && mProps.ContainsKey(name);
        }

        T Get<T>(string name, T fallback)
        {
            object value;
            if (name != null && mProps.TryGetValue(name, out value) && value is T)
            {
                return (T)value;
            }
            return fallback;
        }

        void Set(string name, object value)
        {
            if (name != null)
            {
                mProps[name] = value;
            }
        }

        public void SetTexture(string name, Texture value) { Set(name, value); }
        public Texture GetTexture(string name) { return Get<Texture>(name, null); }
        public void SetFloat(string name, float value) { Set(name, value); }
        public float GetFloat(string name) { return Get<float>(name, 0f); }
        public void SetVector(string name, Vector4 value) { Set(name, value); }
        public void SetColor(string name, Color value) { Set(name, value); }

        // An unset main colour reads white, as a new material's does.
        public Color GetColor(string name)
        {
            return Get<Color>(name, name == "_Color" ? new Color(1f, 1f, 1f, 1f) : new Color(0f, 0f, 0f, 0f));
        }
    }

    public class Mesh : Object
    {
        internal Vector3[] mVertices = new Vector3[0];
        int[] mTriangles = new int[0];
        Vector2[] mUv = new Vector2[0];

        public Mesh()
        {
        }

        public Vector3[] vertices
        {
            get { return (Vector3[])mVertices.Clone(); }
            set
            {
                mVertices = value == null ? new Vector3[0] : (Vector3[])value.Clone();
                RecalculateBounds();
            }
        }

        public int[] triangles
        {
            get { return (int[])mTriangles.Clone(); }
            // Any indices are taken here; Unity refuses triangles that point past the vertex array
            // and logs an error.
            set { mTriangles = value == null ? new int[0] : (int[])value.Clone(); }
        }

        public Vector2[] uv
        {
            get { return (Vector2[])mUv.Clone(); }
            // Any length is taken here; Unity rejects a uv array whose length differs from the
            // vertex count.
            set { mUv = value == null ? new Vector2[0] : (Vector2[])value.Clone(); }
        }

        public Bounds bounds { get; set; }

        public void RecalculateBounds()
        {
            if (mVertices.Length == 0)
            {
                bounds = new Bounds(Vector3.zero, Vector3.zero);
                return;
            }
            Vector3 min = mVertices[0];
            Vector3 max = mVertices[0];
            foreach (Vector3 v in mVertices)
            {
                min = new Vector3(Math.Min(min.x, v.x), Math.Min(min.y, v.y), Math.Min(min.z, v.z));
                max = new Vector3(Math.Max(max.x, v.x), Math.Max(max.y, v.y), Math.Max(max.z, v.z));
            }
            bounds = new Bounds((min + max) * 0.5f, max - min);
        }

        internal void CopyFrom(Mesh source)
        {
            mVertices = (Vector3[])source.mVertices.Clone();
            mTriangles = (int[])source.mTriangles.Clone();
            mUv = (Vector2[])source.mUv.Clone();
            bounds = source.bounds;
        }
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh { get; set; }

        // A filter without a mesh is given an empty one when asked, as Unity does.
        public Mesh mesh
        {
            get
            {
                if (sharedMesh == null)
                {
                    sharedMesh = new Mesh();
                }
                // Returns the shared mesh itself, so edits reach every filter that shares it;
                // Unity's getter gives this filter its own copy the first time, as
                // Renderer.material does here.
                return sharedMesh;
            }
            set { sharedMesh = value; }
        }
    }

    public class Canvas : Behaviour
    {
        public int sortingOrder { get; set; }
        public bool overrideSorting { get; set; }
        public float referencePixelsPerUnit { get; set; } = 100f;
        public float scaleFactor { get; set; } = 1f;
        public Camera worldCamera { get; set; }

        public int sortingLayerID { get; set; }

        public string sortingLayerName
        {
            get { return SortingLayers.NameOf(sortingLayerID); }
            set { sortingLayerID = SortingLayers.IdOf(value); }
        }
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
        public bool blocksRaycasts { get; set; } = true;
    }

    public static class GL
    {
        public static void PushMatrix() { }
        public static void PopMatrix() { }
        public static void LoadPixelMatrix(float left, float right, float bottom, float top) { }
    }

    public static class Graphics
    {
        public static void DrawTexture(Rect screenRect, Texture texture, Material mat) { }

        // Draws nothing; like Unity, leaves the destination as the active render target.
        public static void Blit(Texture source, RenderTexture dest)
        {
            RenderTexture.active = dest;
        }

        public static void Blit(Texture source, RenderTexture dest, Material mat)
        {
            RenderTexture.active = dest;
        }
    }
}
