/*
 * Contract for loading transitions: setup, plus fade in and fade out, each taking a duration and a
 * callback.
 */
using UnityEngine;
using DG.Tweening;

public abstract class LoadingFade : MonoBehaviour
{
    public abstract void Init();
    public abstract void FadeIn(float duration, ED_Void callback);
    public abstract void FadeOut(float duration, ED_Void callback);
}
