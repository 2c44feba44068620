/*
 * A tappable marker for one diamond. The factory instantiates the prefab under a UI root and
 * stores the position, index and diamond. Start moves the child DragObject to that position. Each
 * click on it raises ED_Diamond with this marker.
 */
using UnityEngine;

public class DiamonFinger : MonoBehaviour 
{
    public delegate void ED_diamond(DiamonFinger item, UnityEngine.EventSystems.PointerEventData data);
    public event ED_diamond ED_Diamond;

    public DragObject click;
    protected Vector3 fingerPos;
    public GameObject diamond;

    /// <summary>
    /// Stays -1 until the factory assigns an index.
    /// </summary>
    public int fingerIndex = -1;

    public static DiamonFinger CreatDiamonFinger(GameObject uiRoot, Vector3 diamondPos,int index,GameObject diamond)
    {
        GameObject fingerIndexer = WJUtils.InstantiatePrefab("UI/P014/DiamondFinger", uiRoot);
        DiamonFinger diaFinger = fingerIndexer.GetComponent<DiamonFinger>();  
        // Assigned right after instantiation and before Start runs, so Start can move the click
        // target here.
        diaFinger.fingerPos = diamondPos;
        diaFinger.fingerIndex = index;
        diaFinger.diamond = diamond;
        return diaFinger;
    }

    void Start()
	{
        click = gameObject.GetComponentInChildren<DragObject>();
        click.transform.position = fingerPos;        
        click.OnClickData += OnClickFinegr;
    }


    private bool OnClickFinegr(DragObject sender, UnityEngine.EventSystems.PointerEventData data)
    {
        if(ED_Diamond != null)
        {
            ED_Diamond(this, data);
        }           
        return false;
    }
}
