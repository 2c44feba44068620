using UnityEngine;

namespace Host.Prefabs
{
    /// <summary>Prefabs several scenes load: the outfit parts, the roles' shadow and the screen fade; and the hairs' crown mounts.</summary>
    public static class Shared
    {
        public static void Register()
        {
            // An outfit part (dress, shoes, hair...) is a blank object named after its file.
            Player.RegisterPrefabFolder("Entities/DressUp/Prefab/", path => Build.Node(Build.FileName(path)));
            Player.RegisterPrefab("Entities/Items/Prefab/shadow", () => Build.Node("shadow", null, typeof(MeshRenderer)));
            Player.RegisterPrefab("UI/Prefabs/_CameraScreenFade", () =>
            {
                GameObject root = Build.Node("_CameraScreenFade", null, typeof(Camera), typeof(ScreenFade));
                Build.Node("_ScreenFade", root, typeof(MeshFilter), typeof(MeshRenderer));
                return root;
            });
        }

        /// <summary>A hair's crown mounts: location_crown with the spots _00 .. _11 a crown goes on.</summary>
        public static void CrownMounts(GameObject hair)
        {
            GameObject crown = Build.Node("location_crown", hair);
            for (int i = 0; i < 12; i++)
            {
                Build.Node("_" + i.ToString("00"), crown);
            }
        }
    }
}
