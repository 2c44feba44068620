/*
 * Drives the editing panel shown over a diamond. Awake wires the Close button to delete and the
 * Scale handle's drag to a combined scale-and-rotate gesture. At drag start the pointer position,
 * the diamond's scale and its z angle are captured. Each move recomputes scale and angle from
 * those start values, so the result does not build up drift across events. Delete notifies
 * deleteCallback, then re-enables the diamond's collider and destroys the panel.
 */
using UnityEngine;
using DG.Tweening;

public class DiamondDeco : MonoBehaviour
{    
    /// <summary>
    /// Set by DiamondData right after instantiation; the scale handlers and delete read it.
    /// </summary>
    public DiamondData mDiamond;
    protected Transform mDeco;
    protected DragObject scaleDrag;
    protected DragObject closeDrag;
    protected TORVILOR.P014Scene scene;
    protected GameObject mScaleBox;
    protected Camera mUICamera;
    /// <summary>
    /// Used only to skip move events whose pointer position has not changed.
    /// </summary>
    protected Vector2 lastMousePos;
    protected Vector2 mBeginDragMousePos;
    protected Vector2 mStartDecoScale;
    protected float lastDegrees;
    private float oldRotation;

    public delegate void DeleteCall(DiamondData dia);
    public event DeleteCall deleteCallback;


	void Awake ()
    {
        scene = GameObject.Find("PBase").GetComponent<TORVILOR.P014Scene>();
        mDeco = transform;
        mUICamera = scene.mUICamera;
        mScaleBox = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "ScaleAnchor");

        GameObject scaleObject = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "Scale");
        GameObject closeObject = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "Close");
        scaleDrag = scaleObject.GetComponent<DragObject>();
        closeDrag = closeObject.GetComponent<DragObject>();

        closeDrag.OnClick += OnClickDele;
        scaleDrag.OnMoveBeginData += OnMoveBeginScale;
        scaleDrag.OnMovingData += OnMovingScale;
        scaleDrag.OnMoveEndData += OnMoveEndScale;
	}

    protected bool OnMoveBeginScale(DragObject sender, UnityEngine.EventSystems.PointerEventData data)
    {          
        lastMousePos = data.position;
        mBeginDragMousePos = data.position;
        mStartDecoScale = mDiamond.transform.localScale;
        lastDegrees = mDiamond.transform.localEulerAngles.z;

        return false;
    }

    protected bool OnMovingScale(DragObject sender, UnityEngine.EventSystems.PointerEventData data)
    { 
        if (data.position != lastMousePos)
        {                
            Vector3 scaleBoxPos = mScaleBox.transform.position;
            Vector3 decoCenter = mDeco.position;

            // Scale is the ratio of the pointer's distances from ScaleAnchor. A start distance of
            // 2 and a current one of 3 give 1.5, so a start x scale of 0.8 becomes 1.2, which is
            // clamped to 1.
            float startDis = Vector2.Distance(mUICamera.ScreenToWorldPoint(mBeginDragMousePos),scaleBoxPos);
            float dis = Vector2.Distance(mUICamera.ScreenToWorldPoint(data.position),scaleBoxPos);
            float scale = dis / startDis;
            Vector2 toScale = mStartDecoScale * scale;                
            toScale.x = Mathf.Clamp(toScale.x,0.4f,1);
            // Only x is kept, and it is applied uniformly to both diamond and panel with z at 1.
            float targetScale = toScale.x;

            // A new 0.2 s tween starts on every move event.
            DOTween.To(()=> mDiamond.transform.localScale, sca=> mDiamond.transform.localScale = sca, new Vector3(targetScale,targetScale,1f),0.2f);
            DOTween.To(()=> mDeco.localScale, sca=> mDeco.localScale = sca, new Vector3(targetScale,targetScale,1f),0.2f);
                
            Vector3 curPos = mUICamera.ScreenToWorldPoint(data.position) - decoCenter;
            curPos.z = 0;
            curPos.Normalize();
            Vector3 axle = mUICamera.ScreenToWorldPoint(mBeginDragMousePos)- decoCenter;
            axle.z = 0;
            axle.Normalize();

            // Angles of the current and starting pointer directions around the panel centre.
            // rotation = 360 - (start - current), so start 0° and now 30° give 390.
            float afterDegrees = Mathf.Atan2(curPos.y,curPos.x)*Mathf.Rad2Deg;
            float startDegree = Mathf.Atan2(axle.y,axle.x)*Mathf.Rad2Deg;
            float rotation = (360f-(startDegree-afterDegrees));  

            // With rotation 390 the diamond gets lastDegrees - 30 and the panel 480 - lastDegrees,
            // so the two turn in opposite senses.
            mDiamond.transform.localRotation = Quaternion.Euler(0,0,lastDegrees - rotation + 360);
            mDeco.rotation = Quaternion.Euler(0,0,rotation + 90 - lastDegrees);

            lastMousePos = data.position;
        } 

        return false;
    }

    protected bool OnMoveEndScale(DragObject sender, UnityEngine.EventSystems.PointerEventData data)
    {
        return false;
    }

    protected  bool OnClickDele(DragObject sender)
    {
        Common.PlaySoundEffect("general:007");
        if (deleteCallback != null)
        {
            // Passes the diamond, not the panel; DiamondData turns this into its OnDelete event.
            deleteCallback(mDiamond);
        }
        DestroySelf();

        return false;
    }

    public void DestroySelf()
    {
        // Undoes the collider disable made when the panel opened.
        mDiamond.GetComponent<BoxCollider>().enabled = true;
        Object.Destroy(gameObject);
    }
}
