/*
 * Shows a fighter's level and skill points and fills the bar from GymManager's current-level
 * points and next-level threshold.
 */
using Assets.Scripts.User;
using UnityEngine;

// Fighter's level and the progress of his skill points towards the next level.
public class LevelBar : MonoBehaviour
{
	[SerializeField]
	private UILabel levelLabel;
	[SerializeField]
	private UILabel skillPointsLabel;
	[SerializeField]
	private UIProgressBar progressBar;

	public void Init(FighterInfo fighter)
	{
		Init(fighter.Level, fighter.fighterSimpleDTO.Skills);
	}

	public void Init(int level, int skillPoints)
	{
		levelLabel.text = level.ToString();
		skillPointsLabel.text = skillPoints.ToString();

		GymManager gymManager = Singleton<GymManager>.Instance;
		// The float cast avoids integer division. For example, 150 of 300 gives 0.5, and any ratio
		// above 1 is clamped to a full bar.
		progressBar.value = Mathf.Clamp01(gymManager.GetCurrentSkillpoints(skillPoints) / (float)gymManager.GetSkillpointsThresholdForNextLevel(skillPoints));
	}
}
