/*
 * Starts a white full-screen fade lasting fadeTime seconds when its timeline clip begins playing;
 * the other playable callbacks do nothing except log on pause.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Timeline;

public class ScreenFadeTimeline : BasicPlayableBehaviour
{
	/// <summary>
	/// Chooses the fade mode passed to ScreenFade in OnBehaviourPlay; fadeTime is that fade's
	/// duration in seconds.
	/// </summary>
	public bool isFadeIn = true;

	public float fadeTime = 2f;

	public override void OnGraphStart(UnityEngine.Playables.Playable playable)
	{
	}

	public override void OnGraphStop(UnityEngine.Playables.Playable playable)
	{
	}

	public override void PrepareFrame(UnityEngine.Playables.Playable playable, UnityEngine.Playables.FrameData info)
	{
	}

	public override void ProcessFrame(UnityEngine.Playables.Playable playable, UnityEngine.Playables.FrameData info, object playerData)
	{
	}

	public override void OnBehaviourPlay(UnityEngine.Playables.Playable playable, UnityEngine.Playables.FrameData info)
	{
		ScreenFade.ShowScreenFade((!isFadeIn) ? ScreenFade.FadeMode.FadeIn : ScreenFade.FadeMode.FadeOut, Color.white, fadeTime);
	}

	public override void OnBehaviourPause(UnityEngine.Playables.Playable playable, UnityEngine.Playables.FrameData info)
	{
		Debug.Log("Play State Paused");
	}
}
