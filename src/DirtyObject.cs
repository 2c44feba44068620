/*
 * Base for components that rebuild only when flagged. Dirty() or IsDirty sets the flag, and the
 * next Update runs OnDoRefresh once and clears it. The flag starts true, so the first Update
 * always refreshes.
 */
using UnityEngine;


public class DirtyObject : MonoBehaviour {

    /// <summary>
    /// 如何确定物体Dirty
    /// </summary>
    protected bool mIsDirty = true;

    public bool IsDirty
    {
        get { return mIsDirty; }
        set { mIsDirty = value; }
    }

    public void Dirty()
    {
        IsDirty = true;
    }

    /// <summary>
    /// 执行刷新操作
    /// </summary>
    protected virtual void OnDoRefresh()
    {

    }

    /// <summary>
    /// 父类执行更新
    /// </summary>
    protected virtual void SuperUpdate()
    {
        if (mIsDirty)
        {
            OnDoRefresh();
            // The flag is cleared after the refresh, so a Dirty() call made inside OnDoRefresh is
            // lost.
            mIsDirty = false;
        }
    }

    void Update()
    {
        SuperUpdate();
    }

}
