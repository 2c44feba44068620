using UnityEngine;
using TORVILOR;

/// <summary>
/// The component of the first scene "FirstScene": counts the launch, starts GameManager and the
/// splash, asks LoadingScene for the title scene P021, and hides the splash once it is up.
/// </summary>
public class ApplicationScene : MonoBehaviour
{
    /// <summary>
    /// The health notice shows while the first scene loads; LoadingScene clears this when each
    /// scene change ends.
    /// </summary>
    public static bool showLoadingHealth = true;

    void Awake()
    {
        // LoginTimes is -1 before the first launch, which turns it into 1. The -2 or -3 that the
        // readers of 1 and 2 leave become 2 or 3 when a heart bar fills (HeartProgressBar).
        if (GameProgressData.AppraiseStart == -1)
        {
            GameProgressData.AppraiseStart = 1;
            PlayerPrefs.Save();
        }
        MonoSingleton<GameManager>.Instance.Startup();
        LoadSplash.Show();
        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {
        LoadingScene.GotoScene("P021");
    }

    void Update()
    {
        if (!LoadingScene.IsLoading)
        {
            LoadSplash.Hide();
            Destroy(gameObject);
        }
    }
}
