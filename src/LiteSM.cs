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
    string mNextState;
    bool mHasNextState;

    // The state to switch to at the next Update; a name under which nothing was added leaves no
    // state current.
    public string NextState
    {
        get { return mNextState; }
        set
        {
            mNextState = value;
            mHasNextState = true;
        }
    }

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
        if (mHasNextState)
        {
            string next = mNextState;
            mHasNextState = false;
            mNextState = null;
            if (mCurrent != null)
            {
                mCurrent.OnNotifyExit();
            }
            LiteState state;
            mCurrent = next != null && mStates.TryGetValue(next, out state) ? state : null;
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
