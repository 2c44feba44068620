/*
 * Runs the hair-curling step. On entry it switches the hair model, gives the hair's skinned mesh a
 * baked MeshCollider so rays can hit it, gathers the curler tools from the UI and subscribes to
 * their drag events. While a curler is dragged, a ray is cast from its "collisionPos" child
 * through the main camera. The first hit on the hair or body collider claims the next unrolled
 * hair section from stateList and plays that section's roll animation. The drag callbacks share
 * isMoved, which decides how a release restores the tool's depth and the finger hint. Rolling the
 * third section hides the tools and sets the next state to "perm"; exit destroys the curler UI
 * root.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

using TORVILOR;
using DG.Tweening;
using System;
using UnityEngine.EventSystems;


/// <summary>
/// 卷头发
/// </summary>
public class P011_State_RollHair : LiteState
{

    protected P011Scene scene;
    protected GameObject mHair;

    /// <summary>
    /// Not read or assigned anywhere in this class.
    /// </summary>
    DTAnimationParam rollInAnimParam;
    DTAnimationParam rollOutAnimParam;

    protected GameObject rollObj;
    protected string path = "Entities/Items/Prefab/P011/P011_PR_Curler";
    protected List<SpaTool> rollList = new List<SpaTool>();
    /// <summary>
    /// Section most recently claimed in OnMovingRoll; stays -1 until the first curler lands.
    /// </summary>
    protected int index = -1;

    /// <summary>
    /// One entry per hair section: 1 means still unrolled, 0 means already claimed; filled with
    /// three entries in Init.
    /// </summary>
    protected List<int> stateList;
    protected Animator mAni;
    protected FingerTip3D mFingerTip;
    /// <summary>
    /// Drag object of the tool whose name ends in "_01"; while it is still active, the finger hint
    /// is turned back on after a drop.
    /// </summary>
    protected GameObject roll01;

    /// <summary>
    /// Set by OnMovingRoll; tells release handlers whether the touch was a drag or just a tap.
    /// </summary>
    private bool isMoved = false;



    public override void OnNotifyEnter()
    {
        base.OnNotifyEnter();

        Init();
    }

    public override void OnNotifyExit()
    {
        base.OnNotifyExit();

        UnityEngine.Object.Destroy(rollObj);

    }



    protected void Init()
    {
        scene = Performer.GetGameObjParam("gameObject").GetComponent<P011Scene>();
        scene.mPrincess.ChangeHair("CH_Hair_12");
        mHair = scene.mPrincess._MHair;

        mAni = mHair.GetComponent<Animator>();
        GPFUtils.AddAnimatorController(mAni, "Entities/Character/Animation/P011/Hair");

        // The collider is baked from the skinned mesh's current pose, so raycasts match how the
        // hair looks at this moment rather than the bind pose.
        GameObject go = mHair.GetComponentInChildren<SkinnedMeshRenderer>().gameObject;
        MeshCollider mc = go.GetComponent<MeshCollider>();
        if (mc == null)
        {
            mc = go.AddComponent<MeshCollider>();
        }
        SkinnedMeshRenderer meshRenderer = go.GetComponent<SkinnedMeshRenderer>();
        Mesh mesh = new Mesh();
        meshRenderer.BakeMesh(mesh);
        mc.sharedMesh = mesh;


        stateList = new List<int>();
        stateList.Add(1);
        stateList.Add(2);
        stateList.Add(3);

        rollObj = WJUtils.FindGameObjectByNameInAllChildren(scene.mUIRoot, "Curler");
        for (int i = 0; i < rollObj.transform.childCount; i++)
        {
            Transform trans = rollObj.transform.GetChild(i);
            // Only children named "Curler…" that carry a SpaTool become tools; rollList[0] below
            // throws if none match.
            if (trans.name.StartsWith("Curler") && trans.GetComponent<SpaTool>())
            {
                 rollList.Add(trans.GetComponent<SpaTool>());
            }
        }

        mFingerTip = rollList[0].GetComponentInChildren<FingerTip3D>();
        // Maps the hair point from world space to the screen through the main camera, then into
        // the UI camera's world space, so the hint points at the hair while living in the UI.
        mFingerTip.SetTarget(scene.UICamera.ScreenToWorldPoint(Camera.main.WorldToScreenPoint(WJUtils.FindGameObjectByName(scene.mArt, "cutHairPoint").transform.position)));

        Common.PlaySoundEffect("general:014");

        foreach (SpaTool item in rollList)
        {
            if(item.gameObject.name.EndsWith("_01"))
                roll01 = item.drag.gameObject;


            item.dragTouchBegin += OnBeginRoll;
            item.dragTouchEnd += OnEndRoll;
            item.dragMoving += OnMovingRoll;
            item.dragGoBack += OnBackRoll;
           
            item.Show (() =>
           {
               item.TweenAnimation(true);
               mFingerTip.EnbaleTip = true;
            });

        }

    }

    protected bool OnBeginRoll(SpaTool sender, PointerEventData data)
    {
        // Kills every DOTween tween globally, not just this tool's, before its idle tweens are
        // stopped.
        DOTween.KillAll();

        PlayTweenAnimation(false);

        mFingerTip.EnbaleTip = false;

        // Only the touched tool keeps raycastTarget, so a second curler cannot be grabbed at the
        // same time.
        SetAnotherRollTouch(sender, false);

        Vector3 pos = sender.GetComponent<RectTransform>().anchoredPosition3D;
        // z = 100 while held, 300 at rest.
        sender.GetComponent<RectTransform>().anchoredPosition3D = new UnityEngine.Vector3(pos.x, pos.y, 100f);


        isMoved = false;
        sender.drag.SetTargetPosition(data);

        return false;
    }

    protected bool OnEndRoll(SpaTool sender)
    {
        // A tap with no movement sends the tool straight home; after a real drag, the go-back
        // callback restores depth instead.
        if (!isMoved)
        {
            Vector3 pos = sender.GetComponent<RectTransform>().anchoredPosition3D;
            sender.GetComponent<RectTransform>().anchoredPosition3D = new UnityEngine.Vector3(pos.x, pos.y, 300f);

            DOTween.Kill(sender.drag.transform);
            sender.drag.GoBack();

            if(roll01.activeSelf)
                mFingerTip.EnbaleTip = true;
        }

        return false;
    }

    protected bool OnBackRoll(SpaTool sender)
    {
        // Runs after every return home, so the other tools become touchable again.
        SetAnotherRollTouch(sender, true);

        if (isMoved)
        {
            Vector3 pos = sender.GetComponent<RectTransform>().anchoredPosition3D;
            sender.GetComponent<RectTransform>().anchoredPosition3D = new UnityEngine.Vector3(pos.x, pos.y, 300f);
            PlayTweenAnimation(true);

            if (roll01.activeSelf)
                mFingerTip.EnbaleTip = true;
        }
        else {
            PlayTweenAnimation(true);
        }

        return false;
    }


    protected bool OnMovingRoll(SpaTool sender, PointerEventData data)
    {
        Vector3 pos = sender.GetComponent<RectTransform>().anchoredPosition3D;
        sender.GetComponent<RectTransform>().anchoredPosition3D = new UnityEngine.Vector3(pos.x, pos.y, 100f);

        isMoved = true;

        // Pass true on every move; OnBackRoll never passes false.
        scene.CancelSlider(true);

        // canRay is cleared below after a successful drop, so further moves are ignored until the
        // scene sets it again.
        if (!scene.canRay) return false;

        GameObject pos1 = WJUtils.FindGameObjectByNameInAllChildren(sender.drag.gameObject, "collisionPos");

        Ray ray = Camera.main.ScreenPointToRay(scene.UICamera.WorldToScreenPoint(pos1.transform.position));
        RaycastHit[] hits = Physics.RaycastAll(ray);

        for (int i = 0; i < hits.Length; i++)
        {
            if (hits[i].collider.name.Equals("CH_Hair_12") ||
                hits[i].collider.name.Equals("CH_Libby"))
            {
                //拿到第一个true 执行头发卷动画

                for (int j = 0; j < stateList.Count; j++)
                {
                    // Sections are claimed in order: the first successful drop takes 0, the second
                    // 1, the third 2; once all are 0, later hits do nothing.
                    if (stateList[j] > 0)
                    {
                  
                        scene.canRay = false;
                        scene.DelayActiveRay();

                        // Unsubscribing means each curler can roll at most one section.
                        sender.dragMoving -= OnMovingRoll;


                        index =j;
                        stateList[index] = 0;


                        PlayHairRollAni(index, sender.index);

                        // The tool whose index is 1 carries the hint in some cases, so its hint is
                        // hidden along with it.
                        if (sender.index == 1)
                        {
                            this.mFingerTip.gameObject.SetActive(false);

                        }

                        sender.drag.gameObject.SetActive(false);

                        if (roll01.activeSelf)
                        {
                            if (!mFingerTip.EnbaleTip)
                                mFingerTip.EnbaleTip = true;
                        }

                            return false;
                    }
                }

            }
        }
        return false;
    }

    protected void PlayHairRollAni(int index, int spaToolIndex)
    {
        PlayTweenAnimation(true);
        SetAnotherRollTouch(null, true);

        stateList[index] = 0;

       

        int startIndex = 0;
        int endIndex = 0;

        // Maps a section to an inclusive range passed to RollHair: section 0 → 1–4, 1 → 5–10, 2 →
        // 11–13. Any other index leaves both at 0.
        if (index == 0)
        {
            startIndex = 1;
            endIndex = 4;
        }
        else if(index == 1)
        {
            startIndex = 5;
            endIndex = 10;
        }
        else if(index == 2)
        {
            startIndex = 11;
            endIndex = 13;
        }

        // endIndex is 13 only for section 2, the last one claimed, so only that roll gets a
        // completion callback that ends the step.
        if (endIndex == 13)
        {
            scene.mPrincess.RollHair(startIndex, endIndex, index, spaToolIndex, delegate() {

                scene.CheckGameFinish("roll");

                foreach (SpaTool item in rollList)
                {
                    item.Hide(delegate () {
                        // Each tool hides itself; only the hide callback of the tool with index 3
                        // moves to the "perm" state, so the transition happens once.
                        if (item.index == 3)
                        {
                            Performer.NextState = "perm";
                            UnityEngine.Object.Destroy(item.gameObject);
                        }          
                    });
                }
            });
        }
        else {
            scene.mPrincess.RollHair(startIndex, endIndex, index, spaToolIndex);
        }


    }


    protected void PlayTweenAnimation(bool isPlay)
    {
        foreach (SpaTool item in rollList)
        {
            item.TweenAnimation(isPlay);
        }
    }

    protected void SetAnotherRollTouch(SpaTool sender, bool isEnable)
    {
        foreach (SpaTool item in rollList)
        {
            // Passing null as sender applies the change to every tool.
            if (item != null && item != sender)
            {
                item.drag.GetComponent<RawImage>().raycastTarget = isEnable;
            }
        }
    }


    /// <summary>
    /// Not called by the shown methods of this class. Start: eases the scale to 0.97 over 0.5 s,
    /// then enables the TweenScale loop. The tween is tagged with the object's name so stop can
    /// kill it by id. Stop: halts the loop and eases the scale back to 1 over 0.6 s.
    /// </summary>
    public void PlayToolTweenAnimation(GameObject obj, bool isPlay)
    {
        TweenScale ts = obj.GetComponent<TweenScale>();
        if (isPlay)
        {
            if (!ts.enabled) {
                DOTween.Kill(ts.transform);
                DOTween.To(() => ts.transform.localScale, (sc) => ts.transform.localScale = sc, 0.97f * Vector3.one, 0.5f).OnComplete(() => {
                    ts.enabled = true;
                    ts.DoMove();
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
                DOTween.To(() => ts.transform.localScale, (sc) => ts.transform.localScale = sc, Vector3.one, 0.6f);
            }
        }
    }

}
