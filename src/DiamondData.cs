/*
 * Makes a scene object act as a placed diamond. Awake finds the P014Scene on PBase and wires a
 * DragObject so that a click opens a DiamondDeco panel over the diamond in UI space. A large
 * enough move, or the panel's Close button, raises OnDelete. The diamond's collider is switched
 * off while a panel is open, and DiamondDeco.DestroySelf turns it back on.
 */
using UnityEngine;

public class DiamondData : MonoBehaviour
{    
    protected TORVILOR.P014Scene scene;
    public DragObject drag;
    protected GameObject mDeco;

    public event DiamondDeco.DeleteCall OnDelete;
      
	void Awake ()
    {
        scene = GameObject.Find("PBase").GetComponent<TORVILOR.P014Scene>();
        drag = gameObject.GetComponent<DragObject>();
        if ( !drag )
        {
            drag = gameObject.AddComponent<DragObject>();
        }
        drag.CanDragMove = false;
        drag.NoTouchEffect = true;
        drag.haveGoBack = false;
        drag.OnClickData += OnClickDiamond;
        drag.OnMoving +=  OnMovingDeleteDiamond;

        // With no camera finger index (-1) the collider is disabled, so the diamond cannot be
        // clicked.
        if (scene.CameraFingerIndex == -1)
        {
            gameObject.GetComponent<BoxCollider>().enabled = false;
        } 
	}
        
    public bool OnClickDiamond(DragObject sender, UnityEngine.EventSystems.PointerEventData data)
    {
        // Unity compares a destroyed panel as null, so a new panel can open once the previous one
        // is closed.
        if(mDeco == null)
        {
            sender.GetComponent<BoxCollider>().enabled = false;
            mDeco = WJUtils.InstantiatePrefab("UI/P014/Deco", scene.mUIRoot);
            mDeco.GetComponent<DiamondDeco>().mDiamond = this;
            mDeco.GetComponent<DiamondDeco>().deleteCallback += OnDeleteDiamond;
            scene.mDiamondDeco = mDeco.GetComponent<DiamondDeco>();

            // Maps through screen space: main-camera world point to screen pixels, then to
            // UI-camera world space, with z flattened to 0.
            Vector3 diamondPos = transform.position;
            diamondPos = Camera.main.WorldToScreenPoint(diamondPos);
            diamondPos = scene.mUICamera.ScreenToWorldPoint(diamondPos);
            diamondPos.z = 0;
            mDeco.transform.position = diamondPos;
        } 
        return false;
    }

    public bool OnMovingDeleteDiamond(DragObject sender,Vector2 delta)
    {        
        // Squared length above 20, that is a length above about 4.47. A delta of (3,4) gives 25
        // and deletes; (3,3) gives 18 and does not.
        if (delta.sqrMagnitude > 20)
        {
            Common.PlaySoundEffect("general:007");    

            OnDeleteDiamond(this);
        }
        return false;
    }

    /// <summary>
    /// Same steps as a click but with no check for an existing panel, so each call creates a new
    /// panel and overwrites mDeco.
    /// </summary>
    public void ClickSelf()
    {
        gameObject.GetComponent<BoxCollider>().enabled = false;
        mDeco = WJUtils.InstantiatePrefab("UI/P014/Deco", scene.mUIRoot);
        mDeco.GetComponent<DiamondDeco>().mDiamond = this;
        mDeco.GetComponent<DiamondDeco>().deleteCallback += OnDeleteDiamond;
        scene.mDiamondDeco = mDeco.GetComponent<DiamondDeco>();

        Vector3 diamondPos = gameObject.transform.position;
        diamondPos = Camera.main.WorldToScreenPoint(diamondPos);
        diamondPos = scene.mUICamera.ScreenToWorldPoint(diamondPos);
        diamondPos.z = 0;
        mDeco.transform.position = diamondPos;
    }

    /// <summary>
    /// Raises OnDelete with this object, not with the argument.
    /// </summary>
    protected void OnDeleteDiamond(DiamondData dia)
    {
        if (OnDelete != null)
        {
            OnDelete(this);
        }
    }


}
