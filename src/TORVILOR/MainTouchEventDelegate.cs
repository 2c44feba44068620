/*
 * Receives the OnMainTouchClick message that MainTouch sends to a tapped collider and re-raises it
 * as OnClick and OnClickObj for this GameObject.
 */
using UnityEngine;
namespace TORVILOR
{
    public class MainTouchEventDelegate : MonoBehaviour
    {
        public delegate void ED_ClickObj(GameObject obj);
        public event ED_Void OnClick;
        public event ED_ClickObj OnClickObj;

        public void OnMainTouchClick()
        {
            if (OnClick != null)
            {
                OnClick();
            }
            if (OnClickObj != null)
            {
                OnClickObj(gameObject);
            }
        }
    }
}
