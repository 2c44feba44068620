/*
 * Runs the nail-cutting step, which works like the buffing step with scissors. It spawns the tool,
 * aims the guide fingertip at the second nail, refreshes the nail mesh colliders and slides the
 * tool in before wiring the drag callbacks. While the tool is dragged, a camera ray through
 * "CollisionPos" finds nail colliders. A visible broken-nail mesh under the hit nail is hidden,
 * with a sound, a scissor animation and particles. After five distinct cuts, the return flies the
 * tool out and sets Performer to "buffbar". Unlike the buffing step, the pulse runs on the tool's
 * first child, and a tap only rotates the tool back.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using DG.Tweening;

// Manicure剪指甲
namespace TORVILOR
{
    public class P014_State_Manicure : LiteState
    {
        private P014Scene scene;                    
        private GameObject manicureTool;            //美甲剪
        private DoTweenParam manicureToolInAnimParam;   // 从屏幕左侧移进来动画
        private DoTweenParam manicureToolOutAnimParam;  // 从屏幕右侧移出去动画
        private DragObject manicureToolDrag;
        protected GameObject Hand_Root;
        protected bool isFinish;
        /// <summary>
        /// Holds each cut broken-nail object once; its count drives completion.
        /// </summary>
        protected List<GameObject> CuttedNailList = new List<GameObject>();
        /// <summary>
        /// The scissor animator on the tool; a cut starts the "Nail" clip only while "Idle" is
        /// playing.
        /// </summary>
        protected CustomAnimator customAni;
        private string manicurepath = "UI/P014/P014_PR_Scissors";
        protected Vector3 originRotain = new Vector3(-21.14f, -35.17f, 33.063f);
        protected Vector3 currentRotain = new Vector3(-23.17f, 13.727f, -2.712f);
        protected FingerTip3D mFinger;
        private bool isMoved;
        private Vector3 origin = Vector3.zero;

        public override void OnNotifyEnter()
        {
            base.OnNotifyEnter();
            scene = Performer.GetGameObjParam("SceneGameObject").GetComponent<P014Scene>();

            // Looked up by name under the art root, unlike the buffing step, which reads
            // scene.Hand_Root.
            Hand_Root = WJUtils.FindGameObjectByName(scene.mArt, "Hand");
            manicureToolInAnimParam = scene.mToolInAnimation;
            manicureToolOutAnimParam = scene.mToolOutAnimation;

            manicureTool = WJUtils.InstantiatePrefab(manicurepath, scene.mToolsRoot);    //显示指甲剪子
            customAni = manicureTool.GetComponentInChildren<CustomAnimator>();
            manicureTool.transform.localPosition = scene.mToolHidePos.transform.localPosition;
            manicureTool.transform.GetChild(0).transform.localEulerAngles = originRotain;
            mFinger = manicureTool.GetComponentInChildren<FingerTip3D>();

            //获取手指指尖与相机中心点的距离
            var tarTrans = mFinger.transform;
            var mcam = Camera.main;
            Vector3 objToCam = tarTrans.position - mcam.transform.position;
            // A depth along the camera's forward axis, used as the z for ScreenToWorldPoint so the
            // guide target lies in the fingertip's depth plane.
            float distanceToObj = Vector3.Dot(objToCam, mcam.transform.forward);
            //获取指甲屏幕位置
            Vector3 ss = WJUtils.FindGameObjectByNameInAllChildren(scene.mArt, "NailColliderBox_2").transform.position;
            ss = Camera.main.WorldToScreenPoint(ss);
            //获取射线投射的位置
            ss = Camera.main.ScreenToWorldPoint(new Vector3(ss.x, ss.y, distanceToObj));

            mFinger.SetTarget(ss);


            FingernailManager.RefreshMeshCollider();

            Common.PlaySoundEffect("general:014");
            manicureToolInAnimParam.duration = 1.2f;
            DoTweenAnimation.DoMove(manicureTool.transform, manicureToolInAnimParam, null, delegate ()
            {
                // 出现指南动画
                manicureToolDrag = manicureTool.GetComponent<DragObject>();
                if (manicureToolDrag == null)
                {
                    manicureToolDrag = manicureTool.AddComponent<DragObject>();
                }
                manicureToolDrag.enabled = false;
                manicureToolDrag.haveGoBack = false;
                manicureToolDrag.NoTouchEffect = true;
                // The plain begin event carries no pointer data, so no SetTargetPosition call is
                // made here.
                manicureToolDrag.OnTouchBegin += OnDragBegin;
                manicureToolDrag.OnMovingData += OnDragMoving;
                manicureToolDrag.OnTouchEnd += OnDragEnd;
                manicureToolDrag.OnSpecialGoBack += OnSpecialReturn;
                origin = manicureToolDrag.transform.localPosition;
       
                // The pulse runs on the first child, so SetAnimation must find a TweenScale there.
                SetAnimation(manicureToolDrag.transform.GetChild(0), true);
                mFinger.EnbaleTip = true;

             
            });
        }

        public override void OnNotifyExit()
        {
            base.OnNotifyExit();
        }

        // Touch开始
        protected bool OnDragBegin(DragObject sender)
        {
            mFinger.EnbaleTip = false;
            scene.CancelSlider(true);
            // Stops the child's pulse and snaps its scale to one before tilting it to the working
            // angle.
            SetAnimation(sender.transform.GetChild(0), false);
            sender.transform.GetChild(0).transform.DOLocalRotate(currentRotain, 0.8f);
            isMoved = false;
            return false;
        }

        // 移动中
        protected bool OnDragMoving(DragObject sender, PointerEventData data)
        {
            isMoved = true;

            Vector3 collisionPos = WJUtils.FindGameObjectByNameInAllChildren(sender.gameObject, "CollisionPos").transform.position;
            // Camera ray through the screen pixel of the tool's CollisionPos; every collider along
            // it is checked.
            Ray rayTest = Camera.main.ScreenPointToRay(Camera.main.WorldToScreenPoint(collisionPos));
            RaycastHit[] TargetsAll = Physics.RaycastAll(rayTest);
            for (int k = 0; k < TargetsAll.Length; k++)
            {
                
                if (TargetsAll[k].collider.name.StartsWith("NailColliderBox_"))
                {
                    var col = TargetsAll[k].collider.gameObject;
                    // "NailColliderBox_1" maps to finger 0; a non-numeric suffix makes int.Parse
                    // throw.
                    var finger = int.Parse(col.name.Split('_')[1]) - 1;
                    var TipSoundBox = scene.mHandCtrl.mFingernailElementArray[finger].ShapeObject.transform.parent;
                    // The mesh that gets cut is the first child of the shape object's parent, not
                    // the shape object itself.
                    var nail = TipSoundBox.GetChild(0).gameObject;
                    // Only a broken-nail mesh whose renderer is still on counts. Hiding it both
                    // shows the cut and keeps the same nail from triggering again.
                    if (nail.name.StartsWith("CH_Brokennails") && nail.GetComponent<SkinnedMeshRenderer>().enabled)
                    {
                        nail.GetComponent<SkinnedMeshRenderer>().enabled = false;
                        // Skips the cut sound while it is already playing, so fast consecutive
                        // cuts do not stack it.
                        if (!Common.IsPlaySoundEffect("014:001"))
                        {
                            Common.PlaySoundEffect("014:001");
                        }
                        // Starts "Nail" only from "Idle", so a cut during a running clip does not
                        // restart it; the first play's completion starts "Nail" again with 100 as
                        // its second argument.
                        if (customAni.IsPlaying("Idle"))
                        {
                            customAni.PlayAnimation("Nail", 1, delegate (CustomAnimator a)
                            {
                                customAni.PlayAnimation("Nail", 100, null);
                            });
                        }
                        string profabName = "finger_tipe_" + finger;
                        if (!CuttedNailList.Contains(nail))
                        {
                            CuttedNailList.Add(nail);
                            Common.ShowParticles("Particles/p014_Nailshop/gfx136_scissors", scene.NailPointList[finger], 2f);
                        }
                    }
                }

            }
            // Five distinct cuts finish the step once; isFinish blocks any further progress-bar
            // increase.
            if (CuttedNailList.Count == 5 && !isFinish)
            {
                isFinish = true;
                scene.HeartProgressBarChangeValue("manicure", 0.1f);
                sender.SetFalse(data, true);
            }
            // On every move event, origin, the resting rotation and unit scale are re-registered
            // as the drag's start transform.
            sender.SetStartTransform(origin, Quaternion.Euler(originRotain), Vector3.one);
            return false;
        }

        // Touch 结束
        protected bool OnDragEnd(DragObject sender)
        {
            if (isFinish)
            {
                sender.CanDragMove = false;
            }
            // A tap only rotates the child back and restarts its pulse. Unlike the buffing step,
            // there is no return call, and the rotation has no id that OnDragBegin could kill.
            if (!isMoved)
            {
                DOTween.Kill(sender.transform.GetChild(0).transform);
                sender.transform.GetChild(0).transform.DOLocalRotate(originRotain, 0.5f).OnComplete(() =>
                {
                    SetAnimation(sender.transform.GetChild(0).transform, true);
                });
            }
            return false;
        }

        // 回弹
        protected bool OnReturen(DragObject sender)
        {
            // Called only from OnSpecialReturn, after the return tweens finish.
            if (isFinish)
            {
                Common.ShowParticles("Particles/p014_Nailshop/gfx138_finishnail", scene.mUIRoot);
                Common.PlaySoundEffect("general:009");
                GameObject.Destroy(manicureToolDrag);

                manicureToolOutAnimParam.duration = 1.2f;
                // Moves the fly-out's start object to a fixed local position before the tool moves
                // out.
                manicureToolOutAnimParam.start.transform.localPosition = new Vector3(3.0031f, -0.1957f, -9.1488f);
                DoTweenAnimation.DoMove(manicureTool.transform, manicureToolOutAnimParam, null, delegate ()
                {
                    Debug.Log("     指甲剪移动结束     ");
                    GameObject.Destroy(manicureTool);
                    // Switches to the buffing state only after the tool has left and been
                    // destroyed.
                    Performer.NextState = "buffbar";
                });
            }
            else
            {
                // Not finished yet, so the idle pulse on the child starts again.
                SetAnimation(sender.transform.GetChild(0), true);
            }
            return false;
        }


        // 被完美地拖拽回去
        protected bool OnSpecialReturn(DragObject sender)
        {
            scene.CancelSlider(false);
            // Kills tweens on the root only; the child's rotation from drag begin may still be
            // running when the 0.8s return rotation starts.
            DOTween.Kill(sender.transform);
            sender.SetEnabled(false);
            float move = 0.8f;
            float delay = 0f;
            sender.transform.DOLocalMove(origin, move).SetDelay(delay);
            sender.transform.GetChild(0).transform.DOLocalRotate(originRotain, move).SetDelay(delay);
            // OnReturen hangs off the scale tween; with the same 0.8s duration and zero delay, it
            // fires when the move and rotation also end.
            DOTween.To(() => sender.transform.localScale, sc => sender.transform.localScale = sc, new Vector3(1f, 1f, 1f), move).SetDelay(delay).OnComplete(() =>
            {
                sender.SetEnabled(true);
                OnReturen(sender);
            });
            return false;
        }

        /// <summary>
        /// Same toggle as in the buffing step, except that turning it off sets the scale to one at
        /// once instead of easing it.
        /// </summary>
        protected void SetAnimation(Transform transTarget, bool isActive = true)
        {
            TweenScale tweenScale = transTarget.GetComponent<TweenScale>();
            if (isActive)
            {
                DOTween.Kill("ani");
                DOTween.To(() => transTarget.localScale, sc => transTarget.localScale = sc, tweenScale.from, 0.8f).OnComplete(() =>
                {
                    tweenScale.enabled = true;
                    tweenScale.DoMove();
                }).SetId("ani");
            }
            else
            {
                tweenScale.Stop();
                tweenScale.enabled = false;
                DOTween.Kill("ani");
                transTarget.localScale = Vector3.one;
            }
        }
    }
}
