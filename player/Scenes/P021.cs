using UnityEngine;

namespace Host.Scenes
{
    /// <summary>The title scene.</summary>
    public static class P021
    {
        public static void Register()
        {
            Player.RegisterScene("P021", Build);
        }

        static void Build()
        {
            Host.Build.UI("UI Root");
            Host.Build.Node("PBase", null, typeof(TORVILOR.P021Scene));
        }
    }
}
