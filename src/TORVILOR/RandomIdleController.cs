using UnityEngine;

namespace TORVILOR
{
    /// <summary>
    /// Fires OnTrigger once after intervalTime seconds of enabled time, then disables itself; set
    /// isEnable true again to rearm.
    /// </summary>
    public class RandomIdleController : MonoBehaviour
    {
        private float currentTime = 0;
        public float intervalTime = 10;
    
        public string soundKey = string.Empty;
    
        private bool isRun;
        public bool isEnable
        {
            get { return isRun; }
            set
            {
                // Any assignment, even of the current value, restarts the count from zero.
                currentTime = 0;
                isRun = value;
            }
        }

        public ED_Void OnTrigger;

        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {  
            if (isRun)
            {
                if (currentTime >= intervalTime)
                {
                    isEnable = false;
                    if (OnTrigger != null)
                    {
                        OnTrigger();
                    }
                }                
                // Adds the frame time every frame, so the delay is measured in seconds
                // regardless of frame rate.
                currentTime += Time.deltaTime;
            } 
        }
    }
}
