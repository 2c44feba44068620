/*
 * Modal text box with up to three buttons. Popup creates the prefab under "UI Root", adds the
 * component, starts Show and then sets the flag, callback and text; SuperStart reads these fields,
 * finds the children, shows only the buttons whose bits are set and hooks up their clicks.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;


public class MessageBox:PopupBoxBase{

	/// <summary>
	/// Bit flags that can be combined; the default of 3 in Popup is Yes plus No, and All (7) shows
	/// every button.
	/// </summary>
	public enum Result
	{
		Yes = 0x1,
		No = 0x2,
		OK = 0x4,
		All = 0x7
	}
	public delegate void EventMessageBoxCallback(Result result);

	public int MsgBoxFlag = (int)Result.Yes;
	public string Text = string.Empty;

	protected Text mLabelText;
	protected Button mButtonYes;
	protected Button mButtonNo;
	protected Button mButtonOK;

	public EventMessageBoxCallback OnCallback;

	public static MessageBox Popup(string text, int msgboxFlag = 3, EventMessageBoxCallback callback = null, string prefabPath = "UI/MessageBox")
	{

		GameObject popupObj = WJUtils.InstantiatePrefab(prefabPath,  GameObject.Find("UI Root"));
		MessageBox popup = popupObj.AddComponent<MessageBox>();
		popup.Show(null,PopupMode.ScaleOutbackWithAlpha);

		popup.MsgBoxFlag = msgboxFlag;
		popup.OnCallback = callback;
		popup.Text = text;
		return popup;
	}

	override protected void SuperStart()
	{
		base.SuperStart();

		mLabelText = WJUtils.FindComponent<Text>(gameObject, "Description");
		mButtonYes = WJUtils.FindComponent<Button>(gameObject, "Yes");
		mButtonNo = WJUtils.FindComponent<Button>(gameObject, "No");
		mButtonOK = WJUtils.FindComponent<Button>(gameObject, "Ok");


		mButtonOK.onClick.AddListener(OnClickOk);
		mButtonNo.onClick.AddListener(OnClickNo);
		mButtonYes.onClick.AddListener(OnClickYes);

		// Example: a flag of 4 shows only OK; a flag of 3 hides OK.
		mButtonNo.gameObject.SetActive((MsgBoxFlag & (int)Result.No) != 0);
		mButtonOK.gameObject.SetActive((MsgBoxFlag & (int)Result.OK) != 0);
		mButtonYes.gameObject.SetActive((MsgBoxFlag & (int)Result.Yes) != 0);

		mLabelText.text = Text;
	}

	private void OnClickOk()
	{
		// Hide runs before the callback, so the callback can safely open another box.
		Hide();
		if (OnCallback != null)
		{
			OnCallback(Result.OK);
		}
	}

	private void OnClickYes()
	{
		Hide();
		if (OnCallback != null)
		{
			OnCallback(Result.Yes);
		}
	}

	private void OnClickNo()
	{
		Hide();
		if (OnCallback != null)
		{
			OnCallback(Result.No);
		}
	}
}
