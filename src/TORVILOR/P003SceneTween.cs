/*
 * Flies a firework along a curved path to a target point and then bursts it. ParabolaMove.Shoot
 * attaches copies of the flight particles and optionally waits. StartShoot then randomizes speed
 * and launch angle, plays a sound and starts the ToShoot coroutine. ToShoot steers the object each
 * frame until it is within 0.1 units, when FlyOver spawns the burst, fades the flight particles
 * and overCall runs. ParticleControlFade ramps every child system's emission rate to zero over
 * fadeoutTime and can later restore the saved rates.
 */
using UnityEngine;
using System.Collections;
using System;
using DG.Tweening;
using System.Collections.Generic;
using Utils;



namespace TORVILOR
{
    public class ParabolaMove : MonoBehaviour
    {
        /// <summary>
        /// Captured in Start; ToShoot uses it as the full-distance reference for scaling the launch
        /// tilt.
        /// </summary>
        private float distanceToTarget;
        private Vector3 targetPosition = Vector3.zero;

        [Header("Particle")]
        public List<GameObject> particleFly = new List<GameObject>();
        public GameObject particleBoom;
        public float fadeTime = 1.0f;

        [Header("controller")]
        public bool randomSpeed = true;
        [SingleLine]
        public RangeOfIntegers rangeSpeed = new RangeOfIntegers();
        public bool randomAngle = true;
        [SingleLine]
        public RangeOfIntegers rangeAngle = new RangeOfIntegers();
        [Range(0.1f, 10)]
        public float moveSpeed = 5.0f;
        [Range(5, 80)]
        public float beginShootAngle = 5.0f;
        public bool randomInverse = true;
        public ED_Void overCall;
        public bool playSound = true;
        public bool autoDestroy = false;
        public bool fixAngle = false;

        private bool isRunning;
        private bool inverse;
        private List<GameObject> tempPly = new List<GameObject>();

        // Use this for initialization
        void Start()
        {
            distanceToTarget = Vector3.Distance(transform.position, targetPosition);
        }

        IEnumerator ToShoot()
        {
            while (isRunning)
            {
                transform.LookAt(targetPosition, Vector3.up);
                // The tilt shrinks in proportion to the remaining distance: with beginShootAngle
                // 30, a starting distance of 10 and 5 left, angle is 15. Min caps the ratio at 1
                // if the object ends up farther than it started.
                var angle = Mathf.Min(1, Vector3.Distance(transform.position, targetPosition) / distanceToTarget) * beginShootAngle;
 
                if (!inverse)
                {
                    // A negative X rotation after LookAt pitches the nose up, so the path starts
                    // high and flattens as the tilt falls toward 0 near the target.
                    transform.rotation *= Quaternion.Euler(Mathf.Clamp(-angle, -beginShootAngle, beginShootAngle), 0, 0); // 指定旋转值为初速度      
                }
                else
                {
                    transform.rotation *= Quaternion.Euler(Mathf.Clamp(-angle, -beginShootAngle, beginShootAngle), 0, 0); // 指定旋转值为初速度      
                }

                var currenDist = Vector3.Distance(transform.position, targetPosition);
                // The step is capped at the remaining distance so a long frame cannot carry the
                // object past the target.
                transform.Translate(Vector3.forward * Mathf.Min(moveSpeed * Time.deltaTime, currenDist));
                if (fixAngle)
                    transform.rotation = Quaternion.identity;
                // Uses the distance measured before this frame's step, so arrival is detected on
                // the frame after the object comes within 0.1 units.
                if (currenDist <= 0.1f)
                {
                    isRunning = false;
                    FlyOver();
                    if (overCall != null)
                        overCall();
                }

                yield return null;
            }
        }

        /// <summary>
        /// Flight particles are created and parented before any delay, so they travel with the
        /// object from the start.
        /// </summary>
        public void Shoot(Vector3 position, float delayTime = 0)
        {
            for (int i = 0; i < particleFly.Count; ++i)
            {
                var tmp = Instantiate(particleFly[i].gameObject);
                // tempPly holds the attached copies that FlyOver later fades.
                tempPly.Add(WJUtils.AddChild(this.gameObject, tmp));
            }
            if (delayTime > 0.0f)
            {
                Schedule.scheduleOnce(this.gameObject, (a) =>
                {
                    StartShoot(position);
                }, delayTime);
            }
            else
            {
                StartShoot(position);
            }
        }

        void StartShoot(Vector3 position)
        {
            if (randomSpeed)
                moveSpeed = GameUtils.RandomInt(rangeSpeed.Minimum, rangeSpeed.Maximum);
            if (randomAngle)
                beginShootAngle = GameUtils.RandomInt(rangeAngle.Minimum, rangeAngle.Maximum);
            isRunning = true;
            targetPosition = position;
            if (randomInverse)
            {
                inverse = GameUtils.Hit();
            }
            // The int overload of Random.Range excludes its maximum, so the sound key ends in 1, 2
            // or 3; the same holds in FlyOver.
            if (playSound)
                Common.PlaySoundEffect("003:002_" + UnityEngine.Random.Range(1, 4));

            // Started by name, so StopCoroutine("ToShoot") can end it.
            StartCoroutine("ToShoot");

        }
        void FlyOver()
        {
        
            GameObject boom = null;
            if (particleBoom)
            {
                // The burst is spawned as a separate instance, so particleBoom keeps the prefab
                // for the next burst.
                boom = Instantiate(particleBoom, gameObject.transform.parent) as GameObject;
                boom.transform.position = targetPosition;
            }

            if (playSound)
            {
                Common.PlaySoundEffect("003:003_" + UnityEngine.Random.Range(1, 4));
                // Instantiate names the copy after the prefab with "(Clone)" appended, so this
                // tests the prefab's name; matching bursts get a second sound 0.2 seconds later.
                if (boom && boom.name.StartsWith("particleBoom"))
                {
                    Schedule.scheduleOnce(boom, (a) =>
                    {
                        Common.PlaySoundEffect("003:005");
                    }, 0.2f);
                }
            }


            ParticleControlFade comp = null;
            for (int i = 0; i < tempPly.Count; ++i)
            {
                if (tempPly[i])
                    if (comp = tempPly[i].GetComponent<ParticleControlFade>())
                    {
                        comp.fadeoutTime = fadeTime;
                        comp.FadeOut();
                    }
            }
            // The mover's own removal depends on the first flight particle. When that particle's
            // AutoDestructParticleSystem ends, the mover is destroyed or deactivated according to
            // autoDestroy. Without that component, the particle is only hidden and the mover stays
            // active.
            if (tempPly.Count > 0 && tempPly[0])
            {
                AutoDestructParticleSystem comp2 = tempPly[0].GetComponent<AutoDestructParticleSystem>();
                if (comp2)
                {
                    comp2.DestroyCall += () =>
                    {
                        if (autoDestroy)
                            Destroy(gameObject);
                        else
                            gameObject.SetActive(false);
                    };
                }
                else
                {
                    tempPly[0].SetActive(false);
                }
            }
        }
    }

    public class ParticleControlFade : MonoBehaviour
    {
        /// <summary>
        /// Emission rates saved by FadeOut, one per child particle system in
        /// GetComponentsInChildren order, and reused by RecoveryRate.
        /// </summary>
        private float[] originRate;
        private bool fadeOuted;

        public float fadeoutTime = 2.0f;
        public bool stop = true;
        public bool FadeOuted { get { return fadeOuted; } }

        // Use this for initialization
        void Start()
        {

        }

        public void FadeOut(ED_Void call = null)
        {
            fadeOuted = true;
            var pars = gameObject.GetComponentsInChildren<ParticleSystem>();
            if (originRate == null)
            {
                originRate = new float[pars.Length];
            }
            int i = 0;
            foreach (var par in pars)
            {
                // Rates are read at the start of each fade, so a second fade saves whatever rates
                // are current at that point.
                originRate[i] = par.emissionRate;
                i++;
            }
            WJAction act = WJAction.runAction(gameObject, (deltatime) =>
            {
                int l = 0;
                foreach (var par in pars)
                {
                    // Mathf.Lerp clamps its t to 0..1, so the rate settles at 0 once the action's
                    // value reaches 1.
                    par.emissionRate = Mathf.Lerp(originRate[l], 0.0f, deltatime);
                    l++;
                }
            }, fadeoutTime);
            act.overCall += () =>
            {
                if (stop)
                {
                    // Only the ParticleSystem on this GameObject is stopped, not those on
                    // children, and only after the ramp ends.
                    gameObject.GetComponent<ParticleSystem>().Stop();
                }
                if (call != null)
                {
                    call();
                }
            };

        }

        public void RecoveryRate()
        {
            // Does nothing unless FadeOut has run at least once.
            if (fadeOuted)
            {

                if (!gameObject.activeSelf)
                {
                    gameObject.SetActive(true);
                }
                int i = 0;
                var pars = gameObject.GetComponentsInChildren<ParticleSystem>();
                if (originRate == null)
                {
                    originRate = new float[pars.Length];
                }
                foreach (var par in pars)
                {
                    // Systems with emission disabled keep their current rate.
                    if (par.enableEmission)
                        par.emissionRate = originRate[i];
                    i++;
                }
            }
        }

    }
}
