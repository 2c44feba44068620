/*
 * Drives one day slot of a sign-in panel. Each slot reads its day number and template, registers
 * with the parent SignInManager, and uses the stored sign-in count to decide whether it is
 * claimed, claimable or locked. Once PBase reports that loading is done, the slots reveal
 * themselves one after another, and the day 7 slot re-enables input for all of them. Clicking the
 * claimable slot raises the count, grants the reward, plays a timeline, flies the gift to the
 * centre and then hides the manager. Clicking a locked slot only shakes it.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using TORVILOR;
using UnityEngine.Playables;

namespace TORVILOR
{
    public class SignInItem : MonoBehaviour
    {
        public string signInKey;
        public int dayIndex;
        public string mGiftPrefabName;
        public SignInTemplate signInTemplate;
        protected Button mNormalBtn;
        protected GameObject mDay;
        protected Text mDayText;
        protected SignInManager mSignInManger;
        protected string reward;
        protected Image mMarkGot;
        protected PBase mPBase;
        protected GameObject mUIRoot;
        protected GameObject mNormalGift;
        protected GameObject mCantGift;
        protected PlayableDirector mPlayableDirector;
        protected GameObject mBack;
        protected Vector3 mBackOriginPos;
        protected Vector3 mNormalBtnOriginPos;

        /// <summary>
        /// Finds PBase and "UI Root" by scene name. The first child is the day visual; it stays
        /// hidden until its reveal and carries the PlayableDirector.
        /// </summary>
        protected void Awake()
        {
            mPBase = GameObject.Find("PBase").GetComponent<PBase>();
            mUIRoot = GameObject.Find("UI Root");
            mDay = transform.GetChild(0).gameObject;
            mDay.SetActive(false);
            mPlayableDirector = mDay.gameObject.GetComponent<PlayableDirector>();
        }

        /// <summary>
        /// Guards PlayNormalTimeline so that it runs once even if the poll fires again.
        /// </summary>
        protected bool isOnFinishLoading;

        protected void Start()
        {
            Initialize();
            // Polls every 0.2 s, starting at once, until PBase finishes loading.
            InvokeRepeating("OnFinishLoading", 0, 0.2f);
        }

        protected void OnFinishLoading()
        {
            // Keeps every slot's button locked on each poll tick, including the tick that sees
            // loading done; the day 7 reveal turns them back on.
            SetAllNormalBtnEnable(false);
            if (mSignInManger.mPBase.IsFinishLoading)
            {
                CancelInvoke("OnFinishLoading");
                if (!isOnFinishLoading)
                {
                    isOnFinishLoading = true;
                    PlayNormalTimeline();
                }
            }
        }

        protected void Initialize()
        {
            // The day number is the text after the first underscore in the first child's name, so
            // "Day_3" gives 3. A name with no underscore, or with no number after it, throws.
            dayIndex = int.Parse(mDay.gameObject.name.Split('_')[1]);
            signInTemplate = SignInTemplate.Tem("day" + dayIndex);
            mNormalBtn = WJUtils.FindComponent<Button>(this.gameObject, "NormalButton");
            mBack = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "Back");
            mMarkGot = WJUtils.FindComponent<Image>(this.gameObject, "Mark_got");
            mMarkGot.gameObject.SetActive(false);
            mDayText = WJUtils.FindComponent<Text>(this.gameObject, "DayText");
            mSignInManger = this.gameObject.GetComponentInParent<SignInManager>();
            reward = signInTemplate.Reward;
            // Registering here fills the list that SetAllNormalBtnEnable and the day 7 reveal walk
            // through.
            mSignInManger.mSignInList.Add(this);
            mNormalGift = mNormalBtn.transform.GetChild(0).gameObject;
            mCantGift = mNormalBtn.transform.GetChild(1).gameObject;
            mGiftPrefabName = mNormalGift.name;
            mBackOriginPos = mBack.transform.localPosition;
            mNormalBtnOriginPos = mNormalBtn.transform.localPosition;
            // OnRefresh sets the claimed or locked look first. The branches below then override it
            // for today's slot and attach the click handler. With a count of 2, day 3 is
            // claimable, days 4 and up are locked, and days 1 and 2 get no handler.
            OnRefresh();
            if (dayIndex == (MonoSingleton<GameProgressData>.Instance.GetSignInCount() + 1))
            {
                mMarkGot.gameObject.SetActive(false);
                mNormalGift.gameObject.SetActive(true);
                mCantGift.gameObject.SetActive(false);
                mNormalBtn.onClick.AddListener(OnClickNormalBtn);
            }
            else if (dayIndex > (MonoSingleton<GameProgressData>.Instance.GetSignInCount() + 1))
            {
                mMarkGot.gameObject.SetActive(false);
                mNormalGift.gameObject.SetActive(false);
                mCantGift.gameObject.SetActive(true);
                mNormalBtn.onClick.AddListener(ClickDontSignInItem);
            }
        }

        protected void OnClickNormalBtn()
        {
            // The count rises before the refresh loop below starts, so this slot shows as claimed
            // from the loop's first tick.
            MonoSingleton<GameProgressData>.Instance.AddSignInCount();
            mSignInManger.SetSignInSitem();
            PlayDayTimeline();
            mNormalBtn.interactable = false;
            SetAllNormalBtnEnable(false);

            // A named reward is recorded as a gift and as the current sign-in gift. An empty
            // reward adds RewardCount hearts instead, so 10 hearts plus 5 gives 15.
            if (reward != string.Empty)
            {
                MonoSingleton<GameProgressData>.Instance.SetGotGift(reward, true);
                MonoSingleton<GameProgressData>.Instance.SetNewSign(reward, true);
                MonoSingleton<GameProgressData>.Instance.SetCurrentSignInGift(reward);
            }
            else
            {
                // 没有Reward 则获得心
                int heartCount = MonoSingleton<GameProgressData>.Instance.GetHeart();
                MonoSingleton<GameProgressData>.Instance.SetHeart(heartCount + signInTemplate.RewardCount);
                MonoSingleton<GameProgressData>.Instance.DefaultCurrentSignInGift();
            }

            /// 播放声音
            Common.PlaySoundEffect("general:003");
            Common.PlaySoundEffect("libbyvo:019");
            Common.PlaySoundEffect("023:001");

            /// 播放点击按钮时的粒子效果
            ParticleSystem system = Common.ShowParticles("Particles/general/gfx101_unlock02", mNormalBtn.gameObject, 5f);
            // The spawned particles and all their child systems are moved to the PopBox sorting
            // layer at order 1.
            system.GetComponent<Renderer>().sortingLayerName = "PopBox";
            system.GetComponent<Renderer>().sortingOrder = 1;

            var renderOne = system.gameObject.GetComponentsInChildren<ParticleSystem>();
            for (int i = 0; i < renderOne.Length; i++)
            {
                renderOne[i].GetComponent<Renderer>().sortingLayerName = "PopBox";
                renderOne[i].GetComponent<Renderer>().sortingOrder = 1;
            }

            InvokeRepeating("OnRefresh", 0, 0.1f);
        }

        /// <summary>
        /// Sets interactable and raycastTarget on every registered slot's button, not just this
        /// one. raycastTarget is changed only when the button has an Image.
        /// </summary>
        protected void SetAllNormalBtnEnable(bool _enable)
        {
            for (int i = 0; i < mSignInManger.mSignInList.Count; i++)
            {
                mSignInManger.mSignInList[i].mNormalBtn.interactable = _enable;
                if (mSignInManger.mSignInList[i].mNormalBtn.GetComponent<Image>() != null)
                {
                    mSignInManger.mSignInList[i].mNormalBtn.GetComponent<Image>().raycastTarget = _enable;
                }
            }
        }

        protected void OnRefresh()
        {
            // A day at or below the count is shown as claimed, with its gift visible and its
            // button disabled. Any later day shows the locked gift.
            if (dayIndex <= MonoSingleton<GameProgressData>.Instance.GetSignInCount())
            {
                mNormalBtn.interactable = false;
                mMarkGot.gameObject.SetActive(true);
                mNormalGift.gameObject.SetActive(true);
                mCantGift.gameObject.SetActive(false);
            }
            else
            {
                mMarkGot.gameObject.SetActive(false);
                mNormalGift.gameObject.SetActive(false);
                mCantGift.gameObject.SetActive(true);
            }
        }


        protected void PlayNormalTimeline()
        {
            mDay.gameObject.SetActive(false);
            Debug.Log("<color=red>PlayNormalTimeline             </color>" + dayIndex);
            // Clears pending schedules on this object before queueing the reveal.
            Schedule.stopAllSchedule(gameObject);
            // The reveal is staggered by day at dayIndex * 0.2 s, so day 3 appears after 0.6 s and
            // day 7 after 1.4 s.
            Schedule.scheduleOnce(gameObject, (aa) =>
            {
                mDay.gameObject.SetActive(true);
                mNormalBtn.interactable = false;
                Common.PlaySoundEffect("general:012");
                PlayableAsset normalAni = Resources.Load<PlayableAsset>("UI_new/Prefab/NormalButtonTimeline");
                mPlayableDirector.Play(normalAni, DirectorWrapMode.Hold);
                Schedule.scheduleOnce(gameObject, (bb) =>
                {
                    // Only the day 7 slot does this, once its own timeline has played: it starts
                    // the looping back idle on every registered slot and turns buttons and scene
                    // touch back on.
                    if (dayIndex == 7)
                    {

                        for (int i = 0; i < mSignInManger.mSignInList.Count; i++)
                        {
                            mSignInManger.mSignInList[i].PlayBackTimeline();
                        }

                        SetAllNormalBtnEnable(true);
                        mSignInManger.mPBase.SetSceneTouchEnable(true);
                        mNormalBtn.interactable = true;
                    }
                }, (float)normalAni.duration);
            }, dayIndex * 0.2f);
        }

        public void PlayBackTimeline()
        {
            PlayableAsset normalAni = Resources.Load<PlayableAsset>("UI_new/Prefab/Back_idleTimeline");
            mPlayableDirector.Play(normalAni, DirectorWrapMode.Loop);
        }

        protected void PlayDayTimeline()
        {
            CancelInvoke("OnRefresh");
            // Plays the click timeline, held on its last frame, and starts the gift flight once
            // the timeline's duration has passed.
            PlayableAsset clickAni = Resources.Load<PlayableAsset>("UI_new/Prefab/Day_01Timeline");
            mPlayableDirector.Play(clickAni, DirectorWrapMode.Hold);
            Schedule.scheduleOnce(gameObject, (bb) =>
            {
                FlyToCenter();
            }, (float)clickAni.duration);
        }

        protected void FlyToCenter()
        {
            // The prefab path is built from the day number, so day 3 loads "UI/P023/p023_gift03".
            // The gift is created under the reward canvas and placed at the button's first child,
            // the normal gift.
            GameObject giftFlyTarget = WJUtils.InstantiatePrefab("UI/P023/p023_gift0" + dayIndex, mSignInManger.mCanvasReward.gameObject);
            giftFlyTarget.transform.position = mNormalBtn.transform.GetChild(0).transform.position;
            Common.ShowParticles("Particles/p023_Login/gfx181_giftget", mSignInManger.gameObject, 5f);
            // Over 1 s the gift grows from scale 0 to 1.3 while moving to the canvas-local origin.
            // One second after it arrives, PlayCloseParticles runs.
            giftFlyTarget.transform.localScale = Vector3.zero;
            giftFlyTarget.transform.DOScale(Vector3.one * 1.3f, 1f);
            giftFlyTarget.transform.DOLocalMove(Vector3.zero, 1f).OnComplete(delegate ()
            {
                Invoke("PlayCloseParticles", 1f);
            });
        }



        protected void PlayCloseParticles()
        {
            Common.ShowParticles("Particles/p023_Login/gfx181_closelogin", mUIRoot, 5f);
            // After the closing particles, waits 1 s, then stores this slot in SignInManager's
            // static fields for the gift flight in the main scene and hides the manager.
            Schedule.stopAllSchedule(gameObject);
            Schedule.scheduleOnce(gameObject, (aa) =>
            {
                SignInManager.isNeedGiftFlyInMainScene = true;
                SignInManager.mGiftSignInItem = this;
                mSignInManger.Hide();
            }, 1f);
        }

        /// <summary>
        /// A locked slot only plays a sound and shakes both its back and its button.
        /// </summary>
        protected void ClickDontSignInItem()
        {
            Common.PlaySoundEffect("general:019");
            PlayDontSignInItemBackAni();
            PlayDontSignInItemNormalButtonAni();
        }

        protected void PlayDontSignInItemBackAni()
        {
            // Each call kills the previous shake, found by the id set with SetId, and resets to
            // the saved origin so repeated taps don't drift. The offsets are all read from that
            // reset position: origin x 50 gives steps to 60, 30, 70, 40 and then 0, five steps of
            // 0.025 s each.
            Sequence seq = DOTween.Sequence();
            DOTween.Kill(mBack.transform);
            mBack.transform.localPosition = mBackOriginPos;
            seq.Append(mBack.transform.DOLocalMoveX(mBack.transform.localPosition.x + 10f, 0.025f));
            seq.Append(mBack.transform.DOLocalMoveX(mBack.transform.localPosition.x - 20f, 0.025f));
            seq.Append(mBack.transform.DOLocalMoveX(mBack.transform.localPosition.x + 20f, 0.025f));
            seq.Append(mBack.transform.DOLocalMoveX(mBack.transform.localPosition.x - 10f, 0.025f));
            seq.Append(mBack.transform.DOLocalMoveX(0, 0.025f));
            seq.SetId(mBack.transform);
        }

        protected void PlayDontSignInItemNormalButtonAni()
        {
            Sequence seq = DOTween.Sequence();
            // Applies the same shake as the back to the button, using the button's own saved
            // origin and id.
            DOTween.Kill(mNormalBtn.transform);
            mNormalBtn.transform.localPosition = mNormalBtnOriginPos;
            seq.Append(mNormalBtn.transform.DOLocalMoveX(mNormalBtn.transform.localPosition.x + 10f, 0.025f));
            seq.Append(mNormalBtn.transform.DOLocalMoveX(mNormalBtn.transform.localPosition.x - 20f, 0.025f));
            seq.Append(mNormalBtn.transform.DOLocalMoveX(mNormalBtn.transform.localPosition.x + 20f, 0.025f));
            seq.Append(mNormalBtn.transform.DOLocalMoveX(mNormalBtn.transform.localPosition.x - 10f, 0.025f));
            seq.Append(mNormalBtn.transform.DOLocalMoveX(0, 0.025f));
            seq.SetId(mNormalBtn.transform);
        }
    }
}
