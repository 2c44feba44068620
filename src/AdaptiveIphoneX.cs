/*
 * When PBase.IsIphoneXSeries() is true, shifts this RectTransform once in Awake: 50 units right if
 * isLeft, otherwise 50 left.
 */
using UnityEngine;

public class AdaptiveIphoneX : MonoBehaviour {

    public bool isLeft = true;
    private void Awake()
    {
        if(true == PBase.IsIphoneXSeries())
        {
            RectTransform rt = this.GetComponent<RectTransform>();
            if (rt != null)
            {
                rt.anchoredPosition3D += new Vector3(50 * (isLeft ? 1 : -1), 0, 0);
            }
        }
    }
}
