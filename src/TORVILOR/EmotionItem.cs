/*
 * Is one selectable emotion button inside an EmotionBox, with a normal and a selected Button of
 * which only one is shown at a time. Awake takes the parent box's itemList as emotionItems, so all
 * siblings share one list, and selecting an item deselects the rest through IsSelected. Clicks
 * raise OnClick for the box. RunAni and Close scale the item in and out with a WJAction damped
 * motion.
 */
using UnityEngine;
using System.Collections.Generic;
using TORVILOR;
using UnityEngine.UI;

namespace TORVILOR
{
public class EmotionItem : MonoBehaviour
{ 
    #region 事件

    public delegate void EventClickItem(EmotionItem sender);
    public event EventClickItem OnClick;
    #endregion

    #region 参数 
    #region 属性
    public string emotionItemName;
    public int index;
    protected EmotionBox mEmotionBox;
    public bool runEffect = false;
    /// <summary>
    /// Awake replaces this with a reference to the parent EmotionBox's own list, not a copy.
    /// </summary>
    public List<EmotionItem> emotionItems = new List<EmotionItem>();
    //通过属性设置是否选中
    private bool mIsSelected = false;
    public bool IsSelected
    {
        get
        {
            return mIsSelected;
        }
        set
        {
            // The equality guard ends the chain: setting a sibling to false changes nothing else,
            // so deselection never loops back here.
            if (mIsSelected != value)
            {
                mIsSelected = value; 
                // Only selecting spreads to siblings; setting false just refreshes this item's
                // buttons.
                if (mIsSelected && emotionItems.Count >= 0)
                {
                    for (int i = 0; i < emotionItems.Count; i++)
                    {
                        if (emotionItems[i] != this)
                        {
                            emotionItems[i].IsSelected = false;
                        }
                    }
                }
                //处理选中状态(因为properties函数不写的话不方便模拟相应点击函数而赋值会造成死循环==。)
                OnRefresh();
            }
        }
    }
    //路径
    protected string path = string.Empty;
    protected string prefix = "upper";
    #endregion
    public Button mNormalBtn;
    public Button mSelectedBtn;
    #endregion
    #region 覆写方法
    protected void Awake()
    {
        // Expects the parent to carry an EmotionBox; its itemList becomes the shared sibling list.
        mEmotionBox = transform.parent.gameObject.GetComponent<EmotionBox>();
        emotionItems = mEmotionBox.itemList;
        mNormalBtn.gameObject.SetActive(true);
        mSelectedBtn.gameObject.SetActive(false);
        mNormalBtn.onClick.AddListener(OnClickNormalBtn);
        mSelectedBtn.onClick.AddListener(OnClickSelectedBtn);
    }

    protected void Start()
    {

    }

    protected void OnDestroy()
    {
        WJAction.stopAllAction(this.gameObject);
    }
    #endregion

    #region 功能函数
    public void ReloadSpr()
    {
        SpriteRenderer spri = this.GetComponent<SpriteRenderer>();
        if (spri)
        {
            // For a SpriteRenderer the path is only built and logged, and the sprite is left as it
            // is.
            string path0 = path + "/" + prefix + (index + 1);
            Debug.Log(path0);
        }

        Image image = this.GetComponent<Image>(); 

        if(image)
        { 
            // Example: prefix upper and index 2 give "upper03"; index 9 gives "upper010", because
            // the "0" is always inserted.
            image.sprite =GameUtils.GetAtlasByType("DressUp").GetSprite(prefix + "0" + (index + 1));
        }
    }
    //动画入场
    public void RunAni(float duration = 1f, float delay = 0f, ED_Void call = null)
    {
        // runEffect blocks a second RunAni while one is playing; the end of this action and Close
        // both clear it.
        if (!runEffect)
        {
            runEffect = true;
            this.gameObject.SetActive(true);

            // Scale is reset to one before the damped action, which then sets x and y each frame
            // from separate DampMotion curves.
            this.gameObject.transform.localScale = Vector3.one;
            WJAction.stopAllAction(this.gameObject);
            WJAction act = WJAction.runAction(this.gameObject, delegate (float time)
            {
                float dampX = GameUtils.DampMotion(time, 0.309f, 5, 20);
                float dampY = GameUtils.DampMotion(time, 0.204f, 5, 20);
                this.gameObject.transform.localScale = new Vector3(dampX, dampY, 1);
            }, duration, delay);
            act.overCall += delegate ()
            {
                runEffect = false;
                if (call != null) call();
            };
        } 
    }
    //动画退场
    public void Close(bool destroy,ED_Void call,float duration=0.1f,float delay=0f)
    {
            // Any running entry action is stopped first, so Close takes over from RunAni.
            WJAction.stopAllAction(this.gameObject);
        WJAction act = WJAction.runAction(this.gameObject, delegate (float time)
        {
            float dampX = GameUtils.DampMotion(time, 0.309f, 5, 20);
            float dampY = GameUtils.DampMotion(time, 0.204f, 5, 20);
            // Scale is one minus the damped value, clamped at zero so it never goes negative.
            this.gameObject.transform.localScale = new Vector3(Mathf.Max(0, 1 - dampX), Mathf.Max(0, 1 - dampY), 1);
        },duration,delay);
        act.overCall += delegate ()
        {
            runEffect = false;
            if(call!=null) call();
            if (destroy)
                Destroy(this.gameObject);
            else
                this.gameObject.SetActive(false);
        }; 
    }
    #endregion 
        #region 辅助方法
    protected void OnRefresh()
    {
        mNormalBtn.gameObject.SetActive(!mIsSelected);
        mSelectedBtn.gameObject.SetActive(mIsSelected);
    }

    /// <summary>
    /// The normal button selects before raising OnClick, so listeners see the item already
    /// selected; the selected button only raises OnClick.
    /// </summary>
    protected void OnClickNormalBtn()
    {
        IsSelected = true;
        if (OnClick != null) OnClick(this);
    }

    protected void OnClickSelectedBtn()
    { 
        if (OnClick != null) OnClick(this);
    }
    #endregion
}
}
