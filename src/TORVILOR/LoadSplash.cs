/*
 * Shows a full-screen launch image over the game and fades it away later. Show creates one
 * persistent object whose own camera draws a screen-filling quad. The quad is textured with the
 * StreamingAssets image that best fits the screen. Hide fades the quad and destroys the object,
 * clearing the static reference at once. As a result, Show can run again while an old splash is
 * still fading.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

namespace TORVILOR
{
    public class LoadSplash : MonoBehaviour
    {
        static string sLastSplashPath;
        static LoadSplash sLastStaticSplash = null;

        GameObject mSplashQuad;

        public static void Show(string splashPath = "")
        {
            if (sLastStaticSplash)
            {
                Debug.LogError("仅能存在一个静态Splash!");
            }
            else
            {
                // Set before AddComponent, because Awake runs inside that call and reads this
                // path.
                sLastSplashPath = splashPath;
                sLastStaticSplash = new GameObject("__StaticSplash__").AddComponent<LoadSplash>();
            }
        }

        public static void Hide()
        {
            if (sLastStaticSplash)
            {
                sLastStaticSplash.Fadeout();
                sLastStaticSplash = null;
            }
            else
            {
                Debug.LogError("需要先调用StaticSplash.Show");
            }

        }

        void Awake()
        {
            DontDestroyOnLoad(this.gameObject);
            transform.position = Vector3.one * 1000;
            var cam = gameObject.AddComponent<Camera>();
            // Clearing only depth, at depth 99, draws this camera after lower-depth cameras and
            // over their image.
            cam.clearFlags = CameraClearFlags.Depth;
            cam.depth = 99;

            Mesh m = new Mesh();
            m.vertices = new Vector3[] {
                new Vector3 (-0.5f, -0.5f, 0), 
                new Vector3 (-0.5f, 0.5f, 0), 
                new Vector3 (0.5f, 0.5f, 0), 
                new Vector3 (0.5f, -0.5f, 0)
            };
            // Two triangles, 0-1-2 and 0-2-3, form a unit square centred on the origin. The UVs
            // map each texture corner to the matching vertex.
            m.triangles = new int[] { 0, 1, 2, 0, 2, 3 };
            m.uv = new Vector2[] {Vector2.zero, new Vector2(0, 1), Vector2.one, new Vector2(1, 0)};

            // The viewport's top-right corner at distance 1, in camera space, gives half the
            // visible width and height there. Doubling gives the full size, so the quad at local z
            // 1 fills the view. With a 60-degree field of view the height is 2 × tan 30° ≈ 1.155.
            Vector3 s = cam.ViewportToWorldPoint(new Vector3(1, 1, 1));   //图片填满屏幕
            s = cam.transform.worldToLocalMatrix.MultiplyPoint(s);
            s *= 2;
            s.z = 1;

            mSplashQuad = new GameObject("__splashQuad");
            mSplashQuad.AddComponent<MeshFilter>().mesh = m;
            mSplashQuad.AddComponent<MeshRenderer>().material = new Material(Shader.Find("LBShader/Color"));
            mSplashQuad.transform.parent = transform;
            mSplashQuad.transform.localRotation = Quaternion.identity;
            mSplashQuad.transform.localPosition = new Vector3(0, 0, 1);

            var splashTex = LoadSplashTexture();
            mSplashQuad.GetComponent<MeshRenderer>().material.mainTexture = splashTex;

            if (splashTex)
            {
                mSplashQuad.transform.localScale = s;
            }
            else
            {
                mSplashQuad.transform.localScale = s;
            }
        }

        class LaunchImage
        {
            public string Name;
            public float Width;
            public float Height;

            public LaunchImage(string name, float w, float h)
            {
                Name = name;
                Width = w;
                Height = h;
            }
        }

        Texture2D LoadSplashTexture()
        {
            int screenW = Screen.width;
            int screenH = Screen.height;

            List<LaunchImage> limgs = new List<LaunchImage>();
            limgs.Add(new LaunchImage("Default", 320, 480));
            limgs.Add(new LaunchImage("Default@2x", 640, 960));
            limgs.Add(new LaunchImage("Default-568h@2x", 640, 1136));
            limgs.Add(new LaunchImage("Default-667h@2x", 750, 1334));
            limgs.Add(new LaunchImage("Default-Landscape", 1024, 768));
            limgs.Add(new LaunchImage("Default-Landscape@2x", 2048, 1536));
            limgs.Add(new LaunchImage("Default-Landscape@3x", 2048, 1152));
            limgs.Add(new LaunchImage("Default-Landscape@4x", 2436, 1125));
            limgs.Add(new LaunchImage("Default-Portrait", 768, 1024));
            limgs.Add(new LaunchImage("Default-Portrait@2x", 1536, 2048));
            limgs.Add(new LaunchImage("Default-Portrait@3x", 1152, 2048));

            // Fallback when no candidate matches; square screens count as portrait.
            string launchImgName = (screenW > screenH) ? "Default-Landscape" : "Default-Portrait";

            List<LaunchImage> matchLimgs = new List<LaunchImage>();

            float ar = (float)screenW / (float)screenH;
            Debug.Log("******: " + ar);
            foreach (var limg in limgs)
            {
                // Keeps candidates whose aspect ratio is within 0.3 of the screen's. For 1920 ×
                // 1080 (1.778), only Default-Landscape@3x (2048 / 1152) passes: the 4:3 images
                // differ by 0.444 and @4x by 0.387.
                if (Mathf.Abs(limg.Width / limg.Height - ar) < 0.3f)
                {
                    matchLimgs.Add(limg);
                    Debug.Log("PPFF passList: " + limg.Name);
                }
            }

            LaunchImage bestMatchLimg = null;

            foreach (var limg in matchLimgs)
            {
                if (bestMatchLimg == null)
                {
                    bestMatchLimg = limg;
                }
                else
                {
                    // Among the survivors, the width closest to the screen width in relative terms
                    // wins. A tie keeps the earlier entry.
                    if (Mathf.Abs(limg.Width / screenW - 1f) < Mathf.Abs(bestMatchLimg.Width / screenW - 1f))
                    {
                        bestMatchLimg = limg;
                    }
                }
            }

            if (bestMatchLimg != null)
            {
                launchImgName = bestMatchLimg.Name;
            }

            Debug.Log("PPFF: " + launchImgName);
            Debug.Log("PPFF Scene: " + screenW + " " + screenH);
            Debug.Log("PPFF aspect: " + ar);

            // LoadImage replaces this 2 × 2 placeholder's size and contents with the decoded PNG.
            Texture2D splashTex = new Texture2D(2, 2, TextureFormat.RGB24, false);
            string splashPath = System.IO.Path.Combine(Application.streamingAssetsPath, sLastSplashPath + "/" + launchImgName + ".png");
            // A URL-style path, as StreamingAssets has on Android, is read with WWW and polled
            // here. After 3 real-time seconds the placeholder is destroyed and null is returned.
            if (splashPath.Contains("://")) {
                var loader = new WWW(splashPath);

                var startLoad = Time.realtimeSinceStartup;
                while (!loader.isDone) {
                    if (Time.realtimeSinceStartup - startLoad > 3) {
                        Destroy(splashTex);
                        return null;
                    }
                }

                splashTex.LoadImage(loader.bytes);
                return splashTex;
            }
            else if (System.IO.File.Exists(splashPath))
            {
                splashTex.LoadImage(System.IO.File.ReadAllBytes(splashPath));
                return splashTex;
            }
            // With no file found, the placeholder is destroyed and the quad keeps an untextured
            // material.
            Destroy(splashTex);
            return null;
        }

        void Fadeout()
        {
            // After a 0.15-second delay, the alpha falls linearly to 0 over 0.3 seconds. The
            // splash texture is then destroyed along with the object.
            Material m = mSplashQuad.GetComponent<MeshRenderer>().material;
            m.DOFade(0, 0.3f).SetDelay(0.15f).SetEase(Ease.Linear).OnComplete(delegate
            {
                if (m.mainTexture)
                {
                    Destroy(m.mainTexture);
                }
                Destroy(this.gameObject);
            });
        }
    }
}
