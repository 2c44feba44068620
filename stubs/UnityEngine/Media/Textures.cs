// Stand-in for UnityEngine's textures, render textures, webcam texture, sprites and sprite atlases: sizes and settings kept, Texture2D encoding a real, blank PNG of its size.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public enum FilterMode
    {
        Point = 0,
        Bilinear = 1,
        Trilinear = 2
    }

    public enum TextureWrapMode
    {
        Repeat = 0,
        Clamp = 1,
        Mirror = 2,
        MirrorOnce = 3
    }

    public enum TextureFormat
    {
        Alpha8 = 1,
        ARGB4444 = 2,
        RGB24 = 3,
        RGBA32 = 4,
        ARGB32 = 5,
        RGB565 = 7
    }

    public enum RenderTextureFormat
    {
        ARGB32 = 0,
        Depth = 1,
        ARGBHalf = 2,
        Shadowmap = 3,
        RGB565 = 4,
        ARGB4444 = 5,
        ARGB1555 = 6,
        Default = 7
    }

    public class Texture : Object
    {
        // A blank placeholder texture (one nobody registered) is this size.
        internal const int PlaceholderSize = 256;

        public virtual int width { get; set; } = PlaceholderSize;
        public virtual int height { get; set; } = PlaceholderSize;

        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
        public TextureWrapMode wrapMode { get; set; } = TextureWrapMode.Repeat;
    }

    public class Texture2D : Texture
    {
        public Texture2D()
        {
        }

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true)
        {
        }

        public Texture2D(int width, int height, TextureFormat format, bool mipChain)
        {
            // format and mipChain are dropped and only the size is kept; Unity's texture keeps its
            // format.
            base.width = width;
            base.height = height;
        }

        public void Apply() { }

        // Nothing is ever drawn, so there are no pixels to read back.
        public void ReadPixels(Rect source, int destX, int destY) { }
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps) { }

        // Takes the size from PNG or JPEG bytes.
        public bool LoadImage(byte[] data)
        {
            int w, h;
            if (!ImageSize.TryRead(data, out w, out h))
            {
                return false;
            }
            // Only the size is taken; Unity also decodes the pixels, but here EncodeToPNG still
            // gives plain white afterwards.
            width = w;
            height = h;
            return true;
        }

        // A real PNG (8-bit RGBA) of the texture's size; nothing is ever drawn, so every pixel is opaque white.
        public byte[] EncodeToPNG()
        {
            int w = width;
            int h = height;
            byte[] raw = new byte[h * (1 + w * 4)];
            for (int o = 0; o < raw.Length; o++)
            {
                raw[o] = o % (1 + w * 4) == 0 ? (byte)0 : (byte)255;
            }
            byte[] compressed;
            using (MemoryStream ms = new MemoryStream())
            {
                using (ZLibStream z = new ZLibStream(ms, CompressionLevel.Optimal, true))
                {
                    z.Write(raw, 0, raw.Length);
                }
                compressed = ms.ToArray();
            }
            using (MemoryStream png = new MemoryStream())
            {
                png.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A }, 0, 8);
                byte[] header = new byte[13];
                ImageSize.PutInt(header, 0, w);
                ImageSize.PutInt(header, 4, h);
                header[8] = 8;
                // Colour type 6 (RGBA) is written for every texture; Unity writes no alpha channel
                // for an RGB24 texture.
                header[9] = 6;
                ImageSize.WriteChunk(png, "IHDR", header);
                ImageSize.WriteChunk(png, "IDAT", compressed);
                ImageSize.WriteChunk(png, "IEND", new byte[0]);
                return png.ToArray();
            }
        }
    }

    // Reads the size of PNG and JPEG data and writes PNG chunks.
    internal static class ImageSize
    {
        static uint[] crcTable;

        internal static bool TryRead(byte[] d, out int width, out int height)
        {
            width = 0;
            height = 0;
            if (d == null)
            {
                return false;
            }
            if (d.Length >= 24 && d[0] == 0x89 && d[1] == 0x50 && d[2] == 0x4E && d[3] == 0x47)
            {
                width = (d[16] << 24) | (d[17] << 16) | (d[18] << 8) | d[19];
                height = (d[20] << 24) | (d[21] << 16) | (d[22] << 8) | d[23];
                return width > 0 && height > 0;
            }
            if (d.Length >= 4 && d[0] == 0xFF && d[1] == 0xD8)
            {
                int i = 2;
                while (i + 9 < d.Length)
                {
                    if (d[i] != 0xFF)
                    {
                        i++;
                        continue;
                    }
                    byte marker = d[i + 1];
                    if (marker == 0xFF || marker == 0x01 || (marker >= 0xD0 && marker <= 0xD7))
                    {
                        i += marker == 0xFF ? 1 : 2;
                        continue;
                    }
                    int length = (d[i + 2] << 8) | d[i + 3];
                    if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
                    {
                        height = (d[i + 5] << 8) | d[i + 6];
                        width = (d[i + 7] << 8) | d[i + 8];
                        return width > 0 && height > 0;
                    }
                    i += 2 + length;
                }
            }
            return false;
        }

        internal static void PutInt(byte[] b, int at, int v)
        {
            b[at] = (byte)(v >> 24);
            b[at + 1] = (byte)(v >> 16);
            b[at + 2] = (byte)(v >> 8);
            b[at + 3] = (byte)v;
        }

        internal static void WriteChunk(Stream s, string type, byte[] data)
        {
            byte[] len = new byte[4];
            PutInt(len, 0, data.Length);
            s.Write(len, 0, 4);
            byte[] body = new byte[4 + data.Length];
            for (int i = 0; i < 4; i++)
            {
                body[i] = (byte)type[i];
            }
            Array.Copy(data, 0, body, 4, data.Length);
            s.Write(body, 0, body.Length);
            byte[] crc = new byte[4];
            PutInt(crc, 0, (int)Crc(body));
            s.Write(crc, 0, 4);
        }

        static uint Crc(byte[] data)
        {
            if (crcTable == null)
            {
                uint[] table = new uint[256];
                for (uint n = 0; n < 256; n++)
                {
                    uint c = n;
                    for (int k = 0; k < 8; k++)
                    {
                        c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
                    }
                    table[n] = c;
                }
                crcTable = table;
            }
            uint crc = 0xFFFFFFFFu;
            foreach (byte b in data)
            {
                crc = crcTable[(crc ^ b) & 0xFF] ^ (crc >> 8);
            }
            return crc ^ 0xFFFFFFFFu;
        }
    }

    public class RenderTexture : Texture
    {
        public RenderTexture()
        {
        }

        public RenderTexture(int width, int height, int depth) : this(width, height, depth, RenderTextureFormat.Default)
        {
        }

        public RenderTexture(int width, int height, int depth, RenderTextureFormat format)
        {
            base.width = width;
            base.height = height;
        }

        // Gamma colour space: render textures are not sRGB.
        public bool sRGB { get { return false; } }

        public static RenderTexture active { get; set; }

        public bool Create()
        {
            return true;
        }

        public void Release()
        {
        }

        public static RenderTexture GetTemporary(int width, int height, int depthBuffer)
        {
            return GetTemporary(width, height, depthBuffer, RenderTextureFormat.Default);
        }

        public static RenderTexture GetTemporary(int width, int height, int depthBuffer, RenderTextureFormat format)
        {
            // Each call makes a new texture and ReleaseTemporary does nothing, whereas Unity pools
            // temporaries and reuses one with matching settings.
            RenderTexture rt = new RenderTexture(width, height, depthBuffer, format);
            rt.name = "TempBuffer";
            return rt;
        }

        public static void ReleaseTemporary(RenderTexture temp)
        {
        }
    }

    public struct WebCamDevice
    {
        internal string mName;
        internal bool mFrontFacing;

        public string name { get { return mName; } }
        public bool isFrontFacing { get { return mFrontFacing; } }
    }

    // The machine has no camera: no devices, and a texture that only keeps its state.
    public class WebCamTexture : Texture
    {
        public WebCamTexture()
        {
        }

        /// <summary>
        /// The arguments are not kept; Unity exposes them as deviceName and the requested width,
        /// height and FPS.
        /// </summary>
        public WebCamTexture(string deviceName, int requestedWidth, int requestedHeight, int requestedFPS)
        {
        }

        public static WebCamDevice[] devices
        {
            get { return new WebCamDevice[0]; }
        }

        public bool isPlaying { get; private set; }
        public int videoRotationAngle { get { return 0; } }

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class Sprite : Object
    {
        public Sprite()
        {
            rect = new Rect(0f, 0f, 100f, 100f);
        }

        public Rect rect { get; internal set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            // texture and pivot are dropped; Unity's sprite keeps them as its texture and pivot.
            Sprite sprite = new Sprite();
            sprite.rect = rect;
            return sprite;
        }
    }
}

namespace UnityEngine.U2D
{
    public class SpriteAtlas : Object
    {
        Dictionary<string, Sprite> mSprites = new Dictionary<string, Sprite>();

        public SpriteAtlas()
        {
        }

        // Every name gives a blank sprite named so, the same one each time.
        public Sprite GetSprite(string name)
        {
            if (name == null)
            {
                return null;
            }
            Sprite sprite;
            // Unity's GetSprite returns a new clone on each call and null for a name the atlas
            // lacks.
            if (!mSprites.TryGetValue(name, out sprite) || sprite == null)
            {
                sprite = new Sprite();
                sprite.name = name;
                mSprites[name] = sprite;
            }
            return sprite;
        }
    }
}
