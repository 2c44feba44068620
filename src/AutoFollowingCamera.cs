/*
 * Orbits a camera around Target. Each LateUpdate places it Height above and Distance away from the
 * target point at yaw Angle, pulls it in to the nearest BoundaryLayer hit, and can ease both
 * position and look point. Update first reads touches: one-finger drags change Angle and Height,
 * and two-finger pinches change Distance. Touches that begin on UI or TouchEventObstacleLayer
 * objects are ignored until every finger lifts. FixAngle then steps Angle out of, or stops it
 * short of, yaws whose ray hits a boundary. Reach snaps the camera into place without smoothing
 * and is called from Start.
 */
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
///  跟随目标的相机，支持手势控制高度、角度和距离。
/// </summary>
[RequireComponent(typeof(Camera))]
public class AutoFollowingCamera : MonoBehaviour {
    /// <summary>
    /// 跟随的目标
    /// </summary>
    public GameObject Target;
    /// <summary>
    /// 目标偏移
    /// </summary>
    public Vector3 TargetOffset = Vector3.zero;
    /// <summary>
    /// 相机高度
    /// </summary>
    public float Height = 8;
    /// <summary>
    /// 相机高度限制
    /// </summary>
    public float MaxHeight = 10;
    /// <summary>
    /// 相机高度限制
    /// </summary>
    public float MinHeight = 0;
    /// <summary>
    /// 相机同目标的距离
    /// </summary>
    public float Distance = 12;
    /// <summary>
    /// 相机同目标的距离限制
    /// </summary>
    public float MaxDistance = 12;
    /// <summary>
    /// 相机同目标的距离限制
    /// </summary>
    public float MinDistance = 0;
    /// <summary>
    /// 相机角度
    /// </summary>
    public float Angle = 0;

    /// <summary>
    /// 相机高度变化速度
    /// </summary>
    public float HeightSlideSpeed = 0.01f;
    /// <summary>
    /// 相机角度滑动灵敏度
    /// </summary>
    public float AngleSlideLimit = 90;
    /// <summary>
    /// 相机角度滑动速度
    /// </summary>
    public float AngleSlideSpeed = 0.125f;
    /// <summary>
    /// 相机距离变化速度
    /// </summary>
    public float DistanceSlideSpeed = 2.0f;

    /// <summary>
    /// 是否开启平滑处理
    /// </summary>
    public bool OpenSmooth = true;
    /// <summary>
    /// 平滑因子
    /// </summary> 
    public float SmoothFactor = 1.0f;
    /// <summary>
    /// 边界检测 遮挡检测
    /// </summary>
    public LayerMask BoundaryLayer = -1;
	/// <summary>
	/// 触摸事件的阻挡层
	/// </summary>
	public LayerMask TouchEventObstacleLayer = 0;
    /// <summary>
    /// 是否可以进行手势控制
    /// </summary>
    public bool CanControl = true;
	/// <summary>
	/// 是否控制方向
	/// </summary>
	public bool CameraCanMove = true;
    /// <summary>
    /// 是否自动修正镜头角度
    /// </summary>
    public bool FixCameraAngle = true;
    /// <summary>
    /// 最后触碰的因素坐标
    /// </summary>
    protected Vector3 mLastMousePosition = Vector3.zero;
    /// <summary>
    /// 最后一次目标的位置， 为了实现对什么观察看点。
    /// </summary>
    protected Vector3 mLastTargetPos = Vector3.zero;
    /// <summary>
    /// 当前是否有类似按钮的障碍物触碰
    /// </summary>
    protected bool mIsObstacleTouched = false;
    /// <summary>
    /// 摄像机模拟距离
    /// </summary>
    protected float mSimulateDis = 0.0f;
    /// <summary>
    /// 两个手指触碰点的最远距离
    /// </summary>
    protected float m2PointDistance = 0.0f;
    /// <summary>
    /// 最后的屏幕触碰坐标
    /// </summary>
    protected Vector2 mLastScreenPos = Vector2.zero;

    /// <summary>
    /// Found at Start; OnSingleMoving multiplies drag pixels by its scaleFactor and reads it
    /// without a null check.
    /// </summary>
    protected Canvas mUIRoot;

    protected Camera mUICamera;

    /// <summary>
    /// Set by OnSingleMoving and cleared at the end of every Update, so Update uses the moveX
    /// overload of FixAngle only on frames with a one-finger move. mSingleMoveX holds that frame's
    /// degree change.
    /// </summary>
    protected bool mSingleMoved = false;

    protected float mSingleMoveX = 0;

	// Use this for initialization
	void Start () {

        mUIRoot = UGUITools.GetUIRootSrc<Canvas>();

        // This also finds a Camera on this same object, not only on children, so it may be the
        // main camera itself.
        mUICamera = this.gameObject.GetComponentInChildren<Camera>();

        Reach();
	}
    /// <summary>
    /// 摄像机抵达目标应该抵达的地方
    /// </summary>
    public void Reach()
    {
        if (!Target)
        {
            return;
        }
        //目标的位置
        Vector3 targetPos = Target.transform.localToWorldMatrix.MultiplyPoint(TargetOffset);
        // With Angle 0, Height 8 and Distance 12 the camera lands at targetPos + (12, 8, 0), and
        // Angle 90 turns the offset to (0, 8, -12). When CameraCanMove is false only the view
        // direction changes.
        if (CameraCanMove)
        {
            //顶点位置
            Vector3 topPos = targetPos + new Vector3(0, Height, 0);
            //目标点
            Vector3 destPos = topPos + Quaternion.Euler(0, Angle, 0) * new Vector3(Distance, 0, 0);
            transform.position = destPos;
            transform.LookAt(targetPos, Vector3.up);
        }
        else
        {
            transform.LookAt(targetPos, Vector3.up);
        }
        // Seeds the smoothed look point so the first smoothed LateUpdate does not ease in from the
        // world origin.
        mLastTargetPos = targetPos;
    }

    /// <summary>
    /// 重置最后观察点
    /// </summary>
    public void ResetLastTargetPos()
    {
        // Puts the look point one unit ahead of the camera, so the next smoothed LateUpdate turns
        // the view from its current direction toward Target.
        mLastTargetPos = transform.position + transform.forward;
    }

    /// <summary>
    /// 计算摄像机目标到界限的距离(向着当前视图方向)
    /// </summary>
    /// <returns></returns>
    public float CalcDistanceTargetToBoundary()
    {
        return CalcDistanceTargetToBoundary(Angle);
    }

    /// <summary>
    /// 计算摄像机目标到界限的距离(向着当前视图方向) 可以改变摄像机角度
    /// </summary>
    /// <returns></returns>
    public float CalcDistanceTargetToBoundary(float cameraAngle)
    {
        // Casts a horizontal ray from the target point along the yaw, ignoring Height and with no
        // length limit. Returns the nearest BoundaryLayer hit distance, or float.MaxValue when
        // nothing is hit. Target must be set.
        float result = float.MaxValue;
        Vector3 targetPos = Target.transform.localToWorldMatrix.MultiplyPoint(TargetOffset);

        Vector3 dir = Quaternion.Euler(0, cameraAngle, 0) * new Vector3(1, 0, 0);
        RaycastHit[] hitArray = Physics.RaycastAll(targetPos, dir.normalized, float.MaxValue, BoundaryLayer.value);
        if (hitArray!=null&&hitArray.Length > 0)
        {
            for (int i = 0, length = hitArray.Length; i < length; i++)
            {
                if (hitArray[i].distance < result)
                {
                    result = hitArray[i].distance;
                }
            }
        }
        return result;
    }


    // 在update之后立刻执行
    /// <summary>
    /// 在每一个Update之后执行一次
    /// 主要用于调整目标和摄像机的关系
    /// </summary>
    void LateUpdate()
    {
        if (!Target)
        {
            return;
        }
        //目标的位置
        Vector3 targetPos = Target.transform.localToWorldMatrix.MultiplyPoint(TargetOffset);
        if (CameraCanMove)
        {
            // Gesture handlers change Height and Distance without limits, so they are clamped here
            // once per frame before the position is built.
            Height = Mathf.Clamp(Height, MinHeight, MaxHeight);
            Distance = Mathf.Clamp(Distance, MinDistance, MaxDistance);
            //顶点位置
            Vector3 topPos = targetPos + new Vector3(0, Height, 0);
            //目标点
            Vector3 destPos = topPos + Quaternion.Euler(0, Angle, 0) * new Vector3(Distance, 0, 0);
            //根据遮挡检查修正相机的最终位置
            float minDetectDis = float.MaxValue;
            Vector3 dir = destPos - targetPos;
            // RaycastAll returns hits in no set order, so the loop keeps the smallest distance and
            // moves the destination onto that hit point, which pulls the camera in front of the
            // nearest obstruction.
            RaycastHit[] hitArray = Physics.RaycastAll(targetPos, dir.normalized, dir.magnitude, BoundaryLayer.value);
            if (hitArray != null && hitArray.Length > 0)
            {
                for (int i = 0, length = hitArray.Length; i < length; i++)
                {
                    if (hitArray[i].distance < minDetectDis)
                    {
                        minDetectDis = hitArray[i].distance;
                        //直接赋值为碰撞的点
                        destPos = hitArray[i].point;
                    }
                }
            }
            // 设置相机的位置和方向
            transform.position = OpenSmooth ? Vector3.Lerp(transform.position, destPos, Time.deltaTime * SmoothFactor) : destPos;
            // Position and look point each move by the fraction deltaTime * SmoothFactor of their
            // remaining gap. At 50 fps with factor 1, that is 2% per frame.
            mLastTargetPos = OpenSmooth ? Vector3.Lerp(mLastTargetPos, targetPos, Time.deltaTime * SmoothFactor) : targetPos;
            transform.LookAt(mLastTargetPos, Vector3.up);
        }
        else
        {
            mLastTargetPos = OpenSmooth ? Vector3.Lerp(mLastTargetPos, targetPos, Time.deltaTime * SmoothFactor) : targetPos;
            transform.LookAt(mLastTargetPos, Vector3.up);
        }
    }

    void Update()
    {
        // Touches are read before the angle fix so FixAngle sees this frame's drag in Angle and
        // mSingleMoveX.
        ProcessTouch();
        if (FixCameraAngle&&Target&&CanControl&&CameraCanMove)
        {
            if (mSingleMoved)
            {
                Angle = FixAngle(Angle, mSingleMoveX,2);
            }
            else
            {
                Angle = FixAngle(Angle,2);
            }
        }
        mSingleMoved = false;
    }

    protected void ProcessTouch()
    {
        if (CanControl&&CameraCanMove)
        {
            // 确定是否是滑动开始的时候
            if (mIsObstacleTouched)
            {
                //之前有按钮被点击了，持续直到觉得触摸都断开
                if (Input.touchCount != 0)
                {
                    // While a blocked touch is active, any finger not yet Ended or Canceled keeps
                    // input ignored. The flag clears only on a frame with no touches or only
                    // ending ones.
                    for (int i = 0;i < Input.touchCount;i++)
                    {
                        if (Input.touches[i].phase != TouchPhase.Ended && Input.touches[i].phase != TouchPhase.Canceled)
                        {
                            return;
                        }
                    }
                }
                mIsObstacleTouched = false;
            }
            else
            {
                Vector3 inputScreen = new Vector3();
                bool bBentch = false;
                if (Input.touchCount > 0 && Input.touches[0].phase == TouchPhase.Began)
                {
                    bBentch = true;
                    inputScreen = Input.touches[0].position;
                }
                if (bBentch && mUICamera!= null)
                {
                    // 检测是否点击到UI 点击到UI时不让摄像机响应
                    Ray ray = mUICamera.ScreenPointToRay(inputScreen);
                    // When mUICamera is this same camera the UI test is skipped, since the ray
                    // would hit any collider. Otherwise a hit on any layer counts as UI. A
                    // main-camera hit then blocks only if its layer bit is set in
                    // TouchEventObstacleLayer.
                    mIsObstacleTouched = mUICamera != this.GetComponent<Camera>() && Physics.Raycast(ray);
                    if (!mIsObstacleTouched)
                    {
                        //主摄像机阻挡物检查
                        ray = this.GetComponent<Camera>().ScreenPointToRay(inputScreen);
                        RaycastHit hit;
                        if (Physics.Raycast(ray, out hit))
                        {
                            mIsObstacleTouched = ((1 << hit.transform.gameObject.layer) & TouchEventObstacleLayer.value) > 0;

                        }
                    }
                }
            }

            // A blocked touch returns here on the same frame it began, so no gesture starts from
            // it.
            if (mIsObstacleTouched)
            {
                return;
            }
            //触摸点数量是二根手指的状态
            if (Input.touchCount == 2)
            {
                Touch finger1 = Input.touches[0];
                Touch finger2 = Input.touches[1];
                bool end1 = finger1.phase == TouchPhase.Ended || finger1.phase == TouchPhase.Canceled;
                bool end2 = finger2.phase == TouchPhase.Ended || finger2.phase == TouchPhase.Canceled;
                //触碰结束状态
                if (end1 || end2)
                {
                    // When one of two fingers lifts, the remaining finger's position becomes
                    // mLastScreenPos, so its next single-finger move measures from there rather
                    // than from an older point.
                    OnDoubleTouchEnd(end1 ? finger2.position : finger1.position, 0);
                }
                else
                {
                    if (finger1.phase == TouchPhase.Began || finger2.phase == TouchPhase.Began)
                    {
                        // Positions are divided by screen size, so pinch distance is in screen
                        // fractions and does not depend on resolution. Fingers at opposite corners
                        // give about 1.41.
                        Vector2 v0 = new Vector2(finger1.position.x / Screen.width, finger1.position.y / Screen.height);
                        Vector2 v1 = new Vector2(finger2.position.x / Screen.width, finger2.position.y / Screen.height);
                        OnDoubleTouchBegin((finger1.position + finger2.position) / 2, (v0 - v1).magnitude);
                    }
                    else if (finger1.phase == TouchPhase.Moved || finger2.phase == TouchPhase.Moved)
                    {
                        Vector2 v0 = new Vector2(finger1.position.x / Screen.width, finger1.position.y / Screen.height);
                        Vector2 v1 = new Vector2(finger2.position.x / Screen.width, finger2.position.y / Screen.height);
                        OnDoubleMoving((v0 - v1).magnitude);
                    }
                }
            }
            else if (Input.touchCount == 1)
            {
                Touch finger1 = Input.touches[0];
                if (finger1.phase == TouchPhase.Moved)
                {
                    OnSingleMoving(finger1.position);
                }
                else if (finger1.phase == TouchPhase.Began)
                {
                    OnSingleTouchBegin(finger1.position);
                }
                else if (finger1.phase == TouchPhase.Ended || finger1.phase == TouchPhase.Canceled)
                {
                    OnSingleTouchEnd(finger1.position);
                }
            }
        }
        else
        {
            // 如果摄像机不能控制时 设置为什么都不能触碰到
            mIsObstacleTouched = true;
        }
    }

    /// <summary>
    /// 自动修正转动角度（使用于moveX！=0）
    /// </summary>
    /// <param name="angle">角度</param>
    /// <param name="moveX">左右移动，右滑为正数</param>
    /// <param name="threshold">门限</param>
    /// <returns></returns>
    protected float FixAngle(float angle,float moveX,int threshold = 2)
    {
        // Angle already holds this frame's moveX, added by OnSingleMoving, so subtracting it
        // recovers the yaw before the drag. If that yaw is blocked, the other overload pushes it
        // clear and the drag is dropped.
        angle = angle - moveX;
        Vector3 targetPos = Target.transform.localToWorldMatrix.MultiplyPoint(TargetOffset);
        Vector3 topPos = targetPos + new Vector3(0, Height, 0);
        Vector3 destPos = topPos + Quaternion.Euler(0, angle, 0) * new Vector3(Distance, 0, 0);
        Vector3 dir = (destPos - targetPos).normalized;
        if (Physics.Raycast(targetPos, dir, Distance, BoundaryLayer.value))
        {
            angle = FixAngle(angle,threshold);
        }
        else
        {
            // Otherwise the drag is replayed in steps of threshold degrees in its direction. The
            // first blocked step stops the turn at the previous step, and once a step would pass
            // moveX the full move is tested. Example: moveX 5, threshold 2 tests +2, then +4, then
            // +5; if +5 is blocked the result is +4.
            float thresholdPlus = moveX > 0 ? threshold : -threshold;
            float threShoulded = 0f;
            for (int i = 0;i < 360;i++)
            { 
                threShoulded = threShoulded + thresholdPlus;
                if(Mathf.Abs(threShoulded) > Mathf.Abs(moveX))
                {
                    destPos = topPos + Quaternion.Euler(0, angle + moveX, 0) * new Vector3(Distance, 0, 0);
                    if(Physics.Raycast(targetPos,(destPos - targetPos).normalized, Distance, BoundaryLayer.value))
                    {
                        angle = angle + (threShoulded - thresholdPlus);
                    }
                    else
                    {
                        angle = angle + moveX;
                    }
                    break;
                }
                destPos = topPos + Quaternion.Euler(0, angle + threShoulded, 0) * new Vector3(Distance, 0, 0);
                if (Physics.Raycast(targetPos,(destPos - targetPos).normalized, Distance, BoundaryLayer.value))
                {
                    angle = angle + (threShoulded - thresholdPlus);
                    break;
                }
            }
            
        }
        return angle;
    }

    /// <summary>
    /// 自动修正转动角度
    /// </summary>
    /// <param name="angle">角度</param>
    /// <param name="threshold">门限</param>
    /// <returns></returns>
    protected float FixAngle(float angle,int threshold = 2)
    {
        Vector3 targetPos = Target.transform.localToWorldMatrix.MultiplyPoint(TargetOffset);
        Vector3 topPos = targetPos + new Vector3(0, Height, 0);
        Vector3 destPos = topPos + Quaternion.Euler(0, angle, 0) * new Vector3(Distance, 0, 0);
        Vector3 dir = (destPos - targetPos).normalized;
        RaycastHit hit;
        if (Physics.Raycast(targetPos, dir, out hit,Distance, BoundaryLayer.value))
        {
            // Turn direction is the sign of WJUtils.CalcIncludedAngle between the reversed ray and
            // the hit normal. The yaw then steps by threshold up to 360 times (720° at threshold
            // 2) and takes the first clear yaw. If none is clear, the input angle is kept.
            float thresholdPlus = WJUtils.CalcIncludedAngle(-dir,hit.normal)>0 ? threshold : -threshold;
            float move = angle;
            for (int i = 0;i < 360;i++)
            {
                move = move + thresholdPlus;
                destPos = topPos + Quaternion.Euler(0, move, 0) * new Vector3(Distance, 0, 0);
                if (!Physics.Raycast(targetPos, (destPos - targetPos).normalized, Distance, BoundaryLayer.value))
                {
                    angle = move;
                    break;
                }
            }
        }
        return angle;
    }

    /// <summary>
    /// 水平滑动
    /// </summary>
    /// <param name="posInScreen">屏幕坐标</param>
    protected void OnSingleTouchBegin(Vector2 posInScreen)
    {
        mLastScreenPos = posInScreen;
    }

    /// <summary>
    /// 触摸移动过程
    /// </summary>
    /// <param name="posInScreen"></param>
    protected void OnSingleMoving(Vector2 posInScreen)
    {
        // With scaleFactor 1, a drag of 40 pixels right and 20 up adds 40 × 0.125 = 5° to Angle
        // and lowers Height by 20 × 0.01 = 0.2. Only the horizontal part is capped at
        // ±AngleSlideLimit, and the cap applies before the speed factor.
        Vector2 srcDir = posInScreen - mLastScreenPos;
        srcDir = srcDir * mUIRoot.scaleFactor;
        // 更新到高度
        srcDir.y = srcDir.y * HeightSlideSpeed;
        srcDir.x = Mathf.Clamp(srcDir.x, -AngleSlideLimit, AngleSlideLimit);
        srcDir.x = srcDir.x * AngleSlideSpeed;
        Height -= srcDir.y;
        Angle += srcDir.x;

        mLastScreenPos = posInScreen;
        mSingleMoved = true;
        mSingleMoveX = srcDir.x;
    }

    /// <summary>
    /// 触摸移动结束
    /// </summary>
    /// <param name="posInScreen"></param>
    protected void OnSingleTouchEnd(Vector2 posInScreen)
    {

    }

    /// <summary>
    /// 双指触摸开始
    /// </summary>
    /// <param name="focusInScreen">x y表示屏幕坐标</param>
    protected void OnDoubleTouchBegin(Vector2 focusInScreen,float d)
    {
        // Baseline for OnDoubleMoving, which measures each change from the previous frame's
        // distance.
        m2PointDistance = d;
    }

    /// <summary>
    /// 双指触摸过程中
    /// </summary>
    /// <param name="d"></param>
    protected void OnDoubleMoving(float d)
    {
        // Spreading the fingers from 0.3 to 0.4 (normalized) cuts Distance by 0.1 × 2 = 0.2,
        // moving the camera closer. LateUpdate clamps the result.
        Distance -= (d - m2PointDistance) * DistanceSlideSpeed;
        m2PointDistance = d;
    }

    /// <summary>
    /// 缩放结束
    /// </summary>
    /// <param name="focusInScreen"></param>
    protected void OnDoubleTouchEnd(Vector2 focusInScreen,float d)
    {
        mLastScreenPos = focusInScreen;
    }
}
