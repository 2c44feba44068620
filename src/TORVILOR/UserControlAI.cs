/*
 * Moves a character toward a target transform with a NavMeshAgent and reacts to clicks while it
 * idles. Start disables the agent, finds the child actor, its CustomAnimator, the DragObject and
 * the BoxCollider, then subscribes to the drag's click. Update enables the agent only once a
 * target is assigned and sets the animator's Speed from the distance to it. A click during a dance
 * idle plays a voice line and one of two dance animations; SetIdleRoleClickEnable toggles the
 * BoxCollider found in Start.
 */
using UnityEngine;

namespace TORVILOR
{
    public class UserControlAI : MonoBehaviour
    {

        public UnityEngine.AI.NavMeshAgent agent;                       // A reference to the NavmeshAgent object we want to control.
        public Transform target;                                        // A reference to the target destination.
        public float stoppingDiatance = 1.5f;                           // distance from target at which to stop.
        public ED_Void walkCall;

        [HideInInspector]
        public CustomAnimator characterAnimation;

        private AActor roleCtrl;
        private Vector3 targetPos = Vector3.zero;						//下一个目标
		/// <summary>
		/// When the character is farther than this from the target, a new destination is sent every
		/// frame; when it is closer, the agent keeps its last destination.
		/// </summary>
		private float targetChangeTolerance = 1;						//框内则不移动
		/// <summary>
		/// Alternates between 1 and 2 so that clicks choose dance 1001 and 1002 in turn.
		/// </summary>
		private int randomAniIndex = 1;
        protected DragObject drag;
        protected BoxCollider boxCollider;
        
        void Start()
        {
            agent = GetComponent<UnityEngine.AI.NavMeshAgent>();
            if (!agent)
            {
                Debug.LogError("No agent");
            }
            agent.enabled = false;

            roleCtrl = gameObject.GetComponentInChildren<AActor>();
            characterAnimation = roleCtrl.GetComponentInChildren<CustomAnimator>();
            drag = gameObject.GetComponent<DragObject>();
            boxCollider = gameObject.GetComponent<BoxCollider>();
            drag.OnClick += OnClickIdleRole;
        }

        public bool OnClickIdleRole(DragObject sender)
        {
            if (characterAnimation.IsPlaying("princess_danceidle", 0) || characterAnimation.IsPlaying("prince_danceidle", 0))
            {
                // A voice line starts only when neither line is already playing, so fast clicks do
                // not stack voices; the dance below plays either way.
                if (!Common.IsPlaySoundEffect("libbyvo:008") && !Common.IsPlaySoundEffect("eyrevo:007"))
                {
                    if (characterAnimation.IsPlaying("princess_danceidle", 0))
                    {
                        Common.PlaySoundEffect("libbyvo:008");
                    }
                    else
                    {
                        Common.PlaySoundEffect("eyrevo:007");
                    }
                }
                characterAnimation.PlayAnimation("Dance", 1000 + randomAniIndex, delegate (CustomAnimator a)
                {
                    characterAnimation.PlayAnimation("Dance", 100, null);
                });
                randomAniIndex = randomAniIndex == 1 ? 2 : 1;
            }
            return false;
        }

        public void SetIdleRoleClickEnable(bool isEnable)
        {
            boxCollider.enabled = isEnable;
        }

		private void Update()
		{
			if(target!=null)
			{
				agent.enabled = true;
				
				//后续角色目标位置
				if((target.position-transform.position).magnitude>targetChangeTolerance)
				{
					agent.SetDestination(target.position);

                    characterAnimation.animator.SetFloat("Speed", 1);
                }	
					
				//目标位置结束停下，Speed设定为0
				
				if ((target.position - transform.position).magnitude < stoppingDiatance)
				{
    
                    // With the default values, a distance of 1.2 passes both checks: a destination
                    // and Speed 1 are set, then Speed is set back to 0 in the same frame. walkCall
                    // runs every frame while the character stays inside stoppingDiatance.
                    characterAnimation.animator.SetFloat("Speed", 0);
                    if (walkCall != null)
                    {
                        walkCall();                     
                    }
                }

			}
			
		}
		
        public void SetPosition(Transform target)
        {
            // Reads from the parameter, which hides the target field, and copies only the local
            // position and rotation.
            this.transform.localPosition = target.localPosition;
            this.transform.localRotation = target.localRotation;
        }

        public void LoadDress()
        {
            Debug.Log("LoadDress");
        }
        
        public void SaveDress()
        {
            Debug.Log("SaveDress");
        }
    }
}
