using System;
using UnityEngine;

// Shows the corner calls: a speech bubble on the caller's side and the call's effect on its fighter
public class ActionDisplay : MonoBehaviour
{
	public UILabel playerBubble;

	public UILabel enemyBubble;

	public Transform playerFighter;

	public Transform enemyFighter;

	public FighterEffect[] effects = new FighterEffect[0];

	public void GenerateBubble(string text, bool isPlayer)
	{
		UILabel bubble = isPlayer ? this.playerBubble : this.enemyBubble;
		bubble.text = text;
		bubble.gameObject.SetActive(true);
	}

	public void AttachFXtoFighter(int fxid, bool isPlayer)
	{
		if (fxid >= this.effects.Length)
		{
			return;
		}
		Transform fighter = isPlayer ? this.playerFighter : this.enemyFighter;
		FighterEffect effect = UnityEngine.Object.Instantiate<GameObject>(this.effects[fxid].gameObject).GetComponent<FighterEffect>();
		Transform bone = fighter.Find(effect.bone) ?? fighter;
		effect.transform.SetParent(bone, false);
		effect.Init(bone);
	}
}
