/*
 * Init sets one of four localized Game_Fight texts, chosen by the round-over reason. Destroy
 * removes the message object.
 */
using UnityEngine;
using I2.Loc;

// Message shown over the fight when a round is over, telling why.
public class RoundOverMessage : MonoBehaviour
{
	[SerializeField]
	private UILabel messageLabel;

	public void Init(RoundOverType type)
	{
		// Any other type leaves the label text unchanged.
		switch (type)
		{
			case RoundOverType.TIME_UP:
				messageLabel.text = ScriptLocalization.Game_Fight.timeUp;
				break;
			case RoundOverType.TKO:
				messageLabel.text = ScriptLocalization.Game_Fight.tko;
				break;
			case RoundOverType.SUBMISSION:
				messageLabel.text = ScriptLocalization.Game_Fight.submission;
				break;
			case RoundOverType.KO:
				messageLabel.text = ScriptLocalization.Game_Fight.ko;
				break;
		}
	}

	public void Destroy()
	{
		// With an argument this is the inherited Object.Destroy, not recursion into this method.
		Destroy(gameObject);
	}
}
