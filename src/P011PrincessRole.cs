/*
 * Sets up the princess for the hair scene: it adds a custom animator, finds the hair and crown
 * anchors, hides the skirt and extras, skins a bathrobe onto the bones, loads a default hair and
 * adds a drag component for clicks and, after AddEvent, rotation. Hair prefabs are swapped by
 * ChangeHair, which also points the scene's painter at the new hair, so SetScene must be called
 * before SuperStart runs. Curler tools are attached per numbered hair location and driven through
 * integer parameters on the hair's Animator, with sounds and scheduled callbacks ending each
 * batch.
 */
using UnityEngine;
using System.Collections.Generic;
using TORVILOR;
using DG.Tweening;

public class P011PrincessRole : PrincessRole {
    public GameObject bathCloth;
    protected string mischairPath = "Entities/Items/Prefab/P011/Mischair_0";
    protected string hairPath = "Entities/DressUp/Prefab/";
    private string[] mischair01 = new string[] { "1_5", "2_1", "1_2", "1_6", "2_4", "1_8" };
    private string[] mischair02 = new string[] { "2_2", "1_4", "1_3", "1_6", "2_3", "1_8" };
    protected P011Scene scene;
    protected float mRoleAngle = 0;
    public List<AnimationClip> rollHair = new List<AnimationClip>();
    public bool isPlayAnimation;
    public GameObject location_hair;
    public GameObject location_crown;
    protected DragObject drag;
    private int soundNum = 1;

    protected override void SuperAwake() {
        base.SuperAwake();
    }
    /// <summary>
    /// InitRole runs before the crown and mask are destroyed, so the role begins with neither.
    /// </summary>
    protected override void SuperStart() {
        base.SuperStart();
        InitRole();
        if(mCrown) Destroy(mCrown);
        if(mMask) Destroy(mMask);
    }
    protected override void SuperDestroy() {
        base.SuperDestroy();
    }

    public GameObject _MHair {
        get { return mHair; }
        set { mHair = value; }
    }

    public GameObject MCrown {
        get { return mCrown; }
        set { mCrown = value; }
    }

    public GameObject MMaxiskirt {
        get { return mMaxiskirt; }
        set { mMaxiskirt = value; }
    }

    public CustomAnimator MAnimator {
        get { return mCustomAnimator; }
    }
    protected void InitRole() {
        mCustomAnimator = gameObject.AddComponent<CustomAnimator>();
        location_hair = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "location_hair");
        location_crown = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "location_crown");
        mMaxiskirt.SetActive(false);
        if (mWing != null) mWing.SetActive(false);
        if (mNecklace != null) mNecklace.SetActive(false);
        // The bathrobe prefab is rebound to the role's bone array, and the returned object
        // replaces the reference so later toggles affect the skinned copy.
        bathCloth = WJUtils.InstantiatePrefab("Entities/DressUp/Prefab/SC_PR_Bathrobe", gameObject);
        bathCloth = WJUtils.Skin2Skeleton(bathCloth, mBoneArray).gameObject;
        bathCloth.name = "bathCloth";
        ChangeHair("CH_Hair_12_P11_PointMessage");
        // The body plays hair animation 1 once and then falls back to index 100 through
        // ResetAnimation; the hair prefab's own animator does the same on its side.
        mCustomAnimator.PlayAnimation("hair", 1, delegate (CustomAnimator a) {
            ResetAnimation();
        });
        _MHair.GetComponent<CustomAnimator>().PlayAnimation("hair", 1, delegate (CustomAnimator a) {
            _MHair.GetComponent<CustomAnimator>().PlayAnimation("hair", 100, null);
        });
        // The role cannot be dragged away; until AddEvent subscribes the moving and touch-begin
        // handlers, dragging only produces clicks.
        drag = gameObject.AddComponent<DragObject>();
        drag.CanDragMove = false;
        drag.NoTouchEffect = true;
        drag.haveGoBack = false;
        drag.OnClick += new DragObject.EventClick(OnClickPrincess);
    }
    public void ResetCloth() {
        mMaxiskirt.SetActive(true);
        bathCloth.SetActive(false);
    }

    public void AddEvent() {
        drag.OnMoving += new DragObject.EventMoving(OnMovingPrincess);
        drag.OnTouchBegin += new DragObject.EventTouchBegin(OnTouchBeginPrincess);
    }

    public void RandomPlayAnimation() {
        OnClickPrincess(drag);
    }

    /// <summary>
    /// A hair sound plays only when none of the three is already playing; soundNum cycles 1, 2, 3,
    /// 1, so sounds rotate across clicks. isPlayAnimation additionally triggers a body animation.
    /// </summary>
    protected bool OnClickPrincess(DragObject sender) {
        if(isPlayAnimation) {
            PlayRandomAnimation();
            if (!Common.IsPlaySoundEffect("hair:001") && !Common.IsPlaySoundEffect("hair:002") && !Common.IsPlaySoundEffect("hair:003")) {
                Common.PlaySoundEffect("hair:00" + soundNum);
                soundNum++;
                if (soundNum > 3) soundNum = 1;
            }
        } else {
            if (!Common.IsPlaySoundEffect("hair:001") && !Common.IsPlaySoundEffect("hair:002") && !Common.IsPlaySoundEffect("hair:003")) {
                Common.PlaySoundEffect("hair:00" + soundNum);
                soundNum++;
                if (soundNum > 3) soundNum = 1;
            }
        }
        return false;
    }

    protected bool OnTouchBeginPrincess(DragObject sender) {
        // Storing the current yaw makes each drag rotate relative to where the role faced at touch
        // start.
        mRoleAngle = transform.localEulerAngles.y;
        return false;
    }

    bool OnMovingPrincess(DragObject drag, Vector2 delta) {
        if (scene.arrowRotate) {
            scene.arrowRotate.ArrowHideTween();
        }
        // Killing running tweens on the transform leaves only the newest rotation tween active.
        DOTween.Kill(drag.transform, false);
        // Each move event turns the role by at most 15 degrees: a delta.x of 100 is clamped to 60,
        // and 60 / 4 subtracts 15 from the angle.
        delta.x = Mathf.Clamp(delta.x, -60, 60);
        mRoleAngle -= delta.x / 4.0f;
        drag.transform.DOLocalRotate(new Vector3(0, mRoleAngle, 0), 0.15f, RotateMode.Fast);
        return false;
    }

    int aniNum = 0;
    /// <summary>
    /// Acts only while the idle animation plays on layer 0, so clicks during another animation are
    /// ignored. aniNum starts at 0 and cycles 1, 2, 3; after the clip the callback runs, then
    /// ResetAnimation.
    /// </summary>
    public void PlayRandomAnimation(ED_Void callback = null) {
        if (MAnimator.IsPlaying("princess_photol_idle", 0)) {
            aniNum++;
            if (aniNum > 3) aniNum = 1;
            // 播放动画
            MAnimator.PlayAnimation("hair", aniNum, delegate (CustomAnimator a) {
                if (callback != null) callback();
                ResetAnimation();
            });
            // P011
            if (!isPlayAnimation && _MHair.name.EndsWith("P11_PointMessage(Clone)")) {
                _MHair.GetComponent<CustomAnimator>().PlayAnimation("hair", aniNum, delegate (CustomAnimator a) {
                    if (_MHair.GetComponent<CustomAnimator>()) _MHair.GetComponent<CustomAnimator>().PlayAnimation("hair", 100, null);
                });
            }
        }
    }
    /// <summary>
    /// Plays the given index instead of cycling, under the same idle check, without animating the
    /// hair.
    /// </summary>
    public void PlayRandomAnimation(int index, ED_Void callback = null) {
        if (MAnimator.IsPlaying("princess_photol_idle", 0)) {
            // 播放动画
            MAnimator.PlayAnimation("hair", index, delegate (CustomAnimator a) {
                if (callback != null) callback();
                ResetAnimation();
            });
        }
    }
    public void ResetAnimation() {
        MAnimator.PlayAnimation("hair", 100);
    }

    private void AddMischair() {
        // One of two six-key layouts is chosen at random; with the first, first-type items go to
        // locations 2, 5, 6 and 8 and second-type items to 1 and 4.
        string[] mischair = UnityEngine.Random.Range(0, 2) == 0 ? mischair01 : mischair02;
        List<string> list = new List<string>();
        for (int i = 0; i < mischair.Length; i++) {
            list.Add(mischair[i]);
        }
        for (int i = 1; i <= 8; i++) {
            GameObject loc = WJUtils.FindGameObjectByNameInAllChildren(_MHair, "location_Mischair01_0" + i);
            var name = "1_" + i;
            if (list.Contains(name)) {
                GameObject m = WJUtils.InstantiatePrefab(mischairPath + "1", loc);
                GameObject circle = WJUtils.FindGameObjectByName(m, "general_PR_Circle");
                Vector3 cicleSrc = circle.transform.position;
                // The circle is moved a tenth of the way toward the main camera.
                circle.transform.position = cicleSrc + (Camera.main.transform.position - cicleSrc) * 0.1f;
            }
        }
        for (int i = 1; i <= 4; i++) {
            GameObject loc = WJUtils.FindGameObjectByNameInAllChildren(_MHair, "location_Mischair02_0" + i);
            var name = "2_" + i;
            if (list.Contains(name)) {
                GameObject m = WJUtils.InstantiatePrefab(mischairPath + "2", loc);
                GameObject circle = WJUtils.FindGameObjectByName(m, "general_PR_Circle");
                Vector3 cicleSrc = circle.transform.position;
                circle.transform.position = cicleSrc + (Camera.main.transform.position - cicleSrc) * 0.1f;
            }
        }
    }

    public void ChangeHair(string hairKey) {
        if (_MHair != null) Destroy(_MHair);
        _MHair = WJUtils.InstantiatePrefab(hairPath + hairKey, location_hair);
        scene.SetTargetForPainter(_MHair);
    }

    public void SetScene(P011Scene pbase) {
        scene = pbase;
    }

    /// <summary>
    /// Applies only to hair whose name starts with "CH_Hair_12". The animator integer named by the
    /// index is set to its negative, and after that index's roll clip length the curlers under the
    /// matching location are destroyed.
    /// </summary>
    public void RemoveRollHair(int index) {
        if (_MHair.name.StartsWith("CH_Hair_12")) {
            Animator ani = _MHair.GetComponent<Animator>();
            ani.SetInteger(index.ToString(), -index);
            // Indexes are 1-based, so index 1 reads rollHair[0] and finds "location_Curler_01".
            float t = rollHair[index - 1].length;
            Schedule.scheduleOnce(gameObject, (float a) => {
                GameObject point = WJUtils.FindGameObjectByNameInAllChildren(_MHair.gameObject, "location_Curler_" + index.ToString().PadLeft(2, '0'));
                if (point.transform.childCount > 0) {
                    foreach (Transform tran in point.transform) {
                        Destroy(tran.gameObject);
                    }
                }
            }, t);
        }
    }

    /// <summary>
    /// Places a curler of the chosen tool at each location from min to max inclusive and starts
    /// each one's hair animation in turn; the last one stops the tool sound and runs the callback.
    /// </summary>
    public void RollHair(int min, int max, int index, int toolIndex,ED_Void call = null) {
        Animator mAni = mHair.GetComponent<Animator>();
        int j = 0;
        Common.PlaySoundEffect("011:005_" + toolIndex);
        int i = 0;
        for (int a = min; a <= max; a++) {
            i = a;
            // Starts are staggered by half a second: with min 3 and max 5, curlers 3, 4 and 5
            // start after 0, 0.5 and 1 seconds.
            float delay = j * 0.5f;
            GameObject point = WJUtils.FindGameObjectByNameInAllChildren(mHair.gameObject, "location_Curler_" + a.ToString().PadLeft(2, '0'));
            WJUtils.InstantiatePrefab("Entities/Items/Prefab/P011/P011_PR_Curler_0" + toolIndex, point);
            WJAction action = WJAction.runAction(point, (float b) => {

            }, 0, delay);
            action.overCall += () => {
                // The index is read from the last two characters of the object name, for example 7
                // from "location_Curler_07", because the loop variable is shared by all closures
                // and would hold its final value when they run.
                int key = int.Parse(action.gameObject.name.Substring(action.gameObject.name.Length - 2, 2));
                mAni.SetInteger(key.ToString(), 1);
                // Only the highest index ends the batch, 1.5 seconds after its own start.
                if (key >= max) {
                    Schedule.scheduleOnce(point, (float b) => {
                        Common.StopSoundEffect("011:005_" + toolIndex);
                        // When the batch ends at 13, schedules on that location and all 2D effects
                        // are also stopped.
                        if (max == 13) {// 播放音频后判断是否第二批烫发完成
                            Schedule.stopAllSchedule(point);
                            WJSound2D.StopAllEffect();
                        }
                        if (call != null) call();
                    },1.5f);
                }
            };
            j++;
        }
    }
}
