/*
 * Shared result-screen logic: reward rows, plus a callback that fires only after the tween
 * sequence has finished and the screen has been tapped, in either order. SetResult gives
 * AnimationDone to the TweenSequencer, and ScreenTapped and AnimationDone each check the other's
 * flag, so the stored ButtonAction runs as soon as both are set. InputReward shows the gold,
 * popularity and credit rows only for a winning user with a positive amount, and shows the trophy
 * row for any nonzero change.
 */
using UnityEngine;


public class FightResultBase : MMAScreen
{
	[SerializeField]
	protected UILabel gold;
	[SerializeField]
	protected UILabel popularity;
	[SerializeField]
	protected UILabel credits;
	[SerializeField]
	protected UILabel trophies;

	[SerializeField]
	public GameObject rewardHeader;
	[SerializeField]
	public GameObject rewardMoney;
	[SerializeField]
	public GameObject rewardPopularity;
	[SerializeField]
	public GameObject rewardCredits;
	[SerializeField]
	public GameObject rewardTrophies;

	ButtonAction viewStats;

	bool firstTapped = false;
	bool animationDone = false;

	public virtual void SetResult()
	{
		GetComponent<TweenSequencer> ().Init (AnimationDone);
	}

	/// <summary>
	/// Rows are hidden in the else branches, so each call sets every row's visibility again;
	/// rewardHeader is only switched on here, by the gold branch.
	/// </summary>
	public void InputReward( int goldRew, int popRew, int tokRew, double trophyChange, bool userWinner)
	{
		if (userWinner && goldRew > 0) {
			rewardHeader.SetActive (true);
			rewardMoney.SetActive (true);
			gold.text = string.Format ("+{0}", goldRew);
		} else {
		    rewardMoney.SetActive(false);
		}
		
		if (userWinner && popRew > 0) {
			rewardPopularity.SetActive (true);
			popularity.text = string.Format ("+{0}", popRew);
		} else {
            rewardPopularity.SetActive(false);
        }
		
		if (userWinner && tokRew > 0) {
			rewardCredits.SetActive (true);
			credits.text = string.Format ("+{0}", tokRew);
		} else {
            rewardCredits.SetActive(false);
        }
		
		if (trophyChange != 0) 
		{
			rewardTrophies.SetActive (true);
			// The plus sign is added only for gains, because a negative value already prints its
			// minus: 5 gives "+5" and -3 gives "-3".
			trophies.text = string.Format("{0}" + trophyChange, trophyChange > 0 ? "+" : string.Empty);
			if (trophyChange < 0)
			{
				trophies.color = UIstandardColors.DarkRed ();
			}
		} else {
            rewardTrophies.SetActive(false);
        }

		// The grid under the header is repositioned so the rows that stay visible close up.
		if (rewardHeader.GetComponentInChildren<UIGrid>() != null)
			rewardHeader.GetComponentInChildren<UIGrid>().Reposition();
	}

	public override void Open (bool shouldAnimate)
	{
		base.Open (shouldAnimate);
	}

	public void SetButtonAction(ButtonAction _ba)
	{
		viewStats = _ba;
	}

	public virtual void ScreenTapped()
	{	
		firstTapped = true;
		// A tap before the animation ends only records the tap; AnimationDone then fires the
		// callback.
		if (animationDone)
		{
			FireCallback();
		}
	}

	public void AnimationDone()
	{
		// Neither flag is cleared, so once both are set, each later tap fires the callback again.
		animationDone = true;
		if (firstTapped)
        {
            FireCallback ();
        }
    }

    public void FireCallback()
    {
        if (viewStats != null)
        {
            viewStats ();
        }
    }
}
