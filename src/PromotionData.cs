/*
 * Popup message for a fighter's league change, tagged PROMOTION so PopupCaller opens the promotion
 * window with it.
 */
using UnityEngine;
using Assets.Scripts.User;
using Common.Enums;


public class PromotionData : PopupMessageBase
{
    public FighterInfo fighter; public Leagues oldLeague; public Leagues newLeague;
    public PromotionData(FighterInfo _f, Leagues _old, Leagues _new)
    {
        myType = PopupTypes.PROMOTION;
        fighter = _f;
        oldLeague = _old;
        newLeague = _new;
    }
}
