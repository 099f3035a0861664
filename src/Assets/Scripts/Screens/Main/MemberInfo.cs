/*
 * Fills a gym summary panel from live account and gym data, or from fixed tutorial values, and
 * places tutorial highlights over its bars. ActivateTutorialMembersPart writes the tutorial
 * numbers before highlighting. At most one highlight is held in currentHighlight, and each step
 * destroys the previous one before making another.
 */
using System.Linq;
using Common.Helpers;
using UnityEngine;

public class MemberInfo : MonoBehaviour
{
	[SerializeField]
	private UILabel revenueLabel;
	[SerializeField]
	private UILabel partMembersLabel;
	[SerializeField]
	private UILabel maxMembersLabel;
	[SerializeField]
	private UIProgressBar membersBar;
	[SerializeField]
	private UILabel reputationPercentLabel;
	[SerializeField]
	private UILabel amountOfPrestigeLabel;
	[SerializeField]
	private UIProgressBar reputationBar;
	[SerializeField]
	private UILabel tooltip;

	private TutorialHighlight currentHighlight = null;

	public void UpdateInfo()
	{
		// Prestige shown is the sum of real and fake popularity, formatted with separators.
		amountOfPrestigeLabel.text = Util.BigNumberCommas(AccountState.User.Popularity.Count + AccountState.User.FakePopularity);
		partMembersLabel.text = AccountState.User.Members.Count.ToString();

		// Float division gives the fill, for example 75 members of a 150 limit gives 0.5.
		membersBar.value = (float)AccountState.User.Members.Count / (float)Singleton<GymManager>.Instance.Gym.CurrentGymTypeGRSI.MembersLimit;

		// The helper result is clamped to 0–100 so bar and label stay in range; 80 fills the bar
		// to 0.8.
		int hapiness = Mathf.Clamp(MemberHelper.GetHappinessForCurrentGym(AccountState.User.Popularity.Count + AccountState.User.FakePopularity, Singleton<GymManager>.Instance.Gym.CurrentGymTypeGRSI.Required[0].Count), 0, 100);
		reputationBar.value = hapiness / 100f;
		reputationPercentLabel.text = hapiness.ToString();

		// Rate per member per minute times members times 60 gives an hourly figure, e.g. 0.42 ×
		// 100 × 60 = 2520.
		revenueLabel.text = Mathf.Round(Singleton<GymManager>.Instance.Gym.CurrentGymTypeGRSI.CollectPerMemberPerMinute * AccountState.User.Members.Count * 60f).ToString();
		maxMembersLabel.text = Singleton<GymManager>.Instance.Gym.CurrentGymTypeGRSI.MembersLimit.ToString();

		if (tooltip != null)
		{
			// Tooltip shows only while happiness is below 100.
			tooltip.gameObject.SetActive(hapiness < 100);
		}
	}

	public void SetActiveState(bool state)
	{
		gameObject.SetActive(state);
	}

	public void SwitchActive()
	{
		gameObject.SetActive(!gameObject.activeSelf);
	}

	public void ActivateTutorialMembersPart()
	{
		SetTutorialValues();

		if (currentHighlight != null)
		{
			Destroy(currentHighlight.gameObject);
		}

		// Target is the bar's child widget named "background", matched case-insensitively; if none
		// exists no new highlight is made.
		UIWidget backgroundWidget = membersBar.GetComponentsInChildren<UIWidget>().ToList().Find(x => x.name.ToLower() == "background");
		if (backgroundWidget != null)
		{
			currentHighlight = ScreenElementsHelper.GetWidgetHighlight(backgroundWidget, 270, 55);
		}
	}

	public void ActivateTutorialReputationPart()
	{
		if (currentHighlight != null)
		{
			Destroy(currentHighlight.gameObject);
		}
		
		UIWidget backgroundWidget = reputationBar.GetComponentsInChildren<UIWidget>().ToList().Find(x => x.name.ToLower() == "background");
		if (backgroundWidget != null)
		{
			currentHighlight = ScreenElementsHelper.GetWidgetHighlight(backgroundWidget, 250, 110);
		}
	}

	public void DeactivateTutorial()
	{
		if (currentHighlight != null)
		{
			Destroy(currentHighlight.gameObject);
		}
	}

	/// <summary>
	/// Missing currency keys leave 0 through TryGetValue; the members bar shows full, happiness 100
	/// and the limit 150.
	/// </summary>
	private void SetTutorialValues()
	{
		int userPopularity = 0;
		Singleton<TutorialManager>.Instance.TutorialData.StartCurrencies.TryGetValue((short)1002, out userPopularity);
		amountOfPrestigeLabel.text = Util.BigNumberCommas(userPopularity);

		int amountOfMembers = 0;
		Singleton<TutorialManager>.Instance.TutorialData.StartCurrencies.TryGetValue((short)1003, out amountOfMembers);
		partMembersLabel.text = amountOfMembers.ToString();
		membersBar.value = 1f;

		int maxHappines = 100;
		reputationBar.value = maxHappines / 100f;
		reputationPercentLabel.text = maxHappines.ToString();

		revenueLabel.text = Mathf.Round(0.42f * amountOfMembers * 60f).ToString();
		maxMembersLabel.text = 150.ToString();

		if (tooltip != null)
		{
			tooltip.gameObject.SetActive(true);
		}
	}
}
