using System;
using Assets.Scripts.User;
using Common.Helpers;
using UnityEngine;

// The level-up effect shown over the skill change screen: old level and new level; a click closes it and, where the new level
// unlocks a talent slot, reveals the talent in it.
public class LevelUpController : MonoBehaviour
{
	[SerializeField]
	private UILabel oldLevelLabel;
	[SerializeField]
	private UILabel newLevelLabel;

	private Action onClose;
	private FighterInfo fighter;

	public void Init(FighterInfo fighter, int oldSkillPoints, Action _onClose = null)
	{
		onClose = _onClose;
		this.fighter = fighter;
		oldLevelLabel.text = FighterSkillHelper.GetFighterLevel(oldSkillPoints).ToString();
		newLevelLabel.text = fighter.Level.ToString();
	}

	public void OnClick()
	{
		int slot = TalentSteps.TalentSlotUnlockedByLevel(fighter.Level);
		if (slot >= 0)
		{
			NGUITools.AddChild(transform.parent.gameObject, (GameObject)Resources.Load("GUI/TalentUnlocker")).GetComponent<TalentUnlocker>().Init(fighter, slot, onClose);
		}
		else if (onClose != null)
		{
			onClose();
		}
		Destroy(gameObject);
	}
}
