// The maker's small state machine: named states, shared GameObject parameters, and a switch to NextState made in the next Update (exit, then enter), then the current state's update.
using System.Collections.Generic;
using UnityEngine;

public class LiteState
{
    // The machine this state was added to.
    public LiteSM Performer { get; set; }

    public virtual void OnNotifyEnter()
    {
    }

    public virtual void OnNotifyExit()
    {
    }

    public virtual void OnNotifyUpdate()
    {
    }
}

public class LiteSM
{
    readonly Dictionary<string, LiteState> mStates = new Dictionary<string, LiteState>();
    readonly Dictionary<string, GameObject> mParams = new Dictionary<string, GameObject>();
    LiteState mCurrent;

    // The state to switch to at the next Update, or null for no switch; a name under which
    // nothing was added leaves no state current.
    public string NextState { get; set; }

    // The name of the current state, or null.
    public string CurrentState { get; private set; }

    public void Add(string name, LiteState state)
    {
        state.Performer = this;
        mStates[name] = state;
    }

    public void SetGameObjParam(string key, GameObject value)
    {
        mParams[key] = value;
    }

    public GameObject GetGameObjParam(string key)
    {
        GameObject value;
        return mParams.TryGetValue(key, out value) ? value : null;
    }

    public void Update(float deltaTime)
    {
        if (NextState != null)
        {
            string next = NextState;
            NextState = null;
            if (mCurrent != null)
            {
                mCurrent.OnNotifyExit();
            }
            LiteState state;
            mCurrent = mStates.TryGetValue(next, out state) ? state : null;
            CurrentState = mCurrent != null ? next : null;
            if (mCurrent != null)
            {
                mCurrent.OnNotifyEnter();
            }
        }
        if (mCurrent != null)
        {
            mCurrent.OnNotifyUpdate();
        }
    }
}
