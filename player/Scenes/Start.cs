/*
 * Registers the three scenes that come before the title. FirstScene holds only the
 * ApplicationScene object. LoadingScene builds a UI root with a Widget carrying a CanvasGroup,
 * plus a loading texture container wired into its LoadingScene component. LoadingBlankScene holds
 * only its LoadingBlankScene object.
 */
using UnityEngine;

namespace Host.Scenes
{
    /// <summary>The scenes on the way to the title: FirstScene, LoadingScene and LoadingBlankScene.</summary>
    public static class Start
    {
        public static void Register()
        {
            Player.RegisterScene("FirstScene", () => Build.Node("ApplicationScene", null, typeof(ApplicationScene)));
            Player.RegisterScene("LoadingScene", () =>
            {
                GameObject root = Build.UI("LoadingScene");
                Build.UI("Widget", root, typeof(CanvasGroup));
                LoadingScene loading = root.AddComponent<LoadingScene>();
                loading.loadingTexContainer = Prefabs.Common.LoadingTexContainer(root).GetComponent<LoadingTexContainer>();
            });
            Player.RegisterScene("LoadingBlankScene", () => Build.Node("LoadingBlankScene", null, typeof(LoadingBlankScene)));
        }
    }
}
