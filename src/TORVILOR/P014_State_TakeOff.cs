/*
 * Takes the rings off the hand: all five ring slots in game progress are cleared, the fingers that
 * had a ring are remembered, and their ring models are animated off one at a time, each removal
 * starting the next, before the state moves to "manicure".
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

namespace TORVILOR
{
	public class P014_State_TakeOff : LiteState
	{
		private P014Scene scene;
		protected List<int> mHaveRingFinger = new List<int>();

		public P014_State_TakeOff() : base()
		{
		}

		public override void OnNotifyEnter()
		{
			base.OnNotifyEnter();
			scene = Performer.GetGameObjParam("SceneGameObject").GetComponent<P014Scene>();
            TakeOffRing();
        }

		public override void OnNotifyExit()
		{
			base.OnNotifyExit();
		}

        protected void TakeOffRing()
        {
			for(int i = 0;i<5;i++)
            {
				int index = i;
				string hasRing = GameProgressData.Instance.QueryHands("Ring", index);
                // Any value other than the empty string counts as a ring; the slot is cleared
                // either way.
                if (hasRing!=string.Empty)
                {
					mHaveRingFinger.Add(index);
                }
				GameProgressData.Instance.SetHands("Ring", index,string.Empty);
            }
			TakeOffRing(0);
        }

		protected void TakeOffRing(int index)
        {
			// With no rings, Count is 0, so the first call goes straight to the state change, 0.2
			// s later.
			if(index == mHaveRingFinger.Count)
            {
				Schedule.scheduleOnce(scene.gameObject, (a) => { EnterNextState(); }, 0.2f);
				return;
            }

			GameObject ringObj = scene.mHandCtrl.mFingernailElementArray[mHaveRingFinger[index]].RingBindObject;
			Transform ringTrans = ringObj.transform.GetChild(0);
			// After a 0.2 s delay the ring slides to x 0.05 and up 0.01 over 0.2 s. It then spins
			// 1080° (three turns) about Y while sliding +0.08 on x and −0.03 on z, both over 0.2
			// s, and is destroyed before the next finger starts.
			ringTrans.DOLocalMove(new Vector3(0.05f, ringTrans.transform.localPosition.y + 0.01f, 0.0001f), 0.2f).SetDelay(0.2f).OnComplete(()=> {
				DOTween.To(() => {
					return ringTrans.transform.localEulerAngles;
				}, (Vector3 a) => { ringTrans.transform.localEulerAngles = a; }, ringTrans.transform.localEulerAngles + new Vector3(0, 1080, 0), 0.2f).OnComplete(() => {
					ringTrans.gameObject.SetActive(false);
					UnityEngine.Object.Destroy(ringTrans.gameObject);
					TakeOffRing(index + 1);
				});
				ringTrans.DOLocalMove(new Vector3(ringTrans.transform.localPosition.x + 0.08f, ringTrans.transform.localPosition.y, ringTrans.transform.localPosition.z -0.03f), 0.2f);
				
			});
		}

		protected void EnterNextState()
        {
			Performer.NextState = "manicure";
        }
	}
}
