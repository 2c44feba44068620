using UnityEngine;

namespace Host.Prefabs
{
    /// <summary>Prefabs several scenes load: the outfit parts, the roles' shadow and the screen fade.</summary>
    public static class Shared
    {
        public static void Register()
        {
            // An outfit part (dress, shoes, hair...) is a blank object named after its file.
            Player.RegisterPrefabFolder("Entities/DressUp/Prefab/", path => Build.Node(path.Substring(path.LastIndexOf('/') + 1)));
            Player.RegisterPrefab("Entities/Items/Prefab/shadow", () => Build.Node("shadow", null, typeof(MeshRenderer)));
            Player.RegisterPrefab("UI/Prefabs/_CameraScreenFade", () =>
            {
                GameObject root = Build.Node("_CameraScreenFade", null, typeof(Camera), typeof(ScreenFade));
                Build.Node("_ScreenFade", root, typeof(MeshFilter), typeof(MeshRenderer));
                return root;
            });
        }
    }
}
