/*
 * Next-step button: CreateNextButton instantiates UI/NextButton under a parent, stores the scene,
 * click callback and strength, and starts the matching looping timeline. On enable it shows the
 * child FingerTip hint for one duration plus interval and replays the timeline; a click hides the
 * hint, optionally plays a particle effect and sound, then runs the callback. Strong and Weak
 * choose between two timeline assets, and None plays nothing.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Playables;

namespace TORVILOR
{
    public class NextButton : MonoBehaviour
    {
        public PBase mCurScene;
        public E_Strength mStrength;
        public bool playClickEffect = true;

        private Button nextBtn;
        private ED_Void callBack;
        private PlayableDirector mPlayableDirector;
        private TimelineManager mTimelineManager;
        protected FingerTip mFingerTip;
        public enum E_Strength
        {
            None,
            Strong,
            Weak
        }
        public static NextButton CreateNextButton(PBase _curScene,GameObject parentGo, ED_Void callback,E_Strength _strength = E_Strength.Weak)
        {
            GameObject obj = WJUtils.InstantiatePrefab("UI/NextButton", parentGo);
            // Reuses a NextButton already on the prefab, otherwise adds one.
            NextButton script = obj.GetComponent<NextButton>();
            if (script == null)
            {
                script = obj.AddComponent<NextButton>();
            }
            script.mCurScene = _curScene;
            script.callBack = callback;
            script.mStrength = _strength;
            // Awake and OnEnable already ran during instantiation with the serialized or default
            // strength (None for an added component, so no timeline), so the timeline is played
            // again here with the requested strength.
            if (script.isActiveAndEnabled)
            {
                script.PlayTimeline();
            }
            return script;
        }

        public FingerTip finger
        {
            get { return mFingerTip; }
        }
        public Button NextBtn
        {
            get
            {
                return nextBtn;
            }

            set
            {
                nextBtn = value;
            }
        }

        private void Awake()
        {
            NextBtn = this.gameObject.GetComponentInChildren<Button>();
            NextBtn.onClick.AddListener(OnClickNextBtn);
            mPlayableDirector = NextBtn.GetComponent<PlayableDirector>();
            mTimelineManager = NextBtn.GetComponent<TimelineManager>();
            mFingerTip = WJUtils.FindComponent<FingerTip>(this.gameObject, "finger");
            if (PBase.IsIphoneXSeries())
            {
                // Shifts the button 50 units left on iPhone X series devices.
                this.gameObject.GetComponent<RectTransform>().anchoredPosition -= new Vector2(50.0f, 0.0f);
            }
        }

        private void Start()
        {
            Invoke("DelaySetSorting", 0.2f);
        }

        private void OnEnable()
        {
            PlayTimeline();
            mFingerTip.EnableTip = true;
            // Hides the hint again after the FingerTip's duration plus interval; each enable
            // restarts this.
            Schedule.scheduleOnce(mFingerTip.gameObject, (float a) =>
            {
                mFingerTip.EnableTip = false;
            }, mFingerTip.durationTime + mFingerTip.intervalTime);
        }

        protected void OnClickNextBtn()
        {
            // The hint is hidden on every click, even with playClickEffect off.
            mFingerTip.EnableTip = false;
            if(playClickEffect)
            {
                Common.ShowParticles("Particles/general/gfx000_clicknext", GameObject.Find("UI Root"), 5.0f, false);
                Common.PlaySoundEffect("general:006");
            }
           
            if (callBack != null)
            {
                callBack();
            }
        }

        protected void DelaySetSorting()
        {
            // Puts the finger renderer on the Canvas's sorting layer at order 251 so it sorts
            // against the UI canvas.
            mFingerTip.GetComponent<Renderer>().sortingLayerID = this.gameObject.GetComponent<Canvas>().sortingLayerID;
            mFingerTip.GetComponent<Renderer>().sortingOrder = 251;
        }

        public void SetActive(bool isEnable)
        {
            // Toggles the whole GameObject, so OnEnable replays the timeline and hint each time it
            // turns on.
            this.gameObject.SetActive(isEnable);
        }

        /// <summary>
        /// Only the first Image found among the children has raycastTarget toggled, so clicks on
        /// other graphics are not blocked. It is set while the button is hidden too.
        /// </summary>
        public void SetEnable(bool isEnable)
        {
            this.gameObject.GetComponentInChildren<UnityEngine.UI.Image>(true).raycastTarget = isEnable;
        }


        public void PlayTimeline()
        {
            if (mStrength == E_Strength.Strong)
            {
                PlayStrongTimeline();
            } else if(mStrength == E_Strength.Weak)
            {
                PlayWeakTimeline();
            } else
            {
            }
        }
        protected void PlayStrongTimeline()
        {
            // The callback is empty but non-null, so TimelineManager still schedules its
            // completion check.
            this.mTimelineManager.PlayTimeline("NextButton_Timeline", delegate (TimelineManager aa)
            {

            }, UnityEngine.Playables.DirectorWrapMode.Loop);
        }
        protected void PlayWeakTimeline()
        {
            this.mTimelineManager.PlayTimeline("NextButton_no_Timeline", delegate (TimelineManager aa)
            {

            }, UnityEngine.Playables.DirectorWrapMode.Loop);
        }
    }
}
