/*
 * Runs the dance scene as a three-step flow driven by the next button. In ARRANGE, moves from
 * scrollLayer are tapped or dragged onto the bar and previewed on the role. In DANCE, the role
 * performs the bar order and taps on the effect container play particles. FIREWORK hands control
 * to the scene. Init wires the layers and bar to shared handlers and registers named events on
 * GameUtils.Instance, and state decides what taps and next-button checks do.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;
using TORVILOR;

namespace TORVILOR
{
public class SceneManual : SceneBase
{
    public DirectorManual roleController;
    public ActionScrollLayer scrollLayer;
    public EffectScrollLayer container;
    public DisplayBar bar;

    public enum DanceSceneState
    {
        ARRANGE,
        DANCE,
        FIREWORK
    }
    /// <summary>
    /// Hidden at creation. In ARRANGE, SwitchNextButton shows it only once the bar holds at least
    /// enableNextNum items: with 3, two items hide it and three show it.
    /// </summary>
    public NextButton nextButton;
    protected int enableNextNum;
    public int EnableNextNum
    {
        get { return this.enableNextNum;}
        set { this.enableNextNum = value;}
    }

    /// <summary>
    /// Filled in DanceState from bar children whose names start with Item or Icon. Both lists are
    /// empty before that, so the masking loop in autoDance does nothing during ARRANGE.
    /// </summary>
    public List<GameObject> barItemList = new List<GameObject>();
    public List<GameObject> barIconList = new List<GameObject>();

    /// <summary>
    /// Only moves forward: OnClickNext goes ARRANGE, DANCE, FIREWORK, and the DanceEnd event also
    /// sets DANCE.
    /// </summary>
    private DanceSceneState state = DanceSceneState.ARRANGE;
    protected override void Start()
    {
        // The asserts run before base.Start, so a missing inspector reference is reported before
        // base setup runs.
        GameUtils.ASSERT(this.scrollLayer != null, "scrollayer null");
        GameUtils.ASSERT(this.container != null, "Container null");
        GameUtils.ASSERT(this.bar != null, "bar null");
        GameUtils.ASSERT(roleController != null, "roleController null");
        base.Start();
    }

    public void Continue()
    {
        GameObject go = this.gameObject;
        // Half a second later, turns on the firework object of P003Scene and starts the role's
        // firework. The task is scheduled on this GameObject.
        Schedule.scheduleOnce(go, (float a) =>
        {
			pbase.GetComponent<P003Scene>().fireWork.SetActive(true);
			roleController.DoFirework();
        }, 0.5f);
    }
    protected override void Init()
    {
        base.Init();
        SideEvent();
        AddEvent();

        this.nextButton = NextButton.CreateNextButton(pbase, GameObject.Find("UI Root"), OnClickNext);
        // Stays off during ARRANGE and is turned on when the scene moves to DANCE.
        this.nextButton.playClickEffect = false;
        this.nextButton.gameObject.SetActive(false); 
    }

    private void SideEvent()
    {
        // Bar changes replay the matching move on the role. Both layers share the tap and
        // touch-begin handlers, which route by state and item type, and only scrollLayer gets drag
        // events.
        this.bar.changeCallBack += (int index, bool isPlay) => { this.roleController.Dance(index, isPlay); };
        this.scrollLayer.OnItemTouchBegin += OnTouchBeginItem;
        this.scrollLayer.OnItemClick += OnClickItem;
        this.scrollLayer.OnItemDragMoveData += OnMovingItemData;
        this.scrollLayer.OnItemMoveEnd += OnMoveend;
        this.scrollLayer.OnItemBack += Onback;
        
        this.container.OnItemClick += OnClickItem;
        this.container.OnItemTouchBegin += OnTouchBeginItem;

        this.scrollLayer.gameObject.SetActive(true);
		GameObject go = this.gameObject;
		// After 0.2 seconds the container is hidden and scrollLayer shows over 0.3 seconds. Its
		// take-back button, finger tip and list refresh come back only once that show finishes.
		Schedule.scheduleOnce(go, (float a) =>
        {
            this.container.gameObject.SetActive(false);
            this.scrollLayer.mTakeBackBtn.SetActive(false);
            this.scrollLayer.Show(
            delegate
            {
                this.scrollLayer.mTakeBackBtn.SetActive(true);
                this.scrollLayer.gameObject.GetComponentInChildren<FingerTip>().EnableTip = true;
                this.scrollLayer.RefreshCurScrollList();
            }, 0.3f);
            this.bar.Show(null, 0.3f);
        }, 0.2f);

    }

    private void AddEvent()
    {
        // Each delegate is stored under a name on the shared GameUtils instance. OnClickNext calls
        // clearEvent on it when the scene moves to FIREWORK.
        GameUtils.Instance.addEvent("enableScroll", delegate() { this.scrollLayer.enabled = true; });//激活容器
        GameUtils.Instance.addEvent("disableScroll", delegate() { this.scrollLayer.enabled = false; });//禁用容器
        GameUtils.Instance.addEvent("showNextButton", delegate() { SwitchNextButton(); });//显示下一步按钮
        GameUtils.Instance.addEvent("hideNextButton", delegate()//是否隐藏下一步
        {
            // Hides only while the bar is below the threshold, so a button with enough items stays
            // visible.
            if(this.bar.GetCurrentItemNum() < this.enableNextNum)
            {
                HideNextButton();
            }
        });
        GameUtils.Instance.addEvent("autoDance", delegate()
        {
            roleController.AutoDance();//自动添加跳舞
            if (barIconList.Count < barItemList.Count)
            {
                // Bar items from index barIconList.Count onward get their mask shown and any lock
                // disabled: no raycasts, no get-free offer, and IsDirty set so the lock refreshes.
                // Example: 5 Item children and 3 Icon children mask items 3 and 4.
                for (int i = barIconList.Count; i < barItemList.Count; i++)
                {
                    WJUtils.FindGameObjectByNameInAllChildren(barItemList[i].gameObject, "mask").SetActive(true);

                    //锁
                    P003LockObject mLockObject = WJUtils.FindComponent<P003LockObject>(barItemList[i].gameObject, "LockObject");
                    if (mLockObject)
                    {
                        mLockObject.GetComponent<Image>().raycastTarget = false;
                        mLockObject.NeedGetFree = false;
                        mLockObject.IsDirty = true;
                    }
                }
            }

            bar.Show(null, 0.3f);
            container.gameObject.SetActive(true);
            container.Show(
            delegate
            {
                this.container.gameObject.GetComponentInChildren<FingerTip>().EnableTip = true;
                this.container.RefreshCurScrollList();
            }, 0.3f);
            container.gameObject.SetActive(true);
        });
        GameUtils.Instance.addEvent("DanceEnd", delegate() { // 舞蹈结束
            // Schedules the firework, switches to the follow camera, and slides the effect
            // container and the bar away. The container is disabled once it is hidden.
            Continue();
            state = DanceSceneState.DANCE;
            this.roleController.followCamera.gameObject.SetActive(true);
            roleController.cameraManager.SetActive(false);
            this.container.mTakeBackBtn.gameObject.SetActive(false);
            this.container.Hide(
                delegate()
                {
                    this.container.enabled = false;
                    this.container.gameObject.SetActive(false);
                }, 0.3f);
            bar.StopSliderAnimation();
            bar.Hide(null, 0.3f);
        });
    }

    //舞蹈状态
    private void DanceState()
    {
        // Leaving ARRANGE: the role and camera are reset and pending camera schedules cancelled.
        // Once scrollLayer has hidden, the screen fades and the dance starts in the bar's order.
        HideNextButton();
        bar.Hide(null, 0.3f);
        roleController.Reset();
        roleController.cameraManager.Reset(true);
        Schedule.stopAllSchedule(roleController.cameraManager.originCam.gameObject);//清除所有定时任务
        this.scrollLayer.mTakeBackBtn.gameObject.SetActive(false);
        this.scrollLayer.Hide(delegate
        {
            ScreenFade.ShowScreenFade(ScreenFade.FadeMode.FadeOut, Color.black, 4f, null, 100);
            this.roleController.StartDance(bar.GetOrder());
            this.scrollLayer.enabled = false;
            this.scrollLayer.gameObject.SetActive(false);
        }, 0.3f);

        roleController.PlayCameraAni(string.Empty);
        bar.StopSliderAnimation();
        //遍历两个list
        for (int i = 0; i < bar.transform.childCount; i++)
        {
            Transform temp = bar.transform.GetChild(i).transform;
            if (temp.gameObject.name.StartsWith("Item"))
            {
                barItemList.Add(temp.gameObject);
            }
            if (temp.gameObject.name.StartsWith("Icon"))
            {
                barIconList.Add(temp.gameObject);
            }
        }
        // Locks each placed icon by turning off raycasts, removing its bar event and hiding its
        // Close child, so the order can't change during the dance.
        for (int i = 0; i < barIconList.Count; i++)
        {
            barIconList[i].GetComponent<Image>().raycastTarget = false;
            bar.RemoveEvent(barIconList[i]);
            for (int j = 0; j < barIconList[i].transform.childCount; j++)
            {
                Transform childTemp = barIconList[i].transform.GetChild(j).transform;
                if (childTemp.gameObject.name.StartsWith("Close"))
                {
                    childTemp.gameObject.SetActive(false);
                }
            }
        }
    }

    //切换按钮状态
    private void SwitchNextButton()
    {
        switch (state)
        {
            case DanceSceneState.ARRANGE:
                if (bar.GetCurrentItemNum() >= this.enableNextNum)
                {
                    ShowNextButton();
                }
                else
                {
                    HideNextButton();
                }
                break;
            case DanceSceneState.DANCE:
                // The finger hint is hidden 16 seconds after the button first appears. The timer
                // is scheduled only while the button is inactive, so repeated calls while it shows
                // do not stack timers.
                GameObject go = this.nextButton.gameObject;
                if (!go.activeSelf)
                {
                    Schedule.scheduleOnce(go, (float a) =>
                        {
                            nextButton.finger.gameObject.SetActive(false);
                        }, 16);
                }
                ShowNextButton();
                break;
            case DanceSceneState.FIREWORK:
                break;
            default:
                break;
        }
    }

    protected void OnTouchBeginItem(UIMiniScrollItem sender)
    {
        // Items typed Action belong to scrollLayer, and any other type is treated as a container
        // item.
        GameObject scroller = sender.itemData.Type == "Action" ? this.scrollLayer.gameObject : this.container.gameObject;
        scroller.gameObject.GetComponentInChildren<FingerTip>().EnableTip = false;
    }

    private void ClickLayer(ScrollLayer layer, UIMiniScrollItem sender)
    {
        layer.gameObject.GetComponentInChildren<FingerTip>().EnableTip = false;
        Common.PlaySoundEffect("general:004");
        layer.RefreshCurScrollList();

        // Flies the tapped icon into the first free bar slot and previews the move. When the bar
        // is full, nothing is placed.
        if (!this.bar.IsFull()) {
            this.nextButton.SetEnable(false);
            bar.currentSliderDuration = roleController.GetAnimationDuration(sender.index);
            // The slider runs for the length of the move's animation. The target is the bar mark
            // at GetNullIndex of the current item count.
            Vector3 targetPos = bar.MarkList[bar.GetNullIndex(bar.currentItemNum)].transform.position;
            Vector3 startPos = sender.mIcon.transform.position;
            // Touch on scrollLayer and the next button stay disabled until the flight completes.
            this.scrollLayer.SetTouchDisable();
            sender.mIcon.transform.SetParent(bar.transform);
            this.IconDepth(sender.mIcon, true);
            sender.mIcon.transform.localScale = Vector3.one;
            // The icon spins 179 degrees per 0.2 seconds in an endless incremental loop while it
            // moves for 0.8 seconds. The completion handler kills these tweens, which stops the
            // spin.
            sender.mIcon.transform.DOLocalRotateQuaternion(Quaternion.Euler(new Vector3(0, 0, 179)), 0.2f).SetLoops(-1, LoopType.Incremental);
            sender.mIcon.transform.DOMove(targetPos, 0.8f).OnComplete(delegate()
            {
                DOTween.Kill(sender.mIcon.transform);
                this.IconDepth(sender.mIcon, false);
                // The bar gets a new icon instance with the same sprite. The original icon goes
                // back into its scroll item at zero position and rotation, with unit scale.
                GameObject newItem = WJUtils.InstantiatePrefab("UI/P003/Icon");
                newItem.GetComponent<Image>().sprite = sender.mIcon.sprite;
                bar.ChangeItemClick(newItem, sender.index);

                #region 图片返回
                sender.mIcon.transform.SetParent(sender.transform);
                sender.mIcon.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
                sender.mIcon.transform.localEulerAngles = Vector3.zero;
                sender.mIcon.transform.localScale = Vector3.one;
                #endregion
                AddEffect(sender);
                this.scrollLayer.SetTouchEnable();

                this.nextButton.SetEnable(true);
                SwitchNextButton();
            });

            // The role starts the move at once, without waiting for the flight.
            roleController.Dance(sender.index, true);
            roleController.followCamera.SmoothFactor = 1.5f;

            Common.PlaySoundEffect("");
        }
        layer.RefreshCurScrollList();
    }

    private void ClickContainer(ScrollLayer layer, UIMiniScrollItem sender)
    {
        // In DANCE, a tap plays the item's particle on the role instead of placing anything on the
        // bar.
        layer.gameObject.GetComponentInChildren<FingerTip>().EnableTip = false;//原来container里面有手指提示, 静止msg会导致程序停止
        Common.PlaySoundEffect("general:006");
        container.RefreshCurScrollList();
        this.roleController.PlayParicle(sender);
        layer.RefreshCurScrollList();
    }

    private void OnClickItem(UIMiniScrollItem sender)
    {
        Common.PlaySoundEffect("");
        // Locked items are ignored, and in FIREWORK every tap is ignored.
        if ((sender.CurState == UIMiniScrollItem.ItemState.Unlock) || (sender.CurState == UIMiniScrollItem.ItemState.Normal)
            || (sender.CurState == UIMiniScrollItem.ItemState.Selected))
        {
            scrollLayer.SetIsNewSign(sender.itemData.key, false);

            switch (this.state)
            {
                case DanceSceneState.ARRANGE:
                    ClickLayer(scrollLayer, sender);
                    break;
                case DanceSceneState.DANCE:
                    ClickContainer(container, sender);
                    break;
                case DanceSceneState.FIREWORK:
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// The last bar item under the drag, set on every move by IsCollided. OnMoveend drops onto it
    /// and Onback clears it.
    /// </summary>
    private BarItem data;
    //谁在移动（拖拽并松开）
    private bool OnMovingItemData(UIMiniScrollItem sender, PointerEventData eventData)
    {
        // The slider is cancelled for the whole drag and restored in OnMoveend. The icon is raised
        // so it draws above other UI while dragged.
        roleController.scene.CancelSlider(true);
        if ((sender.CurState == UIMiniScrollItem.ItemState.Unlock) || (sender.CurState == UIMiniScrollItem.ItemState.Normal))
        {
            scrollLayer.SetIsNewSign(sender.itemData.key, false);
        }
        this.IconDepth(sender.mIcon, true);
        this.data = bar.IsCollided(eventData);
        return false;
    }

    //可拖出
    private bool OnMoveend(UIMiniScrollItem sender, PointerEventData collisionPos)
    {
        roleController.scene.CancelSlider(false);
        // When the drop lands on a bar item, a new icon that starts at the dragged icon's position
        // replaces that item, and the callback turns next back on and checks it again. The dragged
        // icon is hidden until Onback shows it again.
        if (this.data)
        {
            this.nextButton.SetEnable(false);
            this.IconDepth(sender.mIcon, false);
            Common.PlaySoundEffect("general:003");

            GameObject icon = WJUtils.InstantiatePrefab("UI/P003/Icon");
            icon.GetComponent<Image>().sprite = sender.mIcon.sprite;
            icon.transform.position = sender.mIcon.transform.position;
            icon.transform.localScale = Vector3.one;

            bar.ChangeItem(icon, data, sender.index, delegate()
            {
                this.nextButton.SetEnable(true);
                SwitchNextButton();
            });
            //设置动作播放时间（实现当前动作）
            bar.currentSliderDuration = roleController.GetAnimationDuration(sender.index);//获取当前的序列
            roleController.Dance(sender.index, true);
            sender.mIcon.gameObject.SetActive(false);
        }
        this.IconDepth(sender.mIcon, false);
        return false;
    }
    private void Onback(UIMiniScrollItem sender)
    {
        // Runs only after a drop onto the bar. It brings back the hidden icon with a pop-in and
        // clears data.
        if (data)
        {
            sender.mIcon.gameObject.SetActive(true);
            AddEffect(sender);
            this.data = null;
        }
    }

    protected string OnQueryEffectScrollLayer(string scrollType)
    {
        return this.roleController.scene.effectKey;
    }

    protected void AddEffect(UIMiniScrollItem sender)
    {
        // Pops the item in from zero scale. x and y pass 0.309 and 0.204 to DampMotion, so the two
        // axes move differently. Earlier actions are stopped first so repeated calls do not stack.
        sender.transform.localScale = Vector3.zero;
        WJAction.stopAllAction(sender.gameObject);
        WJAction act = WJAction.runAction(sender.gameObject, (float time) =>
        {
            float v = GameUtils.DampMotion(time, 0.309f, 5, 20);
            float v2 = GameUtils.DampMotion(time, 0.204f, 5, 20);
            sender.transform.localScale = new Vector3(v, v2, 1);
        }, 1.0f, 0.2f);
        act.overCall += delegate()
        {
            sender.mIcon.transform.localScale = Vector3.one;
        };
    }

    protected void IconDepth(Image obj, bool isAddDepth)
    {
        // Raising adds a Canvas if needed and overrides sorting at order 5, so the icon draws
        // above its siblings. Lowering only turns the override off, and returns early when no
        // Canvas exists.
        Canvas set = obj.gameObject.GetComponent<Canvas>();
        if (set == null)
        {
            if (!isAddDepth)
            {
                return;
            }
            else
            {
                set = obj.gameObject.AddComponent<Canvas>();
            }
        }
        if (isAddDepth)
        {
            set.overrideSorting = true;
            set.sortingOrder = 5;
        }
        else
        {
            set.overrideSorting = false;
            set.sortingOrder = 5;
        }
    }

    public void OnClickNext()
    {
        // ARRANGE switches state before DanceState runs. DANCE moves to FIREWORK, calls clearEvent
        // on the shared event registry, then lets the scene handle the button. FIREWORK ignores
        // further clicks.
        switch (state)
        {
            case DanceSceneState.ARRANGE:
                state = DanceSceneState.DANCE;
                DanceState();
                this.nextButton.playClickEffect = true;
            	break;
            case DanceSceneState.DANCE:
                state = DanceSceneState.FIREWORK;
                GameUtils.Instance.clearEvent();
                roleController.scene.ClickNextButton(nextButton.gameObject);
                break;
            case DanceSceneState.FIREWORK:
                break;
            default:
                break;
        }
    }

    public void ShowNextButton()
    {
        this.nextButton.gameObject.SetActive(true);
    }

    public void HideNextButton()
    {
        this.nextButton.gameObject.SetActive(false);
    }
}
}
