/*
 * Runs the perming tool step. On enter, `Init` loads the scene references, spawns the perm prefab
 * at the in-animation start, tweens it into place and then calls `OpenPerm`. `OpenPerm` plays the
 * rest of the perm animation with sound and particles, resets the princess's clothes and hair,
 * reports the "perm" step and tweens the tool out before moving to "partcohair". `OpenPerm`
 * depends on the `permObj`, `mAni` and `permOutAnimParam` values that `Init` sets, so it must run
 * after `Init`. Exit destroys the spawned tool.
 */
using TORVILOR;
using UnityEngine;
using DG.Tweening;

public class P011_State_Perm : LiteState
{
    protected P011Scene scene;
    protected P011PrincessRole mPrincess;
    protected GameObject mHair;
    private DTAnimationParam permInAnimParam;
    private DTAnimationParam permOutAnimParam;

    protected GameObject permObj;
    protected CustomAnimator mAni;
    protected string path = "Entities/Items/Prefab/P011/P011_PR_Perming";

    public P011_State_Perm() : base()
    {

    }

    public override void OnNotifyEnter()
    {
        base.OnNotifyEnter();
        Init();
    }

    public override void OnNotifyExit()
    {
        base.OnNotifyExit();
        Object.Destroy(permObj);
    }

    protected void Init()
    {
        scene = Performer.GetGameObjParam("gameObject").GetComponent<P011Scene>();

        mHair = scene.mPrincess._MHair;
        mPrincess = scene.mPrincess;
        permInAnimParam = scene.mPointContainer.inAniDic["perm"];
        permOutAnimParam = scene.mPointContainer.outAniDic["perm"];

        // The tool is parented under the scene's tool root and placed at the in-animation start,
        // so the `DoMove` below slides it from there to its working spot.
        permObj = WJUtils.InstantiatePrefab(path, scene.mToolRoot);
        permObj.transform.position = permInAnimParam.start.position;
        mAni = permObj.AddComponent<CustomAnimator>();
        // The particle callback is attached to the tool's first child and lasts 4 seconds.
        mAni.PlayAnimation("perm", 1, delegate (CustomAnimator a)
        {
            Common.ShowParticles("Particles/p011_Haircut/gfx119_perming", permObj.transform.GetChild(0).gameObject, 4f, false);
        });

        // After 0.2 s the animation is paused and stays frozen while the tool moves in; `OpenPerm`
        // resumes it once the move-in tween completes.
        Schedule.scheduleOnce(permObj, delegate(float a)
        {
            Common.PlaySoundEffect("general:014");
            mAni.PauseAnimation();
        }, 0.2f);
        
        DGTweenAnimation.DoMove(permObj.transform, permInAnimParam, delegate
        {
            OpenPerm();
        });
    }

    protected void OpenPerm()
    {
        mAni.ResumeAnimation();
        Common.PlaySoundEffect("011:006");
        float delaytime = 3.2f;
        // After 3.2 s the looping perm sound stops and the second "perm" clip starts; all further
        // steps wait for that clip to finish.
        Schedule.scheduleOnce(permObj, delegate(float a) 
        {
            Common.StopSoundEffect("011:006");
            mAni.PlayAnimation("perm", 2, delegate (CustomAnimator b)
            {
                // After another 1.2 s the hair is switched to "Fhair_01", but only if it is not
                // already that hair, so the change is not redone.
                Schedule.scheduleOnce(permObj, delegate (float c)
                {
                    Common.ShowParticles("Particles/p001_Photo/gfx108_bgchange", scene.mUIRoot, 5f, false);
                    mPrincess.ResetCloth();
                    if (mPrincess._MHair.name != "Fhair_01")
                    {
                        scene.ChangeHair("Fhair_01", true, false);
                    }
                }, 1.2f);
                //将不可见头发显示出来
                for (int i = 1; i < 14; i++)
                {
                    mPrincess.RemoveRollHair(i);
                }
                // The "perm" step is reported as soon as the clip ends, while the state change
                // waits until the out-tween has finished.
                scene.CheckGameFinish("perm", false);
                DGTweenAnimation.DoMove(permObj.transform, permOutAnimParam, delegate
                {
                    Performer.NextState = "partcohair";
                });
            });
        }, delaytime);
    }

}
