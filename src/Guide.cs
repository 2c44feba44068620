/*
 * Shows a tutorial overlay. Show instantiates the Guide prefab under a parent and stores the
 * callback. Start reveals a pointing finger after 1.5 seconds. A tap on the Click child cancels
 * that delay, destroys the Click object and runs the callback.
 */
using UnityEngine;
using DG.Tweening;

public class Guide : MonoBehaviour
{
    protected DragObject clickDrag;
    public ED_Void guideClick;

    protected GameObject finger;

    public static Guide Show(GameObject parent, ED_Void callBack)
    {
        GameObject instance = WJUtils.InstantiatePrefab("Guide/Guide", parent);
        instance.GetComponent<Guide>().guideClick = callBack;
        return instance.GetComponent<Guide>();
    }

    void Start()
    {
        clickDrag = WJUtils.FindComponent<DragObject>(this.gameObject, "Click");
        clickDrag.OnClick += new DragObject.EventClick(OnClickGuide);

        finger = WJUtils.FindGameObjectByNameInAllChildren(this.gameObject, "fingerUI");

        Schedule.scheduleOnce(this.gameObject, (remainTime) => {
            finger.SetActive(true);
        }, 1.5f);
    }

    private bool OnClickGuide(DragObject sender)
    {
        // This cancels the finger reveal if the tap comes before 1.5 seconds have passed.
        Schedule.stopAllSchedule(this.gameObject);
        // Only the tapped Click object is destroyed. The rest of the overlay, including the
        // finger, stays in place.
        Destroy(sender.gameObject);
        if (guideClick != null)
        {
            guideClick();
        }
        return false;
    }
}
