/*
 * Plays a named timeline asset on this object's PlayableDirector and can report once when it
 * finishes: PlayTimeline loads the asset from UI_new/Prefab, sets the wrap mode and hands off to
 * Check, which starts playback and, given a callback, schedules a check that fires it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Playables;
using UnityEngine.Timeline;
using DG.Tweening;
using TORVILOR;

public class TimelineManager : MonoBehaviour
{
    public delegate void TimelineCallBack(TimelineManager go);

    public UnityEngine.Playables.PlayableDirector mPlayableDirector;
    public UnityEngine.Playables.DirectorWrapMode mWrapMode;
    public string mCurrentName;
    public float transtionTime = 0;
    private void Awake()
    {
        mPlayableDirector = this.gameObject.GetComponent<PlayableDirector>();
    }

    public void PlayTimeline(string timeLineName, TimelineCallBack callBack = null, UnityEngine.Playables.DirectorWrapMode _wrapMode = UnityEngine.Playables.DirectorWrapMode.None)
    {
        // Covers calls made before this component's Awake has run.
        if (mPlayableDirector == null)
        {
            mPlayableDirector = this.gameObject.GetComponent<PlayableDirector>();
        }
        PlayableAsset mAsset = Resources.Load<PlayableAsset>("UI_new/Prefab/" + timeLineName);
        mPlayableDirector.playableAsset = mAsset;
        mPlayableDirector.extrapolationMode = _wrapMode;
        mWrapMode = _wrapMode;
        Check(timeLineName, mAsset.duration, callBack);
    }

    private void Check(string name, double duration, TimelineCallBack callBack)
    {
        mCurrentName = name;
        mPlayableDirector.Play();
        if (callBack != null)
        {
            Schedule schedule = null;
            schedule = Schedule.schedule(this.gameObject, (float time) =>
            {
                double d = duration + transtionTime;
                // Fires once the scheduled time reaches duration plus transtionTime, for example 2
                // s + 0.5 s = 2.5 s, then sets the schedule's Run to false; with Loop wrap,
                // playback carries on after that.
                if (time >= d)
                {
                    if (callBack != null)
                    {
                        callBack(this);
                    }
                    if (schedule)
                    {
                        schedule.Run = false;
                    }
                }
            }
            );
        }
    }
}
