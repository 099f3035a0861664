/*
 * Fills the quick challenge result popup with both fighters' names and face icons, and a line
 * saying whether the player won.
 */
using UnityEngine;
using Common.Operations.DataTransferObjects;

public class QuickChallengePopupWindow : PopupBase
{
    [SerializeField]
    private UITexture challengerPortrait;
    [SerializeField]
    private UITexture playerPortrait;
    [SerializeField]
    private UILabel challengerName;
    [SerializeField]
    private UILabel playerName;
    [SerializeField]
    private UILabel result;

    /// <summary>
    /// The two result lines; Init shows won when youWon is true, lost otherwise.
    /// </summary>
    private string won = "and you won, congratulations!";
    private string lost = "and you lost, better luck next time!";

	// Use this for initialization
    public void Init(QuickChallengeMessage _message)
	{
        base.Init(_message);
        // Names come from each fighter's DTO info, and portraits come from IconManager by fighter
        // ID.
        challengerName.text = _message.challenger.fighterSimpleDTO.Info.GetFighterInfo().GetFullname();
        playerName.text = _message.playerFighter.fighterSimpleDTO.Info.GetFighterInfo().GetFullname();
        challengerPortrait.mainTexture = Singleton<IconManager>.Instance.GetIcon(IconType.FighterFace, _message.challenger.ID);
        playerPortrait.mainTexture = Singleton<IconManager>.Instance.GetIcon(IconType.FighterFace, _message.playerFighter.ID);
        result.text = _message.youWon ? won : lost;
	}
}
