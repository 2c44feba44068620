/*
 * Manual-mode director: runs one dance as a preview or the whole orderList in order, and plays the
 * intro, fireworks and idle reactions. Start saves the follow camera's local pose, which
 * StartDance restores, and hooks a random idle handler. Dance shifts the order value by one, locks
 * idle clicks and, after 0.1 s, starts both characters and cameraManager. A preview ends in
 * DesignCall; the sequence uses PrincessCompleteDance as the princess's callback.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace TORVILOR
{
    public class DirectorManual : DirectorBase
    {
        public FireWorkRoleController fireRole;

        public ShaderEffect replace;

        Texture2D captureTex;

        protected SceneManual sceneManual;

        protected RandomIdleController randomAnimation;

        protected Vector3 followCameraPos = Vector3.zero;
        protected Vector3 followCameraRoa = Vector3.zero;

        protected override void Start()
        {
            base.Start();

            followCameraPos = followCamera.transform.localPosition;
            followCameraRoa = followCamera.transform.localEulerAngles;

            GameUtils.ASSERT(replace != null, "replace null", true);

            sceneManual = GameObject.Find("PBase/SceneManual").GetComponent<SceneManual>();

            randomAnimation = gameObject.GetComponent<RandomIdleController>();

            // Random.Range(0, 2) on ints gives 0 or 1, so each trigger picks prince or princess
            // with equal chance and then re-arms the controller.
            randomAnimation.OnTrigger += () =>
            {
                if (Random.Range(0, 2) == 0)
                {
                    prince.OnClickIdleRole(prince.GetComponent<DragObject>());
                }
                else
                {
                    princess.OnClickIdleRole(princess.GetComponent<DragObject>());
                }


                randomAnimation.isEnable = true;
            };

            randomAnimation.isEnable = true;
        }

        #region Function butons

        public override void Dance(int index, bool reset = true)
        {
            // Order values start at 0, the played values at 1: order 2 becomes 3, which the camera
            // plays as 31, 32 and 33.
            index += 1;


            index = TelecomChineseChangeDanceIndex(index);

            // Both animators are set to 100 directly first; the new dance value follows 0.1 s
            // later.
            princess.characterAnimation.animator.SetInteger("Dance", 100);


            prince.characterAnimation.animator.SetInteger("Dance", 100);

            princess.SetIdleRoleClickEnable(false);

            prince.SetIdleRoleClickEnable(false);

            // Only DesignCall turns idle clicks and random idles back on, and it runs only in
            // preview mode.
            randomAnimation.isEnable = false;

            Schedule.scheduleOnce(gameObject, (a) =>
            {

                // reset true is the single preview: DesignCall runs once per character, and the
                // camera returns to -100 at the end.
                if (reset)
                {

                    princess.characterAnimation.PlayAnimation("Dance", index, DesignCall);

                    prince.characterAnimation.PlayAnimation("Dance", index, DesignCall);

                    cameraManager.Dance(index, true);


                }
                else
                {
                    cameraManager.ResetCameraView();

                    // Only the princess carries the callback, so her dance alone drives the
                    // sequence.
                    princess.characterAnimation.PlayAnimation("Dance", index, PrincessCompleteDance);

                    prince.characterAnimation.PlayAnimation("Dance", index);

                    cameraManager.Dance(index, false);

                    // Indexed by princessDanceIndex, so barItemList needs at least as many items
                    // as orderList.
                    sceneManual.barItemList[princessDanceIndex].GetComponentInChildren<RadioSlider>().DoAnimation();

                }

            }, 0.1f);
        }


        public void PausePlay()
        {
            princess.characterAnimation.PauseAnimation();

            prince.characterAnimation.PauseAnimation();

            cameraManager.Pause();
        }

        public void Resume()
        {
            princess.characterAnimation.ResumeAnimation();


            prince.characterAnimation.ResumeAnimation();

            cameraManager.Resume();

        }

        public override void StartDance(List<int> temp, int video = 0)
        {
            // Replaces the list object that AutoDance and PrincessCompleteDance read from.
            roleXML.saveType.orderList = temp;

            TurnToNormal();

            Common.StopSoundEffect(string.Empty);

            // The follow camera is hidden and put back to the pose saved in Start.
            followCamera.gameObject.SetActive(false);

            followCamera.transform.localPosition = followCameraPos;
            followCamera.transform.localEulerAngles = followCameraRoa;


            // SetActive(false) also sends the camera rig to -100.
            cameraManager.SetActive(false);

            scene.ActiveEntrance(true);

            // The entrance shows for 20 s; then FromCenterToLow runs, and it raises "autoDance" 3
            // s later.
            Schedule.scheduleOnce(gameObject, (a) =>
            {

                FromCenterToLow();

                scene.randomEffect.isEnable = true;

                scene.ActiveEntrance(false);

            }, 20.0f);
        }


        public override void PlayParicle(UIMiniScrollItem name)
        {
            base.PlayParicle(name);
        }


        public void SaveData()
        {
        }

        #endregion

        #region Variable

        public int TelecomChineseChangeDanceIndex(int index)
        {
            return index;
        }



        public float GetAnimationDuration(int index)
        {
            AnimationClip clip = GetClip(index);

            // An empty slot returns 0; an index out of range still throws in GetClip.
            if (clip)
            {
                return clip.length;
            }

            return 0;
        }

        public void DoFirework()
        {
            followCamera.Angle = new ValueOfFloats()
            {
                Minimum = 0,
                Maximum = 180,
                Value = 0
            };

            fireRole.AddUserControll();

            // GetTarget defaults to the "Prince" container for both "fire02" and "fire".
            fireRole.target = GetTarget("fire02");

            prince.characterAnimation.PlayAnimation("Dance", 24);
            princess.characterAnimation.PlayAnimation("Dance", 24);

            // Timeline from the call: at 6 s the 3 s fade starts; at 7.5 s, halfway through the
            // fade, the cameras swap and the fire role is placed; at 9 s StartFinger runs.
            Schedule.scheduleOnce(gameObject, (a) =>
            {
                ScreenFade.ShowScreenFade(ScreenFade.FadeMode.FadeInOut, Color.black, 3);

                Schedule.scheduleOnce(gameObject, (b) =>
                {
                    followCamera.gameObject.SetActive(false);

                    P003Scene.fireCamera.SetActive(true);

                    fireRole.Arrive();

                    fireRole.SetPosition(GetTarget("fire"));

                }, 1.5f);

                Schedule.scheduleOnce(gameObject, (c) =>
                {
                    scene.fireWork.GetComponent<FireWork>().StartFinger();

                }, 3);

            }, 6);

        }


        #endregion

        protected override void PrincessCompleteDance(CustomAnimator ani)
        {
            // Example: with 6 entries and videoIndex -1, the check matches when princessDanceIndex
            // is 3, before the base call increments it.
            if (videoIndex == -1 && princessDanceIndex == roleXML.saveType.orderList.Count / 2)
            {
            }

            base.PrincessCompleteDance(ani);
        }

        /// <summary>
        /// Preview callback, run once per character: puts that animator back on 100 and re-enables
        /// idle clicks and random idles.
        /// </summary>
        private void DesignCall(CustomAnimator ani)
        {
            ani.PlayAnimation("Dance", 100);

            princess.SetIdleRoleClickEnable(true);

            prince.SetIdleRoleClickEnable(true);

            randomAnimation.isEnable = true;
        }
    }
}
