/*
 * Moves a character with a NavMeshAgent toward an assigned target each frame. On arrival it stops
 * the agent, switches every CustomAnimator under it to the "Dance" clip 26, and enables its
 * BoxCollider and random idle. Clicks and idle triggers both call PlayRanomAnimation. Arrive
 * performs the same arrival steps without waiting for the distance check.
 */
using UnityEngine;
using UnityEngine.AI;
using DG.Tweening;
using Utils;

public class FireWorkRoleController : MonoBehaviour
{
    protected GameObject userControl;
    public NavMeshAgent Agent;
    public Transform target;

    public float stoppingDistance = 0.5f;

    protected DragObject drag;
    protected TORVILOR.RandomIdleController randomIdle;

    /// <summary>
    /// Toggled between 27 and 28 on each PlayRanomAnimation call, so the first call plays 28, the
    /// next 27, and so on.
    /// </summary>
    private int index = 27;

    // Use this for initialization
    void Start()
    {
        var art = GameObject.Find("Art");
        userControl = WJUtils.FindGameObjectByNameInAllChildren(art, "Manual");
        Agent = GetComponent<NavMeshAgent>();
        drag = this.gameObject.GetComponent<DragObject>();
        drag.OnClick += OnClickRole;
        // The collider stays off until the role arrives, whether through Update or through Arrive.
        this.gameObject.GetComponent<BoxCollider>().enabled = false;
        randomIdle = this.GetComponent<TORVILOR.RandomIdleController>();
        randomIdle.OnTrigger += () =>
        {
            PlayRanomAnimation();
            // Sets isEnable back to true after each trigger so further random idles can fire.
            randomIdle.isEnable = true;
        };
    }

    private bool OnClickRole(DragObject sender)
    {
        PlayRanomAnimation();
		return false;
    }

    public void PlayRanomAnimation()
    {
        TORVILOR.CustomAnimator[] anims = this.GetComponentsInChildren<TORVILOR.CustomAnimator>();
        index = (index == 27) ? 28 : 27;
        foreach (var anim in anims)
        {
            var cus = anim;
            // cus is captured per iteration, so each completion callback returns its own animator
            // to clip 26 after the alternating clip ends.
            cus.PlayAnimation("Dance",index, ( a=>{
                cus.PlayAnimation("Dance", 26);
            }));
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (target != null)
        {
            // Example: with stoppingDistance 0.5 and 0.4 units left, the else branch runs once,
            // and clearing target keeps later frames from entering it again.
            if ((target.position - transform.position).magnitude > stoppingDistance)
            {
                Agent.enabled = true;
                Agent.SetDestination(target.position);
            }
            else
            {
                target = null;
                Agent.enabled = false;
                TORVILOR.CustomAnimator[] anims = this.GetComponentsInChildren<TORVILOR.CustomAnimator>();
                foreach (var anim in anims)
                {
                    anim.PlayAnimation("Dance", 26);
                }
                GetComponent<BoxCollider>().enabled = true; 
                randomIdle.isEnable = true;
            }
        }
    }

    public void AddUserControll()
    {
        // Reparents the "Manual" object, found under "Art" in Start, onto this role.
        userControl.transform.parent = transform;
      
     
        Agent.enabled = true;
    }

    public void SetPosition(Transform target)
    {
        // Copies local position and rotation, not world position and rotation.
        transform.localPosition = target.localPosition;
        transform.localRotation = target.localRotation;
    }

    public void Arrive()
    {
        target = null;
        Agent.enabled = false;
        TORVILOR.CustomAnimator[] anims = this.GetComponentsInChildren<TORVILOR.CustomAnimator>();
        foreach (var anim in anims)
        {
            anim.PlayAnimation("Dance", 26);
        }
        GetComponent<BoxCollider>().enabled = true;
        randomIdle.isEnable = true;
    
    }

 
}
