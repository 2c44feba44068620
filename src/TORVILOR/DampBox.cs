/*
 * Lays out EmotionItem children one by one along an ellipse when the box opens, and shrinks them
 * away one by one when it closes. Open starts a Schedule that calls EllipticGenerate every
 * generateRate seconds. Each tick spawns one item from boxItem at the next ellipse point; once
 * savedNum items already exist, it instead replays the entry animation of the next existing one.
 * totalNum is the shared countdown from savedNum - 1 down to 0; the tick after that stops the
 * schedule, replays all items and raises OpenFinishEvent.
 */
using UnityEngine;
using System.Collections.Generic;
using TORVILOR;

namespace TORVILOR
{
public class DampBox : ICheck
{
    #region 事件
    public ED_Void_I clickCall;
    public ED_Void OpenFinishEvent;
    #endregion
    #region 参数
    //轮廓配置
    public Vector2 config = Vector2.one;
    //生成间隔
    public float interval = 0.05f;
    //预设体
    public GameObject boxItem;
    //自动切换
    public bool autoSwitch = false;
    //总数
    public int totalNum = 6;
    //储存
    private int savedNum;

    //生成间隔
    public float generateRate = 0.2f;
    //缓存生成节点数据
    private Schedule s;

    [HideInInspector]
    public List<EmotionItem> itemList = new List<EmotionItem>();
    #endregion

    void Start()
    {
        // savedNum keeps the configured count, because Open and EllipticGenerate use up totalNum
        // as a countdown.
        savedNum = totalNum;
        if (autoSwitch)
        {
            Switch();
        }
    }

    #region 覆写方法
    protected override void Open()
    {
        base.Open();
        Debug.Log("打开表情Item");
        // Open restores totalNum and lowers it once before the schedule runs, so the first tick uses
        // the full count minus one.
        totalNum = savedNum;
        totalNum--;

        // Stopping earlier schedules first keeps an unfinished Close or Open from running
        // alongside this one.
        Schedule.stopAllSchedule(gameObject);
         s=   Schedule.schedule(gameObject, (float a) => { EllipticGenerate(); });
        s.interval = generateRate;
    }
    //关闭表情box
    protected override void Close()
    {
        base.Close();
        // c is captured by the lambda and advances by one item per tick; the schedule stops at the
        // end of the list or at the first destroyed item.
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

    //椭圆生成运动
    private void EllipticGenerate()
    {
        if (totalNum >= 0)
        {
            // Example with savedNum 6: ticks with totalNum 5, 4 … 0 reach indices 6-5-1 = 0 up to
            // 5, the same order in which the items were first spawned.
            if (itemList.Count >= savedNum)
            {
                //播放入场动画
                 itemList[savedNum - totalNum - 1].RunAni();
            }
            else
            {
                //按照度数均分生成坐标
                 //针对特殊需求，进行反数据 
                float t = interval * totalNum;
                Vector2 pos = GetEllipticPos(Vector3.zero, config, t);
                //生成物体
                 SpawnBoxItem(pos, totalNum);
            }

            totalNum--;
        }
        else
        {
            s.Run = false;
            for (int i = 0; i < itemList.Count; i++)
            {
                if (itemList[i])
                {
                    itemList[i].gameObject.SetActive(true);
                    itemList[i].RunAni();
                }
            }
            //开启完成事件
            if (OpenFinishEvent != null) OpenFinishEvent();
        } 
    }
    //生成Box子项
    private void SpawnBoxItem(Vector2 pos, int index)
    {
        GameObject obj = GameUtils.AddChild(this.gameObject, boxItem);
        obj.transform.localPosition = pos;  
        obj.transform.localScale = boxItem.transform.localScale;
        obj.transform.rotation = boxItem.transform.rotation;
        EmotionItem emotion = obj.GetComponent<EmotionItem>();
        if (emotion)
        {
            emotion.RunAni();
        }
        itemList.Add(emotion);
        // index is totalNum + 1, so the first spawned item gets savedNum and the last gets 1;
        // ReloadSpr builds the sprite name from it.
        emotion.index = index + 1;
        emotion.ReloadSpr();
    }


    //获取一个俯视椭圆位置坐标（距离中心的距离只由对应的圆半径变化而变化）
    public static Vector2 GetEllipticPos(Vector3 centerPos, Vector2 config, float t)
    {
        Vector2 pos = Vector2.zero;
        //根据数学公式 求解对应圆上坐标
        pos.x = centerPos.x + config.x * Mathf.Cos(2 * Mathf.PI * t);
        pos.y = centerPos.y + config.y * Mathf.Sin(2 * Mathf.PI * t);
        return pos;
    }
}
}
