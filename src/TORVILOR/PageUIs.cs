// The game's own pages that PageManager loads from Resources "UI/<class name>": the main page, the about dialog and the loading page.
namespace TORVILOR
{
    /// <summary>
    /// The title scene's page (MainScene keeps a reference; nothing is called on it).
    /// </summary>
    public class MainPageUI : APageBase
    {
    }

    /// <summary>
    /// The "about us" dialog that PopupMenu's AboutUsBtn opens.
    /// </summary>
    public class InfoDialogUI : APageBase
    {
    }

    /// <summary>
    /// Opened with the name of the scene to go to (PopupMenu opens it with "P001"); it asks
    /// LoadingScene to go there through the loading scene.
    /// </summary>
    public class LoadingSceneUI : APageBase
    {
        public override void OpenPage(params object[] parmas)
        {
            base.OpenPage(parmas);
            if (parmas != null && parmas.Length > 0 && parmas[0] is string sceneName)
            {
                LoadingScene.GotoScene(sceneName);
            }
        }
    }
}
