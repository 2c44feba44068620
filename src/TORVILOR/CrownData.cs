/*
 * Gathers the crown's diamond slots on Awake: every direct child of the "crownContainer" and
 * "SpecialCrownContainer" descendants goes into one of two slot lists. It also takes this
 * renderer's material so that callers can recolour the crown.
 */
namespace TORVILOR {
    public class CrownData : UnityEngine.MonoBehaviour {
        public UnityEngine.GameObject diamondRoot;
        public UnityEngine.GameObject specDiamondRoot;
        public UnityEngine.Material crownMat;
        public System.Collections.Generic.List<UnityEngine.GameObject> diaParentList;
        public System.Collections.Generic.List<UnityEngine.GameObject> specDiaParentList;

        private void Awake() {
            diamondRoot = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "crownContainer");
            specDiamondRoot = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "SpecialCrownContainer");
            // The lists are only appended to, so each list must already exist before Awake runs.
            foreach (UnityEngine.Transform child in diamondRoot.transform) {
                diaParentList.Add(child.gameObject);
            }
            foreach (UnityEngine.Transform child in specDiamondRoot.transform) {
                specDiaParentList.Add(child.gameObject);
            }
            // Renderer.material returns this renderer's own material instance, so colour changes
            // made through crownMat affect this crown alone.
            crownMat = GetComponent<UnityEngine.Renderer>().material;
        }
    }
}
