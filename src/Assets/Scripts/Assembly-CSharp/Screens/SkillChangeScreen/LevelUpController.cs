using System;
using Assets.Scripts.User;
using Common.Helpers;
using UnityEngine;

// The level-up effect shown over the skill change screen: old level and new level; a click closes it.
public class LevelUpController : MonoBehaviour
{
	[SerializeField]
	private UILabel oldLevelLabel;
	[SerializeField]
	private UILabel newLevelLabel;

	private Action onClose;

	public void Init(FighterInfo fighter, int oldSkillPoints, Action _onClose = null)
	{
		onClose = _onClose;
		oldLevelLabel.text = FighterSkillHelper.GetFighterLevel(oldSkillPoints).ToString();
		newLevelLabel.text = fighter.Level.ToString();
	}

	public void OnClick()
	{
		if (onClose != null)
		{
			onClose();
		}
		Destroy(gameObject);
	}
}
