/*
 * Checks which UI elements lie under a pointer by running a UGUI raycaster. The first two methods
 * build their own PointerEventData from the first touch or the mouse and raycast it through the
 * given raycaster. One returns only whether anything was hit; the other returns the full hit list.
 * The remaining methods take the caller's event data and can pick one hit by its GameObject name.
 * The last overload finds the raycaster itself on an ancestor named "UI Root", using GPFUtils.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using UnityEngine.UI;

public class CheckUGUI : MonoBehaviour
{
    /// <summary>
    /// 是否有GUI
    /// </summary>
    public static bool CheckGuiRaycastObjects(EventSystem eventSystem, BaseRaycaster graphicRayCaster)
    {
        PointerEventData eventData = new PointerEventData(eventSystem);
        // With no touch the mouse position is used, so on desktop the raycast follows the mouse.
        if (Input.touchCount > 0)
        {
            // Only touch index 0 is read, so with several fingers down the extra fingers are
            // ignored.
            eventData.pressPosition = Input.GetTouch(0).position;
            eventData.position = Input.GetTouch(0).position;
        }
        else
        {
            eventData.pressPosition = Input.mousePosition;
            eventData.position = Input.mousePosition;
        }

        List<RaycastResult> results = new List<RaycastResult>();
        graphicRayCaster.Raycast(eventData, results);

        // A fresh list is filled on each call, so the count reflects only this raycast.
        return results.Count > 0;
    }

    /// <summary>
    /// Builds the pointer the same way as CheckGuiRaycastObjects, but hands back every hit so the
    /// caller can inspect them.
    /// </summary>
    public static List<RaycastResult> CheckBaseRaycaster(EventSystem eventSystem, BaseRaycaster graphicRayCaster)
    {
        PointerEventData eventData = new PointerEventData(eventSystem);
        if (Input.touchCount > 0)
        {
            eventData.pressPosition = Input.GetTouch(0).position;
            eventData.position = Input.GetTouch(0).position;
        }
        else
        {
            eventData.pressPosition = Input.mousePosition;
            eventData.position = Input.mousePosition;
        }

        List<RaycastResult> results = new List<RaycastResult>();
        graphicRayCaster.Raycast(eventData, results);
        return results;
    }

    public static List<RaycastResult> GetListRaycastResult(PointerEventData data, BaseRaycaster raycaster)
    {
        List<RaycastResult> RaycastResults = new List<RaycastResult>();
        raycaster.Raycast(data, RaycastResults);
        return RaycastResults;
    }
    public static GameObject OnePointColliderObject(PointerEventData data, BaseRaycaster raycaster, string name)
    {
        List<RaycastResult> rayResults = new List<RaycastResult>();
        rayResults = GetListRaycastResult(data, raycaster);
        if (rayResults.Count > 0)
        {
            // A null or empty name means "take whatever was hit first", in the order the raycaster
            // produced.
            if (string.IsNullOrEmpty(name))
            {
                return rayResults[0].gameObject;
            }
            // Names are compared exactly, and the first matching hit wins; if there are hits but
            // none has this name, the method returns null.
            foreach (RaycastResult temp in rayResults)
            {
                if (temp.gameObject.name == name)
                {
                    return temp.gameObject;
                }
            }
            return null;
        }
        else
        {
            return null;
        }
    }
    public static GameObject OnePointColliderObject(PointerEventData data, GameObject target, string name)
    {
        // The target needs an ancestor named "UI Root" that carries a GraphicRaycaster; the search
        // starts at the target's parent, not at the target itself.
        return OnePointColliderObject(data, GPFUtils.FindGameObjectByNameInAllParent(target, "UI Root").GetComponent<GraphicRaycaster>(), name);
    }
}
