// Stand-in for UnityEngine's Camera and RectTransformUtility: real perspective and orthographic projection from the camera transform and the screen size.
using System;

namespace UnityEngine
{
    public enum CameraClearFlags
    {
        Skybox = 1,
        Color = 2,
        SolidColor = 2,
        Depth = 3,
        Nothing = 4
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public bool orthographic;
        public float orthographicSize = 5f;
        public float nearClipPlane = 0.3f;
        public float depth;
        public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
        public RenderTexture targetTexture;

        // The first enabled camera on an active object tagged "MainCamera".
        public static Camera main
        {
            get
            {
                foreach (Camera camera in Object.FindObjectsOfType<Camera>())
                {
                    if (camera.enabled && camera.gameObject.tag == "MainCamera")
                    {
                        return camera;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// The full screen or target texture width is used. Unity scales it by the camera's
        /// viewport rect, which this stub has no field for.
        /// </summary>
        public int pixelWidth
        {
            get
            {
                if (targetTexture != null && targetTexture.width > 0)
                {
                    return targetTexture.width;
                }
                return Screen.width;
            }
        }

        public int pixelHeight
        {
            get
            {
                if (targetTexture != null && targetTexture.height > 0)
                {
                    return targetTexture.height;
                }
                return Screen.height;
            }
        }

        /// <summary>
        /// Read-only here, so it always follows the pixel size, whereas Unity lets scripts set a
        /// custom aspect.
        /// </summary>
        public float aspect
        {
            get { return pixelHeight > 0 ? (float)pixelWidth / pixelHeight : 1f; }
        }

        // Half the view's height and width at distance 1 (perspective) or in world units (orthographic).
        private void HalfExtents(out float halfW, out float halfH)
        {
            if (orthographic)
            {
                halfH = orthographicSize;
            }
            else
            {
                halfH = (float)Math.Tan(fieldOfView * Math.PI / 360.0);
            }
            halfW = halfH * aspect;
        }

        // Screen x, y in pixels; z is the distance in front of the camera in world units.
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = WorldToViewportPoint(position);
            return new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z);
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Transform t = transform;
            Vector3 local = Quaternion.Inverse(t.rotation) * (position - t.position);
            float halfW, halfH;
            HalfExtents(out halfW, out halfH);
            float x = local.x, y = local.y;
            if (!orthographic)
            {
                if (Math.Abs(local.z) < 1e-7f)
                {
                    return new Vector3(0.5f, 0.5f, local.z);
                }
                x /= local.z;
                y /= local.z;
            }
            return new Vector3(x / halfW * 0.5f + 0.5f, y / halfH * 0.5f + 0.5f, local.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float w = pixelWidth, h = pixelHeight;
            return ViewportToWorldPoint(new Vector3(w > 0 ? position.x / w : 0.5f, h > 0 ? position.y / h : 0.5f, position.z));
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            Transform t = transform;
            float halfW, halfH;
            HalfExtents(out halfW, out halfH);
            float x = (position.x * 2f - 1f) * halfW;
            float y = (position.y * 2f - 1f) * halfH;
            if (!orthographic)
            {
                x *= position.z;
                y *= position.z;
            }
            return t.position + t.rotation * new Vector3(x, y, position.z);
        }

        // Starts on the near plane; perspective rays leave from the eye, orthographic ones run along forward.
        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 onNear = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
            if (orthographic)
            {
                return new Ray(onNear, transform.rotation * Vector3.forward);
            }
            return new Ray(onNear, onNear - transform.position);
        }
    }

    public static class RectTransformUtility
    {
        // A null camera means a screen-space overlay canvas: screen pixels are world units.
        private static Ray ScreenRay(Camera cam, Vector2 screenPos)
        {
            if (cam != null)
            {
                return cam.ScreenPointToRay(new Vector3(screenPos.x, screenPos.y, 0f));
            }
            return new Ray(new Vector3(screenPos.x, screenPos.y, -1000f), Vector3.forward);
        }

        public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
        {
            worldPoint = Vector3.zero;
            Ray ray = ScreenRay(cam, screenPoint);
            Plane plane = new Plane(rect.rotation * Vector3.back, rect.position);
            float enter;
            if (!plane.Raycast(ray, out enter))
            {
                return false;
            }
            worldPoint = ray.GetPoint(enter);
            return true;
        }

        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = Vector2.zero;
            Vector3 world;
            if (!ScreenPointToWorldPointInRectangle(rect, screenPoint, cam, out world))
            {
                return false;
            }
            localPoint = rect.InverseTransformPoint(world);
            return true;
        }

        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint)
        {
            if (cam == null)
            {
                return new Vector2(worldPoint.x, worldPoint.y);
            }
            return cam.WorldToScreenPoint(worldPoint);
        }
    }
}
