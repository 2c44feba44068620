/*
 * Runs scene transitions through a separate loading scene. GotoScene stores the target in statics
 * and adds the loading scene. Its instance picks a fade, survives scene loads and fades in. It may
 * show an ad or a rating prompt, then loads a blank scene, waits and loads the target. Finally it
 * hides the progress display, fades out and destroys itself. IsLoading stays true from GotoScene
 * until that last callback, so requests made in between are dropped.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;
using TORVILOR;

public class LoadingScene : MonoBehaviour
{
    public enum FadeType
    {
        Camera_Fade = 0,
        Fade_01,
    }

	public static bool IsLoading = false;
	private LoadingFade mLoadingFade;
    public LoadingScene.FadeType LoadingFadeType = LoadingScene.FadeType.Fade_01;
    public LoadingTexContainer loadingTexContainer ;        // 进度条预制体

	/// <summary>
	/// These statics carry GotoScene's arguments into the loading scene's instance and persist
	/// across scene loads.
	/// </summary>
	private static float sLoadingWait = 0.1f;

	private static string sNextScene = string.Empty;
	/// <summary>
	/// Starts as FirstScene, so the first transition shows no video ad.
	/// </summary>
	private static string sCurScene = "FirstScene";
    private static int backMainCount = 0 ;

	public static void GotoScene(string toSceneKey, string loadingSceneName = "LoadingScene", float loadingWait = 0.1f)
    {
        if (IsLoading) return;

        sLoadingWait = loadingWait;

        sNextScene = toSceneKey;
        IsLoading = true;
        // Additive, so the current scene stays visible under the fade.
        SceneManager.LoadSceneAsync(loadingSceneName, LoadSceneMode.Additive);
    }

    void Awake()
    {
        if (LoadingFadeType == FadeType.Camera_Fade)
        {
            mLoadingFade = LoadingCameraFade.Create(this.gameObject);
        }
        else
        {
            mLoadingFade = LoadingFade01.Create(this.gameObject);
        }
    }
	void Start()
	{
		// The later loads replace all open scenes, so without this the object and its coroutine
		// would be unloaded mid-transition.
		DontDestroyOnLoad(this.gameObject);
		mLoadingFade.FadeIn(1.0f, delegate()
		{
			StartCoroutine(LoadNextScene());
		});
	}

    IEnumerator LoadNextScene()
    {
        LoadAds();

        // Single-mode loading of the blank scene unloads everything else, and its Awake frees
        // unused assets before the target loads.
        yield return SceneManager.LoadSceneAsync("LoadingBlankScene");
        yield return new WaitForSeconds(sLoadingWait);
        yield return SceneManager.LoadSceneAsync(sNextScene);
        
        // The flag clears and sCurScene advances only after both the progress display and the
        // fade-out finish.
        loadingTexContainer.Hide(new ED_Void(()=>{                      // 当加载条动画执行完成后销毁
           mLoadingFade.FadeOut(0.2f,new ED_Void(()=>{
               ApplicationScene.showLoadingHealth = false ;
               IsLoading = false ;
               sCurScene = sNextScene;
               Debug.Log("PPFF  destroy 1#");
               DestroyImmediate(this.gameObject);
               Debug.Log("PPFF  destroy 2#");
           }));
        }));
        
        
    }

    protected void LoadAds(){
        // On the first play, the flag is consumed instead of showing an ad.
        if(MonoSingleton<GameProgressData>.Instance.IsFirstClickPlay()){
            MonoSingleton<GameProgressData>.Instance.DisenableFirstClickPlay();
        }else{
            if(ShouldDisplayVideoAds()){
                Debug.Log("chara 广告: " +backMainCount);
                Common.ShowChartBoost(true, false ,WJUtils.ChartboostLocation.Default);                     // 弹出1个视频广告，广告界面为默认界面
            }
        }
    }

    /// 是否应该显示视频广告
    protected void HUAWEIShouldDisplayVideoAds()
    {
        // Checks run in order. Nothing happens from FirstScene, and a rating prompt or nothing
        // happens on the way to P000, depending on AppraiseStart. Then, with neither scene P021
        // and not the first main-scene run, the count rises. Every sixth count (6, 12, ...) shows
        // ChartBoost, and the other counts show the cross interstitial.
        int isShow = 0; // 1ChartBoost,-1Cross
        if (sCurScene == "FirstScene")
        {
            return;
        }
        if (GameProgressData.AppraiseStart == 3 )          // 满足条件，则显示打开应用的评论
        {
            if (sNextScene == "P000")
            {
                Debug.Log("***评星***");
                Common.ShowFirstTimeRate();
                GameProgressData.AppraiseStart = 4;
                return;
            }
        }
        if (GameProgressData.AppraiseStart == 1 
            || GameProgressData.AppraiseStart == 2)      // 满足条件，则显示打开应用的评论
        {
            if (sNextScene == "P000")
            {
                return;
            }
        }
        if (sNextScene != "P021" && sCurScene != "P021"
            && !MonoSingleton<GameProgressData>.Instance.IsFirstRunMainScene())
        {
            backMainCount++;
            isShow = backMainCount %6 ==0 ?1 : -1;
        }
        if (isShow == 1)
        {
            Common.ShowChartBoost( true , false ,WJUtils.ChartboostLocation.Startup);
        }else if(isShow == -1 ){
            WJUtils.ShowTorvilorCrossInterstitial();
        }
    }

    /// <summary>
    /// This check has side effects. With AppraiseStart 3 and target P000, it shows the rating
    /// prompt, sets 4 and returns false. With 1 or 2 it also returns false for P000. Otherwise it
    /// returns true only when going to P000 from a scene other than FirstScene, outside the first
    /// main-scene run.
    /// </summary>
    protected bool ShouldDisplayVideoAds(){
        if (GameProgressData.AppraiseStart == 3 )          // 满足条件，则显示打开应用的评论
        {
            if (sNextScene == "P000")
            {
                Debug.Log("***评星***");
                Common.ShowFirstTimeRate();
                GameProgressData.AppraiseStart = 4;
                return false;
            }
        }
        if (GameProgressData.AppraiseStart == 1 
            || GameProgressData.AppraiseStart == 2)      // 满足条件，则显示打开应用的评论
        {
            if (sNextScene == "P000")
            {
                return false;
            }
        }
        if (sCurScene == "FirstScene")
        {
            return false;
        }
        if(sNextScene == "P000" && !MonoSingleton<GameProgressData>.Instance.IsFirstRunMainScene()){
            return true; 
        }
        return false ;
    }
}
