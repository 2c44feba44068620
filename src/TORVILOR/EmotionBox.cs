/*
 * Manages a fixed set of EmotionItem children. Start collects those on direct children and
 * subscribes to their clicks. Open shows them all on the first schedule tick and clears their
 * selection, and Close shrinks them one per generateRate tick. A click is turned into a number
 * taken from the item's name and passed to clickCall.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using TORVILOR;

namespace TORVILOR
{
public class EmotionBox : ICheck
{
    #region 事件
    public ED_Void_I clickCall;
    public ED_Void OpenFinishEvent;
    #endregion
    #region 参数
    //自动切换
    public bool autoSwitch = false;
    //item数量
    protected int totalNum = 0;
    //储存
    private int savedNum;

    //生成间隔
    public float interval = 0.05f;
    public float generateRate = 0.2f;
    //缓存生成节点数据
    private Schedule s;

    [HideInInspector]
    public List<EmotionItem> itemList = new List<EmotionItem>(); 
    #endregion

    void Start()
    {
        // Every direct child is counted, whether or not it carries an EmotionItem.
        totalNum = transform.childCount; 

        if (autoSwitch)
        {
            Switch();
        }

        // Only children with an EmotionItem enter itemList; EmotionItem.Awake takes this same list
        // to deselect its siblings.
        for (int i = 0; i < transform.childCount; i++)
        {
            EmotionItem item = transform.GetChild(i).GetComponent<EmotionItem>();
            if (item)
            {
                itemList.Add(item);
                item.OnClick += OnClickItem;
            }
        }
    }

    #region 覆写方法
    protected override void Open()
    {
        base.Open();
        totalNum--;

        Schedule.stopAllSchedule(gameObject);
        s = Schedule.schedule(gameObject, (float a) => { EllipticGenerate(); });
        s.interval = generateRate;
    }
    //关闭表情box
    protected override void Close()
    {
        base.Close();
        int c = 0;
        Schedule.stopAllSchedule(gameObject);
        s=   Schedule.schedule(gameObject, (float a) => {
            if (c < itemList.Count && itemList[c])
            {
                itemList[c].Close(false, null,0.1f,0f);
                itemList[c].runEffect = false;
                
                c++;
            }
            else
            {
                s.Run = false;
            }
        });
        s.interval = generateRate;
    }
    #endregion

  
    //显示全部表情项
    private void EllipticGenerate()
    {
        // The schedule is stopped on its first tick, so this runs once per Open and all items
        // appear together.
        s.Run = false;
        for (int i = 0; i < itemList.Count; i++)
        {
            if (itemList[i])
            {
                itemList[i].gameObject.SetActive(true);
                itemList[i].RunAni();
                itemList[i].IsSelected = false;
            }
        }
        //开启完成事件
        if (OpenFinishEvent != null) OpenFinishEvent();
    }
    //点击Item事件
    protected void OnClickItem(EmotionItem sender)
    {
        // Index is the last run of digits in the item name.
        int index = int.Parse(Regex.Match(sender.name, @"\d+", RegexOptions.RightToLeft).Value);
        Debug.Log("<color=red> index </color>" + index);
        if (clickCall != null) clickCall(index);
    }
}
}
