/*
 * Shows a popup with a Spine message animation picked by language, plays it in, then loops an idle
 * until OK is tapped. AnimationState_Complete drives the chain: "aniIn" leads to a looping
 * "aniIdle", and "aniClick" hides the dialog when it ends. Setup starts two timers: particles two
 * seconds after the show finishes, and a pointing finger eight seconds after setup if OK has not
 * been tapped.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using TORVILOR;
using Spine;
using Spine.Unity;
using AnimationState = Spine.AnimationState;

public class HintDialog_message : PopupBoxBase
{
    protected PBase mCurScene;

    protected Button mOkBtn;

    protected ED_Void OnClickOkBtnCallBack;

    protected SkeletonGraphic message;

    protected GameObject finger;
    protected bool isClick = false;

    public static HintDialog_message CreateDialog(PBase curScene, GameObject parent,ED_Void _okCallback = null)
    {
        HintDialog_message dialog;
        GameObject goItem = WJUtils.InstantiatePrefab("UI/Prefabs/HintDialog_ayr_3", parent);
        dialog = goItem.GetComponent<HintDialog_message>();

        dialog.mCurScene = curScene;
        dialog.OnClickOkBtnCallBack = _okCallback;
        return dialog;
    }

    #region 初始化部分
    protected override void SuperAwake()
    {
        base.SuperAwake();
        Initialize();
    }

    protected override void SuperStart()
    {
        base.SuperStart();
    }

    #endregion
   

    protected void Initialize()
    {
        finger = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "finger");
        mOkBtn = WJUtils.FindComponent<Button>(gameObject, "board_ok");
        mOkBtn.onClick.AddListener(OnClickOkButton);
        // Keeps the graphic for the current language and hides the other. The chosen one also
        // starts hidden and is shown only when the show completes.
        message = WJUtils.FindComponent<SkeletonGraphic>(this.gameObject, GameUtils.IsChinese() ? "message_cn" : "message_en");
        WJUtils.FindComponent<SkeletonGraphic>(gameObject, GameUtils.IsChinese() ? "message_en" : "message_cn").gameObject.SetActive(false);
        message.gameObject.SetActive(false);

        Show(()=>
        {
            message.gameObject.SetActive(true);
            PlayAnimationSkeletonGraphic(message, "aniIn", false, AnimationState_Complete);
            // The particle timer starts when the show animation ends, so particles appear two
            // seconds after the message becomes visible.
            Schedule.scheduleOnce(this.gameObject, (f) =>
            {
                Common.ShowParticles("Particles/general/letterboom", mContent.gameObject, -1, false);
            }, 2f);
        });

        // This timer starts at setup, not at the end of the show. isClick stops the hint once OK
        // has been pressed.
        Schedule.scheduleOnce(this.gameObject, (f) =>
       {
           if (!isClick)
           {
               if (finger.activeSelf == false)
               {
                   finger.gameObject.SetActive(true);
               }
           }
        
       }, 8f);

    }

    protected void OnClickOkButton()
    {
        finger.gameObject.SetActive(false);
        isClick = true;
        // Turns off raycast on OK so it can't be pressed again while aniClick plays.
        mOkBtn.GetComponent<Image>().raycastTarget = false;
        Common.PlaySoundEffect("general:004");
        if (OnClickOkBtnCallBack != null)
        {
            OnClickOkBtnCallBack();
        }
        // Hiding is left to AnimationState_Complete, which calls Hide when aniClick finishes.
        PlayAnimationSkeletonGraphic(message, "aniClick", false, AnimationState_Complete);
    }

    #region skeletonAni
    void AnimationState_Complete(TrackEntry trackEntry)
    {
        if (trackEntry.animation.name == "aniIn")
        {
            // Called with no handler, so starting the idle loop adds no extra subscription.
            PlayAnimationSkeletonGraphic(message, "aniIdle",true);
        }
        else if (trackEntry.animation.name == "aniIdle")
        {
            // A looping track raises Complete at the end of each cycle, so the handler detaches on
            // the first idle cycle. OnClickOkButton subscribes it again before playing aniClick.
            message.AnimationState.Complete -= AnimationState_Complete;
        }
        else if (trackEntry.animation.name == "aniClick")
        {
            message.AnimationState.Complete -= AnimationState_Complete;
            Hide(null);
        }
    }

    /// <summary>
    /// 播放动作
    /// </summary>
    /// <param name="skeleton"></param>
    /// <param name="aniName"></param>
    /// <param name="loop"></param>
    /// <param name="callBack"></param>
    protected void PlayAnimationSkeletonGraphic(SkeletonGraphic skeleton, string aniName, bool loop, AnimationState.TrackEntryDelegate callBack = null)
    {
        // If the name isn't in the skeleton data, nothing plays, but the callback is still
        // attached below.
        Spine.Animation animation = skeleton.skeletonDataAsset.GetSkeletonData(false).FindAnimation(aniName);
        if (animation != null)
        {
            skeleton.AnimationState.SetAnimation(0, animation, loop);
        }

        // Adding a null delegate leaves the event's handler list unchanged. Each call with a
        // handler adds one more subscription.
        skeleton.AnimationState.Complete += callBack;
    }
    #endregion

}
