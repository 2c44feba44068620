/*
 * Shows both brush skeletons as a one-shot effect: they start hidden, Play makes them visible with
 * a numbered skin and the use animation, and a scheduled callback returns them to idle and hides
 * them 1.2 seconds later.
 */
using UnityEngine;
using Spine.Unity;

public class ColorBrush : MonoBehaviour {
    public SkeletonAnimation leftBrush;
    public SkeletonAnimation rightBrush;

    void Awake() {
        leftBrush.Skeleton.A = 0;
        rightBrush.Skeleton.A = 0;
    }

    public void Play(int index) {
        // Cancelling pending schedules first stops an earlier hide callback from firing partway
        // through a new play; the skin name is built from the index, so 3 gives "skin03".
        Schedule.stopAllSchedule(gameObject);
        leftBrush.AnimationName = "aniIdle";
        rightBrush.AnimationName = "aniIdle";
        leftBrush.Skeleton.A = 1;
        rightBrush.Skeleton.A = 1;
        leftBrush.skeleton.SetSkin("skin0" + index);
        rightBrush.skeleton.SetSkin("skin0" + index);
        leftBrush.AnimationName = "aniUse";
        rightBrush.AnimationName = "aniUse";
        Schedule.scheduleOnce(gameObject, (float a) => {
            leftBrush.AnimationName = "aniIdle";
            rightBrush.AnimationName = "aniIdle";
            leftBrush.Skeleton.A = 0;
            rightBrush.Skeleton.A = 0;
        }, 1.2f);
    }
}
