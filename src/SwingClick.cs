/*
 * Plays a one-shot click animation on the child Spine skeleton when the object is clicked, and
 * switches back to the looping idle animation when the skeleton's animation state reports a
 * completed track entry.
 */
using UnityEngine;
using Spine.Unity;
using Spine;
using TORVILOR;


public class SwingClick : MonoBehaviour {

    protected MainTouchEventDelegate mainTouch;
    protected SkeletonAnimation swingAni;

    void Awake()
    {
        mainTouch = gameObject.GetComponent<MainTouchEventDelegate>();
        swingAni = gameObject.GetComponentInChildren<SkeletonAnimation>();

        mainTouch.OnClick += OnClickSwing;


    }

    void OnClickSwing()
    {
        // Clicks are ignored unless idle is showing, so a click during the click animation does
        // not restart it.
        if (swingAni.AnimationName == "aniIdle")
        {
            swingAni.loop = false;

            swingAni.AnimationName = "aniClick";
            
            swingAni.AnimationState.Complete += AnimationState_Complete;
        }
    }

    void AnimationState_Complete(TrackEntry trackEntry)
    {
        swingAni.loop = true;
        swingAni.AnimationName = "aniIdle";
    }
}
