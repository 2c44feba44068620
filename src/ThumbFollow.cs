/*
 * Places a marker on a circle of radius R around its parent's origin according to a fill value,
 * and shows or fades a particle that travels with it. RadioSlider drives it through
 * ChangeValueRadio while its timer runs and calls SetParticleState(false) when the timer ends.
 */
using UnityEngine;
using TORVILOR;

public class ThumbFollow : MonoBehaviour {
    public GameObject followParticle;
    public float R = 40;
    public bool useParticle = true;

    private ParticleControlFade fade;

    // Use this for initialization
    void Start () {
        if (useParticle && followParticle) {
            // The prefab field is replaced by the spawned child instance, which starts inactive.
            followParticle = WJUtils.AddChild(transform.gameObject, Instantiate<GameObject>(followParticle));
            followParticle.GetComponent<ParticleSystem>().gameObject.SetActive(false);
            fade = followParticle.GetComponent<ParticleControlFade>();
            if (fade != null) {
                fade.RecoveryRate();
            }
        }
    }

    public void ChangeValue() {
    }

    public void ChangeValueRadio(float destValue, bool invert) {
        SetParticleState(true);
        // Value 0 maps to the top of the circle. By default the angle is 360 - v * 360, so v 0.25
        // gives 270 degrees (the left side), while invert gives 90 degrees (the right side).
        float value = 360 - destValue * 360;
        if (invert) {
            value = destValue * 360;
        }
        Vector3 pos = GetPos(value);
        transform.position = pos;
    }

    public void ResetPosition() {
        Vector3 pos = GetPos();
        transform.position = pos;
    }

    public void SetParticleState(bool play) {
        if (useParticle && followParticle) {
            if (play) {
                if (!followParticle.GetComponent<ParticleSystem>().isPlaying) {
                    followParticle.GetComponent<ParticleSystem>().gameObject.SetActive(true);
                    if (fade != null) {
                        fade.RecoveryRate();
                    }
                }
            }
            else {
                if (fade != null) {
                    // Stopping hides the whole thumb object as well as the particle, after the
                    // fade when a fade component exists.
                    fade.FadeOut(() => {
                        gameObject.SetActive(false);
                        followParticle.GetComponent<ParticleSystem>().gameObject.SetActive(false);
                    });
                }
                else {
                    gameObject.SetActive(false);
                    followParticle.GetComponent<ParticleSystem>().gameObject.SetActive(false);
                }
            }
        }
        else {
            // Without a particle, stopping simply hides the thumb.
            if (!play) {
                gameObject.SetActive(false);
            }
        }
    }

    private Vector3 GetPos(float value = 0) {
        // The angle is in degrees, measured from up towards +x. For example, R 40 at 90 degrees
        // gives local (40, 0) before TransformPoint converts it to world space.
        float  angle = value * Mathf.PI/180;
        Vector3 pos = new Vector3 {
                x = Mathf.Sin(angle)*R,
                y = Mathf.Cos(angle)*R,
                z = transform.position.z
        };
        Vector3 relative = transform.parent.TransformPoint(pos);
        return relative;
    }
}
