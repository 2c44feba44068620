/*
 * On wake, unloads unreferenced assets and forces a full garbage collection.
 */
using UnityEngine;
public class LoadingBlankScene : MonoBehaviour
{
    void Awake()
    {
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }
}
