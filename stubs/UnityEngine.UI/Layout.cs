// Stand-in for UnityEngine.UI's LayoutGroup and GridLayoutGroup: the settings are kept; no layout pass runs.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class LayoutGroup : UIBehaviour
    {
        private RectOffset m_Padding = new RectOffset();

        public RectOffset padding
        {
            get { return m_Padding; }
            set { m_Padding = value; }
        }
    }

    public class GridLayoutGroup : LayoutGroup
    {
        public Vector2 spacing { get; set; } = Vector2.zero;
    }
}
