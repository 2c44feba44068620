// The maker's UGUI helpers: the UI root (set with SetUI, else the object named "UI Root"), its components and its camera.
using UnityEngine;

public static class UGUITools
{
    static GameObject sUIRoot;

    // Makes root the UI root and puts it and everything under it on the "UI" layer.
    public static void SetUI(GameObject root)
    {
        sUIRoot = root;
        if (root != null)
        {
            SetLayer(root.transform, LayerMask.NameToLayer("UI"));
        }
    }

    static void SetLayer(Transform t, int layer)
    {
        t.gameObject.layer = layer;
        for (int i = 0; i < t.childCount; i++)
        {
            SetLayer(t.GetChild(i), layer);
        }
    }

    static GameObject UIRoot()
    {
        if (sUIRoot == null)
        {
            sUIRoot = GameObject.Find("UI Root");
        }
        return sUIRoot;
    }

    public static T GetUIRootSrc<T>()
    {
        GameObject root = UIRoot();
        return root != null ? root.GetComponent<T>() : default(T);
    }

    // The camera on or under the UI root.
    public static Camera UICamera()
    {
        GameObject root = UIRoot();
        return root != null ? root.GetComponentInChildren<Camera>() : null;
    }
}
