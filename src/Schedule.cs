/*
 * Runs a callback on every physics tick after an optional delay, either once or until it is
 * stopped, as a component added to the target GameObject. The static helpers add and configure the
 * component. Start registers it with the Scheduler and sets the interval. Setting Run to false
 * unregisters and destroys it. Elapsed time builds up in fixedDeltaTime steps and is passed to
 * each callback.
 */
using System.Collections.Generic;
using UnityEngine;

public class Schedule : MonoBehaviour
{
    //时间是未知的,在不断的积累,用类属性方便debug看
    public float time; //当前执行的时间
    public float interval;//时间间隔

    public bool exeOnce; //是否只执行一次

    public float delayTime;//延迟开始执行时间

    private float subTime;//用于减的时间

    private bool run;//当前是否正在running
    private bool start;

    public bool pause; //是否暂停执行

    public bool Run
    {
        get { return run; }
        set
        {
            run = value;
            // Turning off removes the Inspector entry and destroys the component, so a stopped
            // schedule cannot be restarted.
            if (!run)
            {
                Scheduler.Instance.Remove(this);
                Destroy(this);
            }
        }
    }

    public event ED_Void_F step; //schedule的核心，传回作者时间time值以方便使用

    void Start()
    {
        Scheduler.Instance.Add(this);
        // This runs after the helpers, so any interval set before Start is replaced by one physics
        // step.
        interval = Time.fixedDeltaTime * 1f;
    }

    void FixedUpdate()
    {
        if (Run && pause == false)
        {
            // The first tick after the delay only fills subTime up to interval, so step first
            // fires on the second tick and then on every tick. With fixedDeltaTime 0.02, subTime
            // goes from 0 to 0.02, which meets interval.
            if (time >= delayTime)
            {
                //执行回调0.0166……
                if (interval - subTime <= 0)
                {
                    subTime = 0;
                    if (step != null)
                        step(time);
                    //如果为执行一次，执行后停止schedule
                    if (exeOnce)
                    {
                        time = 0;
                        // Destroy takes effect at the end of the frame, so the lines after this
                        // still run on the stopped component.
                        Run = false;
                    }
                }
                subTime += Time.fixedDeltaTime;
            }
            time += Time.fixedDeltaTime;

            //注意 经过debug 中间计算都是用的fixedDeltaTime
        }
    }

    public static void stopScheduleByName(GameObject target, string scheduleName)
    {
        Schedule[] schedules = target.GetComponents<Schedule>();
        foreach (Schedule schedule in schedules)
        {
            // Component.name is the GameObject's name, so every Schedule on target matches or none
            // does.
            if (schedule.name == scheduleName)
            {
                schedule.Run = false;
            }
        }
    }
    public static void stopAllSchedule(GameObject target)
    {
        Schedule[] schedules = target.GetComponents<Schedule>();
        foreach (Schedule schedule in schedules)
        {
            schedule.Run = false;
        }
    }

    public static void pauseAllSchedule(GameObject target)
    {
        Schedule[] schedules = target.GetComponents<Schedule>();
        foreach (Schedule schedule in schedules)
        {
            schedule.pause = true;
        }
    }

    public static void resumeAllAction(GameObject target)
    {
        Schedule[] schedules = target.GetComponents<Schedule>();
        foreach (Schedule schedule in schedules)
        {
            schedule.pause = false;
        }

        Debug.LogWarning("you resume all shcedule " + target);
    }


    //延迟后执行一次动作
    public static Schedule scheduleOnce(GameObject gameObject, ED_Void_F call, float delay)
    {
        Schedule schedule = gameObject.AddComponent<Schedule>();
        schedule.Run = true;
        schedule.delayTime = delay;
        schedule.exeOnce = true;
        schedule.step += call;
        return schedule;
    }

    public static Schedule schedule(GameObject gameObject, ED_Void_F call)
    {
        Schedule schedule = gameObject.AddComponent<Schedule>();
        schedule.Run = true;
        schedule.step += call;
        return schedule;
    }

    //延迟后无限次连续执行动作
    public static Schedule schedule(GameObject gameObject, ED_Void_F call, float delay)
    {
        Schedule schedule = gameObject.AddComponent<Schedule>();
        schedule.Run = true;
        schedule.delayTime = delay;
        schedule.step += call;
        return schedule;
    }


}
