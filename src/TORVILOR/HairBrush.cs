/*
 * Wraps a draggable brush GameObject. The constructor subscribes to its DragObject and re-raises
 * touch begin, move and end as its own events; on go-back it tweens the brush home, then resumes
 * an idle scale pulse and raises eventBrushBack. SetActive with a non-zero index swaps the brush
 * sprite, the particle effect and scrollKey. The DTAnimationParam classes hold tween settings, and
 * DGTweenAnimation moves a transform to a param's end using either its curve or its ease.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System;

namespace TORVILOR{
	public class HairBrush{

		public GameObject mRoot;

		public GameObject mBrush; 

		public ParticleSystem particle;

		public GameObject mCollision;

		public FingerTip3D mFingerTip;
		protected Vector3 originPos = Vector3.zero;
		/// <summary>
		/// Local Euler angles at construction, which OnBackBrush rotates back to.
		/// </summary>
		protected Vector3 originRot = Vector3.zero;

		public delegate void EventBrushData(HairBrush sender,PointerEventData data);

		public delegate void EventBrush(HairBrush sender);

		public event EventBrushData eventBrushBegin;

		public event EventBrush eventBrushMoving;

		public event EventBrush eventBrushEnd;

		public event EventBrush eventBrushBack;
		public string scrollKey = string.Empty;

		/// <summary>
		/// Needs a DragObject on brush and a FingerTip3D under brush's parent; without the first
		/// the constructor throws, and without the second SetActive and SetBrushFingerTarget throw.
		/// </summary>
		public HairBrush(GameObject brush,GameObject collision,GameObject root)
		{
			this.mBrush = brush;
			this.mCollision = collision;
			this.mRoot = root;
			originPos = brush.transform.position;
			originRot = brush.transform.localEulerAngles;

			DragObject drag = this.mBrush.GetComponent<DragObject>();
			drag.NoTouchEffect = true;
			drag.OnTouchBeginData += OnTouchBeginBrush;
			drag.OnMoving += OnMovingBrush;
			drag.OnTouchEnd += OnTouchEndBrush;
			drag.OnSpecialGoBack += OnBackBrush;

			mFingerTip = brush.transform.parent.GetComponentInChildren<FingerTip3D>();
        }

        public void SetBrushFingerTarget(GameObject target)
        {
            mFingerTip.SetTarget(target);
        }

        public void SetActive(bool enable,int index = 0)
		{
			mBrush.SetActive (enable);
			if (index != 0) {
				if (enable) {
					// For example, index 3 gives the key HairPartco_03 and the sprite
					// p011_brush03, while index 0 leaves the sprite, particle and key untouched.
					scrollKey = "HairPartco_0" + index;
					mBrush.GetComponent<Image> ().sprite = GameUtils.GetAtlasByType ("HairCut").GetSprite ("p011_brush0" + index);
					if (particle != null) {
						// Destroying the previous effect keeps at most one brush particle per
						// brush.
						GPFUtils.DestroyObj (particle.gameObject);
					}
					particle = Common.ShowParticles ("Particles/p011_Haircut/gfx123_brush0" + index, mCollision, -1, false); 
					particle.Stop ();
					TweenAnimation (enable);
				}
			}

			if (enable) {
                // Clearing the flag first means enabling always goes through a change from false
                // to true on the tip.
                if(mFingerTip.EnbaleTip){
                    mFingerTip.EnbaleTip = false;
                }

                mFingerTip.EnbaleTip = enable;
            }
		}

		public void SetParent(GameObject parent)
		{
			this.mBrush.transform.parent = parent.transform;
			this.mBrush.transform.localPosition = Vector3.zero;
		}

		bool OnTouchBeginBrush(DragObject sender, PointerEventData data)
		{
			TweenAnimation (false);

			if(eventBrushBegin != null)
			{
				eventBrushBegin.Invoke(this,data);
			}
			return false;
		}

		bool OnMovingBrush(DragObject sender, Vector2 delta)
		{
			if(eventBrushMoving != null)
			{
				eventBrushMoving.Invoke(this);
			}

			return false;
		}

		bool OnTouchEndBrush(DragObject sender)
		{
			if(eventBrushEnd != null)
			{
				eventBrushEnd.Invoke(this);
			}

			return false;
		}

		public bool OnBackBrush(DragObject sender)
		{
			// Tweens to parent-local zero, the slot SetParent snaps to; only the rotation tween's
			// completion restarts the pulse and raises the event.
			sender.transform.DOLocalMove (Vector3.zero,0.5f);
			sender.transform.DOLocalRotate (originRot, 0.5f).OnComplete(()=>{

                TweenAnimation (true);

                if (eventBrushBack != null) {
					eventBrushBack.Invoke (this);
				}
			});

			return false;
		}

		/// <summary>
		/// Passing true starts the pulse only if TweenScale is off: it tweens the scale to
		/// tweenScale.from over 0.5 s, then enables TweenScale. Passing false stops TweenScale and
		/// tweens back to unit scale. The id "brush" is shared, so Kill stops that tween on every
		/// HairBrush at once.
		/// </summary>
		public void TweenAnimation(bool isPlay){
			var trans = mBrush.transform;
			TweenScale tweenScale = mBrush.GetComponent<TweenScale>();
			if (isPlay) {
				if (!tweenScale.enabled) {
					DOTween.Kill ("brush");
					DOTween.To (()=>trans.localScale,(lo)=>trans.localScale = lo,tweenScale.from,0.5f).OnComplete(()=>{
						tweenScale.enabled = true;
						tweenScale.DoMove(null);
					}).SetId ("brush");
				}
			} else {
				tweenScale.Stop ();
				tweenScale.enabled = false;
				DOTween.Kill ("brush");
				DOTween.To (()=>trans.localScale,(lo)=>trans.localScale = lo,Vector3.one,0.5f);
			}
		}
	}

	[System.Serializable]
	public class DTAnimationParam
	{
		public Transform start;
		public Transform end;
		public float keepTime;
		public bool useAnimationCurve;
		public AnimationCurve curve;
		public Ease animationType = Ease.InElastic;
	}

	[System.Serializable]
	public class DTAnimationParamVector
	{
		public Vector3 start;
		public Vector3 end;
		public float keepTime;
		public bool useAnimationCurve;
		public AnimationCurve curve;
		public Ease animationType = Ease.InElastic;
	}

	public class DGTweenAnimation
	{
		public static void DoMove(Transform transform,DTAnimationParam param, DG.Tweening.TweenCallback callback)
		{
			if(transform == null || param == null)
			{
				return;
			}
			// Kills any running tween on this transform first. The start field is not read, so
			// callers place the transform at start beforehand. A null transform or param returns
			// without calling the callback.
			transform.DOKill();
			var tween =transform.DOMove(param.end.position,param.keepTime);
			if(param.useAnimationCurve)
			{
				tween.SetEase(param.curve);
			}
			else {
				tween.SetEase(param.animationType);
			}
			tween.OnComplete(callback);
		}

		public static void DoMove(Transform transform, DTAnimationParamVector param, DG.Tweening.TweenCallback callback)
		{
			if (transform == null || param == null)
			{
				return;
			}
			transform.DOKill();
			var tween = transform.DOMove(param.end, param.keepTime);
			if (param.useAnimationCurve)
			{
				tween.SetEase(param.curve);
			}
			else
			{
				tween.SetEase(param.animationType);
			}
			tween.OnComplete(callback);
		}
	}
}
