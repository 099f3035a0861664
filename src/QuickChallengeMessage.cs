/*
 * Popup message tagged QUICK_RESULT carrying both fighters and whether the player won, shown by
 * the quick challenge window.
 */
using UnityEngine;
using Assets.Scripts.User;

public class QuickChallengeMessage : PopupMessageBase
{
    public FighterInfo challenger;
    public FighterInfo playerFighter;
    public bool youWon;

    public QuickChallengeMessage(FighterInfo _c, FighterInfo _p, bool _won)
    {
        myType = PopupTypes.QUICK_RESULT;
        challenger = _c;
        playerFighter = _p;
        youWon = _won;
    }
}
