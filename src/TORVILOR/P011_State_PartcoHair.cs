/*
 * Opens the hair style selection step. On enter, it sets the selection for four item types to an
 * empty string, parks the scroll container at its hidden spot and hooks up the type-change
 * handler. Two delayed callbacks follow, both scheduled on the scene object at enter time. At 0.2
 * s the scroll types are set up and the list is scrolled according to the current sign-in gift. At
 * 0.3 s the mirror flickers, an arrow is shown and the container slides in; when that finishes,
 * "Fhair_01" is selected and the container moves to the gift's type box or to "Fhair". The
 * princess's collider and events are turned on right away on enter.
 */
using System.Collections.Generic;
using UnityEngine;
using TORVILOR;
using System;
using UnityEngine.UI;
using DG.Tweening;

namespace TORVILOR
{
	public class P011_State_PartcoHair:LiteState{

        private P011Scene scene;
        private P011PrincessRole mPrincess;
        private DTAnimationParam blowerInAnimParam;
        private DTAnimationParam blowerOutAnimParam;
        private string blowerpoopath = "Entities/Items/Prefab/Blower/blower_01";    //吹风动画工具
        protected ScrollContainer mScrollContainer;
        private float progressvalue;
        private HeartProgressBar heartProgress;

        public P011_State_PartcoHair():base(){
		}


		public override void OnNotifyEnter(){
            base.OnNotifyEnter ();

            scene = Performer.GetGameObjParam("gameObject").GetComponent<P011Scene>();
            mPrincess = scene.mPrincess;
            Init();

            blowerInAnimParam = scene.mOriginInParam;
            blowerOutAnimParam = scene.mOriginOutParam;

            scene.SetCurItemDicByType("Fhair", string.Empty);
            scene.SetCurItemDicByType("HairColor", string.Empty);
            scene.SetCurItemDicByType("HairPartco", string.Empty);
            scene.SetCurItemDicByType("HairCrown", string.Empty);

            mScrollContainer = scene.mScrollContainer;
            mScrollContainer.gameObject.SetActive(true);
            // On iPhone X the hidden spot is moved 50 units to the right of the "ScrollHidePos"
            // marker.
            if (PBase.isIphoneX)
            {
                mScrollContainer.transform.localPosition = scene.mUIRoot.FindGameObjectByNameInAllChildren("ScrollHidePos").transform.localPosition + new Vector3(50, 0, 0);
            }
            else
            {
                mScrollContainer.transform.localPosition = scene.mUIRoot.FindGameObjectByNameInAllChildren("ScrollHidePos").transform.localPosition;
            }
            mScrollContainer.mTakeBackBtn.SetActive(false);
            scene.mfinger = mScrollContainer.GetComponentInChildren<FingerTip>();
            mScrollContainer.OnTypeChange += scene.OnScrollTypeChange;

            // The gift key is read once here and captured by both delayed callbacks; an empty key
            // means there is no gift.
            string giftKey = MonoSingleton<GameProgressData>.Instance.GetCurrentSignInGift();
            Schedule.scheduleOnce(scene.gameObject, delegate(float a)
            {
                mScrollContainer.InitScrollType();

                // A gift whose type has its own box is scrolled to the top of that box (normalized
                // position 1). Every other case scrolls the "Fhair" box to the bottom (position
                // 0).
                if (giftKey != string.Empty)
                {
                    string giftType = (ScrollItemTemplate.Tem(giftKey) as ScrollItemTemplate).Type;
                    if (mScrollContainer.mLocationTypeBoxs.ContainsKey(giftType))
                    {
                        mScrollContainer.mLocationTypeBoxs[giftType].mScrollRect.verticalNormalizedPosition = 1;
                    }
                    else
                    {
                        mScrollContainer.mLocationTypeBoxs["Fhair"].mScrollRect.verticalNormalizedPosition = 0;
                    }
                }
                else
                {
                    mScrollContainer.mLocationTypeBoxs["Fhair"].mScrollRect.verticalNormalizedPosition = 0;
                }
            }, 0.2f);

            // This runs 0.1 s after the 0.2 s callback, so the scroll types are already set up
            // when the container is shown.
            Schedule.scheduleOnce(scene.gameObject, delegate(float a)
            {
                scene.MirrorFlicker();
                scene.arrowRotate = scene.mArt.FindComponent<RotateTweenAni>("general_PR_Arrow");
                scene.arrowRotate.gameObject.SetActive(true);

                scene.arrowRotate.ArrowShowTween(20, null);

                mScrollContainer.Show(() =>
                {
                    mPrincess.isPlayAnimation = true;
                    mScrollContainer.mTakeBackBtn.gameObject.SetActive(true);
                    // "Fhair_01" is selected only after the container has shown. Until then the
                    // four types keep the empty value set on enter.
                    scene.SetCurItemDicByType("Fhair", "Fhair_01");
                    mScrollContainer.RefreshCurScrollList();

                    if (giftKey != string.Empty)
                    {
                        string giftType = (ScrollItemTemplate.Tem(giftKey) as ScrollItemTemplate).Type;
                        if (mScrollContainer.mLocationTypeBoxs.ContainsKey(giftType))
                        {
                            // The gift's box is passed with `true`, and the "Fhair" fallback with
                            // `false`.
                            mScrollContainer.MoveComplete(mScrollContainer.mLocationTypeBoxs[giftType], true);
                        }
                        else
                        {
                            mScrollContainer.MoveComplete(mScrollContainer.mLocationTypeBoxs["Fhair"], false);
                        }
                    }
                    else
                    {
                        mScrollContainer.MoveComplete(mScrollContainer.mLocationTypeBoxs["Fhair"], false);
                    } 
                    scene.SetScrollContainerFinger(true);
                }, 0.3f);
            }, 0.3f);

            // The princess's collider and events are turned on at enter, without waiting for the
            // delayed callbacks above.
            mPrincess.gameObject.GetComponent<BoxCollider>().enabled = true;
            mPrincess.AddEvent();
            scene.canSaveHair = true;
        }
        private void Init()
        {
            ScrollContainer scrollContainer = scene.mScrollContainer;
            Dictionary<string, string> itemDic = scene.GetCurItemDic();
        }

    }
}
