/*
 * Drives a callback with a progress value that rises from 0 to 1 over duration seconds of physics
 * ticks, after an optional delay. It then raises overCall and removes itself. Static helpers add
 * and configure the component. Start registers it with the Scheduler, and setting Run to false
 * unregisters and destroys it.
 */
using System.Collections.Generic;
using UnityEngine;

//在满需求的情况下，应该直接继承MonoBehaviour
//这里是为了方便使用！！！
public class WJAction : MonoBehaviour
{

    //WJAction的核心是Schedule.一个Schedule永远只实现一个lerp0-1的过程 

    //时间是未知的,在不断的积累，不过最终可以和duration相除方便计算比例
    public float time; //当前已经执行的时间
    public float duration = 1;//执行时间
    public float delayTime; //延迟执行的时间

    private bool run; //当前是否正在执行过程
    private float calcDelay; //延迟的时候记录的临时时间

    public bool pause; //是否暂停执行

    //两个属性，可以设置执行这个过程,过程曲线类型目前还不支持

    public bool Run
    {
        get { return run; }
        set
        {
            run = value;
            // Stopping destroys the component, so a stopped action cannot be restarted.
            if (!run)
            {
                CancelInvoke("action");
                Scheduler.Instance.Remove(this);
                Destroy(this);
            }
        }
    }

    public event ED_Void_F step; //传回0-1的float类型的lerp值，以适配差值曲线

    public event ED_Void overCall; //动作完成后的回调

    void Start ()
	{
        Scheduler.Instance.Add(this);
    }

    void FixedUpdate()
	{
        if (Run && pause == false)
        {
            // The delay is counted in its own field. The tick on which calcDelay reaches delayTime
            // does not call step yet.
            if (calcDelay >= delayTime)
            {
                if (time <= 1)
                {
                    if (step != null)
                        step(time);
                }
                else
                {
                    if (overCall != null)
                    {
                        overCall();
                    }

                    time = 0;
                    Run = false;
                }

                // Progress is clamped to exactly 1 once, so step always receives 1, and is then
                // pushed past 1 so the next tick finishes. With duration 0.05 and fixedDeltaTime
                // 0.02, each tick adds 0.4: step gets 0, 0.4, 0.8 and 1, then overCall runs on the
                // fifth tick. With duration 0 the increment is infinite, so step gets 0 and 1 and
                // the action ends on the third tick.
                time = time < 1 ? Mathf.Min(time + Time.fixedDeltaTime / duration, 1) : time + Time.fixedDeltaTime / duration;
            }
            else
            {
                calcDelay += Time.fixedDeltaTime;
            }
        }
    }

    public static void stopActionByName(GameObject target, string actionName)
    {
        WJAction[] wjs = target.GetComponents<WJAction>();
        foreach (WJAction wj in wjs)
        {
            // Component.name is the GameObject's name, so all actions on target match or none do.
            if (wj.name == actionName)
            {
                wj.Run = false;
            }
        }
    }

    public static void stopAllAction(GameObject target)
    {
        WJAction[] wjs = target.GetComponents<WJAction>();
        foreach (WJAction wj in wjs)
        {
            wj.Run = false;
        }
    }

    public static void pauseAllAction(GameObject target)
    {
        WJAction[] wjs = target.GetComponents<WJAction>();
        foreach (WJAction wj in wjs)
        {
            wj.pause = true;
        }
    }

    public static void resumeAllAction(GameObject target)
    {
        WJAction[] wjs = target.GetComponents<WJAction>();
        foreach (WJAction wj in wjs)
        {
            wj.pause = false;
        }
    }

    public static WJAction runAction(GameObject gameObject, ED_Void_F call, float duration)
    {
        WJAction wj = gameObject.AddComponent<WJAction>();
        wj.Run = true;
        wj.duration = duration;
        wj.step += call;
        return wj;
    }

    public static WJAction runAction(GameObject gameObject, ED_Void_F call, float duration, float delay)
    {
        WJAction wj = gameObject.AddComponent<WJAction>();
        wj.Run = true;
        wj.duration = duration;
        wj.delayTime = delay;
        wj.step += call;
        return wj;
    }
}
