/*
 * Shows a full-screen colour or texture quad on its own camera and animates the quad's alpha with
 * DOTween, then reports completion through a callback. The static ShowScreenFade instantiates the
 * camera prefab and stores the mode, colour, texture, timing and callback on the new component.
 * Unity then calls Start, which fits any texture to the screen and starts the fade. OnFadeComplete
 * runs the callback, either at once or after m_waitTime through the DelayInvokeCallback coroutine.
 * The instance ShowScreenFade reruns the fade on an existing object. Nothing here destroys the
 * object, so the caller calls Release.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

/// <summary>
/// 屏幕淡入淡出
/// </summary>
public class ScreenFade : MonoBehaviour
{
    /// <summary>
    /// FadeIn drives alpha from 0 to 1, so the screen ends covered. FadeOut drives it from 1 to 0.
    /// FadeInOut does both in turn.
    /// </summary>
    public enum FadeMode
    {
        FadeIn,
        FadeOut,
        FadeInOut
    }

    /// <summary>
    /// fade完毕回调
    /// </summary>
    public delegate void OnCompleteDelegate(ScreenFade fade);

    /// <summary>
    /// 静态方法显示一个全屏fade,并可以选择淡入、淡出
    /// </summary>
    /// <param name="mode">mode.</param>
    /// <param name="color">Color.</param>
    /// <param name="time">Time (in seconds).</param>
    public static ScreenFade ShowScreenFade(FadeMode mode, Color color, float time, OnCompleteDelegate onComplete = null, float cameraDepth = 100)
    {
        // A plain colour fade: no texture, no rotation and no wait before the callback.
        return ShowScreenFade(mode, color, null, 0f, time, 0f, onComplete, cameraDepth);
    }

    public static ScreenFade ShowScreenFade(FadeMode mode, Color color,
        Texture2D texture, float rotationZ, float time, float waitTime, OnCompleteDelegate onComplete, float cameraDepth = 100)
    {

        // Unity runs Start after this method returns, so every field assigned below is already in
        // place when DoFadeInit reads it.
        ScreenFade fade = CreateScreenFadeObject(cameraDepth);
        fade.m_fadeColor = color;
        fade.m_texture = texture;
        fade.m_rotationZ = rotationZ;
        fade.m_fadeTime = time;
        fade.m_waitTime = waitTime;
        fade.m_onComplete = onComplete;
        fade.m_fadeMode = mode;

        return fade;
    }

    private Color m_fadeColor;
    private Texture2D m_texture;
    private float m_rotationZ;
    private float m_fadeTime;
    /// <summary>
    /// Seconds to pause between the end of the fade and the callback. With a fade time of zero or
    /// less, it is the only delay.
    /// </summary>
    private float m_waitTime;
    private FadeMode m_fadeMode;
    private OnCompleteDelegate m_onComplete;

    void Start()
    {
        DoFadeInit();
    }

    /// <summary>
    /// 选择当屏适配
    /// </summary>
    void DoFadeInit()
    {
        // The prefab must hold a child named "_ScreenFade". That child is the quad that is scaled
        // and coloured.
        GameObject fadeObject = transform.Find("_ScreenFade").gameObject;
        Transform fadeTransform = fadeObject.transform;
        //如果选择了图片则根据屏幕大小缩放图片
        if (m_texture != null)
        {
            fadeObject.GetComponent<Renderer>().material.mainTexture = m_texture;
            //旋转
            bool isRota = (m_rotationZ == 90 || m_rotationZ == -90 || m_rotationZ == 270 || m_rotationZ == -270);
            float textureRatio = m_texture.width / (float)m_texture.height;
            float heightScale = Screen.width / (float)m_texture.width;
            float widthScale = Screen.height / (float)m_texture.height;
            float width = Screen.width;
            float height = Screen.height;
            if (isRota)
            {
                heightScale = Screen.width / (float)m_texture.height;
                widthScale = Screen.height / (float)m_texture.width;
                width = Screen.height;
                height = Screen.width;
            }
            float w, h;
            // The texture fills the screen at its own aspect ratio and crops the overflow.
            // Example: a 1024x512 texture on a 1920x1080 screen gives heightScale 1.875 and
            // widthScale about 2.11. The else branch is taken, so h = 1080 and w = 2160.
            if (heightScale > widthScale)
            {
                w = width;
                h = w / textureRatio;
            }
            else
            {
                h = height;
                w = h * textureRatio;
            }
            // Half of the overflow on each side. In the example above, offsetX = 120 and offsetY =
            // 0, so the quad reaches 120 pixels past both the left and right edges.
            float offsetX = (w - Screen.width) / 2;
            float offsetY = (h - Screen.height) / 2;
            // The camera converts the enlarged screen rectangle to world space and then to this
            // transform's local space, so the quad's scale is in local units.
            Vector3 min = transform.InverseTransformPoint(GetComponent<Camera>().ScreenToWorldPoint(new Vector3(-offsetX, -offsetY, 0f)));
            Vector3 max = transform.InverseTransformPoint(GetComponent<Camera>().ScreenToWorldPoint(new Vector3(Screen.width + offsetX, Screen.height + offsetY, 0f)));
            float fadeWidth = max.x - min.x;
            float fadeHeight = max.y - min.y;
            fadeTransform.localScale = new Vector3(fadeWidth, fadeHeight, 1);
            fadeTransform.localRotation = Quaternion.Euler(0, 0, m_rotationZ);
        }
        else
        {
            fadeObject.GetComponent<Renderer>().material.mainTexture = null;
            // Without a texture, a fixed 25x20 local scale is used for the quad.
            fadeTransform.localScale = new Vector3(25, 20, 1);
        }

        DoFade();
    }

    void DoFade()
    {
        GameObject fadeObject = transform.Find("_ScreenFade").gameObject;
        Color color = m_fadeColor;

        if (m_fadeTime > 0)
        {
            //淡入
            if (m_fadeMode == FadeMode.FadeIn)
            {
                Debug.Log("<color=yellow> m_fadeMode == FadeMode.FadeIn </color>");

                color.a = 0f;

                fadeObject.GetComponent<Renderer>().material.color = color;
                DOTween.ToAlpha(() => fadeObject.GetComponent<Renderer>().material.color,
                    alpha => fadeObject.GetComponent<Renderer>().material.color = alpha, 1f, m_fadeTime).OnComplete(() => {
                    OnFadeComplete();
                }).SetTarget(gameObject);
            }

            //淡出
            else if (m_fadeMode == FadeMode.FadeOut)
            {
                Debug.Log("<color=yellow> m_fadeMode == FadeMode.FadeOut </color>");

                color.a = 1.0f;

                fadeObject.GetComponent<Renderer>().material.color = color;
                DOTween.ToAlpha(() => fadeObject.GetComponent<Renderer>().material.color,
                    alpha => fadeObject.GetComponent<Renderer>().material.color = alpha, 0f, m_fadeTime).OnComplete(() =>
                {
                    OnFadeComplete();
                }).SetTarget(gameObject);
            }
            //淡入淡出
            else
            {
                Debug.Log("<color=yellow> m_fadeMode == FadeMode.FadeIn </color>");

                color.a = 0f;

                fadeObject.GetComponent<Renderer>().material.color = color;
                //先淡入 然后再执行淡出
                DOTween.ToAlpha(() => fadeObject.GetComponent<Renderer>().material.color,
                    alpha => fadeObject.GetComponent<Renderer>().material.color = alpha, 1f, m_fadeTime / 2f).OnComplete(() =>
                {
                    DOTween.ToAlpha(() => fadeObject.GetComponent<Renderer>().material.color,
                        alpha => fadeObject.GetComponent<Renderer>().material.color = alpha, 0f, m_fadeTime / 2f).OnComplete(() =>
                    {
                        OnFadeComplete();
                    }).SetTarget(gameObject);
                }).SetTarget(gameObject);
            }
        }
        else
        {
            // With no fade time, the final alpha is set at once. Only FadeIn ends opaque; FadeOut
            // and FadeInOut end transparent.
            int t = (m_fadeMode == FadeMode.FadeIn) ? 1 : 0;
            color.a = t;

            fadeObject.GetComponent<Renderer>().material.color = color;

            // This path always goes through the coroutine, which waits m_waitTime and then checks
            // m_onComplete for null itself.
            StartCoroutine("DelayInvokeCallback");
        }
    }

    /// <summary>
    /// fade 完成
    /// </summary>
    void OnFadeComplete()
    {
        // With no callback set, completion does nothing further.
        if (m_onComplete != null)
        {
            //如果每fadeover 后 想再停顿 m_waitTime 后再执行回调行 则启动一个协成 等 m_waitTime后再执行回调方法
            if (m_waitTime > 0)
            {
                StartCoroutine("DelayInvokeCallback");
            }
            else
            {
                m_onComplete(this);
            }
        }
    }

    IEnumerator DelayInvokeCallback()
    {
        yield return new WaitForSeconds(m_waitTime);
        if (m_onComplete != null)
        {
            m_onComplete(this);
        }
    }

    /// <summary>
    /// 创建camera挂在fade脚本
    /// </summary>
    /// <returns></returns>
    private static ScreenFade CreateScreenFadeObject(float cameraDepth)
    {
        // The prefab at this Resources path is expected to carry both a Camera and a ScreenFade
        // component.
        GameObject obj = Instantiate(Resources.Load("UI/Prefabs/_CameraScreenFade")) as GameObject;
        if (obj == null)
        {
            Debug.Log("<color=yellow> 无法获取_CameraScreenFade </color>");
        }
        // Cameras with a higher depth render later, so the default of 100 draws the fade over
        // cameras with lower depth.
        obj.GetComponent<Camera>().depth = cameraDepth;
        return obj.GetComponent<ScreenFade>();
    }

    public void Release()
    {
        // Destroys the camera and the quad together. Callers usually do this from the completion
        // callback.
        GameObject.Destroy(gameObject);
    }

    public void ShowScreenFade(FadeMode mode, OnCompleteDelegate onComplete = null, float time = -1f)
    {
        m_fadeMode = mode;
        m_onComplete = onComplete;
        // A time of -1 keeps the duration stored by the earlier call.
        if (time != -1f)
        {
            m_fadeTime = time;
        }
        // Calls DoFade directly, so the texture fitting done by DoFadeInit is not repeated.
        DoFade();
    }
}
