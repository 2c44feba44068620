/*
 * Shows a captured screenshot in a popup frame. Awake finds the Mask, SnapshotBG and SnapTexture
 * children and records the texture area's largest size and the frame's scale. It also wires every
 * child whose name starts with "Button", in the frame and in the bottom bar picked by language, to
 * OnButtonClick, which forwards the button name by SendMessage. ShowSnapshot sizes the image,
 * stretches the frame to the image's aspect ratio and plays the open timeline. CloseSnapshot hides
 * everything only once the close timeline has finished. Current points at the most recently
 * awakened instance.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Playables;

[RequireComponent(typeof(RectTransform))]
public class LBSnapshot : MonoBehaviour
{
	/// <summary>
	/// Awake overwrites any Inspector value with this component's own GameObject, so clicks go to
	/// components beside this one that define OnSnapshotButtonClick.
	/// </summary>
	public GameObject ButtonClickTarget;

	public string ButtonClickTargetMethod;

	public AudioClip ButtonClickAudioClip;

	private Transform m_snapshotBgTransform;

	private Transform m_snapshotTransform;

	private RawImage m_snapshotUITexture;
	private GameObject mBottomButtons;
	private GameObject mBottomButtonsCn;
	private GameObject mBottomButtonsEng;

	/// <summary>
	/// Largest texture size in units of the parent, measured once in Awake as rect size times
	/// SnapTexture's local scale; ShowSnapshot then resets that scale to one and sets the rect to
	/// this size instead.
	/// </summary>
	private int m_textureMaxWidth;

	private int m_textureMaxHeight;
	private Vector3 m_snapshotBgDefaultScale;

	private GameObject m_maskSprite;

	protected PlayableDirector mPlayDirector;
	protected TimelineManager mTimeLineManager;
	public static LBSnapshot Current = null;

	private void Awake()
	{

		ButtonClickTarget = base.gameObject;
		ButtonClickTargetMethod = "OnSnapshotButtonClick";
		m_maskSprite = base.transform.Find("Mask").gameObject;
		m_maskSprite.SetActive(false);
		// An almost invisible tint while hidden; SetSnapshotVisible darkens it to an alpha of
		// 168/255.
		m_maskSprite.GetComponent<Image>().color = new Color(0f, 0f, 0f, 0.01f);
		m_snapshotBgTransform = base.transform.Find("SnapshotBG");
		m_snapshotBgTransform.gameObject.SetActive(false);
		mPlayDirector = m_snapshotBgTransform.GetComponent<PlayableDirector>();
		mTimeLineManager = m_snapshotBgTransform.GetComponent<TimelineManager>();
		m_snapshotBgDefaultScale = m_snapshotBgTransform.localScale;

		m_snapshotTransform = base.transform.Find("SnapshotBG/SnapBorder/SnapTexture");
		m_snapshotUITexture = m_snapshotTransform.GetComponent<RawImage>();
		// For example, a rect 400 wide at local scale 1.5 gives 600.
		m_textureMaxWidth = (int)(m_snapshotUITexture.rectTransform.rect.width * m_snapshotTransform.localScale.x);
		m_textureMaxHeight = (int)(m_snapshotUITexture.rectTransform.rect.height * m_snapshotTransform.localScale.y);
		foreach (Transform t in m_snapshotBgTransform)
		{
			if (t.gameObject.name.StartsWith("Button"))
			{
				// The lambda captures the loop variable, and each foreach iteration gets its own
				// variable, so every listener reports its own button's name.
				t.GetComponent<Button>().onClick.AddListener(delegate
					{
						OnButtonClick(t.gameObject.name);
					}
				);
			}
		}


		mBottomButtonsCn = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "BottonButtonsCn");
		mBottomButtonsEng = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "BottonButtonsEng");

		// The setting is lowercased before the compare; any language other than "chinese" selects
		// the English bar.
		string language = TORVILOR.SettingReader.ScriptableObject.Language.ToString().ToLower();
		if (language == "chinese")
		{
			mBottomButtonsCn.gameObject.SetActive(true);
			mBottomButtonsEng.gameObject.SetActive(false);
			mBottomButtons = mBottomButtonsCn;

		}
		else
		{
			mBottomButtonsCn.gameObject.SetActive(false);
			mBottomButtonsEng.gameObject.SetActive(true);
			mBottomButtons = mBottomButtonsEng;

		}
		foreach (Transform t in mBottomButtons.transform)
		{
			if (t.gameObject.name.StartsWith("Button"))
			{
				t.GetComponent<Button>().onClick.AddListener(delegate
					{
						OnButtonClick(t.gameObject.name);
					}
				);
			}
		}

		Current = this;
	}

	private void OnDestroy()
	{
		if (LBSnapshot.Current == this)
		{
			LBSnapshot.Current = null;
		}
	}

	/// <summary>
	/// ButtonClose starts the close and still plays the sound and forwards, so the target also
	/// receives "ButtonClose".
	/// </summary>
	private void OnButtonClick(string buttonName)
	{
		if (buttonName == "ButtonClose")
		{
			this.CloseSnapshot();
		}

		if (ButtonClickAudioClip != null)
		{
			WJSound2D.PlayEffect(ButtonClickAudioClip);
		}

		if (ButtonClickTarget != null && !string.IsNullOrEmpty(ButtonClickTargetMethod))
		{
			// DontRequireReceiver means no error is raised when no component on the target has the
			// method.
			ButtonClickTarget.SendMessage(ButtonClickTargetMethod, buttonName, SendMessageOptions.DontRequireReceiver);
		}
	}
	private void SetSnapshotVisible()
	{

		m_maskSprite.SetActive(true);
		m_maskSprite.GetComponent<Image>().color = new Color(0f, 0f, 0f, 168f / 255f);
		this.m_snapshotBgTransform.gameObject.SetActive(true);
		mTimeLineManager.PlayTimeline("SnapshotBG_openTimeline");
	}
	public void ShowSnapshot(Texture2D texture)
	{
		m_snapshotUITexture.texture = texture;
		RectTransform component = m_snapshotUITexture.GetComponent<RectTransform>();
		// Centred anchors make SetSizeWithCurrentAnchors set the rect to exactly the measured
		// width and height.
		component.anchorMax = 0.5f * Vector2.one;
		component.anchorMin = 0.5f * Vector2.one;
		component.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, this.m_textureMaxWidth);
		component.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, this.m_textureMaxHeight);
		this.m_snapshotTransform.localScale = Vector3.one;
		Vector2 vector = this.m_snapshotBgDefaultScale;
		// Example: a 1920x1080 texture (ratio 1.778) in an 800x600 area (ratio 1.333) gives an x
		// scale of 1.333, widening the frame to match the image.
		float num = (float)texture.width / (float)texture.height;
		float num2 = (float)this.m_textureMaxWidth / (float)this.m_textureMaxHeight;
		float y = num / num2;
		vector.x = y;
		vector.y = 1f;
		this.m_snapshotBgTransform.localScale = vector;
		Vector3 one = Vector3.one;
		foreach (Transform transform in this.m_snapshotBgTransform)
		{
			if (transform.gameObject.name.StartsWith("Button"))
			{
				// Buttons are scaled by the inverse, 0.75 in that example, so they keep their
				// width inside the stretched frame.
				one.x = 1f / vector.x;
				one.y = 1f;
				transform.localScale = one;
			}
		}
		m_maskSprite.SetActive(true);
		SetSnapshotVisible();
		
	}

	public void CloseSnapshot()
	{
		// The mask, the frame and the stored screenshot stay in place until the close timeline
		// reports that it has finished.
		mTimeLineManager.PlayTimeline("SnapshotBG_closeTimeline", delegate(TimelineManager aa)
			{
				m_maskSprite.SetActive(false);
				m_maskSprite.GetComponent<Image>().color = new Color(0f, 0f, 0f, 0.01f);
				m_snapshotBgTransform.gameObject.SetActive(false);
				WJUtils.ReleaseLastScreenshot();
			}
		);
	}
}
