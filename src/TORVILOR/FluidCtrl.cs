/*
 * Drives the liquid level and look of an LBFluidWave on the same object. Awake sets the colour and
 * starting level, optionally tweens the level up, seeds ripples and removes the BoxCollider a
 * second later. Drink and AutoFull instead squash or restore the whole object's Y scale and then
 * run a callback.
 */
using DG.Tweening;
using UnityEngine;

namespace TORVILOR
{
    public class FluidCtrl : MonoBehaviour
    {
        /// <summary>
        /// Fetched in Awake, and Pour reads and writes its BaseHeight, so Pour must not run before
        /// Awake.
        /// </summary>
        LBFluidWave water;
        public Color waterColor = new Color(0.1f, 0.8f, 1, 0.9f);
        public bool addWave = true;
        // 水量
        public float height = 0.05f;
        public bool fromZero = true;
        public bool removeCollider=true;
        void Awake()
        {
            water = this.GetComponent<LBFluidWave>();
            // Starts empty when fromZero, so Pour can animate the level up from zero to height.
            water.BaseHeight = fromZero ? 0 : height;
            water.Color = waterColor;
            if (fromZero)
            {
                Pour(1f);
            }

            if (addWave)
            {
                // Five ripples at random offsets within ±0.02 local units of the centre start the
                // surface moving.
                for (int i=0; i<5; ++i)
                {
                    Vector2 pos = new Vector2(Random.Range(-0.02f, 0.02f), Random.Range(-0.02f, 0.02f));
                    water.AddWaveInLocalPosition(pos);
                }
            }

            if (removeCollider)
            {
                // Runs once, one second later; the check skips objects that have no BoxCollider.
                Schedule.scheduleOnce(gameObject, delegate (float delta)
                {
                    BoxCollider collider = GetComponent<BoxCollider>();
                    if (collider)
                        Destroy(collider);
                }, 1f);

            }           
        }

        public void Drink(float time, DG.Tweening.TweenCallback call)
        {
            transform.DOScaleY(0, time).OnComplete(call);
        }

        public void Pour(float time)
        {
            DOTween.Kill(gameObject);
            var tween = DOTween.To(() => water.BaseHeight, delegate (float value) {
                water.BaseHeight = value;
            }, height, time);
        }

        public void AutoFull(float time, DG.Tweening.TweenCallback call)
        {
            transform.DOScaleY(1, time).OnComplete(call);
        }
    }
}
