/*
 * Camera image effect for loading transitions. Frames are blitted through a material colored white
 * whose alpha DOTween animates, until FadeIn completes. After that, frames pass through unchanged
 * until FadeOut starts.
 */
using UnityEngine;
using DG.Tweening;
using TORVILOR;


public class LoadingCameraFade : LoadingFade
{

	protected Material mMat;
	protected bool mLoading = false;


	void Awake ()
	{
		mMat = new Material(Shader.Find("LBShader/Color"));
		mMat.color = new Color(1, 1, 1, 0);
	}

	public static LoadingCameraFade Create(GameObject loadingRoot)
	{
		// OnRenderImage runs only on a camera's object, so the component is added to the child
		// named Camera.
		GameObject go = WJUtils.FindGameObjectByNameInAllChildren(loadingRoot, "Camera");

		return go.AddComponent<LoadingCameraFade>();
	}

	public override void Init()
	{
	}
	
	public override void FadeIn(float duration, ED_Void callback)
	{
		// DOKill stops any running tween on the material so two fades never fight. FadeIn takes
		// twice the given duration.
		mMat.DOKill();
		mMat.DOColor(new Color(1, 1, 1, 1), duration * 2f).OnComplete(delegate
		{
			mLoading = true;
			if (callback != null)
			{
				callback();
			}
		});
	}

	public override void FadeOut(float duration, ED_Void callback)
	{
		mLoading = false;
		mMat.DOKill();
		mMat.DOColor(new Color(1, 1, 1, 0), duration).OnComplete(delegate
		{
			if (callback != null)
			{
				callback();
			}
		});
	}

	void OnRenderImage(RenderTexture source, RenderTexture destination)
	{
		if (mLoading)
		{
			Graphics.Blit(source, destination);
		}
		else
		{
			Graphics.Blit(source, destination, mMat);
		}
	}
}
