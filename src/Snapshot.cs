/*
 * Handles snapshot button names sent by message and runs share, email, save to the photo album,
 * show entry or close. Every branch plays a click sound, and most save the last screenshot first
 * to get the file name they pass on. ButtonClose raises OnClickClose for whoever subscribed.
 */
using UnityEngine;
using UnityEngine.UI;

public class Snapshot : MonoBehaviour {

	public delegate void EventClose();

	public event EventClose OnClickClose;

	/// <summary>
	/// Reached by name through SendMessage, so it can stay private; names that match no branch do
	/// nothing.
	/// </summary>
	void OnSnapshotButtonClick(string buttonName)
	{
		if (buttonName == "ButtonShare")
		{
			Common.PlaySoundEffect("general:004");
			string fileName = WJUtils.SaveLastScreenshot();
			WJUtils.SharePhoto(fileName, "", "FACEBOOK_APP_ID");
			WJUtils.UmengEvent("sharePhoto", new string[0]);
		}
		else if (buttonName == "ButtonEmail")
		{
			Common.PlaySoundEffect("general:004");
			string fileName = WJUtils.SaveLastScreenshot();
			// The saved file name replaces {0} at the end of the body.
			string bodyInfo = string.Format(
				"|Princess Libby's Royal Ball – Crush with Lovely Prince!|Look at the best app for you!\n\nIt's the funnest Kids game.\n\nHere is a link to Princess Libby's Royal Ball – Crush with Lovely Prince in the App Store: https://play.google.com/store/apps/details?id=com.example.royalball|{0}"
				, fileName);
			WJUtils.SendEMail(bodyInfo);
		}
		else if (buttonName == "ButtonPhotos")
		{
			Common.PlaySoundEffect("general:004");
			string fileName = WJUtils.SaveLastScreenshotToSystemAlbum("Princess Libby's Royal Ball – Crush with Lovely Prince");
			WJUtils.UmengEvent("SaveToPhotos", new string[0]);
		}
		else if (buttonName == "ButtonShow")
		{
			Common.PlaySoundEffect("general:004");

			// When the dialog should show, the email is sent only from the dialog's callback;
			// otherwise it is sent right away. The analytics event is logged on every press either
			// way.
			if (MonoSingleton<TORVILOR.GameProgressData>.Instance.IsPopShowDialog())
			{
				
				Common.PlaySoundEffect("libbyvo:021");
				ShowFrameDialog.ShowDialog(delegate()
					{
						TextConfig text= TextConfig.Tem("libbyshow");
						string fileName = WJUtils.SaveLastScreenshot();
						WJUtils.SendEMail(text.text + fileName);
					});

			}
			else
			{
				TextConfig text = TextConfig.Tem("libbyshow");
				string fileName = WJUtils.SaveLastScreenshot();
				WJUtils.SendEMail(text.text + fileName);
			}



			WJUtils.UmengEvent("joinashow", new string[]{"JoinShow_"});

		}
		else if (buttonName == "ButtonClose")
		{
			Common.PlaySoundEffect("general:013");
			if (OnClickClose != null)
			{
				OnClickClose();
			}
		}
	}
}
