/*
 * Fills one history row from the pair of a fight and the viewed fighter's id. The viewed fighter's
 * name goes first whichever corner he fought in, and the result is worded from his side.
 */
using System.Collections.Generic;
using Common.Enums;
using Common.Operations.DataTransferObjects;
using Common.Types;
using I2.Loc;
using UnityEngine;

// One fight in a fighter's history (FighterHistory, AllFightersHistory): the fight and the id of the fighter whose history it is.
public class FightHistoryElement : LoopBaseItem
{
    [SerializeField]
    private UILabel fighterLabel;
    [SerializeField]
    private UILabel opponentLabel;
    [SerializeField]
    private UILabel managerLabel;
    [SerializeField]
    private UILabel resultLabel;
    [SerializeField]
    private UILabel dateLabel;

    public override void UpdateData(object updateData)
    {
        // updateData must be a KeyValuePair<FightHistoryDTO, long>; any other object throws
        // InvalidCastException.
        KeyValuePair<FightHistoryDTO, long> entry = (KeyValuePair<FightHistoryDTO, long>)updateData;
        FightHistoryDTO fight = entry.Key;
        // A fighter id matching neither corner is treated as the blue corner.
        bool isRed = fight.RedId == entry.Value;

        fighterLabel.text = isRed ? fight.RedName : fight.BlueName;
        opponentLabel.text = isRed ? fight.BlueName : fight.RedName;
        managerLabel.text = fight.OpponentManagerName;

        if ((FightResult)fight.FightResult == FightResult.Tie)
        {
            resultLabel.text = ScriptLocalization.Game_Fight.draw;
        }
        else if (((FightResult)fight.FightResult == FightResult.RedWinner) == isRed)
        {
            resultLabel.text = string.Format(ScriptLocalization.Game_Fight.winBy, ((FightResultTypesEnum)fight.WinTypeId).ToString());
        }
        else
        {
            resultLabel.text = ScriptLocalization.Game_Fight.defeated;
        }

        dateLabel.text = Obravel.Common.CustomDate.DateTimeFromSeconds(fight.Date).ToShortDateString();
    }
}
