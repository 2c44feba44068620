/*
 * Alternates two butterfly Animation clips forever. Start plays the first one, and each BeginFly
 * call swaps to the other clip and schedules it, then schedules itself again.
 */
using UnityEngine;
public class ButterController : MonoBehaviour
{
    protected Animation A_animation;
    protected Animation B_animation;
    protected Animation originAni;
    void Start()
    {
        A_animation =  WJUtils.FindComponent<Animation>(this.gameObject, "butterfly_01");
        B_animation = WJUtils.FindComponent<Animation>(this.gameObject, "butterfly_02");
        originAni = A_animation;
        originAni.Play();
        BeginFly();
    }
    void BeginFly()
    {
        // The toggle happens before scheduling, so the first scheduled play is butterfly_02.
        originAni = (originAni == A_animation) ? B_animation : A_animation;
        Schedule.scheduleOnce(this.gameObject, (time) =>
        {
            originAni.Play();
            this.BeginFly();
        },A_animation.clip.length);
    }
}
