/*
 * Keyboard test harness. On start it takes the first Animator in its children and calls
 * Loading.Start with the scene object named "UI Root" and null. Pressing A sets the integer
 * parameters "1" to "4" to 1, and pressing S sets "5" to "10" to 1.
 */
using UnityEngine;

namespace TORVILOR
{
    public class Test : MonoBehaviour
    {
        protected Animator mAnimator;
        // Use this for initialization
        void Start()
        {
            mAnimator = GetComponentInChildren<Animator>();
            Loading.Start(GameObject.Find("UI Root"), null);
        }

        // Update is called once per frame
        void Update()
        {
            if (Input.GetKeyDown(KeyCode.A))
            {
                mAnimator.SetInteger("1", 1);
                mAnimator.SetInteger("2", 1);
                mAnimator.SetInteger("3", 1);
                mAnimator.SetInteger("4", 1);
            }
            if (Input.GetKeyDown(KeyCode.S))
            {
                mAnimator.SetInteger("5", 1);
                mAnimator.SetInteger("6", 1);
                mAnimator.SetInteger("7", 1);
                mAnimator.SetInteger("8", 1);
                mAnimator.SetInteger("9", 1);
                mAnimator.SetInteger("10", 1);
            }
        }
    }
}
