/*
 * Drives a camera that orbits or trails a target object. Every LateUpdate it turns Height,
 * Distance and Angle (or, in watch mode, the target's own rotation) into a position, then eases
 * both the camera and its look-at point toward their goals. Named animations from animationList
 * change those three values and TargetOffset over time through WJAction, optionally followed by a
 * chain of sub-animations and a completion callback. Named entries in animationTargetList set the
 * values at once instead. MoveCamera with a destination object tweens the transform through
 * DOTween, and Reach snaps to the current goal with no easing.
 */
namespace TORVILOR
{
    using System.Collections.Generic;
    using DG.Tweening;
    using UnityEngine;
    using UnityEngine.Events;
    public class AnimationCamera : MonoBehaviour
    {
        public bool debugLog = true;
        public bool showGUI;
        [Space(5)]
        public GameObject Target;
        public Vector3 TargetOffset = Vector3.zero;
        public bool WatchMode = false;
        [Space(5)]
        [SingleLine]
        public ValueOfFloats Height = new ValueOfFloats()
        {
            Minimum = 0,
            Maximum = 10,
            Value = 8
        };
        [SingleLine]
        public ValueOfFloats Distance = new ValueOfFloats()
        {
            Minimum = 0,
            Maximum = 12,
            Value = 12
        };
        [SingleLine]
        public ValueOfFloats Angle = new ValueOfFloats()
        {
            Minimum = -180,
            Maximum = 0,
            Value = 180
        };
        [Space(5)]
        public bool OpenSmooth = true;
        /// <summary>
        /// Sets the fraction of the remaining gap covered per frame, scaled by frame time. At 60
        /// fps with a factor of 1, each frame covers about 1.7% of the way. A product of 1 or more
        /// snaps at once, because Lerp clamps its factor.
        /// </summary>
        public float SmoothFactor = 1;
        public bool CameraCanMove = true;
        //存储动画列表
        public RAnimationOption animationList = new RAnimationOption();
        //存储着target动画列表
        public RAnimationTargetOption animationTargetList = new RAnimationTargetOption();
        /// <summary>
        /// Smoothed look-at point. It trails the real target point the same way the camera trails
        /// its goal, and Start and Reach set it exactly.
        /// </summary>
        protected Vector3 mLastTargetPos = Vector3.zero;
        void Awake()
        {
        }
        void Start()
        {
            GameUtils.ASSERT(Target != null, "target null");
            mLastTargetPos = Target.transform.position;
        }
        public void LateUpdate()
        {
            MoveCamera();
        }
        void MoveCamera()
        {
            if (!Target)
                return;

            // MultiplyPoint places TargetOffset in the target's local space, so the offset turns
            // and scales with the target.
            var targetPos = Target.transform.localToWorldMatrix.MultiplyPoint(TargetOffset);
            if (CameraCanMove)
            {
                // Values are clamped in place, so a value pushed past its range by an animation or
                // by Keep2 is cut back here on the next frame.
                Height.Value = Mathf.Clamp(Height.Value, Height.Minimum, Height.Maximum);
                Distance.Value = Mathf.Clamp(Distance.Value, Distance.Minimum, Distance.Maximum);
                var cameraPos = GetCameraPos(targetPos);
                transform.position = OpenSmooth ? Vector3.Lerp(transform.position, cameraPos, Time.deltaTime * SmoothFactor) : cameraPos;
                mLastTargetPos = OpenSmooth ? Vector3.Lerp(mLastTargetPos, targetPos, Time.deltaTime * SmoothFactor) : targetPos;
                transform.LookAt(mLastTargetPos, Vector3.up);
            }
            else
            {
                // With CameraCanMove false the position is never written here; only the look-at
                // point keeps easing.
                mLastTargetPos = OpenSmooth ? Vector3.Lerp(mLastTargetPos, targetPos, Time.deltaTime * SmoothFactor) : targetPos;
                transform.LookAt(mLastTargetPos, Vector3.up);
            }
        }
        /// <summary>
        /// Plays one option. Keep resolves the start and end ranges, the camera values jump to the
        /// starts and Reach snaps there. Then any running WJAction on this object is stopped before
        /// a new one interpolates from start to end over duration after delay, with call added to
        /// its overCall.
        /// </summary>
        WJAction DoAni(FAnimationOption animationOption, ED_Void call)
        {
            Debug.Log(animationOption.animationName);
            OpenSmooth = animationOption.openSmooth;
            SmoothFactor = animationOption.smoothFactor;
            //先从当前的参数计算到设定的下一个参数
            Keep(animationOption);
            Angle.Value = animationOption.angle.Minimum;
            Distance.Value = animationOption.distance.Minimum;
            Height.Value = animationOption.height.Minimum;
            TargetOffset = animationOption.offect.Minimum;

            //先重置相机的位置，防止叠加
            Reach();
            WJAction.stopAllAction(gameObject);
            var seqAction = WJAction.runAction(gameObject, (float time) =>
            {
                // A curve with no keys is skipped, so the raw time drives the Lerp; otherwise the
                // curve remaps the time first.
                if (animationOption.curve.keys.Length != 0)
                    time = animationOption.curve.Evaluate(time);
                //从任意起来后，只使用最终的target,中间允许设置target
                if (animationOption.target != null)
                    Target = animationOption.target;
                // With an angle range of (30, 120), a time of 0.5 gives Angle 75; LateUpdate then
                // turns that value into a position.
                Angle.Value = Mathf.Lerp(animationOption.angle.Minimum, animationOption.angle.Maximum, time);
                Distance.Value = Mathf.Lerp(animationOption.distance.Minimum, animationOption.distance.Maximum, time);
                Height.Value = Mathf.Lerp(animationOption.height.Minimum, animationOption.height.Maximum, time);
                TargetOffset = Vector3.Lerp(animationOption.offect.Minimum, animationOption.offect.Maximum, time);
            }, animationOption.duration, animationOption.delay);
            seqAction.overCall += call;

            return seqAction;
        }

        /// <summary>
        /// Plays the first option in aniList whose name matches, passing call through as its
        /// completion callback.
        /// </summary>
        void DoSubAnimation(string name, List<FAnimationOption> aniList, ED_Void call)
        {
            foreach (var item in aniList)
            {
                if (item.animationName == name)
                {
                    var seqAction = DoAni(item, call);
                    return;
                }
            }
        }

        /// <summary>
        /// Plays aniList in order by recursion: each step's completion starts index i + 1, and
        /// reaching Count calls call. With two entries, entry 0 finishes, entry 1 runs, then i
        /// becomes 2 and call fires.
        /// </summary>
        void DoAnimationList(List<FAnimationOption> aniList, int i, ED_Void call)
        {
            if (i == aniList.Count)
            {
                if (call != null)
                    call();
                return;
            }
            DoSubAnimation(aniList[i].animationName, aniList, () =>
            {
                DoAnimationList(aniList, ++i, call);
            });
        }

        /// <summary>
        /// Without watch mode the camera sits Height above the target point and Distance out along
        /// the X axis, turned by Angle around Y. With the target at the origin, Height 8 and
        /// Distance 12, Angle 0 gives (12, 8, 0) and Angle 90 gives (0, 8, -12). Watch mode ignores
        /// Angle and places the camera Distance behind the target along its rotation; an unrotated
        /// target gives (0, 8, -12).
        /// </summary>
        Vector3 GetCameraPos(Vector3 targetPos)
        {
            Vector3 tPos;
            if (WatchMode)
            {
                tPos = targetPos + new Vector3(0, Height.Value, 0);
                tPos += Target.transform.rotation * new Vector3(0, 0, -Distance.Value);
            }
            else
            {
                tPos = targetPos + new Vector3(0, Height.Value, 0);
                tPos += Quaternion.Euler(0, Angle.Value, 0) * new Vector3(Distance.Value, 0, 0);
            }

            return tPos;
        }


        /// <summary>
        /// Rebuilds the working ranges from the authored origin ranges. Then, for each end whose
        /// use flag is set, it adds the camera's current value, making that end relative. Example:
        /// an origin angle of (0, 90) with Angle.Value 30 gives (30, 120) when both flags are on,
        /// and (0, 120) when only Maximum is on.
        /// </summary>
        void Keep(FAnimationOption animationOption)
        {

            animationOption.angle = animationOption.originAngle;
            animationOption.distance = animationOption.originDistance;
            animationOption.height = animationOption.originHeight;
            animationOption.offect = animationOption.originOffect;

            if (animationOption.useAngle.Minimum)
            {
                animationOption.angle.Minimum = animationOption.angle.Minimum + Angle.Value;
            }
            if (animationOption.useDis.Minimum)
            {
                animationOption.distance.Minimum = animationOption.distance.Minimum + Distance.Value;
            }
            if (animationOption.useHeight.Minimum)
            {
                animationOption.height.Minimum = animationOption.height.Minimum + Height.Value;
            }
            if (animationOption.useOffect.Minimum)
            {
                animationOption.offect.Minimum = animationOption.offect.Minimum + TargetOffset;
            }

            if (animationOption.useAngle.Maximum)
            {
                animationOption.angle.Maximum = animationOption.angle.Maximum + Angle.Value;
            }
            if (animationOption.useDis.Maximum)
            {
                // The end value adds the current Value of Distance, like the start value and the
                // angle end value.
                animationOption.distance.Maximum = animationOption.distance.Maximum + Distance.Value;
            }
            if (animationOption.useHeight.Maximum)
            {
                // Like distance, the height end value adds the current height.
                animationOption.height.Maximum = animationOption.height.Maximum + Height.Value;
            }
            if (animationOption.useOffect.Maximum)
            {
                animationOption.offect.Maximum = animationOption.offect.Maximum + TargetOffset;
            }
        }

        /// <summary>
        /// Applies a target option immediately, with no interpolation; each flag chooses between
        /// adding to the current value and replacing it. Distance 10 with distance 2 becomes 12
        /// when usingOriginDistance is set, and 2 when it is not. MoveCamera then clamps the result
        /// while CameraCanMove is true.
        /// </summary>
        void Keep2(AnimationTargetOption animationOption)
        {
            if (animationOption.usingOriginAngle)
            {
                Angle.Value = Angle.Value + animationOption.angle;
            }
            else
            {
                Angle.Value = animationOption.angle;
            }

            if (animationOption.usingOriginDistance)
            {
                Distance.Value = Distance.Value + animationOption.distance;
            }
            else
            {
                Distance.Value = animationOption.distance;
            }

            if (animationOption.usingOriginHeight)
            {
                Height.Value = Height.Value + animationOption.Height;
            }
            else
            {
                Height.Value = animationOption.Height;
            }

            if (animationOption.usingOriginOffect)
            {
                TargetOffset = TargetOffset + animationOption.targetOffect;
            }
            else
            {
                TargetOffset = animationOption.targetOffect;
            }
        }

        //callback为动画执行完毕后回调函数
        public void DoAnimation(string name, ED_Void overCall = null, bool openSmooth = false)
        {
            OpenSmooth = openSmooth;

            // Only the first option with a matching name runs. Its uEvent fires before the camera
            // moves, and a non-empty subList plays after the main step, before overCall.
            foreach (var item in animationList.List)
            {
                if (item.animationName == name)
                {
                    if (item.uEvent != null)
                    {
                        item.uEvent.Invoke();
                    }
                    var seqAction = DoAni(item, null);

                    seqAction.overCall += () =>
                    {
                        if (item.subList.Count > 0)
                        {
                            DoAnimationList(item.subList, 0, overCall);
                        }
                        else
                        {
                            //最后将方法回调回去
                            if (overCall != null)
                                overCall();
                        }
                    };
                    return;
                }
            }
            // An unknown name still calls overCall, so a caller chaining on it keeps going.
            Debug.LogError("No Action" + name);
            if (overCall != null)
                overCall();
        }
        //执行配置的动画
        public void DoAnimationTarget(string name)
        {
            // The first match wins, and the target, smoothing and watch mode switch at once. Any
            // WJAction still running from DoAnimation is not stopped here.
            foreach (var item in animationTargetList.List)
            {
                if (item.animationName == name)
                {
                    if (item.uEvent != null)
                    {
                        item.uEvent.Invoke();
                    }
                    Target = item.target;
                    OpenSmooth = item.openSmooth;
                    SmoothFactor = item.smoothFactor;
                    WatchMode = item.watchMode;
                    Keep2(item); //保持住目标位
                    return;
                }
            }
            Debug.LogError("No Animation");
        }

        /// <summary>
        /// Chains without end: each finished animation starts a new pick, passing the same set
        /// object and list every time. With no list given, it draws from animationList.
        /// </summary>
        public void RandomAni(System.Collections.Generic.HashSet<int> set, System.Collections.Generic.List<AnimationOption> tempList = null)
        {
            if (tempList == null)
                tempList = animationList.List;
            var ani = GameUtils.RandomListNotRepeat(tempList, set);
            DoAnimation(ani.animationName, () =>
            {
                RandomAni(set, tempList);
            });
        }
        //直接将镜头置为起始状态
        public void Reach()
        {
            // Snaps without easing or clamping and sets mLastTargetPos to the exact point. The
            // next LateUpdate therefore smooths from this pose instead of blending from the old
            // one.
            if (!Target)
                return;
            var targetPos = Target.transform.localToWorldMatrix.MultiplyPoint(TargetOffset);
            if (CameraCanMove)
            {
                var cameraPos = GetCameraPos(targetPos);
                transform.position = cameraPos;
                transform.LookAt(targetPos, Vector3.up);
            }
            else
            {
                transform.LookAt(targetPos, Vector3.up);
            }
            mLastTargetPos = targetPos;
        }

        //移动摄像机到指定的gameobject的赋值
        public void MoveCamera(GameObject dest, float duration, TweenCallback callback = null, Ease ease = Ease.Linear)
        {
            // DOKill drops earlier tweens on this transform first. The callback is attached only
            // to the rotation tween, which shares the move tween's duration and ease.
            transform.DOKill();
            transform.DOMove(dest.transform.position, duration).SetEase(ease);
            transform.DORotateQuaternion(dest.transform.rotation, duration).SetEase(ease).OnComplete(callback);
        }
        void OnDrawGizmosSelected()
        {
            // Red marks the smoothed look-at point and the line to the camera; black marks the
            // camera.
            Gizmos.color = Color.red;
            Gizmos.DrawLine(mLastTargetPos, transform.position);
            Gizmos.DrawCube(mLastTargetPos, Vector3.one * 0.05f);
            Gizmos.color = Color.black;
            Gizmos.DrawCube(transform.position, Vector3.one * 0.05f);

        }
        void OnGUI()
        {
            if (showGUI)
            {
                // Animation buttons stack down from y = 200 in 50-pixel rows. A second column
                // holds a stop button and a RandomAni button that starts with a fresh empty set.
                int i = 0;
                foreach (var item in animationList.List)
                {
                    if (GUI.Button(new Rect(0, 200 + i * 50, 100, 50), item.animationName))
                    {
                        DoAnimation(item.animationName);
                    }
                    i++;
                }
                if (GUI.Button(new Rect(150, 200, 100, 50), string.Format("stop")))
                {
                    WJAction.stopAllAction(gameObject);
                }
                if (GUI.Button(new Rect(150, 250, 100, 50), string.Format("RandomAni")))
                {
                    RandomAni(new System.Collections.Generic.HashSet<int>());
                }
            }
        }
    }

    /// <summary>
    /// Describes one interpolated camera move. The origin ranges and use flags are authored. The
    /// hidden distance, height, angle and offect ranges are working values that Keep fills before
    /// each run and the action then reads.
    /// </summary>
    [System.Serializable]
    public class FAnimationOption
    {
        [Space(5)]
        [SingleLine]
        public RangeOfBool useDis = new RangeOfBool();
        [Space(5)]
        [SingleLine]
        public RangeOfBool useHeight = new RangeOfBool();
        [Space(5)]
        [SingleLine]
        public RangeOfBool useAngle = new RangeOfBool();
        /// <summary>
        /// duration and delay go straight to WJAction.runAction.
        /// </summary>
        public float duration;
        public float delay;
        public string animationName = string.Empty;
        public float smoothFactor = 1;
        public AnimationCurve curve;
        /// <summary>
        /// When set, target becomes Target on every tick of the run.
        /// </summary>
        [Space(5)]
        public GameObject target;
        public bool openSmooth;
        //拿原始的做参考点， 然后可以使用相对值作为叠加值.其实最正确的做法取决与基础参考了
        [SingleLine]
        public RangeOfFloats originDistance = new RangeOfFloats();
        [SingleLine]
        public RangeOfFloats originHeight = new RangeOfFloats();
        [SingleLine]
        public RangeOfFloats originAngle = new RangeOfFloats();
        [Space(5)]
        [SingleLine]
        public RangeOfBool useOffect = new RangeOfBool();
        public DoubleVector originOffect = new DoubleVector();
        [HideInInspector]
        public RangeOfFloats distance = new RangeOfFloats();
        [HideInInspector]
        public RangeOfFloats height = new RangeOfFloats();
        [HideInInspector]
        public RangeOfFloats angle = new RangeOfFloats();
        [HideInInspector]
        public DoubleVector offect = new DoubleVector();
        [Space(5)]
        public UnityEvent uEvent;
    }

    /// <summary>
    /// Top-level entry: after its own move, subList plays in order through DoAnimationList.
    /// </summary>
    [System.Serializable]
    public class AnimationOption : FAnimationOption
    {
        public System.Collections.Generic.List<FAnimationOption> subList;
    }

    /// <summary>
    /// Its List is read by DoAnimation, RandomAni and OnGUI.
    /// </summary>
    [System.Serializable]
    public class RAnimationOption : ReorderableList<AnimationOption>
    {

    }

    /// <summary>
    /// Settings that DoAnimationTarget applies at once. Each usingOrigin flag makes its value an
    /// offset from the current one instead of a replacement.
    /// </summary>
    [System.Serializable]
    public class AnimationTargetOption
    {
        [Space(5)]
        public UnityEvent uEvent;
        public GameObject target;
        public bool watchMode;
        public string animationName = string.Empty;
        public bool openSmooth;

        public float smoothFactor = 1;
        [Space(5)]

        public bool usingOriginAngle;
        public float angle;

        [Space(5)]
        public bool usingOriginDistance;
        public float distance;
        [Space(5)]
        public bool usingOriginHeight;
        public float Height;
        [Space(5)]
        public bool usingOriginOffect;
        public Vector3 targetOffect = Vector3.zero;
    }
    /// <summary>
    /// Its List is searched by name in DoAnimationTarget.
    /// </summary>
    [System.Serializable]
    public class RAnimationTargetOption : ReorderableList<AnimationTargetOption>
    {

    }
}
