/*
 * Moves this object each frame toward the player's position plus offset while scroll is on. In
 * UGUI mode the world target is projected to the screen through Camera.main and then onto the
 * plane of the parent RectTransform, so a UI element can track a world object. NGUI and World
 * modes pass the target through unchanged. A positive speed eases toward the target with Lerp, a
 * speed of 0 or less snaps to it, and disabled axes keep their current coordinate.
 */
using UnityEngine;
using TORVILOR;

namespace TORVILOR
{
    /// <summary>
    /// Custom follow.
    /// </summary>
    public class CustomFollow : MonoBehaviour
    {
        public enum FollowMode
        {
            World,
            UGUI,
            NGUI,
        };

        /// <summary>
        /// The player.
        /// </summary>
        public GameObject player;

        /// <summary>
        /// The scroll.
        /// </summary>
        public bool scroll;

        /// <summary>
        /// The mode.
        /// </summary>
        public FollowMode mode = FollowMode.UGUI;

        /// <summary>
        /// The follow x.
        /// </summary>
        public bool followX = true;

        /// <summary>
        /// The follow y.
        /// </summary>
        public bool followY = true;

        /// <summary>
        /// The follow z.
        /// </summary>
        public bool followZ = true;

        /// <summary>
        /// The follow.
        /// </summary>
        [Tooltip("speed = 0 will not lerp")]
        public float speed = 1f;

        /// <summary>
        /// The offset.
        /// </summary>
        public Vector3 offset = Vector3.zero;

        // Use this for initialization
        void Start()
        {
        }

        // Update is called once per frame
        void Update()
        {
            // Does nothing while scroll is off or while player is unset or destroyed.
            if (scroll && player)
            {
                // The offset is added before the mode conversion, so it is in world units even in
                // UGUI mode.
                Vector3 target = player.transform.position + offset;
                target = ModeSwitch(target);

                if (speed > 0)
                {
                    // Lerp fraction is speed * deltaTime, clamped to 1. For example, speed 2 at 60
                    // fps gives about 0.033, covering about 3.3% of the remaining gap per frame.
                    target = Vector3.Lerp(transform.position, target, speed * Time.deltaTime);
                }

                // Axis masking happens after the Lerp, so a disabled axis stays exactly where it
                // was.
                if (!followX)
                {
                    target.x = transform.position.x;
                }

                if (!followY)
                {
                    target.y = transform.position.y;
                }

                if (!followZ)
                {
                    target.z = transform.position.z;
                }

                transform.position = target;
            }
        }

        /// <summary>
        /// Reverses the offset. In World mode, once the object has reached its target on every
        /// followed axis, this equals the player's position.
        /// </summary>
        public Vector3 GetPlayerPosition()
        {
            var targetCamPos = transform.position - offset;
            return targetCamPos;
        }

        //Ng mode switching
        private Vector3 ModeSwitch(Vector3 targetCamPos)
        {
            switch (mode)
            {
                case FollowMode.NGUI:
                    targetCamPos = NGUIMode(targetCamPos);
                    break;
                case FollowMode.UGUI:
                    targetCamPos = UGUIMode(targetCamPos);
                    break;
                default:

                    break;
            }

            return targetCamPos;
        }

        //NGUI mode switching
        private Vector3 NGUIMode(Vector3 targetCamPos)
        {
            // Same as World mode: the target is returned unchanged.
            return targetCamPos;
        }

        //UGUI mode switching
        private Vector3 UGUIMode(Vector3 targetCamPos)
        {
            // Without a main camera, the target is kept in world coordinates.
            if (Camera.main)
            {
                targetCamPos = Camera.main.WorldToScreenPoint(targetCamPos);

                Vector3 pos;
                // Needs a parent with a RectTransform. Projects the screen point onto that
                // rectangle's plane, as seen by the camera passed in.
                RectTransformUtility.ScreenPointToWorldPointInRectangle(transform.parent.GetComponent<RectTransform>(), targetCamPos, WJUtils.FindComponent<Camera>(transform.parent.gameObject, "Camera"), out pos);
                targetCamPos = pos;
            }

            return targetCamPos;
        }
    }
}
