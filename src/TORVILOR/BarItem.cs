/*
 * Holds per-bar data: index and type default to -1, plus a name, node, slider and value.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TORVILOR
{
    public class BarItem : MonoBehaviour
    {
        public int index = -1;

        public int type = -1;

        public string markName;

        public GameObject node;

        public RadioSlider userData;

        public float value;
    }

}
