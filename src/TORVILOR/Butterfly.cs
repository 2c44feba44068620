/*
 * Moves a butterfly along a sine-shaped path between its start position and a target, then back
 * again, tilting it to follow the wave. Start uses the random draw to decide whether this
 * butterfly moves at all. Each leg's completion starts the next leg with the endpoints swapped.
 * The sign field alternates the wave phase between legs.
 */
using UnityEngine;
using DG.Tweening;
namespace TORVILOR
{
    public class Butterfly : MonoBehaviour
    {
        public GameObject mButterfly;
        public Vector3[] pathPosArray;
        public Transform mTargetTrans;
        public float speed;

        public Vector3 tempAngle;

        private bool sign = false;
        // Use this for initialization
        void Start()
        {
            mButterfly = gameObject;


            // The butterfly moves only when WJUtils.RandomInt(1) returns 0. Otherwise it stays
            // still.
            int rand = WJUtils.RandomInt(1);
            if (rand == 0)
            {
                PlaySinMoveAni(transform.position, mTargetTrans.position);
            }

        }
        protected void PlaySinMoveAni(Vector3 startPos, Vector3 targetPos)
        {

            sign = !sign;

            // The phase is 0 on one leg and π on the next, so each return trip runs along the
            // opposite wave.
            pathPosArray = MonoSingleton<GameUtils>.Instance.GetSinPathPoint( startPos, targetPos, 1, 4, sign? 0 :  Mathf.PI, 50);

            // Duration is horizontal distance over speed. For example, 400 units at speed 100
            // gives 4 seconds, and vertical travel is ignored.
            transform.DOPath(pathPosArray, Mathf.Abs(startPos.x - targetPos.x) / speed, PathType.Linear, PathMode.Full3D, 10).SetEase(Ease.Linear).OnUpdate(() =>
            {
                // The base angle is -120 degrees when moving right and 60 when moving left, so the
                // two facings differ by 180 degrees.
                float angleValue = (startPos.x - targetPos.x) < 0 ? -120 : 60;
                float periodValue = Mathf.Abs(targetPos.x - startPos.x) / 4;
                // atan of the signed cosine keeps the tilt within ±90 degrees of the base. The
                // period is a quarter of the horizontal span, so the tilt repeats every 100 units
                // on a 400-unit leg.
                float tempAngle = Mathf.Atan((sign? 1 : -1) * Mathf.Cos((2 * Mathf.PI / periodValue) * transform.position.x)) / Mathf.PI * 180 + angleValue;
                this.tempAngle = new Vector3(0, 0, tempAngle);
                transform.localRotation = Quaternion.Euler(this.tempAngle);

            }).OnComplete(() =>
            {
                // The endpoints are fixed when the first leg starts, so later moves of
                // mTargetTrans do not change the route.
                PlaySinMoveAni(targetPos, startPos);

            });
        }
    }
}
