/*
 * Serves as the base for scrollable item panels. It forwards Unity's Awake, Start and OnDestroy to
 * virtual Super* methods, holds a flag and a dictionary of items keyed by string for subclasses,
 * and provides CenterOnItem. CenterOnItem measures the target and the viewport in the scroll
 * rect's local space and tweens the normalized scroll position toward the target.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using TORVILOR;

namespace TORVILOR
{
public class ScrollBase : MonoBehaviour
{
	//滚动列表类型
	[Header("滚动栏类型")]
	public ScrollContainerType mScrollContainerType;
	/// <summary>
	/// Set per instance in the inspector; subclasses can use it to tell which panel they serve.
	/// </summary>
	public enum ScrollContainerType : int
	{ 
		DressUp=0,
		MakeUp=1,
		NailShop=2,
		MDressUp=3,
		MakeCrown=4,
		HairCut=5,
		TakePhoto=6,
		PhotoShop=7,
		Dance=8,
		ManPantDress=9

	}

	bool mCanTouchItem = true;
	public bool CanTouchItem { get { return mCanTouchItem; } set { mCanTouchItem = value; } }
	public Dictionary<string, UIMiniScrollItem> mCurItemByTypeDic = new Dictionary<string, UIMiniScrollItem>();

	#region ==== Function ====

	/// <summary>
	/// 父类的Awake方法
	/// </summary>
	private void Awake()
	{
		SuperAwake();
	}
	private void Start()
	{
		SuperStart();
	}
	/// <summary>
	/// 父类的OnDestroy方法
	/// </summary>
	private void OnDestroy()
	{
		SuperDestroy();
	}
	/// <summary>
	/// 子类重写方法
	/// </summary>
	protected virtual void SuperAwake()
	{

	}
    protected virtual void SuperStart()
    {

    }
    /// <summary>
    /// 子类重写方法
    /// </summary>
    protected virtual void SuperDestroy()
	{

	}

	public virtual void RefreshCurScrollList()
	{
		
	}

	public virtual void DelayEnableTouchItem()
	{

	}


	//将 Item 滚动到界面最顶部
	public void CenterOnItem(ScrollRect _scrollRect, RectTransform target)
	{
		ScrollRect scrollRect = _scrollRect;

		RectTransform viewport = WJUtils.FindComponent<RectTransform>(scrollRect.gameObject, "Viewport");
		RectTransform content = WJUtils.FindComponent<RectTransform>(scrollRect.gameObject, "Content");


		// Both points are the centers of the rects, expressed in the scroll rect's local space, so
		// their difference is the distance the content must move.
		Vector3 itemWorldPoint = GetWorldPointInWidget(scrollRect.GetComponent<RectTransform>(), GetWidgetWorldPoint(target));
		Debug.Log("Item Anchor Pos In Scroll: " + itemWorldPoint);

		Vector3 viewportWorldPoint = GetWorldPointInWidget(scrollRect.GetComponent<RectTransform>(), GetWidgetWorldPoint(viewport));
		Debug.Log("Target Anchor Pos In Scroll: " + viewportWorldPoint);

		Vector3 sub = viewportWorldPoint - itemWorldPoint;
		sub.z = 0;

		// Dividing by the scrollable extent turns the distance into normalized units, e.g. content
		// 1000 high in a viewport 400 high leaves 600, so a 150 offset is 0.25.
		Vector2 targetUINormalizedPosition = new Vector2(sub.x/(content.rect.width - viewport.rect.width), sub.y/(content.rect.height- viewport.rect.height));
		targetUINormalizedPosition = scrollRect.normalizedPosition - targetUINormalizedPosition;

		targetUINormalizedPosition.x = Mathf.Clamp01(targetUINormalizedPosition.x);
		targetUINormalizedPosition.y = Mathf.Clamp01(targetUINormalizedPosition.y);

		// Any earlier scroll tween on the same id is killed, so rapid calls do not fight, and the
		// clamped result keeps the scroll within its 0–1 range.
		DOTween.Kill(scrollRect.transform, false);
		DOTween.To(() => scrollRect.normalizedPosition, x => scrollRect.normalizedPosition = x, targetUINormalizedPosition, 0.3f).SetId(scrollRect.transform);
	}

	private Vector3 GetWidgetWorldPoint(RectTransform target)
	{
		//pivot position + item size has to be included
		var pivotOffset = new Vector3(
			(0.5f - target.pivot.x) * target.rect.size.x,
			(0.5f - target.pivot.y) * target.rect.size.y,
			0f);
		var localPosition = target.localPosition + pivotOffset;
		return target.parent.TransformPoint(localPosition);
	}

	private Vector3 GetWorldPointInWidget(RectTransform target, Vector3 worldPoint)
	{
		return target.InverseTransformPoint(worldPoint);
	}
	#endregion
}
}
