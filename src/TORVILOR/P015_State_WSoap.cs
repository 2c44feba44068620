/*
 * Runs the soap step, where the player rubs the prince's arm with soap tools and a brush. Init
 * looks up the scene, the cameras, the arm canvas, the brush and the soap tools under the "MSoap"
 * UI object, so it must run before InitDragObject, which wires the tools' drag events and shows
 * them. While a tool or the brush moves, the brush's collision point is projected onto the arm
 * camera and painted on the arm canvas. Painted results are saved into saveTex when a touch ends
 * and put back when the next touch begins. Once the canvas reports the drawing finished, the
 * brush's return hides the tools and the last hide callback moves the state machine to "mshower".
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace TORVILOR
{
    public class P015_State_WSoap : LiteState
    {
        protected P015Scene curGame;
        protected Camera curCamera;
        protected Camera uiCamera;
        protected GameObject soapRoot;
        protected GameObject armMask;
        protected XMCanvas armCanvas;
        /// <summary>
        /// Holds the painted arm texture between touches; it is allocated at the main texture's
        /// size on the first soap drag, filled by SaveResultToTexture and put back as _MainTex on
        /// the next touch.
        /// </summary>
        protected Texture2D saveTex;
        /// <summary>
        /// Set when IsFinishDraw passes during painting; OnReturnBrush reads it to run the closing
        /// sequence once, then clears it.
        /// </summary>
        protected bool haveEnd;
        protected float curTime = 0.8f;
        protected List<SpaTool> soapList = new List<SpaTool>();
        protected string texturePath = "Entities/Character/Texture/";
        /// <summary>
        /// Starts true so the first soap drag allocates saveTex; set again only when DrawPoint
        /// reports a hit, so a touch that paints nothing is not saved.
        /// </summary>
        protected bool havePaint = true;
        private string targetTex = string.Empty;
        protected SpaBrush spaBrush;
        /// <summary>
        /// Screen position where the current soap drag began, used for the 80-pixel dead zone in
        /// OnDragMoving.
        /// </summary>
        private Vector3 beginPos = Vector3.zero;
        private FingerTip3D mfinger;
        private bool havePlayTip = false;
        private bool playSound = false;
        public override void OnNotifyEnter()
        {
            base.OnNotifyEnter();
            this.Init();
            InitDragObject();
        }
        public override void OnNotifyExit()
        {
            base.OnNotifyExit();
            // Relies on soapList holding at least one tool, which Init fills; the first tool's
            // parent object is the one destroyed.
            curGame.DestroyObj(soapList[0].transform.parent.gameObject);
        }
        protected void Init()
        {
            // The scene component is read from the "gameObject" parameter of Performer, so that
            // parameter must be set before this state is entered.
            curGame = Performer.GetGameObjParam("gameObject").GetComponent<P015Scene>();
            curCamera = curGame.ArmCamera;
            uiCamera = curGame.UICamera;
            armMask = WJUtils.FindGameObjectByNameInAllChildren(curGame.prince,"P015_PR_Stainsarm_r");
            armCanvas = armMask.GetComponent<XMCanvas>();
            soapRoot = WJUtils.FindGameObjectByNameInAllChildren(this.curGame.Art_Root, "SoapRoot");
            GameObject uiRoot = GameObject.Find("UI Root");
            GameObject intimateCloth = WJUtils.FindGameObjectByName(uiRoot, "MSoap");
            spaBrush = WJUtils.FindComponent<SpaBrush>(intimateCloth, "Brush");
            spaBrush.ontouchBegin += OnTouchBeginBrush;
            spaBrush.ontouchEnd += OnTouchEndBrush;
            spaBrush.onMoving += OnMovingBrush;
            spaBrush.onReturn += this.OnReturnBrush;
            // Collects only direct children whose names start with "soap" and that carry a
            // SpaTool, in transform order, so soapList[0] is the first such child.
            foreach (Transform child in intimateCloth.transform)
            {
                if (child.name.StartsWith("soap") && child.GetComponent<SpaTool>())
                {
                    soapList.Add(child.GetComponent<SpaTool>());
                }
            }
            // The finger tip comes from the first tool and is aimed at the prince's arm point
            // converted to screen space.
            mfinger = soapList[0].GetComponentInChildren<FingerTip3D>();
            mfinger.SetTarget(curGame.WorldToScreen(curGame.mPrince.armPoint));
        }
        protected void InitDragObject()
        {
            foreach (SpaTool obj in this.soapList)
            {
                obj.dragTouchBegin += OnDragTouchBegin;
                obj.dragMoving += OnDragMoving;
                obj.dragTouchEnd += OnDragTouchEnd;
                obj.specialGobak += OnDragGoBack;
                // The tip is enabled from each tool's show callback, so it appears only after a
                // tool has finished showing.
                obj.Show(() =>
                {
                    obj.TweenAnimation(true);
                    mfinger.EnbaleTip = true;
                });
            }
            spaBrush.Show(() =>
            {
                spaBrush.GetOriginInfo();
            });
            curGame.RefreshMesh(armMask);
        }
        protected bool OnDragTouchBegin(SpaTool sender, PointerEventData data)
        {
            Common.PlaySoundEffect("general:004");
            beginPos = data.position;
            mfinger.EnbaleTip = false;
            this.curGame.mPrince.TipAnimation(false, true);
            this.curGame.CancelSlider(true);
            this.PlayTweenAnimation(false);
            this.PlayEffect(sender);
            // The brush index is the last character of the tool name, so "soap2" gives 2; a name
            // that does not end in a digit makes int.Parse throw.
            int index = int.Parse(sender.name.Substring(sender.name.Length - 1, 1));
            spaBrush.ChangeBrush(index);
            Vector3 pos = sender.drag.GetComponent<RectTransform>().anchoredPosition3D;
            // Moves the held tool to z -150 while it is dragged; OnDragTouchEnd sets z back to 0.
            sender.drag.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(pos.x, pos.y, -150);
            // Index 1 picks "P015_PR_Stainsarm", 2 picks "P015_PR_Stainsarm02", and any other
            // value, 0 included, picks "P015_PR_Stainsarm03".
            if (index == 1)
            {
                targetTex = "P015_PR_Stainsarm";

            }
            else if (index == 2)
            {
                targetTex = "P015_PR_Stainsarm02";
            }
            else
            {
                targetTex = "P015_PR_Stainsarm03";
            }
            armCanvas.SetTargetTexture(texturePath + targetTex);
            // If the last touch painted something, the saved texture is restored and the draw
            // layer cleared; with no saveTex yet, one is only allocated. havePaint is then cleared
            // so a drag with no hits skips saving.
            if (havePaint)
            {
                if (saveTex != null)
                {
                    armCanvas.CanvasMaterial.SetTexture("_MainTex", saveTex);
                    armCanvas.ClearDrawRender();
                }
                else
                {
                    var tex = armCanvas.CanvasMaterial.GetTexture("_MainTex");
                    saveTex = new Texture2D(tex.width, tex.height);
                }
            }
            havePaint = false;
            return false;
        }

        protected bool OnDragMoving(SpaTool sender, PointerEventData data)
        {
            // Dead zone: from a start of (100,100), a pointer at (150,150) is about 70.7 pixels
            // away, so it is ignored until it passes 80.
            if (Vector3.Distance(beginPos, data.position) < 80)
            {
                return false;
            }
            this.PlayTweenAnimation(false);
            spaBrush.SetOtherParents(sender.drag.gameObject);
            if (!spaBrush.originBrush.particle.isPlaying)
            {
                spaBrush.originBrush.particle.Play();
            }
            var point = Vector3.zero;
            // The collision point goes through the UI camera to screen space, then back out
            // through the arm camera at its near clip plane, so it lands under the same pixel on
            // the arm view.
            point = uiCamera.WorldToScreenPoint(spaBrush.originBrush.collisionPos.transform.position);
            point.z = curCamera.nearClipPlane;
            point = curCamera.ScreenToWorldPoint(point);
            // Paints a 5 by 5 red point; the rubbing sound starts only if it is not already
            // playing.
            if (armCanvas.DrawPoint(point, Color.red, 5 * Vector2.one, this.curCamera))
            {
                if (!Common.IsPlaySoundEffect("015:003"))
                {
                    Common.PlaySoundEffect("015:003");
                }
                havePaint = true;
            }
            // Once the canvas passes the 0.4 finish check, every tool's drag is ended with the
            // current event data and the brush is marked finished.
            if (armCanvas.IsFinishDraw(0.4f))
            {
                this.haveEnd = true;
                foreach (SpaTool obj in soapList)
                {
                    spaBrush.HaveFinish = true;
                    obj.drag.SetFalse(data, true);
                }
            }
            return false;
        }

        protected bool OnDragTouchEnd(SpaTool sender)
        {
            playSound = false;
            havePlayTip = false;
            curGame.mPrince.StopFaceTips();
            this.PlayTweenAnimation(true);
            this.curGame.mPrince.TipAnimation(false, false);
            this.curGame.CancelSlider(false);
            spaBrush.SetOtherParents(null);
            spaBrush.originBrush.particle.Stop();
            // Saves only when this touch painted something, so saveTex keeps the last real result.
            if (havePaint)
            {
                armCanvas.SaveResultToTexture(ref saveTex);
            }
            Vector3 pos = sender.drag.GetComponent<RectTransform>().anchoredPosition3D;
            sender.drag.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(pos.x, pos.y, 0);
            return false;
        }
        protected bool OnDragGoBack(SpaTool sender)
        {
            return false;
        }
        protected void OnTouchBeginBrush(SpaBrush brush, PointerEventData data)
        {
            Common.PlaySoundEffect("general:004");
            this.curGame.mPrince.TipAnimation(false, true);
            brush.originBrush.TweenAnimation(false);
            // Unlike the soap touch, this neither allocates saveTex nor clears havePaint; it only
            // restores an existing saved texture.
            if (havePaint && saveTex != null)
            {
                armCanvas.CanvasMaterial.SetTexture("_MainTex", saveTex);
                armCanvas.ClearDrawRender();
            }
        }
        protected void OnTouchEndBrush(SpaBrush brush)
        {
            havePlayTip = false;
            curGame.mPrince.StopFaceTips();
            this.curGame.mPrince.TipAnimation(false, false);
            if (havePaint)
            {
                armCanvas.SaveResultToTexture(ref saveTex);
            }
            brush.originBrush.particle.Stop();
        }

        /// <summary>
        /// Paints the same way as OnDragMoving, but with no dead zone and no reparenting of the
        /// brush.
        /// </summary>
        protected void OnMovingBrush(SpaBrush brush, PointerEventData data)
        {
            if (!brush.originBrush.particle.isPlaying)
            {
                brush.originBrush.particle.Play();
            }
            var point = Vector3.zero;
            point = uiCamera.WorldToScreenPoint(brush.originBrush.collisionPos.transform.position);
            point.z = curCamera.nearClipPlane;
            point = curCamera.ScreenToWorldPoint(point);
            if (armCanvas.DrawPoint(point, Color.red, 5 * Vector2.one, this.curCamera))
            {
                if (!Common.IsPlaySoundEffect("015:003"))
                {
                    Common.PlaySoundEffect("015:003");
                }
                havePaint = true;
            }
            if (armCanvas.IsFinishDraw(0.4f))
            {
                this.haveEnd = true;
                foreach (SpaTool obj in soapList)
                {
                    obj.drag.SetFalse(data, true);
                    brush.HaveFinish = true;
                    // Also ends the brush's own DragObject drag, on top of every tool's drag.
                    brush.originBrush.brush.GetComponent<DragObject>().SetFalse(data, true);
                }
            }
        }
        protected void OnReturnBrush(SpaBrush brush)
        {
            // With painting finished, this path runs once: haveEnd is cleared, the brush is hidden
            // and every tool is hidden.
            if (haveEnd)
            {
                brush.originBrush.gameObject.SetActive(false);
                this.curGame.CheckGameFinish("wsoap", 0.15f);
                haveEnd = false;
                spaBrush.Hide();
                foreach (SpaTool obj in soapList)
                {
                    obj.Hide(() =>
                    {
                        // Only the tool whose index is 3 finishes the step when it hides; it
                        // switches the arm to a cutout shader at 0.9 cutoff with the saved
                        // texture, turns the canvas off and sets the next state.
                        if (obj.index == 3)
                        {
                            this.armCanvas.CanvasMaterial.shader = Shader.Find("Legacy Shaders/Transparent/Cutout/Soft Edge Unlit");
                            if (saveTex != null)
                            {
                                this.armCanvas.CanvasMaterial.SetTexture("_MainTex", saveTex);
                                this.armCanvas.ClearDrawRender();
                            }
                            this.armCanvas.CanvasMaterial.SetFloat("_Cutoff", 0.9f);
                            this.armCanvas.enabled = false;
                            curGame.MFSM.NextState = "mshower";
                        }
                    });
                }
            }
            else
            {
                // When originBrush is the brush itself, its running tweens are stopped before the
                // return tween starts, so the two do not fight.
                if (brush.originBrush == brush)
                {
                    DG.Tweening.DOTween.Kill(brush.originBrush.transform);
                    brush.originBrush.TweenAnimation(true);
                    return;
                }
                else
                {
                    brush.originBrush.TweenAnimation(true);
                }

            }
        }

        /// <summary>
        /// Called with false while a tool is dragged and with true when it is released.
        /// </summary>
        public void PlayTweenAnimation(bool isPlay)
        {
            foreach (var item in soapList)
            {
                item.TweenAnimation(isPlay);
            }
        }

        /// <summary>
        /// 点击时产生反馈，缩放
        /// </summary>
        /// <param name="sender"></param>
        protected void PlayEffect(SpaTool sender)
        {
            // Stops any running action on the tool background, then applies a damped x and y scale
            // with different factors while z stays at 1.
            GameObject go = sender.bgRoot;
            WJAction.stopAllAction(go.gameObject);
            WJAction action = WJAction.runAction(go.gameObject, (time) => {
                float x = GameUtils.DampMotion(time, 0.309f, 5, 20);
                float y = GameUtils.DampMotion(time, 0.204f, 5, 20);
                go.transform.localScale = new Vector3(x, y, 1);
            }, 1, 0.2f);
        }
    }
}
