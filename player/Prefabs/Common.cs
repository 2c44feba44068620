using UnityEngine;
using UnityEngine.UI;

namespace Host.Prefabs
{
    /// <summary>Prefabs that many scenes load: particles, the loading tiles, the snapshot parts.</summary>
    public static class Common
    {
        public static void Register()
        {
            // Every particle effect is a blank ParticleSystem named after its path.
            Player.RegisterPrefabFolder("Particles/", Particle);
            Player.RegisterPrefab("UI/Loading/gfx111_loading", () => Particle("UI/Loading/gfx111_loading"));
            Player.RegisterPrefab("UI/Loading/LoadingTexContainer", () =>
            {
                GameObject root = LoadingTexContainer(null);
                root.AddComponent<Loading>();
                return root;
            });
            Player.RegisterPrefab("UI/Snapshot", () => Build.UI("Snapshot", null, typeof(Snapshot)));
            Player.RegisterPrefab("UI/SnapshotWaterMark", () =>
            {
                GameObject root = Build.UI("SnapshotWaterMark");
                Build.UI<Image>(root, "WatermarkIcon");
                return root;
            });
        }

        static GameObject Particle(string path)
        {
            return Build.Node(path.Substring(path.LastIndexOf('/') + 1), null, typeof(ParticleSystem));
        }

        /// <summary>The loading curtain: a logo and a tile per column (1 to 6), the last one "item_6_2".</summary>
        public static GameObject LoadingTexContainer(GameObject parent)
        {
            GameObject root = Build.UI("LoadingTexContainer", parent);
            LoadingTexContainer container = root.AddComponent<LoadingTexContainer>();
            container.logo = Build.UI<RawImage>(root, "logo");
            RectTransform point01 = Build.UI<RectTransform>(root, "point01");
            RectTransform point02 = Build.UI<RectTransform>(root, "point02");
            point01.anchoredPosition = new Vector2(-596, -412);
            point02.anchoredPosition = new Vector2(596, 412);
            for (int column = 1; column <= 6; column++)
            {
                GameObject tile = Build.UI("item_" + column + "_2", root, typeof(RawImage));
                tile.GetComponent<RectTransform>().sizeDelta = new Vector2(200, 412);
                LoadingTexOne one = tile.AddComponent<LoadingTexOne>();
                one.VNum = column;
                one.HNum = 2;
                one.point01 = point01;
                one.point02 = point02;
            }
            return root;
        }
    }
}
