/*
 * Fills a popup from one community news item, marking it seen as soon as it opens, and on tap
 * reports the news overlay finished to the main screen before destroying itself.
 */
using UnityEngine;

public class NewsPopup : MonoBehaviour
{
	[SerializeField]
	private UILabel title;
	[SerializeField]
	private UILabel description;
	[SerializeField]
	private UILabel date;
	[SerializeField]
	private UITexture iconTexture;
	[SerializeField]
	private Texture2D defaultTexture;

	/// <summary>
	/// Initializes the popup.
	/// </summary>
	/// <param name="cni">Community news item.</param>
	public void Init(CommunityNewsItem cni)
	{
		cni.MarkSeen();

		// DateTime.Parse throws a FormatException for an unrecognisable createdAt; by then the
		// item is already marked seen.
		System.DateTime dtUp = System.DateTime.Parse(cni.createdAt);

		UpdateContent(cni.text, cni.fullText, cni.profileTexture, dtUp.ToShortDateString());
	}

	private void UpdateContent(string _title, string _desc, Texture2D _iconTexture, string _date)
	{
		title.text = _title;
		description.text = _desc;
		date.text = _date;

		if (_iconTexture != null)
		{
			iconTexture.mainTexture = _iconTexture;
		}
		else
		{
			iconTexture.mainTexture = defaultTexture;
		}

		iconTexture.MakePixelPerfect();
		iconTexture.fixedAspect = true;

		// MakePixelPerfect sets native size first, then height is capped at 290: a 400 tall image
		// becomes 290, a 200 tall one stays 200.
		iconTexture.height = Mathf.Min(iconTexture.height, 290);
	}

	public void OnTap()
	{
        MainScreen mainScreen = (MainScreen)Singleton<ScreensManager>.Instance.CurrentScreen;
        if(mainScreen != null)
        {
            mainScreen.OverlayFinished(MainScreen.OverlayType.NEWS);
        }
        Destroy(this.gameObject);
	}
}
