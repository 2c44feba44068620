/*
 * Blocks repeat clicks on a button for 0.2 seconds after each click. A click turns off raycasting
 * on the object's Image, or makes the Button non-interactable if there is no Image. A delayed
 * Invoke then turns it back on.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonDelayActive : MonoBehaviour
{
    Button button;

    void Awake()
    {
        button = this.gameObject.GetComponent<Button>();
        button.onClick.AddListener(OnClickButton);
    }

    private void OnClickButton()
    {
        if (this.gameObject.GetComponent<Image>() != null)
        {
            this.gameObject.GetComponent<Image>().raycastTarget = false;
        }
        else
        {
            button.interactable = false;
        }
        this.Invoke("DelayActive", 0.2f);
    }

    void DelayActive()
    {
        this.CancelInvoke("DelayActive");
        if (this.gameObject.GetComponent<Image>() != null)
        {
            this.gameObject.GetComponent<Image>().raycastTarget = true;
        }
        else
        {
            button.interactable = true;
        }
    }
}
