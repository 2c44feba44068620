/*
 * Static helpers shared by the touch classes. They cover upward searches through a transform's
 * ancestors, physics rays cast from the main camera, copying any Texture into a readable
 * Texture2D, loading an animator controller from Resources, and a destroy call that ignores
 * missing objects.
 */
using UnityEngine.EventSystems;
using UnityEngine;
public class GPFUtils : MonoBehaviour
{

    public static T FindInParents<T>(GameObject go) where T : Component
    {

        if (go == null) return null;
        var comp = go.GetComponentInParent<T>();

        return comp;
    }

    public static T FindInParents<T>(Transform trans) where T : Component
    {
        if (trans == null) return null;
        T comp = trans.GetComponentInParent<T>();

        return comp;
    }
    /// <summary>
    /// The search starts at the parent, not at the object itself. It climbs until a transform's
    /// name matches exactly, and returns null once it passes the root with no match.
    /// </summary>
    public static Transform FindGameObjectByNameInAllParent(GameObject parent, string name)
    {
        if (parent == null)
        {
            return null;
        }
        if (name == null)
        {
            return null;
        }
        Transform currentTran = parent.transform.parent;
        if (currentTran == null)
        {
            return null;
        }
        else if (currentTran.name != name)
        {
            return FindGameObjectByNameInAllParent(currentTran.gameObject, name);
        }
        return currentTran;
    }
    /// <summary>
    /// Uses the same upward walk, but matches the first ancestor that has a component of type T.
    /// </summary>
    public static Transform FindGameObjectByComponentInAllParent<T>(GameObject parent)
    {
        if (parent == null)
        {
            return null;
        }

        Transform currentTran = parent.transform.parent;
        if (currentTran == null)
        {
            return null;
        }
        else if (currentTran.GetComponent<T>() == null)
        {
            return FindGameObjectByComponentInAllParent<T>(currentTran.gameObject);
        }
        return currentTran;
    }
    /// <summary>
    /// Needs a camera tagged MainCamera; the point is in screen pixels and the hit reported is the
    /// nearest one.
    /// </summary>
    public static bool RayHit(Vector3 point, out RaycastHit hit)
    {
        var ray = Camera.main.ScreenPointToRay(point);
        return Physics.Raycast(ray, out hit);
    }

    public static RaycastHit[] RayHits(Vector3 point)
    {
        var ray = Camera.main.ScreenPointToRay(point);
        // RaycastAll does not sort its hits by distance.
        return Physics.RaycastAll(ray);
    }
    public static Texture2D TextureToTexture2D(Texture texture)
    {
        Texture2D texture2D = new Texture2D(texture.width, texture.height, TextureFormat.RGBA32, false);
        RenderTexture currentRT = RenderTexture.active;
        // The texture is first drawn into a temporary render target, because ReadPixels can only
        // read from the active render texture.
        RenderTexture renderTexture = RenderTexture.GetTemporary(texture.width, texture.height, 32);
        Graphics.Blit(texture, renderTexture);

        RenderTexture.active = renderTexture;
        texture2D.ReadPixels(new Rect(0, 0, renderTexture.width, renderTexture.height), 0, 0);
        texture2D.Apply();

        // Restores the previously active render target before releasing the temporary, so other
        // rendering is left as it was.
        RenderTexture.active = currentRT;
        RenderTexture.ReleaseTemporary(renderTexture);
        return texture2D;
    }

    public static void AddAnimatorController(Animator ani, string path)
    {
        // If nothing is found at the path, Load returns null and the animator is left with no
        // controller.
        RuntimeAnimatorController material = (RuntimeAnimatorController)(Resources.Load<RuntimeAnimatorController>(path));
        ani.runtimeAnimatorController = material;
    }
    public static void DestroyObj(GameObject obj)
    {
        // Unity's null check also skips objects that have already been destroyed.
        if(obj)
        {
            GameObject.Destroy(obj);
        }
    }
}
