/*
 * Sets draw order once at Start. For UI it forces a Canvas with overridden sorting at the given
 * order. Otherwise it sets that sortingOrder on every Renderer in this object and its children.
 */
using UnityEngine;
namespace TORVILOR
{
    public class UIDepth : MonoBehaviour
    {
        public int order;
        public bool isUI = true;

        // Use this for initialization
        void Start()
        {
            if (isUI)
            {
                Canvas tCanvas = this.GetComponent<Canvas>();
                if (tCanvas == null)
                {
                    tCanvas = this.gameObject.AddComponent<Canvas>();
                }
                // Without overrideSorting the nested Canvas keeps its parent's order.
                tCanvas.overrideSorting = true;
                tCanvas.sortingOrder = order;
            }
            else
            {
                Renderer[] tRenders = this.GetComponentsInChildren<Renderer>();
                for (int i = 0; i < tRenders.Length; i++)
                {
                    tRenders[i].sortingOrder = order;
                }
            }
        }
    }
}
