/*
 * Fills the row's labels and flag from the entry the loop scroll view hands it. The score is
 * formatted by Util.BigNumberCommas, and the flag sprite is looked up from the nationality id.
 */
using Common.Operations.DataTransferObjects;
using UnityEngine;

// A row of the high-score tables (top fighters, managers, gyms): rank, name, manager, flag and score.
public class HighscoreElement : LoopBaseItem
{
    [SerializeField]
    private UILabel rankLabel;

    [SerializeField]
    private UILabel nameLabel;

    [SerializeField]
    private UILabel managerNameLabel;

    [SerializeField]
    private UILabel scoreLabel;

    [SerializeField]
    private UISprite flag;

    public override void UpdateData(object updateData)
    {
        // Any entry other than a HighscoreDTO makes this cast throw.
        HighscoreDTO highscore = (HighscoreDTO)updateData;

        rankLabel.text = highscore.Rank.ToString();
        nameLabel.text = highscore.Name;
        managerNameLabel.text = highscore.ManagerName;
        scoreLabel.text = Util.BigNumberCommas(highscore.Score);
        flag.spriteName = Singleton<Assets.Common.Helpers.FighterHelper>.Instance.GetFlagSpriteName(highscore.NatonalityId);
    }
}
