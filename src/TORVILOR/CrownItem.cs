/*
 * Scroll-list item for the crown page. A click on a non-draggable item swaps the whole crown
 * through the scene; a click on a draggable paintbrush item gives the crown material a random
 * colour. Dropping a draggable diamond item on a matching slot puts a copy of its prefab there.
 * The scene is found in OnStart on the "PBase" object. Item keys must have the form
 * "prefix_suffix", because the part after the underscore names the crown or the diamond prefab.
 */
namespace TORVILOR {
    public class CrownItem : UIMiniScrollItem {
        public static UIMiniScrollItem curItem;
        public TORVILOR.P017Scene curGame;

        protected override void OnStart() {
            base.OnStart();
            curGame = UnityEngine.GameObject.Find("PBase").GetComponent<TORVILOR.P017Scene>();
            mCanWhenDragItemUpdateScrollView = true;
        }

        protected override void OnTouchBeginEvent(UIMiniScrollItem item) {
            base.OnTouchBeginEvent(item);
        }

        protected override void OnTouchEndEvent(UIMiniScrollItem item) {
            base.OnTouchEndEvent(item);
        }

        /// <summary>
        /// Returns the key of the item the container holds for this item's type, or an empty string
        /// when that entry is null.
        /// </summary>
        public override string OnQueryItemEvent(UIMiniScrollItem item) {
            if (mScrollContainer.mCurItemByTypeDic[item.itemData.Type] != null) {
                item = mScrollContainer.mCurItemByTypeDic[item.itemData.Type];
                return item.itemData.key;
            }
            return string.Empty;
        }

        protected override void OnClickNormalItemEvent(UIMiniScrollItem item) {
            if (item.itemData.CanDrag) {
                if (item.itemData.IsPaintbrush) {
                    // Each channel is one of 0, 0.1 … 1.0, because the int Range(0, 11) yields 0
                    // to 10; a roll of 7 gives 0.7.
                    UnityEngine.Color color = new UnityEngine.Color(UnityEngine.Random.Range(0, 11) * 0.1f, UnityEngine.Random.Range(0, 11) * 0.1f, UnityEngine.Random.Range(0, 11) * 0.1f);
                    curGame.curCorwn.crownMat.SetColor("_Color", color);
                }
            } else {
                // The key needs an underscore: "crown_3" passes "3" to ReplaceCrown.
                curGame.ReplaceCrown(item.itemData.key.Split('_')[1]);
            }
        }

        protected override void OnClickSelectedItemEvent(UIMiniScrollItem item) {
            UnityEngine.Debug.Log("ClickSelected");
        }

        protected override void OnDragOutEvent(UIMiniScrollItem item) {
            base.OnDragOutEvent(item);
            // An item dragged out of the list also runs its click handling through
            // OnClickItemkEvent.
            OnClickItemkEvent(item);
        }

        protected override void OnMovingEvent(UIMiniScrollItem item, UnityEngine.Vector3 collisionPos) {
            base.OnMovingEvent(item, collisionPos);
        }

        protected override bool OnMoveEndEvent(UIMiniScrollItem item, UnityEngine.EventSystems.PointerEventData eventData) {
            // Every collider under the drop point is checked, so one drop can fill each matching
            // slot the ray passes through.
            UnityEngine.RaycastHit[] hits = GPFUtils.RayHits((UnityEngine.Vector3)eventData.position);
            for (int i = 0; i < hits.Length; i++) {
                string hitName = hits[i].collider.name;
                string endIndex = item.itemData.key.Split('_')[1];
                if (item.itemData.Type == "CrownDiamond") {
                    // Diamond items fit only colliders named from "crown", and special items only
                    // those named from "SpecialCrown". A slot with at most one child accepts the
                    // drop, and that child is replaced.
                    if (hitName.StartsWith("crown") && hits[i].collider.transform.childCount <= 1) {
                        AddDiamond(hits[i].collider.gameObject, endIndex, false);
                        item.mIcon.gameObject.SetActive(false);
                    }
                } else if (item.itemData.Type == "CrownSpec" && hits[i].collider.transform.childCount <= 1 && hitName.StartsWith("SpecialCrown")) {
                    AddDiamond(hits[i].collider.gameObject, endIndex, true);
                    item.mIcon.gameObject.SetActive(false);
                }
            }
            // Returns false whether or not a diamond was placed.
            return false;
        }

        protected override void OnDragEndIconChange() {
            mIcon.gameObject.SetActive(true);
        }

        /// <summary>
        /// Puts "UI/P017/crown" or "UI/P017/SpecialCrown" plus endIndex under parent, at its origin
        /// with no rotation. The copy is named endIndex so that a repeat drop can be recognised.
        /// </summary>
        protected void AddDiamond(UnityEngine.GameObject parent, string endIndex, bool isSpacial = false) {
            string prefabPath = isSpacial ? "UI/P017/SpecialCrown" : "UI/P017/crown";
            if (parent.transform.childCount != 0) {
                // Dropping the same diamond again does nothing; a different one replaces the first
                // child.
                if (parent.transform.GetChild(0).name.Equals(endIndex)) {
                    return;
                }
                UnityEngine.Object.Destroy(parent.transform.GetChild(0).gameObject);
            }
            // The finish check receives the full prefab path, e.g. "UI/P017/crown" + "2" gives
            // "UI/P017/crown2". It runs before the new diamond exists.
            curGame.CheckGameFinish(prefabPath + endIndex);
            UnityEngine.GameObject diamond = UnityEngine.Object.Instantiate(UnityEngine.Resources.Load<UnityEngine.GameObject>(prefabPath + endIndex));
            diamond.transform.parent = parent.transform;
            diamond.transform.localPosition = UnityEngine.Vector3.zero;
            diamond.transform.localRotation = UnityEngine.Quaternion.Euler(UnityEngine.Vector3.zero);
            diamond.name = endIndex;
        }
    }
}
