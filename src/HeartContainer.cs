/*
 * Shows hearts collected out of three as a fill bar and an "n / 3" label, both read from
 * GameProgressData. A purchase hides the label and fills the bar.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using TORVILOR;
public class HeartContainer : MonoBehaviour
{
    protected Image slide;
    protected Text threeNum;
    string symbolText = " / 3";

    void Awake()
    {
        slide = WJUtils.FindComponent<Image>(this.gameObject, "program_self_slide");
        threeNum = WJUtils.FindComponent<Text>(this.gameObject, "Count_3");
        int heartCount = MonoSingleton<GameProgressData>.Instance.GetHeart();
        threeNum.text = heartCount.ToString() + symbolText;
        

        // The fill is hearts divided by 3, clamped to 0..1. For example, 2 hearts gives about
        // 0.667, and 5 gives 1.
        float value = heartCount * 1f / 3;
        value = Mathf.Clamp(value, 0, 1f);
        slide.fillAmount = value;

        if(Common.IsInAppPurchased() || Common.IsDatePurchased())
        {
            threeNum.gameObject.SetActive(false);
            slide.fillAmount = 1;
        }
    }

    public void ChangeValue()
    {
        // Rerunning Awake looks up the components again, reapplies the label and the purchase
        // state, and reads the heart count before the tween.
        Awake();
        int heartCount = MonoSingleton<GameProgressData>.Instance.GetHeart();
        
        float value = heartCount * 1f / 3;
        value = Mathf.Clamp(value, 0, 1f);
         

        DOTween.To(() => slide.fillAmount, (fill) => {
            this.slide.fillAmount = fill;

        }, value, 0.5f).OnComplete(() => {
            // The label updates only when the 0.5-second tween finishes.
            threeNum.text = heartCount.ToString() + symbolText;
             
        });
    }
    
}
