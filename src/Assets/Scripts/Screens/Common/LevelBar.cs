using System.Linq;
using Assets.Scripts.User;
using Common.Models.StorageModels.GridStorageItems;
using Obravel.Storage;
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

		var levelCaps = Storage.GetGrid<FighterLevelGSI>().Values.Values.ToDictionary(l => (int)l.Level, l => l.SkillPoints);
		int levelStart = levelCaps.ContainsKey(level - 1) ? levelCaps[level - 1] : 0;
		if (levelCaps.ContainsKey(level) && levelCaps[level] > levelStart)
			progressBar.value = Mathf.Clamp01((float)(skillPoints - levelStart) / (levelCaps[level] - levelStart));
		else
			progressBar.value = 1f;
	}
}
