/*
 * Gives a button a pop-in scale animation each time it is enabled. On click it plays a press
 * animation clip and a sound, and a public flag switches each one off. At Start it also removes
 * any ButtonEffect component on the same object.
 */
using UnityEngine;
using UnityEngine.UI;
using TORVILOR;

public class ButtonQAni : MonoBehaviour
{
    public bool NeedSoundEffect = true;
    public bool NeedAnimation = true;
    void Awake()
    {
        // Starts at zero scale so the enable animation grows the button from nothing.
        this.gameObject.transform.localScale = Vector3.zero;
    }

    void Start()
    {
        Button tButton = this.gameObject.GetComponent<Button>();
        if (tButton != null)
        {
            tButton.onClick.AddListener(OnButtonEffect);
        }
        if (this.gameObject.GetComponent<ButtonEffect>() != null)
        {
            Destroy(this.gameObject.GetComponent<ButtonEffect>());
        }
    }

    void OnEnable()
    {
        WJAction.stopAllAction(this.gameObject);
        WJAction tAction = WJAction.runAction(gameObject, delegate(float time)
        {
            // Width and height pass different second arguments to DampMotion, so the two axes
            // scale differently over time.
            float tWidth = GameUtils.DampMotion(time, 0.309f, 5, 20);
            float tHeight = GameUtils.DampMotion(time, 0.204f, 5, 20);
            transform.localScale = new Vector3(tWidth, tHeight, 1);
        }, 1, 0.2f);
    }

    private void OnButtonEffect()
    {
        if (NeedAnimation)
        {
            Animation tAnim = this.gameObject.GetComponent<Animation>();
            if (tAnim == null)
            {
                // The Animation is added on the first click, with the clip loaded from Resources
                // and registered under the name Instantiate gives the copy.
                tAnim = this.gameObject.AddComponent<Animation>();
                tAnim.clip = Instantiate(Resources.Load("Animation/Button")) as AnimationClip;
                tAnim.AddClip(tAnim.clip, "Button(Clone)");
            }
            tAnim.Play();
        }

        if (NeedSoundEffect)
        {
            Common.PlaySoundEffect("Common:button");
        }
    }
}
