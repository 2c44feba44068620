/*
 * Keeps a particle system drawing above a UI canvas and clipped to the rectangle of an enclosing
 * Mask. Awake calls Init, which sets the renderer's sorting order at once and schedules
 * ChangeCorners after delay seconds. ChangeCorners reads the Mask's world corners and passes them
 * to a scroll-rect particle shader.
 */
using UnityEngine;
using UnityEngine.UI;
namespace TORVILOR{
    public class ParticleTriggerBase : MonoBehaviour {
        protected ParticleSystem PS;
        public GameObject particleTarget;
        public Canvas mUIRoot;
        public GameObject scrollItem;
        public Mask mMask;
        /// <summary>
        /// World-space clip bounds passed to the shader. They keep their earlier values, zero at
        /// first, when no parent Mask is found.
        /// </summary>
        protected float minX, maxX, minY, maxY;
        public float delay = 1.0f;
        /// <summary>
        /// -1 means the renderer goes one order above the "UI Root" canvas.
        /// </summary>
        protected int sortingOrder = -1;

        void Awake() {
            Init();
        }
        public virtual void Init() {
            PS = GetComponent<ParticleSystem>();
            mUIRoot = GameObject.Find("UI Root").GetComponent<Canvas>();
            mMask = (gameObject.GetComponentInParent<Mask>());
            // ChangeCorners runs once, delay seconds after Init.
            Invoke("ChangeCorners",delay);
            SetSortingOrder(sortingOrder);
        }

        public void SetSortingOrder(int _sortingOrder) {
            sortingOrder = _sortingOrder;
            PS = GetComponent<ParticleSystem>();
            mUIRoot = GameObject.Find("UI Root").GetComponent<Canvas>();

            if(sortingOrder!=-1){
                PS.GetComponent<Renderer>().sortingOrder = sortingOrder;
            }else{
                // Example: a canvas with sortingOrder 5 puts the particles at 6.
                PS.GetComponent<Renderer>().sortingOrder = mUIRoot.sortingOrder+1;
            }
        }

        public void ChangeCorners() {
            mMask = (gameObject.GetComponentInParent<Mask>());

            if (mMask != null) {
                Vector3 [] orignalCorners = new Vector3[4];
                RectTransform myRect = mMask.transform as RectTransform;
                // Corner 0 is the bottom-left and corner 2 the top-right of the Mask's rectangle.
                myRect.GetWorldCorners (orignalCorners);
                minX = orignalCorners [0].x;
                minY = orignalCorners [0].y;
                maxX = orignalCorners [2].x;
                maxY = orignalCorners [2].y;
            }
            // Reading .material gives this renderer its own material instance, so the shader and
            // bounds affect only this particle system.
            Material material = GetComponent<Renderer> ().material;
            material.shader = Shader.Find ("Particles/AdditiveInSrollRect");
            material.SetFloat ("_MinX", minX);
            material.SetFloat ("_MinY", minY);
            material.SetFloat ("_MaxX", maxX);
            material.SetFloat ("_MaxY", maxY);
            material.SetFloat ("_CircleR", 0.2f);
        }
    }

}
