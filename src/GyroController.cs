/*
 * Drives this object's rotation from the device gyroscope. AttachGyro captures a reference: the
 * screen-orientation fix, a calibration from the device's current heading, and the object's own
 * horizontal facing. It then folds the first two into referanceRotation. Each Update converts
 * referanceRotation times the gyro attitude into Unity's handedness, applies the orientation fix,
 * prefixes cameraBase and eases toward that target. ForceUpdate applies the same target at once.
 */
using UnityEngine;

public class GyroController:MonoBehaviour
{
    /// <summary>
    /// Set by AttachGyro and cleared by DetachGyro. It gates only Update, not ForceUpdate, and the
    /// last rotation stays when cleared.
    /// </summary>
    private bool                                                isGyroEnabled            = false;

                                                                                                        /// <summary>
                                                                                                        /// 转向速度
                                                                                                        /// </summary>

    public float LerpSpeed = 1.0f;

    private readonly Quaternion                         baseIdentity             = Quaternion.Euler(90.0f, 0.0f, 0.0f);
    /// <summary>
    /// Z-axis screen corrections. GetRotFix chooses one, and it is multiplied on the right of the
    /// converted attitude.
    /// </summary>
    private readonly Quaternion                         landscapeRight           = Quaternion.Euler(0, 0, 90);
    private readonly Quaternion                         landscapeLeft            = Quaternion.Euler(0, 0, -90);
    private readonly Quaternion                       upsideDown                = Quaternion.Euler(0, 0, 180);

    /// <summary>
    /// Yaw-only rotation captured at attach time and prefixed to every target, so the gyro turns
    /// the object relative to the heading it already had.
    /// </summary>
    private Quaternion                                  cameraBase               = Quaternion.identity;
    private                             Quaternion              calibration                = Quaternion.identity;
    private Quaternion                                  baseOrientation          = Quaternion.Euler(90.0f, 0.0f, 0.0f);
    private Quaternion                                  baseOrientationRotationFix = Quaternion.identity;
    /// <summary>
    /// Holds Inverse(baseOrientation) * Inverse(calibration) and is premultiplied onto each
    /// attitude reading.
    /// </summary>
    private Quaternion                                  referanceRotation            = Quaternion.identity;

    /// <summary>
    /// Slerp clamps its factor to 0..1. At 60 fps with LerpSpeed 1, each frame closes about 1.7% of
    /// the remaining angle, and a LerpSpeed at or above the frame rate snaps straight to the
    /// target.
    /// </summary>
    protected void Update()
    {
    if (isGyroEnabled)
            transform.rotation = Quaternion.Slerp(transform.rotation , cameraBase * (ConvertRotation(referanceRotation*Input.gyro.attitude)*GetRotFix()), Time.deltaTime * LerpSpeed); ;
    }
    public void ForceUpdate(){
                transform.rotation = cameraBase * (ConvertRotation(referanceRotation*Input.gyro.attitude)*GetRotFix());
    }

    /// <summary>
    /// Order matters. The calibration reads the fix set by ResetBaseOrientation, and
    /// RecalculateReferenceRotation needs both baseOrientation and the new calibration.
    /// </summary>
    public void AttachGyro() {
        isGyroEnabled               = true;
        ResetBaseOrientation();
        UpdateCalibration(true);
        UpdateCameraBaseRotation(true);
        RecalculateReferenceRotation();
                
    }

    public void DetachGyro(){
        isGyroEnabled = false;
    }

    private void UpdateCalibration(bool onlyHorizontal){
        if (onlyHorizontal) {
            // Direction the device's back points, by its attitude. Z is zeroed so only the X-Y
            // part is used.
            var fwd                                                 = (Input.gyro.attitude)        * (-Vector3.forward);
            fwd.z                                                   = 0;
            // A zero vector has no direction, so the calibration falls back to identity.
            if (fwd == Vector3.zero) {
                calibration                                         = Quaternion.identity;
            } else {
                calibration                                         = (Quaternion.FromToRotation( (baseOrientationRotationFix) * (Vector3.up),fwd));
            }
        } else {
            calibration                                             = Input.gyro.attitude;
        }
    }

    private void UpdateCameraBaseRotation(bool onlyHorizontal) {
        if (onlyHorizontal) {
            var fwd = transform.forward;
            // Flattening keeps only the heading. Facing straight up or down gives zero and falls
            // back to identity.
            fwd.y                                                   = 0;
            if (fwd == Vector3.zero) {
                cameraBase                                          = Quaternion.identity;
            } else {
                cameraBase                                          = Quaternion.FromToRotation(Vector3.forward, fwd);
            }
        } else {
            cameraBase                                            = transform.rotation;
        }
    }

    /// <summary>
    /// Because q and -q are the same rotation, this equals negating X and Y instead.
    /// </summary>
    private static Quaternion ConvertRotation(Quaternion q){
        return new Quaternion(q.x, q.y, -q.z, -q.w); // SWITCH RIGHT AND LEFT HAND RULE.
    }

    /// <summary>
    /// Landscape shares LandscapeLeft's -90 degrees. Any unlisted value, such as AutoRotation, gets
    /// identity like Portrait.
    /// </summary>
    private Quaternion GetRotFix(){
        if (Screen.orientation == ScreenOrientation.Portrait){
        return Quaternion.identity;
        }
        if (Screen.orientation == ScreenOrientation.LandscapeLeft || Screen.orientation == ScreenOrientation.Landscape){
            return landscapeLeft;
        }
        if (Screen.orientation == ScreenOrientation.LandscapeRight){
            return landscapeRight;
        }

        if (Screen.orientation == ScreenOrientation.PortraitUpsideDown){
            return upsideDown;
        }
        return Quaternion.identity;
    }

    private void ResetBaseOrientation() {
        baseOrientationRotationFix                              = GetRotFix();
        baseOrientation                                         = baseOrientationRotationFix *  baseIdentity;
        
    }

    private void RecalculateReferenceRotation(){
        referanceRotation                                       = Quaternion.Inverse(baseOrientation) * Quaternion.Inverse(calibration); 

    }
}
