/*
 * A pop-up page whose direct children named "Item..." are alternative panels: OpenPage activates
 * the panel whose name equals the first parameter and animates the page in, and the back button
 * animates it out. Init must run first, because it collects the panels, wires each panel's "left"
 * and "right" children to OnClick, hides them, and zeroes alpha and scale so Show has a start to
 * tween from. Show and Hide tween the CanvasGroup alpha and the scale over 0.2 seconds, blocking
 * raycasts on the "left" and "right" images until the tween ends. Hide then deactivates every
 * panel and the page before its callback runs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;
using Spine;
using Spine.Unity;

namespace TORVILOR
{
    public class SecondMenu : APageBase 
    {
        protected CanvasGroup canvasGroup;

        /// <summary>
        /// Panels in child order, filled once by Init.
        /// </summary>
        protected List<GameObject> itemList = new List<GameObject>();

        public SecondMenu()
        {

        }

        public override void Init(params object[] parmas)
        {
            canvasGroup = gameObject.GetComponent<CanvasGroup>();
            canvasGroup.alpha = 0;
            //找到items
            foreach (Transform item in this.transform)
            {
                // Only children whose names start with "Item" count as panels; the back button and
                // any other children are skipped.
                if (item.name.StartsWith("Item"))
                {
                    itemList.Add(item.gameObject);

                    GameObject leftGO = WJUtils.FindGameObjectByName(item.gameObject, "left");
                    EventTriggerListener.Get(leftGO).onClick += OnClick;

                    GameObject rightGO = WJUtils.FindGameObjectByName(item.gameObject, "right");
                    EventTriggerListener.Get(rightGO).onClick += OnClick;

                    item.gameObject.SetActive(false);
                }
            }

            Button backBtn = WJUtils.FindComponent<Button>(gameObject, "backBtn");
            EventTriggerListener.Get(backBtn.gameObject).onClick += OnClickBack;

            // Starting at zero scale lets Show grow the page from nothing.
            transform.localScale = Vector3.zero;
        }

        public override void OpenPage(params object[] parmas)
        {
            base.OpenPage(parmas);

            // With no parameters it logs and returns, but base.OpenPage has already run.
            if (parmas.Length <= 0)
            {
                Debug.LogError("need Item name");
                return;
            }

            foreach (GameObject item in itemList)
            {
                // The name is compared with the parameter object, so a non-string argument never
                // matches; each matching panel calls Show again.
                if (item.name.Equals(parmas[0]))
                {
                    item.SetActive(true);
                    Show();
                }   
            }
        }

        protected void OnClick(GameObject go, PointerEventData data)
        {
            // Only logs the label of the clicked side's "text" child.
            Debug.Log("要进入 " + WJUtils.FindComponent<Text>(go, "text").text);
        }

        protected void OnClickBack(GameObject go, PointerEventData data)
        {
            // The back button stays unclickable until Hide finishes, so repeated clicks cannot
            // start overlapping tweens.
            go.GetComponent<Image>().raycastTarget = false;
            Hide(() =>
            {
                go.GetComponent<Image>().raycastTarget = true;
                foreach (GameObject item in itemList)
                {
                    item.SetActive(false);
                }
            });
        }

        protected void Show()
        {
            GameObject parent = gameObject;
            var right = WJUtils.FindComponent<Image>(parent, "right");
            var left = WJUtils.FindComponent<Image>(parent, "left");
            right.raycastTarget = false;
            left.raycastTarget = false;
            // Fades alpha from its current value to 1 in 0.2 seconds while the scale tween runs
            // alongside.
            DOTween.To(() => { return parent.GetComponent<CanvasGroup>().alpha; }, (al) =>
            {
                parent.GetComponent<CanvasGroup>().alpha = al;
            }, 1, 0.2f);

            DOTween.To(() => { return parent.transform.localScale; }, (localscale) =>
            {
                parent.transform.localScale = localscale;
            }, Vector3.one, 0.2f).SetEase(Ease.OutCirc).OnComplete(() =>
            {
                // Clicks are re-enabled only after the scale tween completes.
                right.raycastTarget = true;
                left.raycastTarget = true;
            });
        }

        protected void Hide(ED_Void callBack)
        {
            var right = WJUtils.FindComponent<Image>(gameObject, "right");
            var left = WJUtils.FindComponent<Image>(gameObject, "left");
            right.raycastTarget = false;
            left.raycastTarget = false;
            // Mirrors Show, fading to 0 and shrinking to zero scale.
            DOTween.To(() => { return canvasGroup.alpha; }, (al) =>
            {
                canvasGroup.alpha = al;
            }, 0, 0.2f);

            DOTween.To(() => { return transform.localScale; }, (localscale) =>
            {
                transform.localScale = localscale;
            }, Vector3.zero, 0.2f).SetEase(Ease.OutCirc).OnComplete(() =>
            {
                foreach (GameObject item in itemList)
                {
                    item.SetActive(false);
                }
                // The page is inactive by the time the callback runs.
                gameObject.SetActive(false);
                if (callBack != null) callBack();
            });
        }

    }
}
