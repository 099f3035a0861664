/*
 * Init names the row from the skill grid and shows the points with no increase. Later UpdateValues
 * calls set the points, the bar and the planned increase, and WillIncrease reports the last
 * result.
 */
using Common.Enums;
using Common.Helpers;
using Common.Models.StorageModels.GridStorageItems;
using Obravel.Storage;
using UnityEngine;

// A skill row of the training screen: the fighter's points and what the selected training would add.
public class TrainingStatItem : MonoBehaviour {

	[SerializeField]
	private UILabel skillName;
	[SerializeField]
	private UILabel value;
	[SerializeField]
	private UILabel increase;
	[SerializeField]
	private UISprite background;
	[SerializeField]
	private DualProgressBar bar;

	public byte trainingFightStatId;

	private bool willIncrease;

	public void Init(byte statId, int points, int skillIncrease, AllSkillsEnum skill, bool isPairOdd) {
		trainingFightStatId = statId;
		skillName.text = Storage.GetGrid<SkillGSI>().Get(statId).ShortName;
		// Alternating rows: odd rows are fully opaque, the others are at half alpha.
		background.alpha = isPairOdd ? 1f : 0.5f;
		UpdateValues(points, 0, skillIncrease, false, -1, true);
	}

	public void Show() {
		gameObject.SetActive(true);
	}

	public bool WillIncrease() {
		return willIncrease;
	}

	public void UpdateValues(int skillPoints, short trainerImpact, int skillIncrease, bool isStatAvailable, int fighterLevel, bool isBasic) {
		// An increase counts only for an available stat with a positive gain; it drives the extra
		// bar, the label and WillIncrease.
		willIncrease = isStatAvailable && skillIncrease > 0;

		value.text = skillPoints.ToString();
		bar.value = skillPoints / ConfigHelper.Get(ConfigTypes.maximum_individual_skills);
		bar.extraValue = willIncrease ? skillIncrease / ConfigHelper.Get(ConfigTypes.maximum_individual_skills) : 0;

		increase.gameObject.SetActive(willIncrease);
		// The text is set even while the label is hidden.
		increase.text = string.Format("+{0}", skillIncrease);
		// Unavailable stats get a light gray name.
		skillName.color = isStatAvailable ? Color.white : (Color)UIstandardColors.LightGray();
	}

	public void UpdateScale(int height) {
		GetComponent<UIWidget>().height = height;
	}
}
