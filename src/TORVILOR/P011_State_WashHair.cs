/*
 * Runs the hair-washing step as a LiteState. On enter it finds the scene objects and enables the
 * two shower planes. It makes the bubbles collidable, spawns the shower prefab and tweens it in,
 * and only then wires drag callbacks onto it. While the shower is dragged it follows a clamped
 * point on a plane, clears the bubbles it passes over and fades the water layer in as bubbles
 * disappear. The step finishes once few bubbles remain, either during the drag or after release.
 * OnReturn then plays hair animations, tweens the shower out and sets the next state to
 * "blowhair". OnNotifyUpdate keeps a shower particle under the tool while showParticle is set.
 */
using System;
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;

namespace TORVILOR
{
    public class P011_State_WashHair : LiteState
    {
        private P011Scene scene;
        private P011PrincessRole mPrincess;
        private GameObject showerObject;
        private DTAnimationParam showerInAnimParam;  //shower动画参数
        private DTAnimationParam showerOutAnimParam; //shower动画参数

        private DragObject shampooDrag; //抓取shower的DragObject

        /// <summary>
        /// Set by OnMovingShampoo or OnNotifyUpdate when enough bubbles are gone; OnReturn reads it
        /// to choose between leaving the state and showing the finger tip again.
        /// </summary>
        protected bool isFinish;
        protected GameObject mBubbleRoot;
        protected GameObject positionPlane;
        protected GameObject particlePlane;
        protected Plane mPlane;
        protected GameObject waterLayer;
        protected FingerTip3D mFingerTip;
        private string shampoopath = "Entities/Items/Prefab/P011/P011_PR_Shower";
        private float nowTime;
        protected Vector2 range = new Vector2(545f, 680f);
        /// <summary>
        /// World-space Y limits for the dragged shower; X is limited to ±0.3 in OnMovingShampoo.
        /// </summary>
        protected float hightMax = 1.55f;
        protected float hightMin = 1.35f;
        private bool showParticle;
        /// <summary>
        /// 1 while the shower is held, 2 after release, and reset to 0 once the release-time
        /// auto-finish in OnNotifyUpdate has run.
        /// </summary>
        private int isTouch;
        private GameObject planePoint;
        private Camera uiCamera;
        private Camera curCamera;

        public override void OnNotifyEnter()
        {
            base.OnNotifyEnter();
            scene = Performer.GetGameObjParam("gameObject").GetComponent<P011Scene>();
            mPrincess = scene.mPrincess;
            waterLayer = WJUtils.FindGameObjectByNameInAllChildren(mPrincess._MHair.gameObject, "P011_PR_Water");
            showerInAnimParam = scene.mPointContainer.inAniDic["shower"];
            showerOutAnimParam = scene.mPointContainer.outAniDic["shower"];
            // Scales the range from a 768-pixel reference height to the current screen; on a
            // 1536-pixel-high screen it becomes (1090, 1360).
            range = range / 768 * Screen.height;

            // "showerPlane" and "showerplane" are separate objects: the first is raycast against
            // to place the particle, the second to position the dragged shower.
            particlePlane = WJUtils.FindGameObjectByNameInAllChildren(scene.mArt, "showerPlane");
            particlePlane.GetComponent<MeshCollider>().enabled = true;

            positionPlane = WJUtils.FindGameObjectByNameInAllChildren(scene.mArt, "showerplane");
            positionPlane.GetComponent<MeshCollider>().enabled = true;

            planePoint = WJUtils.FindGameObjectByNameInAllChildren(scene.mArt, "showerpoint");
            uiCamera = WJUtils.FindComponent<Camera>(scene.mUIRoot, "Camera");
            curCamera = Camera.main;
            mBubbleRoot = WJUtils.FindGameObjectByNameInAllChildren(scene.mPrincess._MHair, "bubbleRoot");
            P011Bubble[] bs = mBubbleRoot.GetComponentsInChildren<P011Bubble>();
            foreach (var item in bs)
            {
                // Only the first BoxCollider of each bubble is active during washing; the
                // collision handler decrements the scene's bubble counter and disables the
                // collider GetComponent returns.
                item.GetComponents<BoxCollider>()[0].enabled = true;
                item.GetComponents<BoxCollider>()[1].enabled = false;
                item.OnCollision += delegate
                {
                    scene.mBubbleNum--;
                    item.GetComponent<BoxCollider>().enabled = false;
                };
            }

            showerObject = WJUtils.InstantiatePrefab(shampoopath, scene.mToolRoot);
            showerObject.transform.position = showerInAnimParam.start.position;
            mFingerTip = showerObject.GetComponentInChildren<FingerTip3D>();
            mFingerTip.SetTarget(mPrincess._MHair);
            Common.PlaySoundEffect("general:014"); //出现拿水壶的声音
            ///入场动画
            DGTweenAnimation.DoMove(showerObject.transform, showerInAnimParam, () =>
            {
                shampooDrag = showerObject.GetComponent<DragObject>();
                if (shampooDrag == null)
                {
                    shampooDrag = showerObject.AddComponent<DragObject>();
                }
                // The DragObject does not move the shower itself; OnMovingShampoo tweens it to a
                // clamped raycast point instead.
                shampooDrag.CanDragMove = false;
                shampooDrag.OnMovingData += OnMovingShampoo;
                shampooDrag.OnTouchBegin += OnTouchbegin;
                shampooDrag.OnGoBack += OnReturn;
                scene.PlayToolTweenAnimation(showerObject, true);
                mFingerTip.EnbaleTip = true;
            });


        }

        protected bool OnTouchbegin(DragObject sender)
        {
            isTouch = 1;
            scene.PlayToolTweenAnimation(showerObject, false);
            scene.CancelSlider(true);
            // Turns on the particle placement done every frame in OnNotifyUpdate.
            showParticle = true;
            if (!Common.IsPlaySoundEffect("011:003"))
            {
                Common.PlaySoundEffect("011:003");
            }
            mFingerTip.EnbaleTip = false;
            return false;
        }

        private bool OnMovingShampoo(DragObject drag, PointerEventData data)
        {

            /////坐标轴对应
            if (mFingerTip.EnbaleTip)
            {
                mFingerTip.EnbaleTip = false;
            }
            // Every hit on positionPlane is clamped and tweened over 0.3 s; a hit at (0.5, 1.7, z)
            // becomes (0.3, 1.55, z).
            Ray mo = Camera.main.ScreenPointToRay(data.position);//从主相机位置到鼠标位置构造一条射线
            RaycastHit[] ra = Physics.RaycastAll(mo);
            for (int i = 0; i < ra.Length; i++)
            {
                if (ra[i].collider.gameObject == positionPlane)
                {
                    Vector3 pos = ra[i].point;
                    pos.y = Mathf.Clamp(pos.y, hightMin, hightMax);
                    pos.x = Mathf.Clamp(pos.x, -0.3f, 0.3f);
                    drag.transform.DOMove(pos, 0.3f, false);
                }
            }


            //水变清澈
            Color color = waterLayer.GetComponent<Renderer>().material.GetColor("_Color");
            // Alpha rises as bubbles disappear: 80 children give 0, 40 give 0.5 and none give 1;
            // more than 80 would go negative, hence the clamp.
            color.a = 1 - mBubbleRoot.transform.childCount * 1f / 80f * 1;
            color.a = Mathf.Clamp(color.a, 0, 1);
            waterLayer.GetComponent<Renderer>().material.SetColor("_Color", color);

            //鼠标射线检测碰撞泡泡
            RaycastHit[] hits = P011Scene.GetAllRay(drag.transform.position);//鼠标位置射线
            for (int i = 0; i < hits.Length; i++)
            {
                GameObject go = hits[i].collider.gameObject;
                if (go.tag.Equals("foam"))
                {
                    // Hides at most one bubble per 0.2 s across all move events; a hit that comes
                    // too soon ends the scan for this event.
                    if (Time.time - nowTime < 0.2f)
                    {
                        break;
                    }
                    nowTime = Time.time;
                    go.GetComponent<P011Bubble>().HideSelf();
                }
            }
            // With five or fewer bubble children left, the rest are hidden at once and the drag is
            // ended through SetFalse, which leads to OnReturn with isFinish already set.
            if (mBubbleRoot.transform.childCount <= 5)
            {
                foreach (Transform item in mBubbleRoot.transform)
                {
                    var r = item.GetComponent<P011Bubble>();
                    if (r && !r.isHide)
                    {
                        r.HideSelf();
                    }
                }
                isFinish = true;
                drag.SetFalse(data, true);
                Common.StopSoundEffect("011:003");
            }
            return false;
        }

        protected bool OnReturn(DragObject sender)
        {
            // Marks the release so OnNotifyUpdate can run its release-time auto-finish check.
            isTouch = 2;

            scene.CancelSlider(false);
            if (isFinish)
            {
                showParticle = true;
                Common.StopSoundEffect("011:003");
                //播放毛发动画
                mPrincess.mCustomAnimator.PlayAnimation("hair", 1, (a) =>
                {
                    mPrincess.mCustomAnimator.PlayAnimation("hair", 100);
                });
                mPrincess._MHair.GetComponent<CustomAnimator>().PlayAnimation("hair", 1, (a) =>
                {
                    if (mPrincess._MHair.GetComponent<CustomAnimator>())
                    {
                        mPrincess._MHair.GetComponent<CustomAnimator>().PlayAnimation("hair", 100);
                    }
                });

                positionPlane.GetComponent<MeshCollider>().enabled = false;
                particlePlane.GetComponent<MeshCollider>().enabled = false;
                particlePlane.gameObject.SetActive(false);

                mPrincess.GetComponent<PrinceEye>().CloseEye = false;

                scene.CheckGameFinish("wash", true);
                Common.StopSoundEffect("011:003");
                
                //出场动画
                DGTweenAnimation.DoMove(showerObject.transform, showerOutAnimParam, () =>
                {
                    // The state change waits for the exit tween, so the shower is still present
                    // until it has left.
                    Performer.NextState = "blowhair";
                });


            }
            else
            {
                mFingerTip.EnbaleTip = true;
            }
            return false;
        }

        public override void OnNotifyExit()
        {
            base.OnNotifyExit();
            Common.StopSoundEffect("011:003");
            // Disables the colliders enabled on entry and destroys the shower spawned for this
            // state.
            positionPlane.GetComponent<MeshCollider>().enabled = false;
            particlePlane.GetComponent<MeshCollider>().enabled = false;
            GameObject.Destroy(showerObject);
        }

        public override void OnNotifyUpdate()
        {
            base.OnNotifyUpdate();
            if (showParticle && planePoint != null)
            {
                // Projects the shower's first child into a camera ray and moves planePoint to
                // where that ray meets showerPlane.
                GameObject child = shampooDrag.transform.GetChild(0).gameObject;
                Vector3 ppp = curCamera.WorldToScreenPoint(child.transform.position);
                Ray ray = curCamera.ScreenPointToRay(ppp);
                RaycastHit[] hits = Physics.RaycastAll(ray);
                for (int i = 0; i < hits.Length; i++)
                {
                    if (hits[i].collider.name.Equals("showerPlane"))
                    {
                        planePoint.transform.position = hits[i].point;
                    }
                }
                // The looping particle is spawned under planePoint only while it has no children,
                // so it is created once and then follows planePoint.
                if (planePoint.transform.childCount == 0)
                {
                    Common.ShowParticles("Particles/p011_Haircut/gfx117_shower", planePoint, -1).Play();
                }
            }
            // After a release with twenty or fewer bubbles left, the step is finished without
            // further dragging. The drag is disabled and OnReturn is called directly; isTouch is
            // then reset to 0 so this block runs once.
            if (isTouch == 2 && !isFinish && mBubbleRoot.transform.childCount <= 20)
            {
                foreach (Transform item in mBubbleRoot.transform)
                {
                    var r = item.GetComponent<P011Bubble>();
                    if (r && !r.isHide)
                    {
                        r.HideSelf();
                    }
                }
                isFinish = true;
                shampooDrag.SetEnabled(false);
                OnReturn(shampooDrag);
                isTouch = 0;
                Common.StopSoundEffect("011:003");
            }
        }

        /// <summary>
        /// True starts an endless yoyo pulse to 1.075 scale tagged "Scale"; false kills every tween
        /// with that id and settles at 1.1 over 0.35 s.
        /// </summary>
        protected void PlayAni(bool isEnable)
        {
            if (isEnable)
            {
                DOTween.To(() => showerObject.transform.localScale, sc => showerObject.transform.localScale = sc, 1.075f * Vector3.one, 0.35f).SetLoops(-1, LoopType.Yoyo).SetId("Scale");
            }
            else
            {
                DOTween.Kill("Scale");
                DOTween.To(() => showerObject.transform.localScale, sc => showerObject.transform.localScale = sc, 1.1f * Vector3.one, 0.35f);
            }
        }


    }
}
