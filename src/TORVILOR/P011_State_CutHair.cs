/*
 * Runs the scissors haircut step. On enter it spawns the scissors, tweens them in, and only then
 * attaches the drag handlers, starts an idle bobbing tween and shows a finger hint. While
 * dragging, rays are cast from the "collisionPos" child. Each newly hit "mischair" piece has its
 * mesh colliders disabled and its circle marker hidden, gets a `Rigidbody` so physics moves it,
 * and is recorded in `mischairList`. Once six pieces are recorded the drag is stopped and
 * `isFinish` is set. The return-home tween then either finishes the step and moves to
 * "shampoohair", or restarts the bobbing and the hint.
 */
using UnityEngine;
using System.Collections.Generic;
using TORVILOR;
using DG.Tweening;
using UnityEngine.EventSystems;

namespace TORVILOR
{
    public class P011_State_CutHair : LiteState
    {
        private P011Scene scene;
        private P011PrincessRole mPrincess;
        /// <summary>
        /// This is the scissors' home point, copied from the in-animation end on enter. Both the
        /// return tween and the bobbing sequence move back to it.
        /// </summary>
        protected Vector3 originPos = Vector3.zero;
        protected Vector3 originRotain = Vector3.zero;
        /// <summary>
        /// This tilt of 24.47 degrees about z is applied while the scissors are held.
        /// </summary>
        protected Vector3 currentRotain = new Vector3(0, 0, 24.47f);

        private GameObject haircutObject;

        private string haircutpath = "Entities/Items/Prefab/P011/P011_PR_Scissors";

        private DTAnimationParam scissorsInAnimParam;
        private DTAnimationParam scissorsOutAnimParam;

        private ParticleSystem particle;

        private DragObject scissorsDrag;
        protected bool isFinish;
        /// <summary>
        /// Holds the distinct hair pieces that have been cut; reaching six entries finishes the
        /// step.
        /// </summary>
        private List<GameObject> mischairList = new List<GameObject>();
        protected CustomAnimator customAni;
        protected FingerTip3D fingerTip;

        public P011_State_CutHair()
            : base()
        {
        }


        public override void OnNotifyEnter()
        {
            base.OnNotifyEnter();

            scene = Performer.GetGameObjParam("gameObject").GetComponent<P011Scene>();
            mPrincess = scene.mPrincess;
            scissorsInAnimParam = scene.mPointContainer.inAniDic["cut"];
            scissorsOutAnimParam = scene.mPointContainer.outAniDic["cut"];

            haircutObject = WJUtils.InstantiatePrefab(haircutpath, scene.mToolRoot);

            particle = Common.ShowParticles("Particles/p011_Haircut/gfx115_scissors", haircutObject.transform.GetChild(0).gameObject, -1, false);

            fingerTip = haircutObject.FindComponent<FingerTip3D>("finger3D");

            customAni = haircutObject.GetComponentInChildren<CustomAnimator>();

            haircutObject.transform.position = scissorsInAnimParam.start.position;

            originPos = scissorsInAnimParam.end.position;

            Common.PlaySoundEffect("general:014");

            DGTweenAnimation.DoMove(haircutObject.transform, scissorsInAnimParam, delegate
            {
                // The first `BoxCollider` found under the scissors is the drag area. An existing
                // `DragObject` on it is reused; otherwise one is added. The handlers are hooked up
                // only after the move-in tween ends, so the scissors cannot be grabbed while they
                // are still moving in.
                BoxCollider rollerarea = haircutObject.GetComponentInChildren<BoxCollider>();//评估碰撞区域

                scissorsDrag = rollerarea.GetComponent<DragObject>();
                if (scissorsDrag == null)
                {
                    scissorsDrag = rollerarea.gameObject.AddComponent<DragObject>();
                }
                scissorsDrag.haveGoBack = false;
                scissorsDrag.NoTouchEffect = true;
                scissorsDrag.OnMovingData += OnMovingScissors;
                scissorsDrag.OnTouchBeginData += OnTouchBeginSci;
                scissorsDrag.OnTouchEnd += OnTouchEndSci;
                scissorsDrag.OnSpecialGoBack += OnSpecialReturn;
                SetAnimation(scissorsDrag.transform);

                fingerTip.SetTarget(WJUtils.FindGameObjectByName(scene.mArt, "cutHairPoint"));
                fingerTip.EnbaleTip = true;
            });
        }

        /// <summary>
        /// On grab, the hint is hidden, the bobbing is stopped, the slider is told to cancel and
        /// `isMoved` is reset, so a later release can tell a tap from a drag.
        /// </summary>
        protected bool OnTouchBeginSci(DragObject sender, PointerEventData data)
        {
            fingerTip.EnbaleTip = false;

            sender.transform.DOLocalRotate(currentRotain, 0.8f);
            SetAnimation(sender.transform, false);
            scene.CancelSlider(true);
            isMoved = false;

            sender.SetTargetPosition(data);
            return false;
        }

        /// <summary>
        /// A release with no movement sends the scissors home at once; after a real drag this
        /// handler leaves them where they are.
        /// </summary>
        protected bool OnTouchEndSci(DragObject sender)
        {
            if (!isMoved)
            {
                OnSpecialReturn(sender);
            }
            return false;
        }

        private bool isMoved;
        /// <summary>
        /// Each move casts rays from the "collisionPos" child. A hit counts only if its tag is
        /// "mischair" and its parent has not been recorded yet, so the same piece is never cut
        /// twice.
        /// </summary>
        private bool OnMovingScissors(DragObject drag, PointerEventData data)
        {
            isMoved = true;
            GameObject collisionPos = WJUtils.FindGameObjectByName(drag.gameObject, "collisionPos");
            RaycastHit[] rayHits = P011Scene.GetAllRay(collisionPos.transform.position);
            for (int i = 0; i < rayHits.Length; i++)
            {
                GameObject hitObj = rayHits[i].collider.gameObject;
                if (hitObj.tag.Equals("mischair") && !mischairList.Contains(hitObj.transform.parent.gameObject))//头发块与背景碰撞点
                {
                    // The cut sound is started only when it is not already playing, so quick moves
                    // don't stack copies of it.
                    if (!Common.IsPlaySoundEffect("011:001"))
                    {
                        Common.PlaySoundEffect("011:001");
                    }
                    // The cutting clip is started only from "Idle"; when the first "hair" clip
                    // ends, clip 100 follows.
                    if (customAni.IsPlaying("Idle"))
                    {
                        customAni.PlayAnimation("hair", 1, delegate (CustomAnimator obj)
                        {
                            customAni.PlayAnimation("hair", 100);
                        });
                    }
                    Transform hairLayCuted = hitObj.transform.parent;
                    // Disabling every mesh collider on the cut piece keeps later rays from hitting
                    // it again, and the added `Rigidbody` lets physics move the piece.
                    MeshCollider[] meshcolliders = hairLayCuted.GetComponentsInChildren<MeshCollider>();
                    foreach (MeshCollider meshcollider in meshcolliders)
                    {
                        meshcollider.enabled = false;
                    }
                    GameObject hairCircle = WJUtils.FindGameObjectByName(hairLayCuted.gameObject, "general_PR_Circle");
                    hairCircle.SetActive(false);
                    hairLayCuted.gameObject.AddComponent<Rigidbody>();
                    if (!mischairList.Contains(hairLayCuted.gameObject))
                    {
                        mischairList.Add(hairLayCuted.gameObject);
                    }

                    ParticleSystem hair_partical = Common.ShowParticles("Particles/p011_Haircut/gfx115_scissors_2", scene.mArt, 3, false);
                    hair_partical.transform.position = rayHits[i].point;
                }
            }
            // For example, when the sixth distinct piece is added, the count becomes 6, the drag
            // is forced to end through `SetFalse` and `isFinish` is set for `OnReturn`.
            if (mischairList.Count >= 6)
            {
                drag.SetFalse(data, true);
                isFinish = true;
            }
            return false;
        }

        /// <summary>
        /// Any running tweens on the scissors, including the grab rotation, are killed first. The
        /// drag is disabled while position, rotation and scale tween home over 0.8 s, and it is
        /// enabled again just before `OnReturn` decides what comes next.
        /// </summary>
        protected bool OnSpecialReturn(DragObject sender)
        {
            scene.CancelSlider(false);
            DOTween.Kill(sender.transform, false);
            sender.SetEnabled(false);
            float moveduartion = 0.8f;
            float delaytime = 0;
            sender.transform.DOLocalMove(originPos, moveduartion).SetDelay(delaytime);
            sender.transform.DOLocalRotate(originRotain, moveduartion).SetDelay(delaytime);
            DOTween.To((() => sender.transform.localScale), (sc => sender.transform.localScale = sc), Vector3.one, moveduartion)
                .SetDelay(delaytime).OnComplete(delegate
                {
                    sender.SetEnabled(true);
                    OnReturn(sender);
                });
            return false;
        }

        protected bool OnReturn(DragObject sender)
        {
            if (isFinish)
            {
                scene.CheckGameFinish("cut", true);
                mPrincess.PlayRandomAnimation();
                // Removing the `DragObject` component stops further drag input before the scissors
                // leave.
                Object.Destroy(scissorsDrag);
                DGTweenAnimation.DoMove(haircutObject.transform, scissorsOutAnimParam, delegate
                {
                    Performer.NextState = "shampoohair";
                });
            }
            else
            {
                SetAnimation(sender.transform);
                fingerTip.EnbaleTip = true;
            }
            return false;
        }

        public override void OnNotifyExit()
        {
            base.OnNotifyExit();
            Object.Destroy(haircutObject);
        }

        /// <summary>
        /// Any sequence with the id "Animation" is killed first, so only one bobbing loop runs at a
        /// time; passing `false` only stops it. The offsets are taken from the current local
        /// position, while each fall goes back to `originPos`. The steps are: up 0.02 over 1.2 s,
        /// back over 1.8 s, up 0.015 over 1 s, back over 1.5 s. That makes a 5.5 s cycle, repeated
        /// without end by `SetLoops(-1)`.
        /// </summary>
        protected void SetAnimation(Transform transTarget, bool isActive = true)
        {
            int i = 0;
            float originTime = 0f;
            Transform pos = transTarget;
            Vector3 posUp = transTarget.localPosition + new Vector3(0, 0.02f, 0);
            Vector3 posDown = transTarget.localPosition + new Vector3(0, 0.015f, 0);
            if (isActive)
            {
                DOTween.Kill("Animation");
                Sequence ani = DOTween.Sequence();//创建动画序列
                ani.AppendInterval(originTime);//延迟
                ani.Append(pos.DOLocalMove(posUp, 1.2f)).SetEase(Ease.OutSine).OnStart(delegate
                  {
                      i = 1; //正在上移
                  });         //移动

                ani.AppendInterval(originTime);//延迟
                ani.Append(pos.DOLocalMove(originPos, 1.8f)).SetEase(Ease.Linear).OnStart(delegate
                {
                    i = 2;    //正在回落

                });         //移动

                ani.AppendInterval(originTime);//延迟
                ani.Append(pos.DOLocalMove(posDown, 1f)).SetEase(Ease.OutSine).OnStart(delegate
               {
                   i = 3;    //正在上移

               });         //移动

                ani.AppendInterval(originTime);//延迟
                ani.Append(pos.DOLocalMove(originPos, 1.5f)).SetEase(Ease.Linear).OnStart(delegate
               {
                   i = 4;    //正在回落

               });         //移动


                ani.SetLoops(-1).SetId("Animation").OnUpdate(delegate
                {
                });
            }
            else
            {
                DOTween.Kill("Animation");
            }
        }

    }
}
