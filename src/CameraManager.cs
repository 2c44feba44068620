/*
 * Drives a camera rig through "Dance" animation values. Start makes the child "Camera_01" the
 * rig's active camera (originCam), hides "Camera_02" and runs Advance. Dance first requests -100.
 * After 0.02 s it plays either one step (index*10+1) for indexes listed in indexArr, or three
 * steps, each started from the previous step's callback. The last callback may return the rig to
 * -100 through Reset.
 */
using UnityEngine;

using TORVILOR;

public class CameraManager : MonoBehaviour
{
    CustomAnimator cam01;
    CustomAnimator cam02;

    public CustomAnimator originCam;

    /// <summary>
    /// Indexes whose camera move is a single step; IsAloneAnimation searches this table.
    /// </summary>
    private int[] indexArr = new int[] { 1, 4, 6, 7, 8, 9 };

    void Start()
    {
        cam01 = WJUtils.FindComponent<CustomAnimator>(gameObject, "Camera_01");
        cam02 = WJUtils.FindComponent<CustomAnimator>(gameObject, "Camera_02");
        cam02.gameObject.SetActive(false);

        // Every later call (Advance, Dance, Reset, Pause, Resume) goes through originCam, and this
        // line replaces any value set in the Inspector.
        originCam = cam01;

        Advance();
    }

    #region Function

    public void Advance()
    {
        // Value -101 plays first; its callback returns the rig to -100, because Reset's argument
        // defaults to true.
        originCam.PlayAnimation("Dance", -101, (a) =>
        {

            Reset();

            ChangeCamera();

        });

    }

    public void Dance(int index, bool isRestCamera = true)
    {
        originCam.PlayAnimation("Dance", -100);

        Schedule.scheduleOnce(gameObject, (a) =>
        {
            // Example: index 4 is in indexArr, so only 41 plays; index 3 is not, so 31, 32 and 33
            // play in turn.
            if (IsAloneAnimation(index))
            {

                originCam.PlayAnimation("Dance", index * 10 + 1, (d) =>
                {

                    // With isRestCamera false the rig stays on the last step's value instead of
                    // going back to -100.
                    Reset(isRestCamera);

                    ChangeCamera();

                });

            }
            else
            {
                originCam.PlayAnimation("Dance", index * 10 + 1, (e) =>
                {
                    ChangeCamera();

                    originCam.PlayAnimation("Dance", index * 10 + 2, (c) =>
                    {

                        ChangeCamera();

                        originCam.PlayAnimation("Dance", index * 10 + 3, (b) =>
                        {
                            Reset(isRestCamera);

                            ChangeCamera();

                        });
                    });
                });
            }
        }, 0.02f);

    }


    public void Reset(bool isRest = true)
    {
        if (isRest)
        {
            originCam.PlayAnimation("Dance", -100);
        }
    }

    public void ResetCameraView()
    {
    }

    public void ChangeCamera()
    {

    }

    public void Pause()
    {
        originCam.PauseAnimation();
    }

    public void Resume()
    {
        originCam.ResumeAnimation();
    }

    protected bool IsAloneAnimation(int index)
    {
        bool returnValue = false;

        // Linear search that stops at the first match; any other index, including a negative one,
        // gives false.
        for (int i = 0; i < indexArr.Length; i++)
        {
            if (indexArr[i] == index)
            {
                returnValue = true;

                return returnValue;
            }
        }

        return returnValue;
    }

    #endregion

    public void SetActive(bool isEnable)
    {
        // The rig is sent back to -100 before it is hidden; enabling does no reset.
        if (!isEnable)
        {
            Reset();
        }

        gameObject.SetActive(isEnable);
    }
}
