// Stand-in for UnityEngine.UI's graphics (Graphic, Image, RawImage, Text, Mask) and GraphicRaycaster: values kept, raycasts computed from the rect transforms.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        public virtual Color color { get; set; } = Color.white;
        public virtual bool raycastTarget { get; set; } = true;

        public RectTransform rectTransform
        {
            get { return transform as RectTransform; }
        }

        // Sizes the rect to the content's own pixel size; nothing to size for a plain graphic.
        public virtual void SetNativeSize()
        {
        }

        // Whether a pointer at sp hits this graphic: inside its rect, and no CanvasGroup above it
        // blocks raycasts.
        public virtual bool Raycast(Vector2 sp, Camera eventCamera)
        {
            if (!ContainsScreenPoint(rectTransform, sp, eventCamera))
            {
                return false;
            }
            for (Transform t = transform; t != null; t = t.parent)
            {
                CanvasGroup group = t.GetComponent<CanvasGroup>();
                if (group != null && !group.blocksRaycasts)
                {
                    return false;
                }
            }
            return true;
        }

        internal static bool ContainsScreenPoint(RectTransform rt, Vector2 sp, Camera cam)
        {
            if (rt == null)
            {
                return false;
            }
            Vector2 local;
            if (!RectTransformUtility.ScreenPointToLocalPointInRectangle(rt, sp, cam, out local))
            {
                return false;
            }
            Rect r = rt.rect;
            return local.x >= r.x && local.x <= r.x + r.width && local.y >= r.y && local.y <= r.y + r.height;
        }

        protected void SetSize(float width, float height)
        {
            RectTransform rt = rectTransform;
            if (rt == null)
            {
                return;
            }
            rt.anchorMax = rt.anchorMin;
            rt.sizeDelta = new Vector2(width, height);
        }
    }

    public abstract class MaskableGraphic : Graphic
    {
    }

    public class Image : MaskableGraphic
    {
        public enum Type
        {
            Simple,
            Sliced,
            Tiled,
            Filled
        }

        private float m_FillAmount = 1f;

        public Sprite sprite { get; set; }

        public Type type { get; set; } = Type.Simple;

        public float fillAmount
        {
            get { return m_FillAmount; }
            set { m_FillAmount = Mathf.Clamp01(value); }
        }

        public override void SetNativeSize()
        {
            if (sprite != null)
            {
                Rect r = sprite.rect;
                SetSize(r.width, r.height);
            }
        }
    }

    public class RawImage : MaskableGraphic
    {
        public Texture texture { get; set; }

        public Rect uvRect { get; set; } = new Rect(0f, 0f, 1f, 1f);

        public override void SetNativeSize()
        {
            if (texture != null)
            {
                Rect uv = uvRect;
                SetSize((float)Math.Round(texture.width * uv.width), (float)Math.Round(texture.height * uv.height));
            }
        }
    }

    public class Text : MaskableGraphic
    {
        private string m_Text = string.Empty;

        public virtual string text
        {
            get { return m_Text; }
            set { m_Text = value ?? string.Empty; }
        }
    }

    // Clips its children when drawn; nothing is drawn here.
    public class Mask : UIBehaviour
    {
    }

    // Finds the graphics of its canvas under a screen point, topmost first.
    public class GraphicRaycaster : BaseRaycaster
    {
        private Canvas canvas
        {
            get
            {
                Canvas c = GetComponent<Canvas>();
                return c != null ? c : GetComponentInParent<Canvas>();
            }
        }

        // Null for an overlay canvas, whose screen and world coordinates coincide.
        public override Camera eventCamera
        {
            get
            {
                Canvas c = canvas;
                return c == null ? null : c.worldCamera;
            }
        }

        public override void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList)
        {
            Canvas c = canvas;
            if (c == null)
            {
                return;
            }
            Camera cam = eventCamera;
            // Children are drawn in hierarchy order, so the last one is on top.
            Graphic[] graphics = c.GetComponentsInChildren<Graphic>();
            for (int i = graphics.Length - 1; i >= 0; i--)
            {
                Graphic g = graphics[i];
                if (!g.raycastTarget || !g.IsActive() || g.GetComponentInParent<Canvas>() != c)
                {
                    continue;
                }
                if (!g.Raycast(eventData.position, cam))
                {
                    continue;
                }
                resultAppendList.Add(new RaycastResult { gameObject = g.gameObject, module = this });
            }
        }
    }
}
