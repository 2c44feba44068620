// The game's own scene numbers and the name of the loading scene, used to pick and load scenes.
namespace TORVILOR
{
    /// <summary>
    /// The game's scenes; each scene returns its number from GetPageNum, and the member's name is
    /// the scene's name (PageNumber.P011.ToString() loads scene "P011").
    /// </summary>
    public enum PageNumber
    {
        P000,
        P001,
        P002,
        P003,
        P011,
        P012,
        P013,
        P014,
        P015,
        P016,
        P017,
        P021,
    }

    /// <summary>
    /// Names of the scenes that play between two scenes.
    /// </summary>
    public static class LoadingSceneName
    {
        public const string LoadingScene = "LoadingScene";
    }
}
