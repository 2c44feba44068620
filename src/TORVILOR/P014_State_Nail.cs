/*
 * Runs the nail-styling step. On entry it parks the scroll container at its hidden position and
 * resets the current-item dictionary so every NailShop type is empty except NailShape. It then
 * raises the hand and shows the container. The container's show callback reveals the take-back
 * button, enables the hand collider, selects the NailShape box and turns on its fingertip guide.
 * Click and move handlers go on the five nail colliders. A click in the hand camera moves the
 * camera to that finger, and a fast move makes that finger's worn diamond fly off.
 */
using UnityEngine;
using System.Collections.Generic;

// 指甲造型
namespace TORVILOR
{
    public class P014_State_Nail : LiteState
    {
        private P014Scene scene;
        private GameObject mTypeScrollView;

        public override void OnNotifyEnter()
        {
            base.OnNotifyEnter();

            scene = Performer.GetGameObjParam("SceneGameObject").GetComponent<P014Scene>();

            // Initialize needs scene, so it must run after this assignment.
            Initialize();
        }

        public override void OnNotifyExit()
        {
            base.OnNotifyExit();
        }

        // 外部属性初始化
        protected void Initialize()
        {
            InitScrollContainer();
            // The container is activated before Show is called on it.
            scene.mScrollContatiner.gameObject.SetActive(true);
            scene.mHandCtrl.MoveUp();
            // For a Unity ScrollRect, a vertical normalized position of 0 is the bottom of the
            // NailShape list.
            scene.mScrollContatiner.mLocationTypeBoxs["NailShape"].mScrollRect.verticalNormalizedPosition = 0;
            scene.mScrollContatiner.Show(delegate ()
            {
                scene.mScrollContatiner.mTakeBackBtn.SetActive(true);
                scene.mHandCtrl.mUGUIEventDelegate.GetComponent<BoxCollider>().enabled = true;
                scene.mScrollContatiner.MoveComplete(scene.mScrollContatiner.mLocationTypeBoxs["NailShape"], false);
                scene.SetScrollContainerFingerTip(true);
            },2f);
            // Runs at once, not in the Show callback, so the nail handlers exist while the
            // container is still moving.
            InitNailEvent();
            scene.InitMaskEvnet();
        }

        // 指甲UI属性初始化
        public void InitScrollContainer()
        {
            // On iPhone X the hidden position is shifted 50 units along x.
            if (PBase.isIphoneX)
            {
                scene.mScrollContatiner.transform.localPosition = WJUtils.FindGameObjectByNameInAllChildren(scene.mUIRoot, "ScrollHidePos").transform.localPosition + new Vector3(50f, 0, 0);
            }
            else
            {
                scene.mScrollContatiner.transform.localPosition = WJUtils.FindGameObjectByNameInAllChildren(scene.mUIRoot, "ScrollHidePos").transform.localPosition;
            }
            scene.mScrollContatiner.mTakeBackBtn.SetActive(false);
            // A new dictionary drops any choices made on an earlier entry to this state.
            scene.mCurItemDic = new Dictionary<string, string>();
            List<ScrollTypeTemplate> thedata = scene.mScrollContatiner.GetTyepDataByType(ScrollBase.ScrollContainerType.NailShop.ToString());
            for (int i = 0; i < thedata.Count; i++)
            {
                scene.SetCurItemDicByType(thedata[i].key, string.Empty);
            }
            // Overrides the empty value set in the loop, so NailShape starts on its first shape.
            scene.mCurItemDic["NailShape"] = "NailShape01";
        }


        // 指甲事件初始化
        public void InitNailEvent()
        {
            // Colliders "NailColliderBox_1" to "_5" must exist under the hand, or GetComponent
            // throws on null.
            for (int i = 1; i <= 5; i++)
            {
                GameObject tempJewe = WJUtils.FindGameObjectByNameInAllChildren(scene.Hand_Root, "NailColliderBox_" + i);
                // Removing an old delegate before adding a new one keeps repeated entries from
                // stacking handlers on the same collider.
                if (tempJewe.GetComponent<P001UGUIEventDelegate>() != null)
                {
                    GameObject.Destroy(tempJewe.GetComponent<P001UGUIEventDelegate>());
                }
                P001UGUIEventDelegate mUGUIEventDelegate = tempJewe.gameObject.AddComponent<P001UGUIEventDelegate>();
                // tempJewe is declared inside the loop body, so each closure captures its own
                // collider.
                mUGUIEventDelegate.OnClick += (P001UGUIEventDelegate sender) =>
               {
                   scene.mBrush.mfingerTip.EnbaleTip = false;
                   if (scene.mCurSelectedCameraState == P014Scene.E_SelectedCameraState.HandCamera)
                   {
                       // "NailColliderBox_4" gives 3; the enum value with that number is passed by
                       // name to CameraMove.
                       int thenumber = int.Parse(tempJewe.name.Split('_')[1]) - 1;
                       P014Scene.E_CameraFingerAniType _curType = (P014Scene.E_CameraFingerAniType)thenumber;
                       scene.mCurCameraFingerAniType = _curType;
                       scene.CameraMove(_curType.ToString(),null);
                   }
               };
                mUGUIEventDelegate.OnMoving += OnMovingDeleteDiamond;
            }
        }

        protected void OnMovingDeleteDiamond(P001UGUIEventDelegate sender, Vector2 delta)
        {
            // The move must be longer than √20 ≈ 4.47 units: a delta of (3, 4) gives 25 and
            // passes, while (3, 3) gives 18 and does not.
            if (delta.sqrMagnitude > 20)
            {
                // Only the last character of the name is read, which works for the single-digit
                // suffixes 1 to 5.
                int Index = int.Parse(sender.name.Substring(sender.name.Length - 1, 1)) - 1;
                GameObject Diamond = scene.mHandCtrl.mFingernailElementArray[Index].DiamondBindObject;
                GameObject Jewe = null;
                // If several children match, the last matching child is used.
                foreach (Transform tempTrans in Diamond.transform)
                {
                    if (tempTrans.name.StartsWith("CH_Diamond_"))
                    {
                        Jewe = tempTrans.gameObject;
                    }
                }
                // Only a diamond in the worn list flies out; a missing or destroyed one converts
                // to false.
                if (Jewe && scene.mHandCtrl.mDiamondWearList.Contains(Jewe))
                {
                    scene.mHandCtrl.RingFlyOut(Jewe);
                }
            }
        }
    }
}
