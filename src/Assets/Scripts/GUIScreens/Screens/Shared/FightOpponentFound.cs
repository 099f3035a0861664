/*
 * Finds an opponent for a chosen fighter and difficulty, shows it, and then starts the fight or
 * rerolls the opponent. Init stores the pair and calls LookForOpponent, which hides this screen
 * behind a loading popup. Difficulty ids above 1 ask the server for an opponent, while id 1
 * fetches friends' fighters and picks one at random. OnFindOpponent loads the opponent's extra
 * data, preloads its icon and reopens the screen; a null opponent leads to a popup offering the
 * friends screen instead. While the screen is enabled, the currency display follows changes to the
 * user's gold and tokens.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.User;
using Common.Operations.DataTransferObjects;
using Common.Enums;
using Common.Models.StorageModels.GridStorageItems;
using Common.Operations.RequestAndResponse;
using I2.Loc;
using Obravel.Operations.CustomOperations;
using Obravel.Storage;
using UnityEngine;
using Log = Obravel.Logger.Log;
using Random = UnityEngine.Random;

public class FightOpponentFound : MMAScreen
{
    [SerializeField] protected FighterInfoTable FighterTablePrefab;
    [SerializeField] private UILabel costLabel;
    [SerializeField] private GameObject nextOpponentSection;
    [SerializeField] private GameObject currencyPriceAnchor;

    protected FighterInfoTable FighterTable;
    private FighterInfo fighter;
    private Difficulty difficulty;
    private FighterInfo opponent;
    private CurrencyPrice _currencyPriceItem;
    private Action onOpenFightScreen;
    private Action clickNextOpponent;

    /// <summary>
    /// Called from OnEnable and from the user's currency notifier; the property creates the widget
    /// on first use.
    /// </summary>
    void UpdateCurrencyPrice()
    {
        CurrencyPriceItem.UpdateValues(AccountState.User.Gold.Count, AccountState.User.Tokens.Count,false);
    }

    /// <summary>
    /// Creates the price widget lazily under currencyPriceAnchor. Init makes the same null check,
    /// so both paths share a single instance.
    /// </summary>
    private CurrencyPrice CurrencyPriceItem
    {
        get
        {
            if (_currencyPriceItem == null)
            {
                _currencyPriceItem = ScreenElementsHelper.GetCurrencyPriceObject(
                    AccountState.User.Gold.Count, AccountState.User.Tokens.Count, currencyPriceAnchor,
                    _color: Color.white,
                    userCurrency: true);
            }
            return _currencyPriceItem;
        }
    }

    public void Init(FighterInfo fighter, Difficulty difficulty)
    {
        this.fighter = fighter;
        this.difficulty = difficulty;
        // LookForOpponent closes this screen at once; it opens again only after an opponent is
        // found and its extra data has loaded.
        LookForOpponent();
        
        if (_currencyPriceItem == null)
        {
            _currencyPriceItem = ScreenElementsHelper.GetCurrencyPriceObject(
                AccountState.User.Gold.Count, AccountState.User.Tokens.Count, currencyPriceAnchor,
                _color: Color.white,
                userCurrency: true);
        }
        FighterTable = Instantiate(FighterTablePrefab.gameObject).GetComponent<FighterInfoTable>();
        FighterTable.transform.SetParent(transform, false);
        FighterTable.transform.localScale = new Vector3(1, 1, 1);
        // Rerolling is offered only when the gym's highest tier is above 1. The label shows the
        // first NextOpponentPrice entry, the same amount NextOpponent compares with gold.
        if (Singleton<GymManager>.Instance.Gym.HighestGymTier > 1)
        {
	        costLabel.text = Storage.GetGrid<QuickFightGSI>().NextOpponentPrice[0].Count.ToString();
	        nextOpponentSection.SetActive(true);
        } else {
	        nextOpponentSection.SetActive(false);
		}
		base.Init();
    }

    /// <summary>
    /// In the tutorial only the registered callback runs, if one is set, and no fight screens open.
    /// Otherwise the pre-fight screens open with 180 as timeBeforeFight and this screen's
    /// difficulty id.
    /// </summary>
    public void Fight()
    {
        if (Singleton<TutorialManager>.Instance.isTutorial)
        {
            if (onOpenFightScreen != null) onOpenFightScreen();

        }
        else
        {
            NavigationBundlesHelper.OpenPreFightInfoBundleScreens(fighter, opponent, FightType.QuickFight, timeBeforeFight:180, difficultyID:difficulty.difficultyId);
            Singleton<AudioManager>.Instance.UIPlayOneShot(UIOneShots.COMMIT);
        }
	}

	/// <summary>
	/// Does nothing in the tutorial. Gold equal to the price is enough, so 50 gold against a price
	/// of 50 rerolls; no gold is deducted in this method.
	/// </summary>
	public void NextOpponent()
	{
		if (!Singleton<TutorialManager>.Instance.isTutorial)
		{
			if (AccountState.User.Gold.Count >= Storage.GetGrid<QuickFightGSI>().NextOpponentPrice[0].Count)
			{
				LookForNextOpponent();
			}
			else
			{
				Singleton<PopupSystem>.Instance.ShowMessagePopup(ScriptLocalization.Screens_Popup.fight_changeOpponentNoCash);
			}
		}
	}

    /// <summary>
    /// Reopens the navigation panel that BeforeSendFindOpponent closed and removes the loading
    /// popup.
    /// </summary>
    void HideLoadingPopup()
    {
        mmaManager.OpenCurrentNavigationPanel();
        Singleton<PopupSystem>.Instance.HideLoadingAnimation(0.2f);
        if (mmaManager.CurrentNavigationPanel != null)
            mmaManager.CurrentNavigationPanel.Open();
    }

	private void LookForOpponent()
	{
		BeforeSendFindOpponent();
		// Ids above 1 use the server's opponent search with the chosen fighter's id; id 1 is the
		// friendly path.
		if (difficulty.difficultyId > 1)
		{
			CustomNetwork.Operations.GetFighterOpponentOp.SendRequest(response =>
			{
				OnFindOpponent(response.GetFightOpponent());
			}, new GetFighterOpponentRequest(difficulty.difficultyId, fighter.ID),
				OnFail
				);
		}
		else
		{
			CustomNetwork.Operations.FriendsFightersOp.SendRequest(response =>
			{
				// A missing or empty list is treated as no opponent, which ends in the
				// invite-friends popup.
				if (response.Fighters == null || response.Fighters.Count == 0)
				{
					Log.e("[FightOpponentFound] Reponse fighters list is null or empty");
					OnFindOpponent(null);
					return;
				}
				// Random.Range with int arguments excludes the upper bound, so with 3 fighters the
				// index is 0, 1 or 2.
				OnFindOpponent(response.GetFightOpponent(Random.Range(0, response.Fighters.Count)));
			}, new FriendsFightersRequest(null),
				errorCode =>
				{
					// After the error popup, the null-opponent path offers to go to the friends
					// screen.
					OperationErrorHandler.SimpleMessageShowPopup(errorCode, () => OnFindOpponent(null));
				}
				);
		}
	}

    /// <summary>
    /// Splits on the same difficulty id as LookForOpponent, but the server path uses the
    /// next-opponent operation.
    /// </summary>
    private void LookForNextOpponent()
    {
        BeforeSendFindOpponent();
        if (difficulty.difficultyId > 1)
        {
            CustomNetwork.Operations.NextFighterOpponentOp.SendRequest(response =>
            {
                OnFindOpponent(response.GetFightOpponent());
            }, new NextFighterOpponentRequest(difficulty.difficultyId, fighter.ID),
                OnFail
                );
        }
        else
        {
            CustomNetwork.Operations.FriendsFightersOp.SendRequest(response =>
            {
                OnFindOpponent(response.GetFightOpponent(Random.Range(0, response.Fighters.Count)));
            }, new FriendsFightersRequest(null),
                errorCode =>
				{
					OperationErrorHandler.SimpleMessageShowPopup(errorCode, () => OnFindOpponent(null));
				}
                );
        }
    }

    /// <summary>
    /// Hides the screen and its navigation panel while a request is pending. OnFindOpponent reopens
    /// the screen on success, and CancelLookingForOpponent restores the panel through
    /// HideLoadingPopup.
    /// </summary>
    private void BeforeSendFindOpponent()
    {
        Close();
        mmaManager.CloseCurrentNavigationPanel(false);
        Singleton<PopupSystem>.Instance.ShowLoadingAnimation(
            ScriptLocalization.Screens_Popup.fight_lookingForOpponents);
    }

    /// <summary>
    /// Confirming reruns the first opponent search; cancelling goes back to the previous screen.
    /// </summary>
    private void OnFail(short code)
    {
        Singleton<PopupSystem>.Instance.ShowConfirmationPopup(OperationErrorHandler.GetErrorMessage(code),
            LookForOpponent, CancelLookingForOpponent);
	}

	private void OnFindOpponent(FighterSimpleDTO fightOpponent)
	{
		if (fightOpponent != null)
		{
			opponent = new FighterInfo(fightOpponent);
			// Everything the player sees waits for the opponent's additional data. If that load
			// fails, the error handler shows a popup and this callback does not reopen the screen.
			Singleton<GymManager>.Instance.Gym.LoadSingleAdditionalDTO(opponent, ()=>
				{
					Log.i("[FightOpponentFound] FighterAdditionalOp succeded");
					Singleton<PopupSystem>.Instance.HideLoadingAnimation(0.2f);
					Singleton<IconManager>.Instance.PreloadFightersFromList(new Dictionary<long, FighterInfo> { { opponent.ID, opponent } }, this, false);
					Singleton<GymManager>.Instance.Gym.RefreshFightersOpponent(opponent);
					// The fighter table is filled with the opponent in OnResoursesLoaded, not
					// here.
					Open(false);
				},
				errorCode =>
				{
					OperationErrorHandler.MessagePopupWithScreenBack(errorCode);
				});
		}
		else
		{
			Singleton<PopupSystem>.Instance.ShowConfirmationPopup(ScriptLocalization.Screens_Popup.friends_FBInviteSuggest, CloseAndGoToFriends,
				CancelLookingForOpponent);
		}
	}

    /// <summary>
    /// Needs FighterTable to exist, which Init sets up, and uses whatever opponent was last stored.
    /// </summary>
    public override void OnResoursesLoaded()
    {
        base.OnResoursesLoaded();
        FighterTable.FillData(opponent);
    }


    /// <summary>
    /// Called from the cancel buttons of the failure and no-opponent popups. In the tutorial it
    /// returns at once, so those buttons leave the flow where it is.
    /// </summary>
    public void CancelLookingForOpponent()
    {
        if (Singleton<TutorialManager>.Instance.isTutorial)
            return;
        StopAllCoroutines();
        mmaManager.OpenPreviousBundleScreen(true);
        HideLoadingPopup();
    }

	/// <summary>
	/// Used when no friend opponent was found: it opens the friends screen under a title-and-cross
	/// panel.
	/// </summary>
	private void CloseAndGoToFriends()
	{
		StopAllCoroutines();
		mmaManager.OpenNewBundleScreen(MMAScreen_Type.Social_Friends);
		var nav = mmaManager.OpenNewNavigationPanel(MMANavigationPanel_Type.TitleWithCross) as TitleWithCross;
		nav.SetTitleMode(I2.Loc.ScriptLocalization.Screens_Titles.friends);
        nav.OverrideBackButton(false);
	}

    /// <summary>
    /// Refreshes the display first and then subscribes. OnDisable removes the handler, so a hidden
    /// screen gets no updates and handlers do not pile up across enables.
    /// </summary>
    void OnEnable()
    {
        UpdateCurrencyPrice();
        AccountState.User.UpdateCurrencyItemsNotifier += UpdateCurrencyPrice;
    }

    void OnDisable()
    {
        AccountState.User.UpdateCurrencyItemsNotifier -= UpdateCurrencyPrice;
    }

    public override void RefreshScreen()
    {
        base.RefreshScreen();
        NavigationPanelHelper.ChangeCrossPanelTitle(I2.Loc.ScriptLocalization.Screens_Titles.opponentFound, false);
    }

    public void PlaceTutorialPortrait(Texture tex)
    {
        GetComponentInChildren<FighterInfoTable>().SetPortrait(tex);
    }

    /// <summary>
    /// Stores the callback that Fight runs in the tutorial and highlights the child named "Fight",
    /// which must exist under this transform.
    /// </summary>
    public void TutorialActivate(System.Action onOpenFightScreen) {
        this.onOpenFightScreen = onOpenFightScreen;
        ScreenElementsHelper.GetWidgetHighlight(transform.Find("Fight").GetComponent<UIWidget>());
    }
}
