/*
 * Runs the nail-buffing step. On entry it spawns the buff-bar tool, aims its guide fingertip at
 * the second nail and slides the tool in. Only after that slide finishes does it attach the drag
 * callbacks. While the tool is dragged, a camera ray through its "CollisionPos" child finds nail
 * colliders. Each nail hit for the first time gets new textures, a sound and particles. Once five
 * different nails are buffed, the tool's return flies it out and switches Performer to "nail". The
 * callbacks share scene, origin, isMoved and isFinish, and coordinate through tweens tagged "ani"
 * and "end".
 */
namespace TORVILOR
{
    using UnityEngine;
    using System.Collections.Generic;
    using UnityEngine.EventSystems;
    using DG.Tweening;

    // buffer抛光
    public class P014_State_Buffbar : LiteState
    {
        /// <summary>
        /// Set once in OnNotifyEnter; every drag callback reads the scene's hand controller, nail
        /// points and progress bar through it.
        /// </summary>
        private P014Scene scene;                    
        private GameObject buffbarTool;             // buffer美甲棒
        private DoTweenParam buffbarToolInAnimParam;
        private DoTweenParam buffbarToolOutAnimParam;
        private DragObject buffbarToolDrag;
        protected GameObject Hand_Root;
        protected string buffbarPath = "UI/P014/P014_PR_Buff";
        protected List<GameObject> BuffedNailList = new List<GameObject>();

        /// <summary>
        /// Set the first time five distinct nails are buffed; after that OnDragEnd blocks dragging
        /// and OnReturn sends the tool away instead of restarting its pulse.
        /// </summary>
        protected bool isFinish;
        /// <summary>
        /// Both rotations are applied to the tool's first child, not its root: originRotain is the
        /// resting angle and currentRotain is the angle while held.
        /// </summary>
        protected Vector3 originRotain = new Vector3(-40.89f, 66.636f, -67.75f);
        protected Vector3 currentRotain = new Vector3(-71.54f, 152.5f, -157.7f);
        protected FingerTip3D mfinger;
        /// <summary>
        /// Tells a tap from a drag: OnDragBegin clears it, any move event sets it, and OnDragEnd
        /// reads it.
        /// </summary>
        private bool isMoved;
        /// <summary>
        /// Captured after the slide-in completes, so it is the tool's resting local position;
        /// OnSpecialReturn tweens the tool back here.
        /// </summary>
        private Vector3 origin = Vector3.zero;

        public override void OnNotifyEnter()
        {
            base.OnNotifyEnter();

            // If the "SceneGameObject" param has no P014Scene component, scene is null and the
            // next line throws.
            scene = Performer.GetGameObjParam("SceneGameObject").GetComponent<P014Scene>();

            Hand_Root = scene.Hand_Root;
            buffbarToolInAnimParam = scene.mToolInAnimation;
            buffbarToolOutAnimParam = scene.mToolOutAnimation;

            buffbarTool = WJUtils.InstantiatePrefab(buffbarPath, scene.mToolsRoot);
            buffbarTool.transform.localPosition = scene.mToolHidePos.transform.localPosition;
            buffbarTool.transform.GetChild(0).transform.localEulerAngles = originRotain;
            mfinger = buffbarTool.GetComponentInChildren<FingerTip3D>();

            //获取手指指尖与相机中心点的距离
            var tarTrans = mfinger.transform;
            var mcam = Camera.main;
            Vector3 objToCam = tarTrans.position - mcam.transform.position;
            // Projecting onto the camera's forward axis gives a depth, not a straight-line
            // distance. That matches the z that ScreenToWorldPoint expects. For example, a
            // fingertip 10 units in front of the camera yields a target at the nail's screen
            // pixel, 10 units deep, so the guide moves across the nail in the fingertip's own
            // plane.
            float distanceToObj = Vector3.Dot(objToCam, mcam.transform.forward);
            //获取指甲屏幕位置
            Vector3 ss = WJUtils.FindGameObjectByNameInAllChildren(scene.mArt, "NailColliderBox_2").transform.position;
            ss = Camera.main.WorldToScreenPoint(ss);
            //获取射线投射的位置
            ss = Camera.main.ScreenToWorldPoint(new Vector3(ss.x, ss.y, distanceToObj));

            mfinger.SetTarget(ss);

            Common.PlaySoundEffect("general:014");
            buffbarToolInAnimParam.duration = 1.2f;
            // The drag handlers are wired only inside this completion callback, so no callback of
            // this state runs while the tool is still sliding in.
            DoTweenAnimation.DoMove(buffbarTool.transform, buffbarToolInAnimParam, null, delegate ()
            {
                // 出现指南动画
                buffbarToolDrag = buffbarTool.GetComponent<DragObject>();
                // Reuses a DragObject that comes with the prefab; otherwise one is added.
                if (buffbarToolDrag == null)
                {
                    buffbarToolDrag = buffbarTool.AddComponent<DragObject>();
                }
                buffbarToolDrag.enabled = false;
                buffbarToolDrag.haveGoBack = false;
                buffbarToolDrag.NoTouchEffect = true;
                // This variant of the begin event passes pointer data, which OnDragBegin needs for
                // SetTargetPosition. Each entry instantiates a fresh tool, so handlers are
                // subscribed once per tool.
                buffbarToolDrag.OnTouchBeginData += OnDragBegin;
                buffbarToolDrag.OnMovingData += OnDragMoving;
                buffbarToolDrag.OnTouchEnd += OnDragEnd;
                buffbarToolDrag.OnSpecialGoBack += OnSpecialReturn;
                origin = buffbarToolDrag.transform.localPosition;
                SetAnimation(buffbarToolDrag.transform, true);
                mfinger.EnbaleTip = true;
            });
        }

        public override void OnNotifyExit()
        {
            base.OnNotifyExit();
        }

        // Touch开始
        protected bool OnDragBegin(DragObject sender, PointerEventData data)
        {
            mfinger.EnbaleTip = false;

            scene.CancelSlider(true);
            buffbarTool.GetComponent<TweenScale>().enabled = false;
            // Kills a rotate-back still pending from an earlier tap, so its completion callback
            // cannot restart the pulse mid-drag.
            DOTween.Kill("end");

            SetAnimation(buffbarTool.transform, false);
            sender.transform.GetChild(0).transform.DOLocalRotate(currentRotain, 0.8f);
            isMoved = false;

            sender.SetTargetPosition(data);

            return false;
        }

        
       
        // 移动中
        protected bool OnDragMoving(DragObject sender, PointerEventData data)
        {

            isMoved = true;
            buffbarTool.GetComponent<TweenScale>().enabled = false;
          

            // Stops tweens whose target is the tool transform, such as the DOLocalMove back to
            // origin. The DOTween.To scale tweens are not bound to it and keep running.
            DOTween.Kill(buffbarTool.transform);
            Vector3 collisionPos = WJUtils.FindGameObjectByNameInAllChildren(sender.gameObject, "CollisionPos").transform.position;
            // The ray goes from the camera through the screen pixel of CollisionPos. RaycastAll
            // returns every collider along it, so a nail behind another collider is still found.
            Ray rayTest = Camera.main.ScreenPointToRay(Camera.main.WorldToScreenPoint(collisionPos));
       
            RaycastHit[] TargetsAll = Physics.RaycastAll(rayTest);
            for (int k = 0; k < TargetsAll.Length; k ++ )
            {
                if (TargetsAll[k].collider.name.StartsWith("NailColliderBox_"))
                {
                    var col = TargetsAll[k].collider.gameObject;
                    // The number after the underscore becomes a zero-based finger index:
                    // "NailColliderBox_3" gives 2. A non-numeric suffix makes int.Parse throw.
                    var finger = int.Parse(col.name.Split('_')[1]) - 1;
                    var TipSoundBox = scene.mHandCtrl.mFingernailElementArray[finger].ShapeObject.transform.parent;
                    var nail = scene.mHandCtrl.mFingernailElementArray[finger].ShapeObject;
                    FingernailElement CurItem = scene.mHandCtrl.mFingernailElementArray[finger];

                    // Each nail object enters the list once, so passing over an already buffed
                    // nail again plays nothing.
                    if (!BuffedNailList.Contains(nail))
                    {
                        Common.PlaySoundEffect("011:007");
                        BuffedNailList.Add(nail);
                        // Renderer.materials returns this renderer's own material instances. The
                        // nail needs at least two material slots: slot 0 gets the "Clean" texture
                        // and slot 1 gets "CH_Nails_d".
                        Material[] mas = nail.GetComponent<Renderer>().materials;
                        mas[0].SetTexture("_MainTex", Resources.Load<Texture>("Entities/Character/Texture/Clean"));
                        mas[1].SetTexture("_MainTex", Resources.Load<Texture>("Entities/Character/Texture/CH_Nails_d"));
                        Common.ShowParticles("Particles/p014_Nailshop/gfx137_buff", scene.NailPointList[finger], 2f);
                    }
                }

            }

                 
            // The list only grows through the Contains check, so Count reaches 5 when the fifth
            // different nail is hit; isFinish keeps the progress bar from being raised again by
            // later moves.
            if (BuffedNailList.Count == 5 && !isFinish)
            {
                isFinish = true;
                sender.SetFalse(data, true);
                scene.HeartProgressBarChangeValue("buffbar", 0.1f);
            }
                return false;
        }

        // Touch 结束
        protected bool OnDragEnd(DragObject sender)
        {
            if (isFinish)
            {
                sender.CanDragMove = false;
            }
            // For a tap, the return starts right away. The child rotation that OnSpecialReturn
            // just began is then killed and replaced by an identical 0.5s rotation tagged "end",
            // which OnDragBegin can cancel.
            if (!isMoved)
            {//点击
                OnSpecialReturn(sender);

                DOTween.Kill(sender.transform.GetChild(0).transform);
                sender.transform.GetChild(0).transform.DOLocalRotate(originRotain, 0.5f).OnComplete(() =>
                {
                    SetAnimation(sender.transform, true);
                }).SetId("end");
            }
            else
            {//拖拽
                // After a real drag the child's BoxCollider stays off until OnReturn turns it back
                // on.
                sender.transform.GetChild(0).GetComponent<BoxCollider>().enabled = false;
            }
            return false;
        }

        // 回弹
        protected bool OnReturn(DragObject sender)
        {
            sender.transform.GetChild(0).GetComponent<BoxCollider>().enabled = true;
            if (isFinish)
            {
                Common.ShowParticles("Particles/p014_Nailshop/gfx138_finishnail", scene.mUIRoot);
                Common.PlaySoundEffect("general:009");
                // Removing the DragObject ends input for this tool. NextState is set only after
                // the fly-out tween completes and the tool is destroyed.
                GameObject.Destroy(buffbarToolDrag);
               
                buffbarToolOutAnimParam.duration = 1.2f;
                DoTweenAnimation.DoMove(buffbarTool.transform, buffbarToolOutAnimParam, null, delegate()
                {
                    Debug.Log("     抛光棒移动结束     ");
                    GameObject.Destroy(buffbarTool);
                    Performer.NextState = "nail";    
                });
            }
            else
            {
                SetAnimation(sender.transform, true);
            }
            return false;
        }

        // 被完美地拖拽回去
        protected bool OnSpecialReturn(DragObject sender)
        {
            // Undoes the CancelSlider(true) made when the touch began.
            scene.CancelSlider(false);
            DOTween.Kill(sender.transform);
            DOTween.Kill(sender.transform.GetChild(0));
            // Input is disabled for the 0.5s trip back and restored in the move's completion, just
            // before OnReturn runs.
            sender.SetEnabled(false);
            float t = 0.5f;
            sender.transform.GetChild(0).transform.DOLocalRotate(originRotain, t);
            sender.transform.DOLocalMove(origin, t).OnComplete(() =>
            {
                sender.SetEnabled(true);
                OnReturn(sender);
            });
            // This scale tween has no "ani" id, so a SetAnimation call during the return does not
            // stop it.
            DOTween.To(() => sender.transform.localScale, sc => sender.transform.localScale = sc, new Vector3(1f, 1f, 1f), t);
            return false;
        }

        /// <summary>
        /// The target must carry a TweenScale, or this throws. Turning it on eases the scale to
        /// tweenScale.from over 0.8s and then starts the pulse; the "ani" id lets a new call kill
        /// the old ease. Turning it off stops the pulse and eases the scale to one over 0.3s.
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
                DOTween.To(() => transTarget.localScale, sc => transTarget.localScale = sc, Vector3.one, 0.3f);
            }
        }

    }
}
