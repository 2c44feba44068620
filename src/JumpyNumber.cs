/*
 * Animates a UI Text counting from its current value toward ResultValue in shrinking steps, one
 * step per TickTime seconds, with a clock sound on each step.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class JumpyNumber : MonoBehaviour
{
    protected int   mValue;             // 当前值
    protected float mTickDelta;         // 计时器
    protected Text  mValueLab;          // key值
    public    int   ResultValue;        // 目标值
    public    float TickTime = 0.1f;    // 刷新频率时间
    public    float JumpyFactor = 0.2f; // 数值跳跃因子
    public string   PrefixStr = string.Empty;   // 显示的数值的前缀
    public string   SuffixStr = string.Empty;   // 显示的数值的后缀

    void Start()
    {
        mValueLab = GetComponent<Text>();
        // The text is written here only when the value already equals the target; otherwise the
        // first Update step writes it.
        if (ResultValue == mValue)
        {
            mValueLab.text = PrefixStr + mValue.ToString() + SuffixStr;
        }
    }

    void Update()
    {
        mTickDelta += Time.deltaTime;
        if (mTickDelta > TickTime)
        {
            mTickDelta = 0;
            if (ResultValue != mValue)
            {
                int span = ResultValue - mValue;
                // The step is a JumpyFactor share of the gap, with a minimum of 1. From 0 to 100
                // with 0.2 it goes 20, 36, 48, and ends in steps of 1.
                int add = Mathf.Max(1, (int)(Mathf.Abs(span) * JumpyFactor));
                add *= span / Mathf.Abs(span);
                mValue += add;
                mValueLab.text = PrefixStr + mValue.ToString() + SuffixStr;

                if(Common.IsPlaySoundEffect("Common:clock"))
                    Common.PlaySoundEffect("Common:clock");     // 时钟声音
            }
        }
    }

    // 设置当前值
    public void SetCurValue(int v)
    {
        // Needs Start to have cached the Text first.
        mValue = v;
        mValueLab.text = PrefixStr + mValue.ToString() + SuffixStr;
    }
}
