/*
 * Tournament entry menu. Init adds two grid items: "Fighter vs Fighter" opens the single-fighter
 * selection and "Gym vs Gym" opens the team selection. The cross button and Close both reload the
 * current gym scene and respawn its items before moving on; the cross button then goes to the main
 * screen, and Close then closes this screen. OpenTree lists tournaments and opens the tree view on
 * the first one returned.
 */
using Assets.Scripts;
using Assets.Scripts.User;

using UnityEngine;
using Common.Helpers;
using Common.Operations.CustomOperations;
using Common.Operations.RequestAndResponse.Tournaments;
using System.Collections.Generic;
using System.Linq;

public class TournamentMenu : GridScreen
{
	#region Public Methods

    public override void Init()
    {
        base.Init();

        // Replaces the default cross behaviour with reloading the gym and opening the main screen.
        customCrossButtonAction = LoadGymAndOpenMain;
        FillMatchTypes();
    }

    void FillMatchTypes()
    {
        GIBigSelect gridItem = CreateNewGridItem().GetComponent<GIBigSelect>();
        // EventDelegate finds the handler by method name, so renaming OnSingle or OnTeam means
        // updating these strings too.
        gridItem.Init("Fighter vs Fighter", new EventDelegate(this, "OnSingle"), MMAScreen_Type.Fight_Campaign_Index, "BigSelect_TopFighter", false, NotificationTypes.NONE, .77f, _screenAtlas);

        GIBigSelect gridItemTeamMatch = CreateNewGridItem().GetComponent<GIBigSelect>();
        gridItemTeamMatch.Init("Gym vs Gym", new EventDelegate(this, "OnTeam"), MMAScreen_Type.Fight_Gym_FightersSelect, "MidSelect_Friends", false, NotificationTypes.NONE, .77f, _screenAtlas, false, true);

        // The entry animation runs only for sequenced screens.
        if (sequenced)
            StartCoroutine(PlaySequence(new List<GridItem> { gridItem, gridItemTeamMatch }));
    }

    public void OnSingle()
    {
        SelectTournamentSingle screen = (SelectTournamentSingle)Singleton<ScreensManager>.Instance.OpenNewBundleScreen(MMAScreen_Type.Fight_Tournament_SingleSelect);
    }

    public void OnTeam()
    {
        // The team screen first opens a title-with-cross navigation panel; the single screen does
        // not.
        Singleton<ScreensManager>.Instance.OpenNewNavigationPanel(MMANavigationPanel_Type.TitleWithCross);
        SelectTournamentTeam screen = (SelectTournamentTeam)Singleton<ScreensManager>.Instance.OpenNewBundleScreen(MMAScreen_Type.Fight_Tournament_TeamSelect);
    }

    public override void Close()
    {
        // base.Close is held back until the gym scene has loaded and its items are spawned.
        Singleton<LoadingManager>.Instance.LoadGymScene(Singleton<GymManager>.Instance.Gym.Player.GymData.CurrentGymType, delegate ()
        {
            Singleton<GymDesignManager>.Instance.SpawnAllGymItems();
            base.Close();
        });
    }

    void LoadGymAndOpenMain()
    {
        Singleton<LoadingManager>.Instance.LoadGymScene(Singleton<GymManager>.Instance.Gym.Player.GymData.CurrentGymType, () =>
        {
            Singleton<GymDesignManager>.Instance.SpawnAllGymItems();
            Singleton<ScreensManager>.Instance.OpenMainScreen();
        });
    }

    public override void RefreshScreen()
    {
        // Switches the title panel to no-title mode before the base refresh.
        Singleton<ScreensManager>.Instance.GetCurrentTitleWithCross().SetNoTitleMode();
        base.RefreshScreen();
    }

    public void OpenTree()
    {
        CustomNetwork.Operations.ListTournamentsOp.SendRequest(
          (response) =>
          {
              TournamentTreeView screen = (TournamentTreeView)Singleton<ScreensManager>.Instance.OpenNewBundleScreen(MMAScreen_Type.Fight_Tournament_TreeView);
              // The screen is opened before Init. ElementAt(0) throws when the response holds no
              // tournament.
              screen.Init(response.GetTournament().ElementAt(0));

          },
          new ListTournamentsRequest(39),
          (errorCode) => { OperationErrorHandler.SimpleMessageShowPopup(errorCode); });
    }

    #endregion Public Methods
}
