/*
 * Loading transition that tweens the alpha of a CanvasGroup on the child named Widget. The group
 * is found on wake and starts hidden at alpha 0.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using TORVILOR;

public class LoadingFade01 : LoadingFade
{
    private CanvasGroup mWidget;
    protected GameObject mLoadingPage;
      void Awake ()
    {
        mLoadingPage        = gameObject;
        mWidget             = WJUtils.FindComponent<CanvasGroup>(gameObject, "Widget");
        mWidget.alpha       = 0;
    }

    public static LoadingFade01 Create(GameObject loadingRoot)
    {
        // The component goes on the loading root itself, so Awake's Widget lookup runs against
        // that root.
        return loadingRoot.AddComponent<LoadingFade01>();
    }


    public override void Init()
    {
        
    }

    public override void FadeIn(float duration, ED_Void callback)
    {
        mWidget.alpha = 1;
        // DOTween drives the alpha through getter and setter lambdas. The callback, if given, runs
        // from OnComplete.
        DOTween.To(()=> mWidget.alpha , a => mWidget.alpha=a ,1 , duration).OnComplete(delegate()
        {
            if (callback != null)
            {
                callback();
            }
        });
    }
    public override void FadeOut(float duration, ED_Void callback)
    {
        DOTween.To(()=> mWidget.alpha , a => mWidget.alpha=a ,1 , duration).OnComplete(delegate()
        {
            if (callback != null)
            {
                callback();
            }
        });
    }
}
