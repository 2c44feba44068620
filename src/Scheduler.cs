/*
 * Mirrors every live Schedule and WJAction into serializable lists so their progress shows in the
 * Inspector. Each component adds itself from Start and removes itself when stopped. Update copies
 * the current time, and the interval for schedules, into the entries every frame.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]

//用于在在unity Inspector上显示的类
public class ScheduleInfo
{
	public string targetName; //Schdelue挂在的GameObject的名字
	public float time; //时间
	public float interval; //间隔
	public Schedule schedule;

	public ScheduleInfo(Schedule schedule)
	{
		targetName = schedule.gameObject.name;
		time = schedule.time;
		interval = schedule.interval;
		this.schedule = schedule;
	}
}

[System.Serializable]
public class ActionInfo
{
	public string targetName;
	public float time;
	public float duration;
	public WJAction action;

	public ActionInfo(WJAction action)
	{
		targetName = action.gameObject.name;
		time = action.time;
		duration = action.duration;
		this.action = action;
	}
}
 //第三方框架和引擎的对接，因为foreach和schedule计时问题，于是重新构建一个系统
public sealed class Scheduler : MonoSingleton<Scheduler>
{

	//设置的waction和schedule表
	public List<ScheduleInfo> scheduleList = new List<ScheduleInfo>();
	public List<ActionInfo> actionList = new List<ActionInfo>();
	
    void Start()
	{
    }

    public void Remove(Schedule schedule)
	{
	
		// Walks backwards so that removing an entry does not shift the ones still to be checked.
		// Every entry for the same schedule is removed.
		for (int i = scheduleList.Count - 1; i >= 0; i--)
		{
		
			if (scheduleList[i].schedule == schedule)
			{
				scheduleList.Remove(scheduleList[i]);
			}
		}
	}

	public void Remove(WJAction action)
	{
		for (int i = actionList.Count - 1; i >= 0; i--)
		{

			if (actionList[i].action == action)
			{
				actionList.Remove(actionList[i]);
			}
		}
	}

	public void Add(Schedule schedule)
	{
		scheduleList.Add(new ScheduleInfo(schedule));
    }

	public void Add(WJAction action)
	{
		actionList.Add(new ActionInfo(action));
	}

	//更新类编辑
	void Update()
	{
		foreach (ScheduleInfo si in scheduleList)
		{
			si.time = si.schedule.time;
			si.interval = si.schedule.interval;
		}

		// Only time is refreshed for actions. Duration keeps the value captured when the entry was
		// created.
		foreach (ActionInfo ai in actionList)
		{
			ai.time = ai.action.time;
		}
	}
}
