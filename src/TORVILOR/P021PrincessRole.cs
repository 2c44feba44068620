/*
 * Princess character for the P021 start scene. SuperAwake sets up bones and default outfits. The
 * scene later calls InitRole to add the animator controller, tap handling and a repeating
 * greeting. Greetings start only from the idle state, and their end handlers call PlayIdleAni.
 */
using UnityEngine;

namespace TORVILOR
{
	public class P021PrincessRole : PrincessRole
	{
		protected override void SuperAwake ()
		{
			this.Initialize();
			this.InitBones();
			this.InitDressUp();
		}

		protected override void SuperStart ()
		{
			
		}

		protected override void SuperDestroy()
		{
			base.SuperDestroy();
		}

		protected void InitDressUp()
		{
			
			// Loads the default outfit for dress-up type values 1 to 4; value 0 is skipped.
			for(int i = 1; i <= 4; ++i)
			{
				PrincessRole.E_DressUpType _type = (PrincessRole.E_DressUpType)i;
				this.LoadDefaultDress(_type);
			}
		}

		public void InitRole()
		{
			mAnimator = gameObject.GetComponent<Animator>();
			mAnimator.runtimeAnimatorController = GameUtils.ResourcesLoadAnimatorController("Entities/Character/Animation/Princess");

			mCustomAnimator = mAnimator.gameObject.AddComponent<CustomAnimator>();
			DragObject _drag = this.gameObject.AddComponent<DragObject>();
			_drag.CanDragMove = false;
			_drag.NoTouchEffect = true;
            _drag.haveGoBack = false;
			_drag.OnClick += OnDragClick;

			// The first greeting comes after 4 s, then one every 11 s.
			this.InvokeRepeating("PlayRandomAni", 4, 11);
		}

		protected bool OnDragClick(DragObject sender)
		{
			if (!this.mCustomAnimator.IsPlaying("princess_idle", 0))
			{
				return false;
			}
			Debug.Log("点击女主");
			// The repeating timer is cancelled so it cannot fire during this greeting. It is
			// restarted when the greeting ends, with its first fire 3 s later.
			CancelInvoke("PlayRandomAni");
			PlayRandomAni(()=>
			{
				this.InvokeRepeating("PlayRandomAni", 3, 11);
			});
			return false;
		}

		public void PlayRandomAni(ED_Void callBack)
		{
			// Only interrupts the idle loop; OnDragClick ignores taps during a greeting, so the
			// timer keeps running.
			if (this.mCustomAnimator.IsPlaying("princess_idle", 0))
			{
				// Plays "begin" state 1 plus the random index; state 101 is the idle state used by
				// PlayIdleAni.
				int _index = WJUtils.RandomInt(3);
				this.mCustomAnimator.PlayAnimation("begin", 1 + _index, (CustomAnimator aa)=>
				{
					if (callBack != null)
					{
						callBack();
					}
					PlayIdleAni ();
				});

			}
		}

		public void PlayRandomAni()
		{
			if (this.mCustomAnimator.IsPlaying("princess_idle", 0))
			{
				int _index = WJUtils.RandomInt(3);
				this.mCustomAnimator.PlayAnimation("begin", 1 + _index, (CustomAnimator aa)=>
					{
						PlayIdleAni ();
					});

			}
		}

		public void PlayIdleAni()
		{
			// Switches to state 101 only when idle is not already playing, so calling it from idle
			// does not restart the loop.
			if(!this.mCustomAnimator.IsPlaying("princess_idle", 0))
			{
				this.mCustomAnimator.PlayAnimation("begin", 101);
			}		
		}

	}
}
