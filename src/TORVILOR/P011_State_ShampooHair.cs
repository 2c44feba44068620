/*
 * Runs the shampoo step. On entry it gives the hair a baked MeshCollider, activates the bubble
 * root and gathers the shampoo tools. Each tool gets a stopped particle effect and drag handlers.
 * While a tool is dragged, its particle plays and a ray is cast from its "collisionPos" child.
 * Every hit on a collider tagged "foam" is revealed with that tool's foam texture and counted in
 * scene.mBubbleNum. After each move, if 25 or fewer bubbles are still hidden, the rest are
 * revealed, isFinish is set and all drags are ended. On return home, isFinish chooses between
 * hiding the tools to move to "washhair" and re-showing the hint and idle tweens.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;


using DG.Tweening;

using TORVILOR;
using UnityEngine.EventSystems;

namespace TORVILOR
{
    /// <summary>
    /// 洗发
    /// </summary>
    public class P011_State_ShampooHair : LiteState
    {

        P011Scene scene;
        P011PrincessRole mPrincess;
        protected GameObject mBubbleRoot;

        /// <summary>
        /// Set once enough bubbles are revealed; read by OnDragGoBack to end the step.
        /// </summary>
        protected bool isFinish = false;

        protected FingerTip3D mFingerTip;

        protected P011Bubble[] bubbleArr;

        private int mBubbleMaxNum = 60;

        protected GameObject shampooParent;
        protected List<SpaTool> shampooList = new List<SpaTool>();

        /// <summary>
        /// Marks whether the current touch moved; OnTouchend only sends the tool home on a tap.
        /// </summary>
        private bool isMoved = false;

        public override void OnNotifyEnter()
        {
            base.OnNotifyEnter();

            scene = Performer.GetGameObjParam("gameObject").GetComponent<P011Scene>();
            this.mPrincess = scene.mPrincess;

            GameObject go = scene.mPrincess._MHair.GetComponentInChildren<Renderer>().gameObject;
            // Baked from the current pose so the collider matches the hair as it is shown.
            MeshCollider mc = go.AddComponent<MeshCollider>();
            SkinnedMeshRenderer meshRenderer = go.GetComponent<SkinnedMeshRenderer>();
            Mesh mesh = new Mesh();
            meshRenderer.BakeMesh(mesh);
            mc.sharedMesh = mesh;

            mBubbleRoot = WJUtils.FindGameObjectByNameInAllChildren(mPrincess._MHair, "bubbleRoot");
            mBubbleRoot.SetActive(true);

            bubbleArr = mBubbleRoot.GetComponentsInChildren<P011Bubble>();

            shampooParent = WJUtils.FindGameObjectByName(scene.mUIRoot, "Shampoo");

            // Only children named "shampoo…" with a SpaTool are used; shampooList[0] below throws
            // if none match.
            for (int i = 0; i < shampooParent.transform.childCount; i++)
            {
                Transform trans = shampooParent.transform.GetChild(i);
                if (trans.name.StartsWith("shampoo") && trans.GetComponent<SpaTool>())
                {
                    shampooList.Add(trans.GetComponent<SpaTool>());
                }
            }

            mFingerTip = shampooList[0].GetComponentInChildren<FingerTip3D>();
            mFingerTip.SetTarget(scene.UICamera.ScreenToWorldPoint(Camera.main.WorldToScreenPoint(mPrincess._MHair.transform.position)));

            Common.PlaySoundEffect("general:014");

            foreach (SpaTool item in shampooList)
            {
                // The effect path is suffixed with the tool's index, e.g. index 2 gives
                // "…gfx116_shampoo02". It is stopped at once and plays only while the tool is
                // dragged.
                item.particle = Common.ShowParticles("Particles/p011_Haircut/gfx116_shampoo0" + item.index, item.drag.transform.GetChild(0).gameObject, -1);
                item.particle.Stop();

                item.dragTouchBegin += OnTouchbegin;
                item.dragTouchEnd += OnTouchend;
                item.dragMoving += OnMovingShampoo;
                item.dragGoBack += OnDragGoBack;

                item.Show(delegate() {
                    // Only the tool with index 3 starts the hint and idle tweens, so they start
                    // once and not per tool.
                    if (item.index == 3)
                    {
                        mFingerTip.EnbaleTip = true;
                        PlayTweenAnimation(true);
                    }
                        
                });
            }


        }
        public override void OnNotifyUpdate()
        {
            base.OnNotifyUpdate();




        }

        #region

        protected bool OnTouchbegin(SpaTool sender, PointerEventData data)
        {
            mFingerTip.EnbaleTip = false;

            SetAnotherRollTouch(sender, false);

            // Global kill of every running DOTween tween, including bubble loops started earlier.
            DOTween.KillAll();
            PlayTweenAnimation(false);

            PrinceEye eye = mPrincess.GetComponent<PrinceEye>();
            if (!eye.CloseEye)
            {
                eye.CloseEye = true;
            }

            Vector3 pos = sender.GetComponent<RectTransform>().anchoredPosition3D;
            // z = 0 while held, 300 at rest.
            sender.GetComponent<RectTransform>().anchoredPosition3D = new UnityEngine.Vector3(pos.x, pos.y, 0);

            // Paired with CancelSlider(false) in OnDragGoBack.
            scene.CancelSlider(true);

            isMoved = false;
            sender.drag.SetTargetPosition(data);

            return false;
        }

        protected bool OnTouchend(SpaTool sender)
        {
            if (!isMoved)
            {
                Vector3 pos = sender.GetComponent<RectTransform>().anchoredPosition3D;
                sender.GetComponent<RectTransform>().anchoredPosition3D = new UnityEngine.Vector3(pos.x, pos.y, 300f);
                sender.drag.GoBack();
            }
            return false;
        }

        bool OnMovingShampoo(SpaTool sender, PointerEventData data)
        {
            isMoved = true;

            if (!sender.particle.isPlaying)
            {
                sender.particle.Play();
            }

            GameObject pos1 = WJUtils.FindGameObjectByNameInAllChildren(sender.drag.gameObject, "collisionPos");

            Ray ray = Camera.main.ScreenPointToRay(scene.UICamera.WorldToScreenPoint(pos1.transform.position));
            RaycastHit[] hits = Physics.RaycastAll(ray);

            for (int i = 0; i < hits.Length; i++)
            {
                // Each foam hit is revealed the same way BubbleEffect does it.
                if (hits[i].collider.tag.Equals("foam"))
                {
                    // The sound is only restarted when it is not already playing, so fast drags do
                    // not stack it.
                    if (!Common.IsPlaySoundEffect("011:002")) { Common.PlaySoundEffect("011:002"); }
                    scene.mBubbleNum++;

                    GameObject go = hits[i].collider.gameObject;
                    // Texture chosen by tool index, e.g. tool 1 loads "PR_Foam_d_1".
                    go.GetComponent<Renderer>().material.SetTexture("_MainTex", Resources.Load<Texture>("Entities/Items/Texture/PR_Foam_d_" + sender.index));
                    go.transform.localScale = Vector3.zero;
                    go.GetComponent<MeshRenderer>().enabled = true;
                    // Turning off its colliders takes the bubble out of later raycasts, so each
                    // bubble is revealed and counted once. The two box-collider lines assume at
                    // least two BoxColliders.
                    go.GetComponent<MeshCollider>().enabled = false;
                    go.GetComponents<BoxCollider>()[0].enabled = false;
                    go.GetComponents<BoxCollider>()[1].enabled = false;

                    // Pops to a random scale of 0.8–0.95 in 0.2 s, then yoyos forever toward
                    // 0.9–0.95 of that, e.g. 0.9 → about 0.83.
                    Vector3 sc = Vector3.one * UnityEngine.Random.Range(0.8f, 0.95f);
                    DOTween.To(() => go.transform.localScale, (scale) => go.transform.localScale = scale, sc, 0.2f).OnComplete(() => {
                        DOTween.To(() => go.transform.localScale, (scale) => go.transform.localScale = scale, go.transform.localScale * UnityEngine.Random.Range(0.9f, 0.95f), 1f).SetLoops(-1, LoopType.Yoyo);
                    });
                }
            }

            // Bubbles whose renderer is still off have not been revealed yet.
            List<GameObject> soapBubbles = new List<GameObject>();
            foreach (P011Bubble bubble in bubbleArr)
            {
                if (!bubble.GetComponent<MeshRenderer>().enabled)
                {
                    soapBubbles.Add(bubble.gameObject);
                }
            }

            // Finishing depends on how many stay hidden, not on how many are shown. With 40
            // bubbles, it triggers once 15 are revealed. Later moves find none hidden and repeat
            // only the flag and SetFalse calls.
            if (soapBubbles.Count <= 25)
            {
                foreach (GameObject bubble in soapBubbles)
                {
                    BubbleEffect(bubble, sender);
                }
                isFinish = true;
                // Calls drag.SetFalse on every tool with the current pointer data.
                foreach (SpaTool item in shampooList)
                {
                    item.drag.SetFalse(data);
                }
            }

            return false;
        }

        protected bool OnDragGoBack(SpaTool sender)
        {
            Vector3 pos = sender.GetComponent<RectTransform>().anchoredPosition3D;
            sender.GetComponent<RectTransform>().anchoredPosition3D = new UnityEngine.Vector3(pos.x, pos.y, 300f);
            SetAnotherRollTouch(sender, true);

            scene.CancelSlider(false);
            sender.particle.Stop();

            // The step ends on the first return home after the threshold is reached.
            if (isFinish)
            {
                scene.CheckGameFinish("shampoo");

                foreach (SpaTool item in shampooList)
                {
                    item.Hide(delegate () {
                        // Only the hide callback of the tool with index 3 sets the next state and
                        // destroys the whole shampoo root, so the transition happens once.
                        if (item.index == 3)
                        {
                            Performer.NextState = "washhair";
                            UnityEngine.Object.Destroy(shampooParent.gameObject);
                        }
                    });
                }

            }
            else
            {
                mFingerTip.EnbaleTip = true;
                PlayTweenAnimation(true);
            }

            return false;
        }


        #endregion

        public override void OnNotifyExit()
        {
            base.OnNotifyExit();
        }



        protected void PlayTweenAnimation(bool isPlay)
        {
            foreach (SpaTool item in shampooList)
            {
                PlayToolTweenAnimation(item.gameObject, isPlay);
            }
        }

        protected void SetAnotherRollTouch(SpaTool sender, bool isEnable)
        {
            foreach (SpaTool item in shampooList)
            {
                // A null sender applies the change to every tool.
                if (item != null && item != sender)
                {
                    item.drag.GetComponent<RawImage>().raycastTarget = isEnable;
                }
            }
        }


        /// <summary>
        /// Reveals one hidden bubble the same way a foam hit does: texture by tool index, colliders
        /// off, then pop-in and endless yoyo.
        /// </summary>
        protected void BubbleEffect(GameObject bubble, SpaTool sender)
        {
            bubble.GetComponent<Renderer>().material.SetTexture("_MainTex", Resources.Load<Texture>("Entities/Items/Texture/PR_Foam_d_" + sender.index));
            bubble.transform.localScale = Vector3.zero;
            bubble.GetComponent<MeshRenderer>().enabled = true;
            bubble.GetComponent<MeshCollider>().enabled = false;
            bubble.GetComponents<BoxCollider>()[0].enabled = false;
            bubble.GetComponents<BoxCollider>()[1].enabled = false;

            Vector3 sc = Vector3.one * UnityEngine.Random.Range(0.8f, 0.95f);
            DOTween.To(() => bubble.transform.localScale, (scale) => bubble.transform.localScale = scale, sc, 0.2f).OnComplete(() => {
                DOTween.To(() => bubble.transform.localScale, (scale) => bubble.transform.localScale = scale, bubble.transform.localScale * UnityEngine.Random.Range(0.9f, 0.95f), 1f).SetLoops(-1, LoopType.Yoyo);
            });
        }

        /// <summary>
        /// Same start/stop scheme as the curler step, but the start ease takes 0.8 s and the stop
        /// ease takes 0.3 s, and the stop ease is also tagged with the object's name. Unlike there,
        /// start does not kill earlier tweens first.
        /// </summary>
        public void PlayToolTweenAnimation(GameObject obj, bool isPlay)
        {
            TweenScale ts = obj.GetComponent<TweenScale>();
            if (isPlay)
            {
                if (!ts.enabled)
                {
                    DOTween.To(() => ts.transform.localScale, (sc) => ts.transform.localScale = sc, 0.97f * Vector3.one, 0.8f).OnComplete(() =>
                    {
                        ts.enabled = true;
                        ts.DoMove ();
                       
                    }).SetId(obj.name);
                }
            }
            else
            {
                if (ts.enabled)
                {
                    DOTween.Kill(obj.name);

                    ts.Stop();
                    ts.enabled = false;
                    DOTween.To(() => ts.transform.localScale, (sc) => ts.transform.localScale = sc, Vector3.one, 0.3f).SetId(obj.name);
                }
            }
        }

        private float lastTime;

    }
}
