/*
 * Screen that lists the gym's fighters in a grid for recruiting. UpdateView fetches the fighters
 * from the server when the gym list is empty, stores them in the gym, and then fills the grid in a
 * coroutine; otherwise it fills the grid from the list directly. Tapping an item stores its
 * fighter and asks for confirmation using the first name, and confirming shows the loading
 * animation. The completion handler shows a success popup whose closing updates gym data, and the
 * error handler shows the error text. On destroy it notifies ScreenElementsManager before the base
 * teardown.
 */
using I2.Loc;
using Obravel.Operations.CustomOperations;
using Common.Operations.RequestAndResponse;
using UnityEngine;
using Common.Constants;
using Common.Enums;
using Common.Operations.DataTransferObjects;
using LitJson;
using Assets.Scripts.User;
using Obravel.Logger;

public class RecruitFighterScreen : MMAScreen
{
    [SerializeField]
    private UIGrid fightersGrid;

    [SerializeField]
    private GameObject fighterItem;
    private FighterInfo fighter;

    protected void UpdateView()
    {
        // An empty list triggers a server fetch; a non-empty list is used as it is.
        if (Singleton<GymManager>.Instance.Gym.AllFighters.Count == 0)
        {
            CustomNetwork.Operations.UserFightersOp.SendRequest(delegate(UserFightersResponse response)
            {
                Log.i("[RecruitFighterScreen] UpdateView succeded");
                Singleton<GymManager>.Instance.Gym.RefreshFighters(response);
                // The grid is filled only after RefreshFighters, so it shows the fetched list.
                StartCoroutine(ScreenElementsManager.PopulateFighters(fightersGrid, fighterItem, Singleton<GymManager>.Instance.Gym.AllFighters, RecruitFighter, null, null));
            }, new UserFightersRequest(), (short errorCode) => OperationErrorHandler.SimpleMessageShowPopup(errorCode));
        }
        else
        {
            StartCoroutine(ScreenElementsManager.PopulateFighters(fightersGrid, fighterItem, Singleton<GymManager>.Instance.Gym.AllFighters, RecruitFighter, null, null));
        }
    }

    public void RecruitFighter(FighterInformationElements selectedFighter)
    {
        // Stored so that the later confirmation and success popups can show this fighter's first
        // name.
        fighter = selectedFighter.FighterBase;
        Singleton<PopupSystem>.Instance.ShowConfirmationPopup(string.Format(ScriptLocalization.Screens_Popup.fighter_recruitConfirm, fighter.fighterSimpleDTO.FighterInfo().FirstName), OnRecruitConfirmed, null);
    }

    void OnRecruitConfirmed()
    {
        Singleton<PopupSystem>.Instance.ShowLoadingAnimation();
    }

    void OnRecruitComplete(JsonData data)
    {
        Singleton<PopupSystem>.Instance.ShowMessagePopup(string.Format(ScriptLocalization.Screens_Popup.fighters_recruitSucceed, fighter.fighterSimpleDTO.FighterInfo().FirstName), RecruitCompletePopupClosed);
    }

    void RecruitCompletePopupClosed()
    {
        // Gym data is updated only after the success popup is closed.
        Singleton<GymManager>.Instance.UpdateData();
    }

    void OnRecruitError(string error, string message)
    {
        Singleton<PopupSystem>.Instance.ShowMessagePopup(string.Format(ScriptLocalization.Screens_Popup.game_error, error));
    }

    protected override void OnDestroy()
    {
        // Runs before base.OnDestroy so the fighter elements are cleared while this screen still
        // exists.
        ScreenElementsManager.FightersDestroyed();
        base.OnDestroy();
    }
}
