/*
 * Two scene components for the fireworks step. AutoDestructParticleSystem spawns particle prefabs
 * from Resources and polls once a second. When the system stops or dies, it calls DestroyCall and
 * then destroys its GameObject. FireWork launches pooled ParabolaMove rockets from shootPosition:
 * a Schedule fires one at a random point inside the marker box, each tap on its own collider fires
 * one at the raycast hit point, and each landing calls scene.PlayFireLight. Burst particles are
 * drawn from boomParticle through a HashSet kept across calls.
 */
using UnityEngine; 
using DG.Tweening;
using System.Collections.Generic;
using Utils;


namespace TORVILOR
{
    [ RequireComponent(typeof(ParticleSystem))]
    public class AutoDestructParticleSystem : MonoBehaviour
    {
        public ED_Void DestroyCall;

        /// <summary>
        /// Places the clone at a world position with unit scale and identity rotation; the
        /// component is added if the prefab lacks it, so the clone always removes itself.
        /// </summary>
        public static ParticleSystem Generate(string particlepath, Vector3 positionInWorld)
        {
            GameObject clone = Resources.Load(particlepath) as GameObject;
            clone = Instantiate(clone) as GameObject;
            clone.transform.localScale = Vector3.one;
            clone.transform.localRotation = Quaternion.identity;
            clone.transform.position = positionInWorld;
            AutoDestructParticleSystem comp = clone.GetComponent<AutoDestructParticleSystem>();
            if (comp == null)
            {
                 comp = clone.AddComponent<AutoDestructParticleSystem>();
            }
            return clone.GetComponent<ParticleSystem>();

        }

        public static ParticleSystem Generate(GameObject parent,string particlepath, bool justoneInGameObject = true )
        {
            if (justoneInGameObject)
            {
                // DetachChildren unparents every existing child, not just earlier particles,
                // before the new one is attached.
                parent.transform.DetachChildren();
            }
            GameObject clone = Resources.Load(particlepath) as GameObject;
            clone = Instantiate(clone) as GameObject;
            clone.transform.parent = parent.transform;
            clone.transform.localScale = Vector3.one;
            clone.transform.localRotation = Quaternion.identity;
            clone.transform.localPosition = Vector3.zero;
            // Takes the parent's layer so the clone falls under the same layer-based rendering and
            // culling as its parent.
            clone.layer = parent.layer;
            AutoDestructParticleSystem comp = clone.GetComponent<AutoDestructParticleSystem>();
            if (comp == null)
            {
                comp = clone.AddComponent<AutoDestructParticleSystem>();
            }
            return clone.GetComponent<ParticleSystem>();

        }

        void OnEnable()
        {
        }

        void Start()
        {
            // The first check runs after 1 second and then every second, so a finished system
            // lingers up to about a second before removal.
            InvokeRepeating("CheckIfAlive", 1.0f, 1.0f);
        }

        void CheckIfAlive()
        {
            ParticleSystem ps = this.gameObject.GetComponent<ParticleSystem>();
            // Any one of the three conditions triggers removal, so a system that is not playing is
            // removed even if it still has particles.
            if ( ps.IsAlive(true) == false|| ps.isStopped || !ps.isPlaying )
            {
                if (DestroyCall != null)
                {
                    DestroyCall();
                }
                Destroy(this.gameObject);
            }

        }
        
        

    }

    public class FireWork : MonoBehaviour
    {
        [Header("Reference")]
        public Transform shootPosition;
        public List<Transform> randomPosition;
        public List<GameObject> boomParticle;
        public GameObject refParticle;
        public GameObject clickParticle;
        public P003Scene scene;

        protected GameObject mPoint;

        [HideInInspector]
        public GameObject mfinger;
        Schedule s;

        [Header("controller")]
        public float manualShootTime = 0.3f;
        public float autoShootTime = 10.0f;
        private HashSet<int> randomHashSet = new HashSet<int>();
        private int fireCount = 0;
        // Use this for initialization
        void Start()
        {
            // Only -1 is replaced; any other stored value is kept.
            if (GameProgressData.AppraiseStart == -1)
                GameProgressData.AppraiseStart = 1;
            mfinger = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "finger3D");
            mfinger.gameObject.SetActive(false);

            mPoint = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "BirthStablePosition");
            DragObject drag = gameObject.GetComponent<DragObject>();
            drag.OnTouchEnd += OnTouchAreaEnd;
            // The object acts only as a tap area: it cannot be dragged, does not go back, and
            // shows no touch effect.
            drag.CanDragMove = false;
            drag.haveGoBack = false;
            drag.NoTouchEffect = true;
            
            s = Schedule.schedule(this.gameObject, (a) =>
             {
                 	var paMove = CreateParaMove(true);
                    Vector3 rPos = GetRandomPosition();
                    paMove.overCall += () =>
                    {
                        scene.PlayFireLight();
                    };
                    paMove.Shoot(rPos, 0f);
                    // Resets the Schedule's elapsed time and sets a 6 second delay from inside the
                    // callback, after the first launch has used the 1.0 value passed to schedule.
                    gameObject.GetComponent<Schedule>().time = 0f;
                    s.delayTime = 6.0f;
 
            }, 1.0f);
        }

 
        public void StartFinger()
        {
            mfinger.gameObject.SetActive(true);
        }

        private ParabolaMove CreateParaMove(bool playSound)
        {
            // randomHashSet persists across calls so RandomListNotRepeat can track earlier picks.
            GameObject particleObj = GameUtils.RandomListNotRepeat(boomParticle, randomHashSet);

            var paMoveObj = PathologicalGames.PoolManager.Pools["FireWorkPool"].Spawn("ParamoveEntity").gameObject;
            paMoveObj.transform.position = shootPosition.position;
            paMoveObj.transform.rotation = shootPosition.rotation;
            var paMove = paMoveObj.GetComponent<ParabolaMove>();
            if (paMove)
            {
                paMove.particleBoom = particleObj;
                paMove.playSound = playSound;
            }
            else
            {
                Debug.LogWarning("Losing Parabola");
            }
            // Returns null when the pooled entity has no ParabolaMove, after logging a warning.
            return paMove;
        }
        private Vector3 GetRandomPosition()
        {
            // Each axis is drawn between two markers' local coordinates truncated to int; for
            // example x markers at 2.7 and 8.2 give RandomInt(2, 8). TransformPoint then maps the
            // point into world space.
            var x = GameUtils.RandomInt((int)randomPosition[0].localPosition.x, (int)randomPosition[1].localPosition.x);
            var y = GameUtils.RandomInt((int)randomPosition[2].localPosition.y, (int)randomPosition[0].localPosition.y);
            var z = GameUtils.RandomInt((int)randomPosition[2].localPosition.z, (int)randomPosition[3].localPosition.z);
            Vector3 localPosition = new Vector3(x, y, z);
            var rPos = transform.TransformPoint(localPosition);
            return rPos;
        }
        /////事件//// 
        /// <summary>
        /// 点击手指区域
        /// </summary>
        private bool OnTouchAreaEnd(DragObject sender)
        {
            // Taps within manualShootTime of the last accepted "shoot" are ignored.
            if (WJUtils.CanClick("shoot", manualShootTime))
            {
                mfinger.gameObject.SetActive(false);
                MonoSingleton<GameUtils>.Instance.invokEvent("showNextButton");
                 
                RaycastHit hit;
                // The ray is cast from the fire camera and must hit the object named like this
                // one.
                if (GameUtils.raycastHit(P003Scene.fireCamera.GetComponent<Camera>(), this.name, out hit, string.Empty))
                {
                    var paMove = CreateParaMove(true);
                    paMove.overCall += () =>
                    {
                        scene.PlayFireLight();
                    };
                    paMove.Shoot(hit.point,0f);
                    fireCount++;
                    // fireCount reaches 4 on the fourth hit, so the voice line plays on every
                    // fourth shot and the count restarts.
                    if (fireCount > 3){
                        fireCount = 0;
                        Common.PlaySoundEffect("libbyvo:009");
                    }

                }
            }
            return false;
        }
    }
}
