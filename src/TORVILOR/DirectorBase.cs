/*
 * Directs a two-character dance sequence and the particle toggles shown around it. Awake finds the
 * scene objects and the "Prince" and "Princess" position containers that GetTarget searches.
 * AutoDance places both characters and starts the entry of roleXML.saveType.orderList at
 * princessDanceIndex. PrincessCompleteDance advances that index and starts the next entry until
 * the list runs out, then plays a finale and raises "DanceEnd" 4.5 s later. WalkDance and
 * FromCenterToLow move the characters to the centre and then the origin, hand the view to
 * cameraManager and raise "autoDance".
 */
using System;
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using Random = UnityEngine.Random;

namespace TORVILOR
{
    public class DirectorBase : MonoBehaviour
    {
        public UserControlAI prince;
        public UserControlAI princess;
        public AnimationCamera followCamera;
        public SwitchGameObjct switchCamera;
        public RoleXML roleXML;
        public GameObject mainCamera;
        [SerializeField]
        protected List<ParticleSystem> particleList = new List<ParticleSystem>();
        [SerializeField]
        protected List<AnimationClip> aniClipList = new List<AnimationClip>();
        protected GameObject particleRoot;
        /// <summary>
        /// -1 is the value DirectorManual.PrincessCompleteDance compares against.
        /// </summary>
        protected float videoIndex = -1;
        /// <summary>
        /// AutoDance assigns a new Schedule component here; its Run flag is set true there and
        /// false 4.5 s after the finale.
        /// </summary>
        protected Schedule schedule;
        public CameraManager cameraManager;
        public P003Scene scene;
        protected GameObject ArtRoot;

        protected GameObject princessPosContainer;
        protected GameObject princePosContainer;
        /// <summary>
        /// Position in orderList of the dance now playing; AutoDance starts from its current value
        /// and PrincessCompleteDance increments it.
        /// </summary>
        protected int princessDanceIndex = 0;

        /// <summary>
        /// Runs before any Start, so the containers GetTarget needs are found first.
        /// GameObject.Find returns null for a missing "PBase", and the GetComponent call then
        /// throws.
        /// </summary>
        protected virtual void Awake()
        {
            ArtRoot = GameObject.Find("Art");
            scene = GameObject.Find("PBase").GetComponent<P003Scene>();
            particleRoot = WJUtils.FindGameObjectByName(ArtRoot, "ParticleRoot");

            GameObject DirectorPosition = WJUtils.FindGameObjectByName(ArtRoot, "PositionContainer");
            princessPosContainer = WJUtils.FindGameObjectByName(DirectorPosition, "Princess");
            princePosContainer = WJUtils.FindGameObjectByName(DirectorPosition, "Prince");

        }

        protected virtual void Start()
        {
            GameUtils.ASSERT(prince != null, "prince null");
            GameUtils.ASSERT(princess != null, "princess null");
            GameUtils.ASSERT(followCamera != null, "followCamera null");
            GameUtils.ASSERT(switchCamera != null, "switchCamera null");

            Schedule.scheduleOnce(gameObject, (v) =>
            {

            }, 0.3f);
        }


        public virtual void AutoDance()
        {
            GameUtils.LogList<int>(roleXML.saveType.orderList, "current order : ");

            // Each call adds another Schedule component to this object; schedule refers to the
            // newest one.
            schedule = gameObject.AddComponent<Schedule>();

            // An empty order list skips the dance and raises "DanceEnd" at once, so listeners
            // still receive the end signal.
            if (roleXML.saveType.orderList.Count > 0)
            {
                // Each character is placed at the dance spot in its own container.
                prince.SetPosition(GetTarget("dancePos"));
                princess.SetPosition(GetTarget("dancePos", false));
                RandomAnimation();
                schedule.Run = true;
                // false selects sequence mode in DirectorManual's override, where the princess's
                // callback continues with the next entry.
                Dance(roleXML.saveType.orderList[princessDanceIndex], false);

            }
            else
            {
                Debug.LogWarning("orderList is zero");

                MonoSingleton<GameUtils>.Instance.invokEvent("DanceEnd");
            }
        }

        #region Function butons

        public virtual void StartDance(List<int> temp, int video)
        {

        }

        public virtual void Dance(int index, bool reset = true)
        {

        }

        /// <summary>
        /// Maps a dress-up item key to the particle object spawned for it; an entry stays from
        /// spawn until its fade-out callback removes it.
        /// </summary>
        Dictionary<string, GameObject> partDic = new Dictionary<string, GameObject>();

        /// <summary>
        /// Toggles the particle for a scroll item. The first call spawns and plays it; the next
        /// call, by a tap or by the 5 s timer, fades it out.
        /// </summary>
        public virtual void PlayParicle(UIMiniScrollItem sender)
        {

            string name = sender.itemData.key;

            string resName = DressupTemplate.Tem(name).ResName;

            // Needs at least three '/'-separated segments, otherwise the index throws; for example
            // "a/b/c" gives "c".
            string perfabName = resName.Split('/')[2];

            if (partDic.ContainsKey(name))
            {
                ParticleSystem par = partDic[name].GetComponent<ParticleSystem>();

                ParticleControlFade fade = par.GetComponent<ParticleControlFade>();

                // When fade.FadeOuted is already true nothing happens; the entry stays in partDic
                // until the FadeOut callback removes it.
                if (!fade.FadeOuted)
                {
                    scene.effectKey = string.Empty;

                    fade.FadeOut(() =>
                    {
                        partDic.Remove(name);

                        Destroy(fade.gameObject);
                    });

                    // Cancels every schedule on the item, including the pending 5 s auto-toggle,
                    // so that timer cannot call PlayParicle after a manual toggle-off.
                    Schedule.stopAllSchedule(sender.gameObject);

                    // Scale starts from zero before ScrollItemEffect overwrites it on each tick.
                    sender.gameObject.transform.localScale = Vector3.zero;

                    ScrollItemEffect(sender);

                    WJUtils.FindGameObjectByNameInAllChildren(sender.gameObject, "Selected").SetActive(false);

                }


            }
            else
            {
                ParticleSystem par = Common.ShowParticles(resName, particleRoot, -1);

                par.Play();

                partDic.Add(name, par.gameObject);

                GameObject obj = WJUtils.FindGameObjectByNameInAllChildren(sender.gameObject, "Selected");

                obj.SetActive(true);

                ScrollItemEffect(sender);

                // After 5 s the item toggles itself off through the first branch, unless a tap did
                // so earlier and cancelled this timer.
                Schedule.scheduleOnce(sender.gameObject, (f) =>
                {
                    PlayParicle(sender);

                }, 5);
            }
        }

        protected void ScrollItemEffect(UIMiniScrollItem sender)
        {
            // Stops any running action first, so two actions never write localScale at the same
            // time.
            WJAction.stopAllAction(sender.gameObject);

            WJAction action = WJAction.runAction(sender.gameObject, (time) =>
            {

                // x and y use different second arguments (0.309 and 0.204), so the two axes follow
                // separate curves; z stays 1.
                float value = GameUtils.DampMotion(time, 0.309f, 5, 20);

                float value2 = GameUtils.DampMotion(time, 0.204f, 5, 20);

                sender.gameObject.transform.localScale = new Vector3(value, value2, 1);


            }, 1, 0.2f);
        }


        public void PlayCameraAni(string name)
        {


        }

        protected AnimationClip GetClip(int index)
        {
            // No bounds check: an index outside aniClipList throws.
            AnimationClip clip = aniClipList[index];

            return clip;
        }

        /// <summary>
        /// Searches only the direct children of the chosen container by exact name and returns the
        /// first match. An empty name, or no match, returns null. isPrince true picks the "Prince"
        /// container, false the "Princess" one.
        /// </summary>
        protected Transform GetTarget(string objName, bool isPrince = true)
        {
            if (objName == string.Empty)
            {
                return null;
            }

            GameObject targetContainer = isPrince ? princePosContainer : princessPosContainer;

            foreach (Transform target in targetContainer.transform)
            {
                if (target.name.Equals(objName))
                {
                    return target;
                }
            }

            return null;
        }

        protected void TurnToPrincess(CustomAnimator ani)
        {
        }


        protected void RandomAnimation()
        {
        }


        protected void StopParticle()
        {
            // This local array hides the particleList field. Without includeInactive,
            // GetComponentsInChildren finds only active systems; the root is then deactivated.
            ParticleSystem[] particleList = particleRoot.GetComponentsInChildren<ParticleSystem>();

            foreach (ParticleSystem particle in particleList)
            {
                particle.Stop();
            }

            particleRoot.SetActive(false);
        }

        #endregion

        #region Variable

        /// <summary>
        /// Returns the CustomAnimator on followCamera, or null when followCamera has none.
        /// </summary>
        protected CustomAnimator GetCameraCtrl()
        {
            CustomAnimator followCameraAni = null;

            if ((followCameraAni = followCamera.GetComponent<CustomAnimator>()) != null)
            {
                return followCameraAni;
            }

            return null;
        }

        protected CustomAnimator PlayCameraAnimation(int index)
        {
            CustomAnimator followCameraAni = GetCameraCtrl();

            // Uses Unity's bool conversion; null is returned as it is when followCamera has no
            // CustomAnimator.
            if (followCameraAni)
            {
                followCameraAni.PlayAnimation("Dance", index);
            }

            return followCameraAni;
        }

        protected virtual void PrincessCompleteDance(CustomAnimator ani)
        {
            // Example: orderList [3, 5]. AutoDance plays 3 at index 0; the first completion moves
            // to 1 and plays 5; the second moves to 2, fails the check and runs the finale.
            princessDanceIndex++;

            if (princessDanceIndex < roleXML.saveType.orderList.Count)
            {
                Reset();

                Dance(roleXML.saveType.orderList[princessDanceIndex], false);

                // The camera gets the raw orderList value, not the +1 value DirectorManual.Dance
                // uses for the characters.
                PlayCameraAnimation(roleXML.saveType.orderList[princessDanceIndex]);

            }
            else
            {
                GameObject obj = WJUtils.InstantiatePrefab("Particles/11/GameObject_01", scene.Art_Root);

                Common.PlaySoundEffect("general:006");

                // Both characters play 25 and then settle on 100 from its callback.
                prince.characterAnimation.PlayAnimation("Dance", 25, (a) =>
                {
                    prince.characterAnimation.PlayAnimation("Dance", 100);
                });

                princess.characterAnimation.PlayAnimation("Dance", 25, (a) =>
                {
                    princess.characterAnimation.PlayAnimation("Dance", 100);
                });

                StopParticle();

                Common.PlaySoundEffect(string.Empty);

                // After 4.5 s: random effects off, "DanceEnd" raised, and the schedule added in
                // AutoDance stopped.
                Schedule.scheduleOnce(this.gameObject, (f) =>
                {
                    scene.randomEffect.isEnable = false;

                    MonoSingleton<GameUtils>.Instance.invokEvent("DanceEnd");

                    schedule.Run = false;

                }, 4.5f);
            }
        }

        /// <summary>
        /// Guards the centre walk so it starts only once; nothing in this class sets it back to
        /// false.
        /// </summary>
        bool isDo = false;

        /// <summary>
        /// Handler that removes itself from princess.walkCall, except in the centre case. When the
        /// princess's target is "centerPos", both characters tween to their centre spots over 1.6
        /// s. The main camera then follows the prince, both play -1, and the prince's callback
        /// continues with FromCenterToLow.
        /// </summary>
        protected void WalkDance()
        {
            if (princess.target.name.Equals("centerPos"))
            {
                if (isDo)
                {
                    return;
                }

                isDo = true;


                Vector3 targetPos = GetTarget("centerPos", false).position;


                // 0.8 s is half of the 1.6 s tweens, so value 21 starts mid-walk.
                Schedule.scheduleOnce(gameObject, (a) =>
                {
                    prince.characterAnimation.PlayAnimation("Dance", 21);
                    princess.characterAnimation.PlayAnimation("Dance", 21);

                }, 0.8f);


                princess.transform.DOMove(targetPos, 1.6f);


                targetPos = GetTarget("centerPos", true).position;


                prince.transform.DOMove(targetPos, 1.6f);

                princess.transform.DOLocalRotate(Vector3.zero, 1.6f);

                // Only the prince's rotation tween has OnComplete; all four tweens last 1.6 s.
                prince.transform.DOLocalRotate(Vector3.zero, 1.6f).OnComplete(() =>
                {

                    mainCamera.GetComponent<AnimationCamera>().Target = prince.characterAnimation.gameObject;

                    mainCamera.GetComponent<AnimationCamera>().Height = new ValueOfFloats()
                    {
                        Minimum = 0,
                        Maximum = 10,
                        Value = 0
                    };



                    prince.characterAnimation.PlayAnimation("Dance", -1, (a) =>
                    {

                        FromCenterToLow();


                    });

                    princess.characterAnimation.PlayAnimation("Dance", -1);
                });

                // Returns before unsubscribing, so later walkCall invocations reach the isDo
                // guard.
                return;
            }

            princess.walkCall -= WalkDance;


            // Arriving at "lowPos" stops navigation for both characters and sets Speed to 0 on the
            // prince's animator.
            if (princess.target.name.Equals("lowPos"))
            {
                princess.agent.enabled = false;
                princess.target = null;

                prince.agent.enabled = false;
                prince.target = null;

                prince.characterAnimation.animator.SetFloat("Speed", 0);

            }

            Common.PlaySoundEffect(string.Empty);
        }


        protected void StartDance()
        {
            MonoSingleton<GameUtils>.Instance.invokEvent("autoDance");

        }

        public void Reset()
        {


            prince.characterAnimation.PlayAnimation("Dance", 100);
            princess.characterAnimation.PlayAnimation("Dance", 100);

        }

        protected void TurnToNormal()
        {

            prince.characterAnimation.PlayAnimation("Dance", 22);
            princess.characterAnimation.PlayAnimation("Dance", 22);

        }


        /// <summary>
        /// Takes both characters off navigation, puts them at the world origin facing 180°, and
        /// plays 22. It then swaps the main camera for cameraManager, whose Advance plays -101 and
        /// then -100. "autoDance" is raised 3 s later.
        /// </summary>
        protected void FromCenterToLow()
        {
            prince.target = null;
            princess.target = null;

            prince.agent.enabled = false;
            princess.agent.enabled = false;

            prince.transform.position = Vector3.zero;
            prince.transform.localEulerAngles = new Vector3(0, 180, 0);

            princess.transform.localEulerAngles = new Vector3(0, 180, 0);
            princess.transform.position = Vector3.zero;

            princess.characterAnimation.PlayAnimation("Dance", 22);
            prince.characterAnimation.PlayAnimation("Dance", 22);

            cameraManager.SetActive(true);
            cameraManager.Advance();

            mainCamera.SetActive(false);

            Schedule.scheduleOnce(gameObject, (f) =>
            {
                MonoSingleton<GameUtils>.Instance.invokEvent("autoDance");

            }, 3);
        }






        #endregion
    }
}
