/*
 * Shows a device camera feed on this object's Renderer material and lets callers pick the rear or
 * front camera. ShowWebCamera stores the wanted facing and starts the CallWebCamera coroutine.
 * That coroutine asks for webcam permission, stops any running feed, picks a device and plays a
 * new WebCamTexture. SwitchWebCamera moves to the other facing and shows it again, and
 * HideWebCamera stops the feed. Update flips the object vertically while the feed reports a 180
 * degree rotation, using the scale captured in Start.
 */
using System.Collections;
using UnityEngine;

namespace TORVILOR
{
	public class CamDeviceController : MonoBehaviour
	{
        /// <summary>
        /// 摄像头设备类型
        /// </summary>
        public enum E_CamDeviceType
        {
            /// <summary>
            /// 后置
            /// </summary>
            eRear = 0,
            /// <summary>
            /// 前置
            /// </summary>
            eFrontFacing,
            ///<summary>
            /// 摄像头数量
            /// </summary>
            eTypeCount
        }

        /// <summary>
        /// Set by CallWebCamera and cleared by HideWebCamera; while it is null, Update leaves the
        /// scale alone.
        /// </summary>
        [HideInInspector]
		public WebCamTexture	webcamTexture;
        /// <summary>
        /// Facing that CallWebCamera searches for; rear by default.
        /// </summary>
        protected E_CamDeviceType mCamDeviceType = E_CamDeviceType.eRear;

        protected Vector3 mOriginalScale = Vector3.zero;

        void Awake()
        {
        }

        void Start()
        {
            // Captures the scale once, so later flips always start from it and never stack.
            mOriginalScale = transform.localScale;
        }

        void Update()
        {
            if (webcamTexture != null)
            {
                // Only 180 is handled: the y scale is negated. Any other angle, such as 90,
                // restores the original scale.
                if (webcamTexture.videoRotationAngle == 180)
                {
                    transform.localScale = new Vector3(mOriginalScale.x, -mOriginalScale.y, mOriginalScale.z);
                }
                else
                {
                    transform.localScale = mOriginalScale;
                }
            }
        }

        protected IEnumerator CallWebCamera()
        {
            // Waits for the permission prompt to finish. If permission is refused, nothing
            // changes.
            yield return Application.RequestUserAuthorization(UserAuthorization.WebCam);

            if (Application.HasUserAuthorization(UserAuthorization.WebCam))
			{
				// Stops the old feed before another WebCamTexture is created, so the device is not
				// held twice.
				if(webcamTexture != null)
				{
                    webcamTexture.Stop();
                    webcamTexture = null;
				}

                string camName = string.Empty;
				WebCamDevice[] devices = WebCamTexture.devices;
				Debug.Log("cameraDevicesCount      " + devices.Length);

                if (devices.Length <= 0)
                {
                    Debug.Log("<color=red>没有找到可用的相机设备</color>");
                    // With no device found, the coroutine starts itself again, which repeats the
                    // permission request and the device check.
                    StartCoroutine(CallWebCamera());
                }
                else if (devices.Length == 1)
                {
                    camName = devices[0].name;

                    // Asks for a size matching the screen at 40 frames per second. Needs a
                    // Renderer on this GameObject.
                    webcamTexture = new WebCamTexture(camName, Screen.width, Screen.height, 40);
                    this.GetComponent<Renderer>().material.mainTexture = webcamTexture;
                    webcamTexture.Play();
                }
                else
                {
                    // The first device with the wanted facing wins. For example, wanting rear with
                    // devices [front, rear] picks index 1.
                    for (int i = 0; i < devices.Length; ++i)
                    {
                        Debug.Log("Camera info: " + devices[i].name + "  " + devices[i].isFrontFacing);

                        if (mCamDeviceType == E_CamDeviceType.eRear && !devices[i].isFrontFacing)
                        {
                            camName = devices[i].name;
                            break;
                        }
                        else if (mCamDeviceType == E_CamDeviceType.eFrontFacing && devices[i].isFrontFacing)
                        {
                            camName = devices[i].name;
                            break;
                        }
                    }

                    // When no device has the wanted facing, falls back to the first device in the
                    // list.
                    if (camName == string.Empty)
                    {
                        camName = devices[0].name;
                    }

                    webcamTexture = new WebCamTexture(camName, Screen.width, Screen.height, 40);
                    this.GetComponent<Renderer>().material.mainTexture = webcamTexture;
                    webcamTexture.Play();
                }
			}
		}

		/// <summary>
		/// Show Web camera.
        /// 播放摄像头
		/// </summary>
        public void ShowWebCamera(E_CamDeviceType camType)
		{
            mCamDeviceType = camType;
			StartCoroutine(CallWebCamera());
		}

        /// <summary>
        /// 停止播放摄像头
        /// </summary>
        public void HideWebCamera()
        {
			// Does nothing when no feed is running.
			if(webcamTexture != null)
            {
                webcamTexture.Stop();
                webcamTexture = null;
            }
        }

        /// <summary>
        /// 切换摄像头
        /// </summary>
        public void SwitchWebCamera()
        {
            int camtype = (int)mCamDeviceType;
            ++camtype;
            // eTypeCount is 2, so the value wraps: rear (0) becomes 1, front facing, and front
            // facing (1) becomes 2 % 2 = 0, rear.
            camtype %= (int)E_CamDeviceType.eTypeCount;
            ShowWebCamera((E_CamDeviceType)camtype);
        }
    }
}
