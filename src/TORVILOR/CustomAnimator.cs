/*
 * Wraps the Animator on this object or its children, so callers can set parameters or play states
 * and optionally get a callback when an animation ends. Every play method records the name in
 * currentName and then calls Check. When a callback is given, Check replaces all schedules on the
 * GameObject with one that calls back once the scheduled time reaches the current state's length
 * plus transtionTime. PauseAnimation and ResumeAnimation change the animator speed together with
 * the object's schedules. IsPlaying checks the current state and, during a transition, the next
 * state as well.
 */
using TORVILOR;
using UnityEngine;

namespace TORVILOR
{
    public class CustomAnimator : MonoBehaviour
    {
        /// <summary>
        /// 动画结束回调
        /// </summary>
        public delegate void AnimatorCallBack(CustomAnimator go);
        /// <summary>
        /// Extra seconds added to the state length before the callback fires. For example, a length
        /// of 1.5 plus 0.25 fires at 1.75.
        /// </summary>
        public float transtionTime = 0;
        /// <summary>
        /// Layer that getCurrentInfo reads for callback timing; IsPlaying takes its own layer
        /// argument instead.
        /// </summary>
        public int currentLayer = 0;
        [HideInInspector]
        public Animator animator;

        //消息名称
        public string currentName = string.Empty;
        // Use this for initialization
        protected virtual void Awake()
        {
            // GetComponentInChildren also checks this GameObject itself before its children.
            animator = gameObject.GetComponentInChildren<Animator>();
            GameUtils.ASSERT(animator != null, "animtor null");
        }

        /// <summary>
        /// 播放动画
        /// </summary>
        public void PlayAnimation(string name, float value, AnimatorCallBack callBack = null)
        {
            // The parameter name is also stored as currentName. Callback timing uses whatever
            // state is current, not a state with this name.
            animator.SetFloat(name, value);

            Check(name, callBack);
        }
        /// <summary>
        /// 播放动画
        /// </summary>
        public void PlayAnimation(string name, bool value, AnimatorCallBack callBack = null)
        {
            animator.SetBool(name, value);

            Check(name, callBack);
        }

        public void PlayAnimation(string name, int value, AnimatorCallBack callBack = null)
        {
            animator.SetInteger(name, value);

            Check(name, callBack);
        }

        public void CrossFade(string name, float transitionDuration, AnimatorCallBack callBack)
        {
            // Check reads the layer's current state on each tick, so the timing follows whichever
            // state is current at that moment.
            animator.CrossFade(name, transitionDuration);

            Check(name, callBack);
        }

        public void Play(string name, AnimatorCallBack callBack)
        {
            animator.Play(name);

            Check(name, callBack);
        }

        /// <summary>
        /// 暂停动画
        /// </summary>
        public void PauseAnimation()
        {
            // Speed 0 freezes the animator, and the object's schedules, including any pending
            // callback, are paused alongside it.
            animator.speed = 0;
            Schedule.pauseAllSchedule(gameObject);
        }

        /// <summary>
        /// 继续动画
        /// </summary>
        public void ResumeAnimation()
        {
            animator.speed = 1.0f;
            Schedule.resumeAllAction(gameObject);
        }

		public AnimatorStateInfo getCurrentInfo(){
			// Read on every tick of the callback schedule, using currentLayer.
			return animator.GetCurrentAnimatorStateInfo (currentLayer);
		}

        /// <summary>
        /// 查看当前角色是否是正在播放某个动画
        /// </summary>
        /// <param name="name">动画名称</param>
        /// <returns>true 正在播放</returns>
        public bool IsPlaying(string name, int layerIndex = 0)
        {
            // Stays false when there is no animator.
            bool isPlaying = false;
            if (animator != null)
            {
                AnimatorStateInfo currentStateInfo;

                // During a transition both the source and the target state count as playing. For
                // example, while crossfading from Idle to Run, both IsPlaying("Idle") and
                // IsPlaying("Run") return true.
                if (animator.IsInTransition(layerIndex))
                {   //正在过度中
                    AnimatorStateInfo nextStateInfo = animator.GetNextAnimatorStateInfo(layerIndex);
                    currentStateInfo = animator.GetCurrentAnimatorStateInfo(layerIndex);
                    if (currentStateInfo.IsName(name) || nextStateInfo.IsName(name))
                    {
                        isPlaying = true;
                    }
                }
                else
                {
                    currentStateInfo = animator.GetCurrentAnimatorStateInfo(layerIndex);

                    if (currentStateInfo.IsName(name))
                    {
                        isPlaying = true;
                    }
                }
            }

            return isPlaying;
        }


		/// <summary>
		/// 检查回调
		/// </summary>
		private void Check(string name, AnimatorCallBack callBack){
            currentName = name;
			// Without a callback, nothing is scheduled and existing schedules keep running.
			if (callBack != null) {

				//一个物体上只能有一个动画回调
				Schedule.stopAllSchedule(gameObject);

				// Declared first so the lambda below can capture it and switch off its own
				// schedule after firing.
				Schedule schedule = null;

				schedule = Schedule.schedule(gameObject,(float time) =>{
					// Recomputed on every tick and compared with the time value the schedule
					// passes. After firing, Run is cleared so the callback is not repeated.
					float ftime = getCurrentInfo().length+transtionTime;
					if(time >= ftime){
						if (callBack != null) {
							callBack(this);
						}

						if(schedule)
							schedule.Run = false;
					}
				});
			}
		}
    }
}
