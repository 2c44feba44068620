/*
 * Base class for character components that forwards Unity's Awake, Start and OnDestroy messages to
 * overridable SuperAwake, SuperStart and SuperDestroy hooks, so subclasses extend lifecycle work
 * without redefining the Unity message methods. It also declares empty virtual hooks for
 * parameterised init and clothing or hair changes, plus a helper that spawns a Resources prefab
 * under a parent.
 */
using UnityEngine;

namespace TORVILOR
{
    public abstract class AActor : MonoBehaviour
    {
        public Animator mAnimator;

        private void Awake()
        {
            SuperAwake();
        }

        void Start()
        {
            SuperStart();
        }

        private void Destroy()
        {
            SuperDestroy();
        }

        /// <summary>
        /// Unity calls this when the object is destroyed, which is how subclasses receive
        /// SuperDestroy.
        /// </summary>
        private void OnDestroy()
        {
            SuperDestroy();
        }

        public void Init()
        {

        }

        /// <summary>
        /// Init the specified actor parm.
        /// </summary>
        /// <param name="parm">Actor parm.</param>
        public virtual void Init(object parm)
        {

        }

        /// <summary>
        /// 换衣服
        /// </summary>
        /// <param name="param"></param>
        public virtual void ChangeCloth(object param)
        {

        }

        /// <summary>
        /// 换头发
        /// </summary>
        /// <param name="param"></param>
        public virtual void ChangeHair(object param)
        {

        }

        /// <summary>
        /// Instantiates the Resources prefab under parent and resets its local scale, rotation and
        /// position, so it sits exactly on the parent's pivot whatever transform the prefab was
        /// saved with; returns null when the path loads nothing.
        /// </summary>
        protected GameObject SwanpPrefab(string path, Transform parent)
        {
            GameObject obj = Resources.Load<GameObject>(path);
            GameObject res = null;

            if (obj != null)
            {
                res = Instantiate(obj, parent) as GameObject;
                res.transform.localScale = Vector3.one;
                res.transform.localRotation = Quaternion.identity;
                res.transform.localPosition = Vector3.zero;
            }
            else
                return null;

            return res;
        }

        protected virtual void SuperAwake()
        {
               
        }

        protected virtual void SuperStart()
        {
            
        }

        protected virtual void SuperDestroy()
        {
               
        }

    }
}
