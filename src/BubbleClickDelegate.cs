/*
 * Makes this object a tappable bubble. Awake uses a child named "bubble", or this object if there
 * is none, takes its Spine animation and adds a Button with no visual transition. Start loops
 * "aniIdle", and a tap plays "aniBoom" once.
 */
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;

public class BubbleClickDelegate : MonoBehaviour {

	protected GameObject mBubble;
	protected SkeletonAnimation mSkeletonAimation;
	protected Button mBubbleButton;

	void Awake()
	{
		mBubble = WJUtils.FindGameObjectByName(gameObject, "bubble");
		if(mBubble == null)
		{
			mBubble = gameObject;
		}
		mSkeletonAimation = mBubble.gameObject.GetComponent<SkeletonAnimation>();

		mBubbleButton = gameObject.AddComponent<Button>();
		mBubbleButton.onClick.AddListener(OnClickBUbble);
		mBubbleButton.transition = Selectable.Transition.None;
	}
	void Start () {
		mSkeletonAimation.AnimationName = "aniIdle";
		mSkeletonAimation.loop = true;
	}

	protected void OnClickBUbble()
	{
		Debug.Log("<color=yellow> OnClickBUbble ##########################  </color> ");
		PlayBoomAni();
	}

	protected void PlayBoomAni()
	{
		mSkeletonAimation.AnimationName = "aniBoom";
		mSkeletonAimation.loop = false;
		// When the burst completes, the handler deactivates mBubble, which may be this object
		// itself.
		mSkeletonAimation.AnimationState.Complete += ((Spine.TrackEntry aa)=> {
			mBubble.gameObject.SetActive(false);
		});
	}
}
