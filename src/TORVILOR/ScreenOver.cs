/*
 * Fades a full-screen overlay in or out in front of a camera. Each call removes any overlay
 * already under the camera, creates a fresh one at local z 1, and tweens its material's alpha over
 * one second, writing the colour on every update. Show fades from 0 to 1 and destroys the overlay
 * before calling back; Hide fades from 1 to 0 and calls back first.
 */
using UnityEngine;
using DG.Tweening;

namespace TORVILOR
{
    /// <summary>
    /// 屏幕过场动画
    /// </summary>
    public class ScreenOver : MonoBehaviour
    {
        public static void TransitionScreenShow(Camera camera, Color color, ED_Void callBack)
        {
            // Any existing overlay is removed before a new overlay prefab is created
            // under the camera.
            var scrOver = camera.GetComponentInChildren<ScreenOver>();
            if (scrOver)
            {
                MonoBehaviour.Destroy(scrOver.gameObject);
            }
            scrOver = WJUtils.InstantiatePrefab("UI/P015/ScreenOver", camera.gameObject).GetComponent<ScreenOver>();
            scrOver.transform.localPosition = new Vector3(0, 0, 1);
            // Reading material gives this renderer its own copy, so colour changes affect only
            // this overlay.
            Material mat = scrOver.GetComponent<Renderer>().material;

            color.a = 0;
            mat.SetColor("_Color", color);

            // The tween animates the captured local colour and changes only alpha, e.g. red
            // (1,0,0,0) goes to (1,0,0,1); OnUpdate copies each value into the material, because
            // the setter alone only changes the local.
            DOTween.To(
                () => color, 
                (Color co) => color = co,
                color + new Color(0, 0, 0, 1), 
                1).OnUpdate( () => {
                    mat.SetColor("_Color", color);
            }).SetEase(Ease.InSine).OnComplete( () => {
                // The check skips destruction when the overlay is already gone, e.g. removed by a
                // later transition.
                if (scrOver)
                {
                    Destroy(scrOver.gameObject);
                }
                if (callBack != null)
                {
                    callBack();
                }

            });
        }

        public static void TransitionScreenHide(Camera camera, Color color, ED_Void callBack)
        {
            var scrOver = camera.GetComponentInChildren<ScreenOver>();
            if (scrOver)
            {
                MonoBehaviour.Destroy(scrOver.gameObject);
            }
            scrOver = WJUtils.InstantiatePrefab("UI/P015/ScreenOver", camera.gameObject).GetComponent<ScreenOver>();
            scrOver.transform.localPosition = new Vector3(0, 0, 1);
            Material mat = scrOver.GetComponent<Renderer>().material;

            color.a = 1;
            mat.SetColor("_Color", color);

            DOTween.To(
                () => color,
                (Color co) => color = co,
                color + new Color(0, 0, 0, -1), 
                1).OnUpdate( () => {
                    mat.SetColor("_Color", color);
            }).SetEase(Ease.InSine).OnComplete( () => {
                if (callBack != null)
                {
                    callBack();
                }
                if (scrOver)
                {
                    Destroy(scrOver.gameObject);
                }
            });
        }
    }
}
