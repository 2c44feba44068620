/*
 * Adds a shared click response to this object's Button. Start registers OnButtonEffect on onClick,
 * which plays a press animation and calls Common.PlaySoundEffect unless NeedAnimation or
 * NeedSoundEffect is off.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/** 
 * PlayName: 主要实现按钮的通用效果
 * Usage: 使用button的onclick事件代码实现 OnButtonEffect事件用于为点击事件实现动画和音效
 */
public class ButtonEffect : MonoBehaviour 
{
    public bool NeedSoundEffect = true;

    public bool NeedAnimation = true;


    // Use this for initialization
    void Start()
    {
        Button btn = gameObject.GetComponent<Button>();
        if (btn!=null)
        {
            btn.onClick.AddListener(new UnityAction(OnButtonEffect));
        }
    }

#region 类BEText相关接口
    void OnButtonEffect()
    {
        if (NeedAnimation)
        {
            Animation ani = gameObject.GetComponent<Animation>();
            // On the first click an Animation is added with an instantiated copy of the Resources
            // clip Animation/Button; later clicks reuse it. An existing Animation plays its own
            // default clip instead.
            if (ani == null)
            {
                ani = gameObject.AddComponent<Animation>();
                ani.clip = Instantiate(Resources.Load("Animation/Button")) as AnimationClip;
                ani.AddClip(ani.clip, "Button(Clone)");
            }
            ani.Play();


        }
        if (NeedSoundEffect)
        {
            Common.PlaySoundEffect("general:004");
        }
    }
#endregion

}
