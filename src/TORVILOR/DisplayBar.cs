/*
 * Manages a bar of slot objects into which item nodes are clicked or dragged, keeping the nodes
 * packed from slot 0 and animating them with DOTween. Slots are cloned once in Start, and markList
 * is rebuilt every frame from currentItemNum, so only slots 0 to currentItemNum take part. Each
 * BarItem keeps its node and type across those rebuilds. Nodes enter through ChangeItemClick
 * (appended) or ChangeItem (dropped on a slot). AddEvent hooks DragObject callbacks so a node can
 * be pulled out, can preview a gap through IsCollided, and is then reinserted or deleted.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

namespace TORVILOR
{
	public class DisplayBar : MonoBehaviour
	{
		[Tooltip("Total number minus one")]
		public int currentItemNum = 4;
		public int defaultDepth = 2;
		/// <summary>
		/// Timer length passed to the next PlaySliderAnimation. It is loaded from a slot's value
		/// when that slot's node is picked up, and set to zero when the timer ends or the node is
		/// deleted.
		/// </summary>
		public float currentSliderDuration;
		public float itemScaleTo = 1f;
		public float itemRunTime = 0.5f;
		public float itemScaleTime = 0.2f;
		/// <summary>
		/// Horizontal spacing between slots, used both for the cloned slot markers and for
		/// GetPosByIndex.
		/// </summary>
		public float INTERVAL = 113;
		/// <summary>
		/// Local position of slot 0's node; slot i sits at ORIGIN.x + i * INTERVAL.
		/// </summary>
		public Vector2 ORIGIN = new Vector2(-398, -60);
		public bool runSliderEffect;
		public GameObject close;

		/// <summary>
		/// Holds slots 0 to currentItemNum in index order, and is cleared and refilled every frame.
		/// </summary>
		private List<BarItem> markList = new List<BarItem>();

		[Header("ScrollLyer 显示的位置")]
		public DoTweenParam mBarInAni;
		[Header("ScrollLayer 隐藏的位置")]
		public DoTweenParam mBarOutAni;

		private int lastItemNum = 3;

		/// <summary>
		/// Type of the node being dragged. It is saved at touch start because the node's slot data
		/// is cleared once the node leaves its slot.
		/// </summary>
		private int tempType = -1;
		/// <summary>
		/// Slot the pointer last hovered during a drag; IsCollided compares against it to decide
		/// when to shift items.
		/// </summary>
		private BarItem currentMark;
		/// <summary>
		/// Slot returned by IsCollided on the last move. OnTouchEnd_ drops the node there, or
		/// deletes the node when this is null.
		/// </summary>
		private BarItem collidedMark;

		private CollitionState state;

		private static TweenCallback ss;

		private bool enable = true;
		public delegate void ChangedCallback(int index, bool reset);
		/// <summary>
		/// Raised with the dropped type and true after a dragged node lands in a slot.
		/// </summary>
		public event ChangedCallback changeCallBack;

		public List<BarItem> MarkList
		{
			get
			{
				return markList;
			}
		}

		/// <summary>
		/// Setting this toggles raycastTarget on every Image under each occupied slot's node, so
		/// false stops those nodes taking pointer input. IsCollided also reads it to skip the hover
		/// preview.
		/// </summary>
		public bool Enabled
		{
			set
			{
				enable = value;
				foreach (BarItem item in markList)
				{
					if (item.node)
					{
						var comps = item.node.GetComponentsInChildren<UnityEngine.UI.Image>();
						foreach (var comp in comps)
						{
							comp.raycastTarget = enable;
						}
					}
				}
			}

			get
			{
				return enable;
			}
		}

		// Use this for initialization
		void Start()
		{
			InitMark();
			InitMarkList();
		}

		// Update is called once per frame
		void Update()
		{
			// Rebuilding every frame lets a changed currentItemNum resize the bar. Slot occupancy
			// survives because it is stored on the BarItem components themselves.
			markList.Clear();
			InitMarkList();
		}

		// Init Marks which will place toy 
		protected void InitMark()
		{
			// Ten slot markers are cloned from the template child named Item, and the template is
			// then destroyed. So this must run once, before InitMarkList looks the clones up by
			// name.
			GameObject baseMarkObj = WJUtils.FindGameObjectByName(gameObject, "Item");
			for (int i = 0; i < 10; i++)
			{
				GameObject markClone = (GameObject)Instantiate(baseMarkObj, transform);
				markClone.name = "Item" + (i + 1);
				markClone.transform.localPosition = new Vector3(-336.8f + (i * INTERVAL), -14, 0);
				WJUtils.FindGameObjectByNameInAllChildren(markClone, "forground").name = "Item" + (i + 1);
				P003LockObject lockObj = markClone.GetComponentInChildren<P003LockObject>();
				// The first four slots get no lock. The others lose theirs once the lock's
				// get-free key is unlocked or an in-app purchase exists.
				if (i < 4)
				{
					Destroy(lockObj.gameObject);
				}
				if (WJUtils.IsGetFreeUnlocked(lockObj.GetFreeKey) || Common.IsInAppPurchased())
				{
					Destroy(lockObj.gameObject);
				}
			}
			Destroy(baseMarkObj);
		}

		// Init MarkList every time
		private void InitMarkList()
		{
			lastItemNum = currentItemNum;
			// Looks up Item1 to Item(currentItemNum + 1) by name and assigns index i, so each
			// index matches its slot order.
			for (int i = 0; i <= currentItemNum; i++)
			{
				string itemName = "Item" + (i + 1);
				BarItem barItem = WJUtils.FindComponent<BarItem>(gameObject, itemName);
				barItem.index = i;
				barItem.markName = itemName;
				markList.Add(barItem);
			}
		}

		public Vector2 GetPosByIndex(int index)
		{
			// Example with the defaults: index 2 gives (-398 + 2 * 113, -60) = (-172, -60).
			Vector2 pos = new Vector2(ORIGIN.x + INTERVAL * index, ORIGIN.y);
			return pos;
		}

		private void RunMove(BarItem mark, GameObject node, int index, TweenCallback func = null)
		{
			// The node comes from the mark when one is given, otherwise from the node argument. A
			// slot with no node is skipped, so callers may pass empty slots.
			GameObject nodeObj = mark == null ? node : mark.node;
			if (nodeObj)
			{
				DOTween.Kill(nodeObj.gameObject);

				nodeObj.transform.DOLocalMove(GetPosByIndex(index), itemRunTime).OnComplete(func);
			}

		}

		/// <summary>
		/// Opens a gap at index during hover by sliding every occupied slot at or after it one
		/// position right; the slot data itself does not change.
		/// </summary>
		private void RunOvalCompareIndex(int index)
		{
			foreach (BarItem item in markList)
			{
				if (item.index >= index && item.node)
				{
					RunMove(item, null, item.index + 1);
				}
			}
		}

		/// <summary>
		/// Tweens occupied nodes back to their own slot positions, closing any preview gap. When an
		/// index is given, only slots below it move, so the gap at index stays open.
		/// </summary>
		private void RunBack(int index = -1)
		{
			foreach (BarItem item in markList)
			{
				if (index != -1)
				{
					if (item.index < index && item.node)
					{
						RunMove(item, null, item.index);
					}
				}
				else
				{
					RunMove(item, null, item.index);
				}
			}
		}

		/// <summary>
		/// Puts node into slot index. It is animated when run is true (a drag drop) and snapped
		/// with a pop when false (a click add). Both paths start the slot's timer only after the
		/// node arrives, and by then the slot data below is already set.
		/// </summary>
		private void RunAdjust(GameObject node, int index, bool run, int type, ED_Void callBack = null)
		{
			if (run)
			{
				RunMove(null, node, index, () =>
				{
					AddEffect(node);
					AddEvent(node, false);
					PlaySliderAnimation(GetMarkByIndex(index));
					if (callBack != null)
						callBack();

				});
			}
			else
			{
				node.transform.localPosition = GetPosByIndex(index);
				AddEvent(node, true, () =>
				{
					PlaySliderAnimation(GetMarkByIndex(index));
				});
			}
			// The node is recorded right away so that GetMarkByIndex(index) in the callbacks finds
			// it.
			BarItem mark = GetMarkByIndex(index);
			mark.node = node;
			mark.type = type;
			// Each node gets its own copy of the close prefab at (30, 38), and clicking it removes
			// that node.
			GameObject closeNode = WJUtils.AddChild(node, Instantiate<GameObject>(close));
			Vector2 pos = new Vector2(30, 38);
			closeNode.GetComponent<RectTransform>().anchoredPosition = pos;
			EventTriggerListener.Get(closeNode).onClick += ClickClose;
			// After a drop, the neighbours shifted by the hover preview are pulled back into
			// place.
			if (run)
				RunBack(); // move to right place
		}

		protected void ClickClose(GameObject go, PointerEventData data)
		{
			StopSliderAnimation();
			// go is the close button, so its parent is the slot's node. Rearrange must run before
			// the node is destroyed because GetMarkByNode matches on it; RunBack then slides the
			// later nodes into the freed slots.
			Rearrange(GetMarkByNode(go.transform.parent.gameObject).index);
			RunBack();

			Destroy(go.transform.parent.gameObject);
			Common.PlaySoundEffect("general:007");
			(MonoSingleton<GameUtils>.Instance).invokEvent("hideNextButton");
		}

		private void AddEffect(GameObject go)
		{
		}

		/// <summary>
		/// Adds the event.
		/// </summary>
		/// <param name="node">Node.</param>
		/// <param name="scale">If set to <c>true</c> scale.</param>
		private void AddEvent(GameObject node, bool scale, TweenCallback call = null)
		{
			// Any earlier DragObject is removed and a new one added, so the three handlers are
			// subscribed once on the live component.
			DragObject dragObj = null;
			if (dragObj = node.GetComponent<DragObject>())
			{
				Destroy(dragObj);
			}
			if (node.GetComponent<UnityEngine.UI.Image>() && !node.GetComponent<UnityEngine.UI.Image>().raycastTarget)
			{
				node.GetComponent<UnityEngine.UI.Image>().raycastTarget = true;
			}
			dragObj = node.AddComponent<DragObject>();
			dragObj.OnTouchBeginData += OnTouchBegin_;
			dragObj.OnMovingData += OnMoving_;
			dragObj.OnTouchEndData += OnTouchEnd_;
			dragObj.haveGoBack = false;
			// A clicked node cannot be dragged until the pop below finishes.
			if (scale)
			{
				dragObj.CanDragMove = false;
			}
			// The pop scales to 1.2 times itemScaleTo and back, for example 1 to 1.2 to 1 over 0.2
			// s each with the defaults. The particle, the drag unlock and the callback all wait
			// for it to end.
			node.transform.DOScale(itemScaleTo * 1.2f, itemScaleTime).OnComplete(() =>
			{
				node.transform.DOScale(itemScaleTo, itemScaleTime).OnComplete(() =>
				{
					Common.ShowParticles("Particles/general/gfx01_chooseicon", node, 1f, false).transform.localPosition = Vector3.zero;
					dragObj.CanDragMove = true;
					if (call != null)
						call();
				});
			});

		}

		public void RemoveEvent(GameObject node)
		{
			DragObject dragObj = null;
			if (dragObj = node.GetComponent<DragObject>())
			{
				dragObj.OnTouchBeginData -= OnTouchBegin_;
				dragObj.OnMovingData -= OnMoving_;
				dragObj.OnTouchEndData -= OnTouchEnd_;
				dragObj.haveGoBack = false;
			}
		}

		/// <summary>
		/// Makes room at slot index by copying node and type one slot right, from the first empty
		/// slot down to index + 1. Example: with slots 0 to 2 full and index 1, the first empty
		/// slot is 3, so slot 2 moves to 3 and slot 1 moves to 2. A negative index changes nothing.
		/// </summary>
		private void ChangeMarkNode(int index)
		{

			currentMark = null;
			if (index >= 0)
			{
				for (int i = GetNullIndex(currentItemNum); i > index; i--)
				{
					BarItem mark = GetMarkByIndex(i);
					BarItem preMark = GetMarkByIndex(i - 1);

					mark.node = preMark.node;
					mark.type = preMark.type;
				}
			}
		}

		/// <summary>
		/// Find the nearest not null index
		/// </summary>
		/// <returns>The null index.</returns>
		/// <param name="index">Index.</param>
		public int GetNullIndex(int index)
		{
			// no item 
			// item occurred
			if (index == 0)
				return index;
			// If slot index + 1 holds a node, index itself is returned, which is the slot just
			// vacated by ChangeMarkNode. Otherwise it walks down past empty slots and returns one
			// above the highest occupied slot. Examples: with slots 0 and 1 full, index 4 gives 2;
			// with all slots empty it gives 0; with all five full and currentItemNum 4 it gives 5.
			if (index > 0)
			{
				if (GetNodeByIndex(index + 1))
					return index;

				while (!GetNodeByIndex(index) && index != -1)
				{
					index--;
				}
				return index + 1;
			}
			return 0;
		}

		// Get node by index
		private GameObject GetNodeByIndex(int index)
		{
			// These are linear lookups; an index outside 0 to currentItemNum gives null.
			foreach (BarItem item in markList)
			{
				if (item.index == index)
				{
					return item.node;
				}
			}
			return null;
		}

		// Mark by index
		private BarItem GetMarkByIndex(int index)
		{
			foreach (BarItem item in markList)
			{
				if (item.index == index)
				{
					return item;
				}
			}
			return null;
		}

		private BarItem GetMarkByNode(GameObject node)
		{
			foreach (BarItem item in markList)
			{
				if (item.node == node)
				{
					return item;
				}
			}
			return null;
		}

		private BarItem GetMarkByName(string name)
		{
			foreach (BarItem item in markList)
			{
				if (item.name == name)
				{
					return item;
				}
			}
			return null;
		}

		/// <summary>
		/// Removes the node at slot index and closes the gap: each consecutive occupied slot after
		/// it copies down one, and the last slot copied is cleared. Example: with slots 0 to 3 full
		/// and index 1, slot 2 goes to 1, slot 3 goes to 2, and slot 3 is emptied. Only data
		/// changes here; RunBack moves the nodes.
		/// </summary>
		private void Rearrange(int index)
		{
			BarItem thisMark = GetMarkByIndex(index);
			thisMark.node = null;
			int i = index + 1;
			while (GetNodeByIndex(i))
			{
				BarItem mark = GetMarkByIndex(i);
				BarItem preMark = GetMarkByIndex(i - 1);
				preMark.node = mark.node;
				preMark.type = mark.type;
				i++;
			}

			BarItem lastMark = GetMarkByIndex(i - 1);
			lastMark.node = null;
		}

		/// <summary>
		/// Returns the dropped node to its normal scale and zero rotation after dragging.
		/// </summary>
		private void Complete(DragObject obj)
		{
			obj.transform.DOScale(itemScaleTo, itemScaleTime);
			obj.transform.DORotateQuaternion(Quaternion.Euler(Vector3.zero), itemScaleTime);
		}

		private void RunToTouchPos(DragObject obj)
		{
		}

		/// <summary>
		/// When Collition Happen
		/// </summary>
		/// <param name="mark">Mark.</param>
		private void PlaySliderAnimation(BarItem mark)
		{
			// With runSliderEffect, the slot's RadioSlider (its userData) runs a
			// currentSliderDuration timer over the node and stores the duration in mark.value, so
			// picking the node up later restores it. A zero duration only logs a warning.
			if (runSliderEffect)
			{
				StopSliderAnimation();
				RadioSlider slider = mark.userData;
				if (!GameUtils.floatEquals(currentSliderDuration, 0))
				{
					slider.transform.position = mark.node.transform.position;
					slider.duration = currentSliderDuration;
					mark.value = currentSliderDuration;
					slider.DoAnimation();
					slider.endCall += () =>
					{
						currentSliderDuration = 0f;
						UnityEngine.UI.Image img = null;
						// An a is appended to the sprite name once the timer ends, and the
						// EndsWith check keeps it from being added twice.
						if (mark.node && (img = mark.node.GetComponent<UnityEngine.UI.Image>()) && !img.sprite.name.EndsWith("a"))
						{
							img.sprite.name += "a";
						}
					};
				}
				else
				{
					Debug.LogWarning("time is zero");
				}
			}
			else
			{

				// Without the slider effect, the same sprite-name change happens when a WJAction
				// of currentSliderDuration ends.
				WJAction run = WJAction.runAction(gameObject, null, currentSliderDuration);
				run.overCall += () =>
				{
					UnityEngine.UI.Image img = null;
					if (mark.node && (img = mark.node.GetComponent<UnityEngine.UI.Image>()) && !img.sprite.name.EndsWith("a"))
					{
						img.sprite.name += "a";
					}
				};
			}
		}

		/// <summary>
		/// Gets the current item number.
		/// </summary>
		/// <returns>The current item number.</returns>
		public int GetCurrentItemNum()
		{
			int count = 0;
			foreach (BarItem item in markList)
			{
				if (item.node != null)
				{
					count++;
				}
			}
			return count;
		}

		/// <summary>
		/// The bar is full when every slot from 0 to currentItemNum holds a node, for example five
		/// nodes when currentItemNum is 4.
		/// </summary>
		public bool IsFull()
		{
			int count = GetCurrentItemNum();
			if (count == currentItemNum + 1)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// This and the pause below act only on sliders over occupied slots, and only when
		/// runSliderEffect is set.
		/// </summary>
		public void StopSliderAnimation()
		{
			if (runSliderEffect)
			{
				foreach (BarItem item in markList)
				{
					RadioSlider slider = (RadioSlider)item.userData;
					if (slider)
					{
						if (item.node != null)
						{
							slider.StopAnimation();
						}
					}
				}
			}
		}

		public void PauseSliderAnimation(bool isPause)
		{
			if (runSliderEffect)
			{
				foreach (BarItem item in markList)
				{
					RadioSlider slider = (RadioSlider)item.userData;
					if (slider)
					{
						if (item.node != null)
						{
							slider.Pause(isPause);
						}
					}
				}
			}
		}
		/// <summary>
		/// Helper method
		/// If collision is happening, returns the collided object.
		/// </summary>
		/// <param name="data">Pointer data.</param>
		public BarItem IsCollided(PointerEventData data)
		{
			// A full bar has no slot to drop into, so there is no hover preview and no collision.
			if (IsFull())
			{
				return null;
			}
			foreach (BarItem item in markList)
			{
				GameObject mObj = CheckUGUI.OnePointColliderObject(data, gameObject, item.markName);
				if (mObj != null)
				{
					StopSliderAnimation();

					// When disabled, the drop target is always the first empty slot and no items
					// are shifted.
					if (Enabled == false)
						return GetMarkByIndex(GetNullIndex(currentItemNum));

					BarItem ret = item;
					if (ret)
					{
						// state is the value left by the previous call. The gap opens when the
						// pointer enters from no slot, or one call after switching slots, because
						// the switch itself only sets MARKNOTSAME.
						if (state == CollitionState.NOMARK || state == CollitionState.MARKNOTSAME)
						{
							RunOvalCompareIndex(ret.index);
							state = CollitionState.WITHMARK;
						}
						if (currentMark && currentMark != ret)
						{
							state = CollitionState.MARKNOTSAME;
							// Moving right past the old hover slot slides that slot's node back
							// from its shifted position.
							if (ret.index > currentMark.index)
							{
								RunMove(currentMark, null, currentMark.index);
							}
						}
						currentMark = ret;
						return ret;
					}
					
				}

			}

			// The pointer is over no slot. This check runs once after the loop, so the
			// hover state resets if the pointer leaves the slots.
			if (currentMark && state != CollitionState.NOMARK)
			{
				state = CollitionState.NOMARK;
				SetNullMark();
				RunBack();
			}
			return null;
		}

		/// <summary>
		/// ChangeMarkNode frees mark.index, then GetNullIndex returns mark.index if later nodes
		/// were shifted, or packs the node down otherwise. Example: with slots 0 and 1 full and a
		/// drop on slot 3, nothing shifts and the node goes to slot 2.
		/// </summary>
		public void ChangeItem(GameObject node, BarItem mark, int type, ED_Void call = null)
		{
			ChangeMarkNode(mark.index);

			node.transform.SetParent(gameObject.transform);
			node.transform.localScale = Vector3.one;

			int nullIndex = GetNullIndex(mark.index);
			RunAdjust(node, nullIndex, true, type, call);
		}

		/// <summary>
		/// Click path: the node is appended at the first empty slot and snapped there without a
		/// move tween.
		/// </summary>
		public void ChangeItemClick(GameObject node, int type)
		{
			node.transform.parent = transform;
			node.transform.localPosition = Vector3.zero;
			node.transform.localRotation = Quaternion.identity;
			node.transform.localScale = Vector3.one; // because not use Set Parent 

			int nullIndex = GetNullIndex(currentItemNum);
			node.name += nullIndex; // for test
			RunAdjust(node, nullIndex, false, type);
		}

		public void SetNullMark()
		{
			currentMark = null;
		}

		/// <summary>
		/// Returns the types of the occupied slots in slot order.
		/// </summary>
		public List<int> GetOrder()
		{
			List<int> ret = new List<int>();
			foreach (BarItem mark in markList)
			{
				if (mark.node)
				{
					ret.Add(mark.type);
				}
			}
			return ret;
		}

		/// <summary>
		/// Starts a drag: scrolling is disabled, the node stops catching raycasts until
		/// OnTouchEnd_'s delayed action, and its timer length and type are saved. Tag 100 marks a
		/// node that has not yet left its own slot.
		/// </summary>
		private bool OnTouchBegin_(DragObject obj, PointerEventData data)
		{

			Debug.Log("Touch Icon(Clone)");

			(MonoSingleton<GameUtils>.Instance).invokEvent("disableScroll");
			Common.PlaySoundEffect(SoundEffectNames.TOY);
			obj.gameObject.GetComponent<UnityEngine.UI.Image>().raycastTarget = false;
			// get the mark of currentNode
			BarItem mark = GetMarkByNode(obj.gameObject);
			currentSliderDuration = mark.value;
			tempType = mark.type;

			obj.Tag = 100;
			collidedMark = null;
			state = CollitionState.NOMARK;

			StopSliderAnimation();

			// The start position is processed at once as a move.
			OnMoving_(obj, data);
			return false;
		}

		private bool OnMoving_(DragObject obj, PointerEventData eventData)
		{

			Debug.Log("Moving Icon(Clone)");
			RunToTouchPos(obj);
			BarItem mark = GetMarkByNode(obj.gameObject);
			// This runs when the pointer first leaves the node's own slot. Rearrange drops the
			// node from the slot data, so GetMarkByNode finds nothing on later moves. Nodes below
			// a hovered slot then return home, or all nodes do when no slot is hovered.
			if (mark && CheckUGUI.OnePointColliderObject(eventData, gameObject, mark.markName) == null)
			{
				Rearrange(mark.index);
				bool others = false;
				foreach (BarItem item in markList)
				{
					GameObject mObj = CheckUGUI.OnePointColliderObject(eventData, gameObject, item.markName);
					if (mObj != null)
					{
						BarItem ret = mObj.gameObject.GetComponent<BarItem>();
						if (ret)
						{
							others = true;
							RunBack(ret.index);
						}
					}
				}
				if (!others)
					RunBack();
				// The type replaces the 100 marker, which turns on the collision check below and
				// the drop-or-delete branch in OnTouchEnd_.
				obj.Tag = mark.type;
			}

			if (obj.Tag != 100)
				collidedMark = IsCollided(eventData);
			return false;
		}

		private bool OnTouchEnd_(DragObject obj, PointerEventData data)
		{

			Debug.Log("End Icon(Clone)");

			// Raycasts and scrolling come back after itemRunTime, which matches the move tween
			// length.
			Schedule.scheduleOnce(gameObject, (a) =>
			{
				if (obj)
				{
					UnityEngine.UI.Image img = obj.GetComponent<UnityEngine.UI.Image>();
					if (img)
						img.raycastTarget = true;
				}
				(MonoSingleton<GameUtils>.Instance).invokEvent("enableScroll");
			}, itemRunTime);
			// get the current item position and node
			SetNullMark();

			// A node that left its slot is dropped on the last collided slot, or deleted if the
			// pointer was over none; its slot data was already cleared in OnMoving_. A node that
			// never left simply slides back home.
			if (obj.Tag != 100)
			{
				if (collidedMark)
				{
					ChangeItem(obj.gameObject, collidedMark, tempType);
					Complete(obj);
					if (changeCallBack != null)
						changeCallBack(tempType, true);
					Common.PlaySoundEffect(SoundEffectNames.MK_SET_UP);
				}
				else
				{
					DeleteItem(obj.gameObject);
				}
			}
			else
			{
				BarItem mark = GetMarkByNode(obj.gameObject);
				if (mark)
				{
					RunMove(mark, null, mark.index);
					Complete(obj);
				}
			}
			return true;
		}

		/// <summary>
		/// Only the object and the timer state are cleared here; callers must clear the slot data
		/// first, as OnMoving_ does through Rearrange.
		/// </summary>
		public void DeleteItem(GameObject obj)
		{
			DOTween.Kill(obj);
			Destroy(obj);
			currentSliderDuration = 0;
			StopSliderAnimation();
			Common.PlaySoundEffect("general:007");
			(MonoSingleton<GameUtils>.Instance).invokEvent("hideNextButton");
		}

		/// <summary>
		/// 0.3f
		/// </summary>
		/// <param name="callBack">Call back.</param>
		public void Show(ED_Void callBack = null, float delay = 0.3f)
		{
			DoTweenAnimation.DoMove(transform, mBarInAni, ()=> {

			}, ()=> {
				if (callBack != null)
					callBack();
			});
		}
	

		public void Hide(ED_Void callBack = null, float delay = 0.3f)
		{
			DoTweenAnimation.DoMove(transform, mBarOutAni, null, ()=> {
				if (callBack != null)
					callBack();
			});
		}

		/// <summary>
		/// Hover state during a drag: NOMARK means over no slot, WITHMARK means a gap is open at
		/// currentMark, and MARKNOTSAME means the pointer has just moved to another slot.
		/// </summary>
		public enum CollitionState
		{
			NOMARK = 0,
			WITHMARK = 1,
			MARKNOTSAME = 2
		}
	}

	/// <summary>
	/// Radial timer: a Filled Image whose fillAmount runs over duration seconds, driven by a
	/// WJAction, with an optional ThumbFollow marker moving along its edge.
	/// </summary>
	public class RadioSlider : MonoBehaviour
	{

		[Header("reference")]
		public UnityEngine.UI.Image forground;
		public ThumbFollow thumb;
		public float duration = 1;
		public bool invert;
		/// <summary>
		/// When true the fill runs from 1 down to 0, otherwise from 0 up to 1; ResetValue sets it
		/// to false.
		/// </summary>
		public bool fullState = true;
		public bool autoHide = true;
		public bool useThumb = true;

		public event ED_Void endCall;

		bool doAni;

		// Use this for initialization
		void Start()
		{
			if (thumb)
				thumb.gameObject.SetActive(false);

			if (useThumb)
			{

			}

			ResetValue(true);
		}

		/// <summary>
		/// Forces the foreground to a Filled image emptied to 0. Running actions are stopped on
		/// every call except the first one from Start.
		/// </summary>
		void ResetValue(bool start)
		{
			doAni = false;

			if (forground.type != UnityEngine.UI.Image.Type.Filled)
			{
				forground.type = UnityEngine.UI.Image.Type.Filled;
			}
			forground.fillAmount = 0;

			fullState = false;

			if (!start)
			{
				WJAction.stopAllAction(gameObject);
			}
			if (useThumb)
				thumb.ResetPosition();

		}

		public void DoAnimation()
		{
			// A timer that is already running is left alone.
			if (doAni)
			{
				Debug.LogWarning("In Animation");
				return;
			}
			forground.gameObject.SetActive(true);
			if (useThumb)
				thumb.gameObject.SetActive(true);

			doAni = true;
			forground.fillAmount = fullState ? 1 : 0;

			WJAction action = this.gameObject.AddComponent<WJAction>();
			action.Run = true;
			action.duration = duration;
			// time is used directly as the fill amount, so it should run from 0 to 1. With
			// fullState it is inverted; for example, time 0.25 gives a fill of 0.75.
			action.step += (time) =>
			{
				float value = fullState ? 1 - time : time;
				forground.fillAmount = value;
				if (thumb && useThumb)
				{
					thumb.ChangeValueRadio(value, invert);
				}
			};
			// When the timer ends, the foreground hides if autoHide is set, the thumb particle
			// fades out, and endCall listeners run.
			action.overCall += () =>
			{
				doAni = false;
				if (autoHide)
				{
					forground.gameObject.SetActive(false);
					if (thumb && useThumb)
						thumb.SetParticleState(false);

				}
				if (endCall != null)
					endCall();
			};
		}

		public void Pause(bool isPause)
		{
			if (doAni)
			{
				// Pauses the first WJAction on this object.
				WJAction action = this.gameObject.GetComponent<WJAction>();
				action.pause = isPause;
			}
		}

		public void StopAnimation()
		{
			ResetValue(false);
			if (thumb && useThumb)
				thumb.gameObject.SetActive(false);
		}
	}
}
