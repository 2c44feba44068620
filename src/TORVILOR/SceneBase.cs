/*
 * Base scene behaviour: Start finds a PBase in the scene if none is assigned, then calls Init,
 * which subclasses override for their setup.
 */
using UnityEngine;

namespace TORVILOR
{
    /// <summary>
    /// 场景基类
    /// </summary>
    public class SceneBase : MonoBehaviour
    {

        public PBase pbase;
 

        protected virtual void Awake()
        {

        }
        protected virtual void Start()
        {
            if (!pbase)
                pbase = FindObjectOfType<PBase>();
            Init();
        }

        /// <summary>
        /// 初始化开始
        /// </summary>
        protected virtual void Init()
        {
        }

    }
}
