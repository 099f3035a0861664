/*
 * Shows one fighter's tournament standing in a list row and drives its action button. Init fills
 * the base fighter details, then SetTournamentStatus sets the tier text, status colour, eliminated
 * or winner effects and the button wording for the given status. The wording depends on
 * OnTickAction: with it the row works as a multi-select item reading Add or Remove, and without it
 * the button reads Join. ActionButtonPressed then either flips the selection and reports it
 * through OnTickAction, or passes the row to OnClickAction.
 */
using System;
using UnityEngine;
using I2.Loc;
using Assets.Scripts.User;
using Common.Operations.DataTransferObjects;
using Common.Operations;
using Assets.Scripts.UserData;
using Common.Helpers;
using Common.Constants;
using Obravel.Common;
using Obravel.Storage;
using Common.Models.StorageModels.GridStorageItems;
using Assets.Common.Helpers;
using Common.Models.StorageModels;

public class TournamentFighterInformation : FighterInformationElements
{
    [SerializeField]
    private GameObject progressButton;

    [SerializeField]
    private UILabel tierLabel;

    [SerializeField]
    private GameObject eliminatedLabel;

    [SerializeField]
    private GameObject winnerFX;

    [SerializeField]
    private UISprite statusBG;

    [SerializeField]
    private UITable tierTable;

    [SerializeField]
    private GameObject joinButton;

    [SerializeField]
    private GameObject newNotifObject;

    [SerializeField]
    private UILabel genderClass;

    /// <summary>
    /// Used as the status background tint in SetTournamentStatus, gold for a winner and red for an
    /// eliminated fighter.
    /// </summary>
    private Color32 winnerColor = new Color32(255, 208, 107, 255);

    private Color32 eliminatedColor = new Color32(203, 77, 77, 255);

    private Color32 darkTextColor = new Color32(59, 59, 59, 255);

    [SerializeField]
    private UILabel actionLabel;

    [SerializeField]
    private UISprite elementBackground;

    /// <summary>
    /// Wordings the action button can show; ToggleActionString maps each one to its localized
    /// label.
    /// </summary>
    private enum ActionMode
    {
        ADD,
        REMOVE,
        JOIN,
        LEAVE,
    }

    public void Init(FighterInfo fighter, Action<FighterInformationElements> OnClickCallback, Action<FighterInformationElements,bool> OnTickCallback, Texture2D _icon, FighterTournamentStatus status, TournamentTiers tier, bool newNotif)
    {
        base.Init(fighter, OnClickCallback, OnTickCallback, _icon);
        // Comes after base.Init because SetTournamentStatus reads OnTickAction to choose between
        // Add and Join wording.
        SetTournamentStatus(status, tier);

        newNotifObject.SetActive(false);
    }

    protected override void UpdateInformation(FighterInfo fighter)
    {
        FighterInfoDTO fighterInfoDTO = fighter.fighterSimpleDTO.FighterInfo();
        NameLabel.text = fighterInfoDTO.GetFullname().ToUpper();

        AgeLabel.text = "Age: " + fighterInfoDTO.Age;

        WeightClassLabel.text = fighterInfoDTO.WeightClass();

        // The gender line is taken from the stored fighter info's isMale, not from the DTO built
        // above.
        genderClass.text = fighter.fighterSimpleDTO.Info.GetFighterInfo().isMale() ? ScriptLocalization.Screens_Tournament.Mens : ScriptLocalization.Screens_Tournament.Womens;

        flag.spriteName = FighterHelper.Instance.GetFlagSpriteName(fighterInfoDTO.NatonalityId);

        // statusUpdateWidget is optional; it is given the fighter before UpdateReason is asked to
        // refresh its text.
        if (statusUpdateWidget != null) statusUpdateWidget.Init(fighter);
        // Only rows with a tick callback can be selected, which matches ActionButtonPressed
        // toggling selection only in that case.
        if (OnTickAction == null) this.isSelectable = false;
        else this.isSelectable = true;

        if (statusUpdateWidget != null) statusUpdateWidget.UpdateReason();
    }

    public void SetTournamentStatus(FighterTournamentStatus status, TournamentTiers tier)
    {
        // The join button is switched on for every status; the cases below change only what it
        // says and the surrounding decoration.
        joinButton.SetActive(true);

        switch (status)
        {
            // A competing fighter shows the current tier in yellow, and the button reads Leave
            // whether or not a tick callback exists.
            case FighterTournamentStatus.COMPETING:
                tierLabel.text = GetLocalizedTierString(tier);

                tierLabel.color = UIstandardColors.Yellow();

                actionLabel.text = ScriptLocalization.Screens_Tournament.Leave;
                break;
            case FighterTournamentStatus.ELIMINATED:
                tierLabel.text = GetLocalizedTierString(tier);

                tierLabel.color = UIstandardColors.LightGray();

                eliminatedLabel.SetActive(true);

                statusBG.color = eliminatedColor;

                // An eliminated fighter still gets an action: Add when rows are multi-selectable
                // through OnTickAction, otherwise Join.
                ToggleActionString(OnTickAction != null ? ActionMode.ADD : ActionMode.JOIN);
                break;
            case FighterTournamentStatus.WINNER:
                // A winner shows no tier at all; the gold background and effect stand in for it.
                tierLabel.enabled = false;
                statusBG.color = winnerColor;
                winnerFX.SetActive(true);

                ToggleActionString(OnTickAction != null ? ActionMode.ADD : ActionMode.JOIN);
                break;
            case FighterTournamentStatus.NONE:
                // A fighter not in the tournament has no progress to show, so that button is
                // hidden.
                progressButton.SetActive(false);
                ToggleActionString(OnTickAction != null ? ActionMode.ADD : ActionMode.JOIN);
                break;
        }

        // Labels and objects were just shown or hidden, so the table re-lays its children to close
        // or open the gaps.
        tierTable.Reposition();
    }

    private string GetLocalizedTierString(TournamentTiers tier)
    {
        // Any tier ordered above FINAL is shown as its raw enum name rather than localized text.
        if (tier > TournamentTiers.FINAL) return tier.ToString();

        switch (tier)
        {
            case TournamentTiers.FINAL:
                return ScriptLocalization.Screens_Tournament.Final;

            case TournamentTiers.SEMI:
                return ScriptLocalization.Screens_Tournament.Semi;

            // Every remaining tier below FINAL other than SEMI reads as the quarter-final label.
            default:
                return ScriptLocalization.Screens_Tournament.Quarter;
        }
    }

    public void ActionButtonPressed()
    {
        if (OnTickAction != null)
        {
            // Example: an unselected row becomes selected, the label switches to Remove, and
            // OnTickAction receives true; a second press reverses all three.
            isSelected = !isSelected;

            ToggleActionString(isSelected ? ActionMode.REMOVE : ActionMode.ADD);

            OnTickAction(this,isSelected);
        }
        else if (OnClickAction != null)
        {
            OnClickAction(this);
        }
    }

    private void ToggleActionString(ActionMode mode)
    {
        switch (mode)
        {
            case ActionMode.ADD:
                actionLabel.text = ScriptLocalization.Screens_Tournament.Add;
                break;
            case ActionMode.REMOVE:
                actionLabel.text = ScriptLocalization.Screens_Tournament.Remove;
                break;
            case ActionMode.JOIN:
                actionLabel.text = ScriptLocalization.Screens_Tournament.Join;
                break;
            case ActionMode.LEAVE:
                actionLabel.text = ScriptLocalization.Screens_Tournament.Leave;
                break;
        }
    }
}
