/*
 * Destroys its GameObject Delay seconds after an Invoke fired 0.01 s after Start, so Delay is read
 * at that point and not at Start.
 */
namespace TORVILOR
{
    using UnityEngine;

    public class AutoDestroy : MonoBehaviour {

        public float Delay = 2f;

        // Use this for initialization
        void Start () {
            
            Invoke("DoDestroySelf", 0.01f);
        }
        void DoDestroySelf()
        {
            Destroy(this.gameObject, Delay);
        }
    }
}
