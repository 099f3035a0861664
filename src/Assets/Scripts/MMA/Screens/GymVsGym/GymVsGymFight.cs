/*
 * Runs a team-versus-team fight screen: the user picks a fighter from their team, an opponent
 * fighter is picked at random, and each pairing is sent to the server, whose result updates
 * scores, widgets and avatars. The list-based Init stores both teams and finds the handler
 * components. OnResoursesLoaded then builds the widgets and enters USER_CHOOSING. The ChallengeDTO
 * overload rebuilds a stored challenge by marking defeated fighters and replaying saved picks.
 * LateUpdate counts down timeLeft and acts for the user at zero, UpdateState sets the per-state
 * UI, and RoundOver arms waitingForSignal, which DefeatedSignal, called from animations, fires
 * once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Assets.Common.Helpers;
using Assets.Scripts.User;
using Common.Operations.DataTransferObjects;
using Common.Operations.RequestAndResponse;
using I2.Loc;
using UnityEngine;
using Obravel.Operations.CustomOperations;
using Obravel.Operations;

public class GymVsGymFight : MMAScreen
{
    #region VARIABLES

    /// <summary>
    /// Current step of the round flow; UpdateState is the only writer and ignores a repeat of the
    /// same value.
    /// </summary>
    private GymVsGymState currentState;

    [SerializeField] private UILabel playerName;
    [SerializeField] private UILabel opponentName;

    [SerializeField] private UILabel playerScoreLabel;
    [SerializeField] private UILabel opponentScoreLabel;

    [SerializeField] private UILabel playerCurrentFighterName;
    [SerializeField] private UILabel opponentCurrentFighterName;

    [SerializeField] private TweenScale matchPointObject;

    [SerializeField] private GameObject gridCurtains;

    /// <summary>
    /// Rounds won by each side; four wins end the match (CheckIfUserWin) and three marks match
    /// point.
    /// </summary>
    private int playerScore = 0;
    private int opponentScore = 0;

    /// <summary>
    /// Seconds left for the current choice; LateUpdate lowers it only while timeLeftWidget is
    /// active in the hierarchy, and the large start value keeps its zero branch from firing before
    /// Init sets 20.
    /// </summary>
    float timeLeft = 9999;

    /// <summary>
    /// IDs of the highlighted fighters; ReturnTo uses them to restore highlights, and ConfirmChoice
    /// looks up the opponent widget by selectedOpponent.
    /// </summary>
    private long selectedPlayer = 0;
    private long selectedOpponent = 0;

    GVSG_AvatarHandler avatarHandler;
    GVSG_WidgetHandler widgetHandler;
    GVSG_SequenceHandler sequenceHandler;

    [SerializeField] private UILabel timeLeftValueLabel;
    [SerializeField] private UILabel roundCounterLabel;
    [SerializeField] private GameObject timeLeftWidget;

    [SerializeField] private GameObject closeBtn;
    [SerializeField] private GameObject readyBtn;

    [SerializeField]
    TweenScale fightTextTween;

    /// <summary>
    /// Fighters currently picked on each side; null means no pick, which PostFightRequest and
    /// ConfirmChoice test before going on.
    /// </summary>
    private FighterInfo playerCurrentFighterInfo;
    private FighterInfo opponentCurrentFighterInfo;

    int currentRound = 0;
    private long currentOpponentID = 0;

    /// <summary>
    /// Each team as key and fighter-info pairs; the first entry supplies the starting avatar and
    /// the association name shown.
    /// </summary>
    List<KeyValuePair<long, FighterInfo>> playerFighters;
    List<KeyValuePair<long, FighterInfo>> opponentFighters;

    /// <summary>
    /// Records which of the two alpha tweens (round counter or timer) was last toggled in, so
    /// ToggleFightCounter flips them only on a real change.
    /// </summary>
    private bool counterToggle = false;

    /// <summary>
    /// Set while a fighter info screen is open; it blocks fighter clicks and further info clicks
    /// until the title timer action closes the screen and clears it.
    /// </summary>
    public bool infoOpen = false;

    /// <summary>
    /// When true, RoundOver leaves currentRound unchanged.
    /// </summary>
    bool isLastRound;
    private bool isAce;

    /// <summary>
    /// Rewards from the latest fight response, handed to the win animation.
    /// </summary>
    private IEnumerable<CountableItemDTO> fightReward;

    /// <summary>
    /// One-shot callback that DefeatedSignal runs with the side flag and then clears; RoundOver
    /// sets it to FadeAvatar.
    /// </summary>
    public Action<bool> waitingForSignal;

    #endregion VARIABLES






    #region INIT

    /// <summary>
    /// Stores both teams and the challenge ID, finds the handler components on this GameObject,
    /// shows the first fighter of each team as the avatars and preloads opponent icons with this
    /// screen passed in. Both lists must be non-empty because First() throws otherwise.
    /// </summary>
    public void Init(List<KeyValuePair<long, FighterInfo>> _playerFighters, List<KeyValuePair<long, FighterInfo>> _opponentFighters, long challangerId)
    {
        avatarHandler = GetComponent<GVSG_AvatarHandler>();
        widgetHandler = GetComponent<GVSG_WidgetHandler>();
        sequenceHandler = GetComponent<GVSG_SequenceHandler>();
        sequenceHandler.Init();

        currentOpponentID = challangerId;


        playerFighters = _playerFighters;
        opponentFighters = _opponentFighters;

        avatarHandler.Init(playerFighters.First().Value.fighterSimpleDTO, opponentFighters.First().Value.fighterSimpleDTO);


        IconManager.Instance.PreloadFightersFromList(opponentFighters, this, false);
        // The first pick gets 20 seconds; entering USER_CHOOSING or OPPONENT_CHOOSING later resets
        // the timer to 60.
        timeLeft = 20;
    }

    /// <summary>
    /// Builds the team widgets wired to the click handlers, resets both scores, shows the choosing
    /// placeholder names and team names, sets round 1 and plays the open animation.
    /// </summary>
    public override void OnResoursesLoaded()
    {
        base.OnResoursesLoaded();

        widgetHandler.GenerateWidgets(playerFighters, opponentFighters,
            OnFighterClick, OnInfoClick);

        UpdateState(GymVsGymState.USER_CHOOSING);
        // An amount of 0 is assigned rather than added, so both scores become 0.
        UpdateScore(true, 0);
        UpdateScore(false, 0);
        playerCurrentFighterName.text = ScriptLocalization.Game_Fighter.choosing;
        opponentCurrentFighterName.text = ScriptLocalization.Game_Fighter.choosing;

        opponentName.text = opponentFighters.First().Value.fighterSimpleDTO.Association;
        playerName.text = playerFighters.First().Value.fighterSimpleDTO.Association;

        currentRound = 1;
        GetComponent<Animator>().SetTrigger("open");
        EnableFighterSelection();
    }

    void OnSuspension()
    {
        ScreensManager.Instance.OpenMainScreen();
    }
    #endregion INIT

    #region UPDATE

    void LateUpdate()
    {
        // The timer runs only while its widget is visible. Once it reaches zero, the zero branch
        // repeats every frame until something raises timeLeft again, such as PostFightRequest or
        // entering USER_CHOOSING. For example, 0.01 s left with a 0.02 s frame gives -0.01, so the
        // next frame acts.
        if (timeLeft > 0 && timeLeftWidget.activeInHierarchy)
        {
            timeLeft -= Time.deltaTime;
            UpdateTimeLeft();
        }
        else if (timeLeft <= 0)
        {
            // In USER_CHOOSING a random fighter is picked and confirmed, and in USER_CHOSEN the
            // existing pick is confirmed. Other states do nothing at zero.
            if (currentState == GymVsGymState.USER_CHOOSING)
            {
                AutoSelectPlayerFighter();
            }
            else if (currentState == GymVsGymState.USER_CHOSEN)
            {
                ConfirmChoice();
            }
        }
    }

    void ToggleFightCounter(bool counter)
    {
        // Identical requests return early, so the tweens are not flipped back by a repeated call.
        if (counter == counterToggle) { return; }
        counterToggle = counter;
        UpdateRoundCounter();
        roundCounterLabel.GetComponent<TweenAlpha>().Toggle();
        timeLeftValueLabel.GetComponentInParent<TweenAlpha>().Toggle();
    }

    void UpdateTimeLeft()
    {
        // The cast truncates to whole seconds, and the colour test uses the raw value: 10.7 shows
        // as 10 but stays white, while 10.0 turns dark red.
        timeLeftValueLabel.text = Util.IntToTimeString((int)timeLeft);
        if (timeLeft <= 10)
        {
            timeLeftValueLabel.color = UIstandardColors.DarkRed();
        }
        else { timeLeftValueLabel.color = Color.white; }
    }

    public void UpdateRoundCounter()
    {
        // The total of seven rounds is fixed in the format; round 3 shows "3/7".
        roundCounterLabel.text = string.Format("{0}/7", currentRound);
    }

    public void UpdateState(GymVsGymState _state)
    {
        // Repeats are ignored, so the timer resets to 60 only on entering a choosing state, not on
        // every call.
        if (_state == currentState) { return; }
        Obravel.Logger.Log.i(_state);
        currentState = _state;

        // Each case sets every UI flag, so the screen looks the same whatever the previous state
        // was. Only the two user states enable selection, only FIGHT raises the avatars' guard,
        // and only RESULT shows the close button.
        switch (currentState)
        {
            case GymVsGymState.USER_CHOOSING:
                EnableFighterSelection();
                ToggleFightCounter(false);
                readyBtn.SetActive(false);
                widgetHandler.TriggerWaving(true);
                closeBtn.SetActive(false);
                avatarHandler.DukesDown();
                gridCurtains.SetActive(false);
                timeLeft = 60;
                break;

            case GymVsGymState.USER_CHOSEN:
                EnableFighterSelection();
                ToggleFightCounter(false);
                readyBtn.SetActive(true);
                widgetHandler.TriggerWaving(false);
                closeBtn.SetActive(false);
                avatarHandler.DukesDown();
                gridCurtains.SetActive(false);
                break;

            case GymVsGymState.OPPONENT_CHOOSING:
                DisableFighterSelection();
                ToggleFightCounter(false);
                readyBtn.SetActive(false);
                widgetHandler.TriggerWaving(false);
                closeBtn.SetActive(false);
                avatarHandler.DukesDown();
                gridCurtains.SetActive(false);
                timeLeft = 60;
                break;

            case GymVsGymState.OPPONENT_CHOSEN:
                DisableFighterSelection();
                ToggleFightCounter(false);
                readyBtn.SetActive(false);
                widgetHandler.TriggerWaving(false);
                closeBtn.SetActive(false);
                avatarHandler.DukesDown();
                gridCurtains.SetActive(false);
                break;

            case GymVsGymState.FIGHT:
                DisableFighterSelection();
                ToggleFightCounter(true);
                readyBtn.SetActive(false);
                widgetHandler.TriggerWaving(false);
                closeBtn.SetActive(false);
                avatarHandler.DukesUp();
                gridCurtains.SetActive(false);
                break;

            case GymVsGymState.RESULT:
                DisableFighterSelection();
                ToggleFightCounter(true);
                readyBtn.SetActive(false);
                widgetHandler.TriggerWaving(false);
                closeBtn.SetActive(true);
                avatarHandler.DukesDown();
                gridCurtains.SetActive(false);
                break;
        }
    }

    #endregion UPDATE

    #region FIGHT MANAGEMENT


    public void RoundOver(bool userWon)
    {
        // Arms FadeAvatar for the next DefeatedSignal. When the user won, it clears the user's
        // pick, so PostFightRequest asks for a new fighter until one is chosen.
        waitingForSignal = FadeAvatar;
        if (!isLastRound) { currentRound++; }

        if (userWon)
        {
            playerCurrentFighterInfo = null;
        }
    }

    public void Ace()
    {
        // The AceDirector receives widgetHandler.ReviveAll as its callback.
        GetComponent<AceDirector>().Init(widgetHandler.ReviveAll);
        widgetHandler.acing = true;
        avatarHandler.PopAvatars(2, 2);
    }

    public override void ReturnTo(bool shouldAnimate = true)
    {
        // On returning to this screen, it closes navigation panels, re-highlights the stored
        // selections and shows the avatars again, which OnInfoClick had hidden.
        base.ReturnTo(shouldAnimate);

        ScreensManager.Instance.CloseAllNavigationPanels();

        widgetHandler.ReigniteSelected(selectedPlayer, selectedOpponent);
        avatarHandler.ToggleVisibility(true);
    }

    void UpdateScore(bool isUser, int amount = 1)
    {
        // An amount of 1 increments, and any other amount is assigned. UpdateScore(true, 0) sets
        // playerScore to 0, and UpdateScore(true, 2) sets it to 2 rather than adding 2.
        if (isUser)
        {
            if (amount == 1) { playerScore++; }
            else { playerScore = amount; }
        }
        else
        {
            if (amount == 1) { opponentScore++; }
            else { opponentScore = amount; }
        }
    }

    #endregion FIGHT MANAGEMENT



    #region CLICK INPUTS

    void OnFighterClick(GymVSGymFighterWidget fighterWidget)
    {
        // && binds before ||, so this reads (neither user choosing state) or infoOpen.
        if (currentState != GymVsGymState.USER_CHOOSING && currentState != GymVsGymState.USER_CHOSEN || infoOpen) { return; }

        widgetHandler.firstWave = false;
        selectedPlayer = fighterWidget.Fighter.ID;
        UpdatePlayerFighter(selectedPlayer);
    }

    void OnInfoClick(GymVSGymFighterWidget fighterWidget)
    {
        // The screen hides the avatars, then opens full info for the user's fighter or limited
        // info for an opponent. The title bar gets a countdown from the remaining whole seconds
        // that backs out and clears infoOpen, and its cross is disabled.
        if (currentState == GymVsGymState.FIGHT || infoOpen) { return; }
        avatarHandler.ToggleVisibility(false);
        infoOpen = true;
        if (fighterWidget.playerFighter)
        {
            NavigationBundlesHelper.OpenFighterInfoBundleScreens(fighterWidget.Fighter, null, false, 10);
        }
        else
        {
            NavigationBundlesHelper.OpenOpponentInfoLimited(fighterWidget.Fighter);
        }
        ScreensManager.Instance.CurrentTitleWithCross.SetTimerActionMode((int)timeLeft,()=> { ScreensManager.Instance.CurrentScreen.OnBack(); infoOpen = false; });
        ScreensManager.Instance.CurrentTitleWithCross.AllowCross(false);
    }

    /// <summary>
    /// Updates the player fighter avatar if needed and fighter name
    /// </summary>
    /// <param name="fighterId">Fighter Id.</param>
    /// <param name="visible">If set to <c>true</c> visible.</param>
    private void UpdatePlayerFighter(long fighterId, bool visible = false)
    {
        // The state switches to USER_CHOSEN before the widgets are checked. A defeated matching
        // fighter stops the loop early and keeps the previous pick.
        UpdateState(GymVsGymState.USER_CHOSEN);

        // The matching widget becomes the current fighter and gets a highlight, a name animation
        // and an avatar update run as a coroutine, while every other widget is unhighlighted.
        foreach (GymVSGymFighterWidget item in widgetHandler.GetWidgets(true))
        {
            if (item.Fighter != null && item.Fighter.ID == fighterId)
            {
                if (item.IsDefeated) { return; }
                playerCurrentFighterInfo = item.Fighter;
                playerCurrentFighterName.text = playerCurrentFighterInfo.fighterSimpleDTO.Info.GetFighterInfo().GetFullname();
                playerCurrentFighterName.GetComponent<Animator>().SetTrigger("streak");
                item.Highlight(true);
                StartCoroutine(avatarHandler.UpdateAvatar(true, item.Fighter.fighterSimpleDTO));
            }
            else { item.Highlight(false); }
        }

    }


    #endregion CLICK INPUTS








    #region PROCESSING

    void UpdateOpponentFighter(long fighterId, bool visible = true)
    {
        // Works like the user-side update, but also records selectedOpponent and schedules
        // PostFightRequest two seconds later.
        UpdateState(GymVsGymState.OPPONENT_CHOSEN);

        selectedOpponent = fighterId;
        foreach (GymVSGymFighterWidget item in widgetHandler.GetWidgets(false))
        {
            if (item.Fighter != null && item.Fighter.ID == fighterId)
            {
                if (item.IsDefeated) { return; }
                opponentCurrentFighterInfo = item.Fighter;
                opponentCurrentFighterName.text = opponentCurrentFighterInfo.fighterSimpleDTO.Info.GetFighterInfo().GetFullname();
                StartCoroutine(avatarHandler.UpdateAvatar(false, item.Fighter.fighterSimpleDTO));
                opponentCurrentFighterName.GetComponent<Animator>().SetTrigger("streak");
                item.Highlight(true);
            }
            else { item.Highlight(false); }
        }
        // The ChallengeDTO Init cancels this pending call by name when both saved picks exist.
        Invoke("PostFightRequest", 2);
    }

    public void Ready()
    {
        ConfirmChoice();
    }

    void AutoSelectPlayerFighter()
    {
        // Range with ints excludes the maximum, so seven widgets give 0 to 6. A defeated widget
        // triggers another random try, so at least one undefeated widget must exist.
        int _rnd = UnityEngine.Random.Range(0, widgetHandler.GetWidgets(true).Count);
        if (widgetHandler.GetWidget(_rnd, true).IsDefeated)
        {
            AutoSelectPlayerFighter();
            return;
        }
        else
        {
            UpdatePlayerFighter(widgetHandler.GetWidget(_rnd, true).Fighter.ID);
            // Confirming right away means a timed-out pick goes straight to opponent choice or the
            // fight.
            ConfirmChoice();
        }
    }

    public void ConfirmChoice()
    {
        // Find returns null when no widget has selectedOpponent's ID, for example 0 before any
        // opponent pick. The decision then rests on opponentCurrentFighterInfo.
        GymVSGymFighterWidget availibleFighter = widgetHandler.GetWidgets(false).Find(o => o.Fighter.ID == selectedOpponent);

        // Reads as (widget found and defeated) or no opponent picked. In either case, a fresh
        // opponent is drawn after 1.5 seconds, and UpdateOpponentFighter then schedules the fight
        // itself.
        if (availibleFighter != null &&
            availibleFighter.IsDefeated ||
            opponentCurrentFighterInfo == null)
        {
            UpdateState(GymVsGymState.OPPONENT_CHOOSING);
            Invoke("ChooseNewOpponent", 1.5f);
            return;
        }
        else
        {
            Invoke("PostFightRequest", 0);
        }
    }


    /// <summary>
    /// Shows the choosing text again and draws a random undefeated opponent widget with the same
    /// retry rule as the user side.
    /// </summary>
    void ChooseNewOpponent()
    {
        opponentCurrentFighterName.text = ScriptLocalization.Game_Fighter.choosing;
        int _rnd = UnityEngine.Random.Range(0, widgetHandler.GetWidgets(false).Count);

        if (widgetHandler.GetWidget(_rnd, false).IsDefeated)
        {
            ChooseNewOpponent();
            return;
        }
        else
        {
            UpdateOpponentFighter(widgetHandler.GetWidget(_rnd, false).Fighter.ID);
        }
    }

    public void CheckMatchPoint()
    {
        // Shows the match-point marker when either side has three wins, except at 3–3 where the
        // sum is 6. For example, 3–1 shows it and 3–3 does not.
        if (playerScore == 3 || opponentScore == 3)
        {
            if (playerScore + opponentScore != 6)
            {
                matchPointObject.gameObject.SetActive(true);
            }
        }
    }

    public void ResetFighterName(bool player)
    {
        // true resets the opponent label to the choosing text, and false resets the user label to
        // the choose-fighter prompt.
        if (player)
        {
            opponentCurrentFighterName.text = ScriptLocalization.Game_Fighter.choosing;
        }
        else
        {
            playerCurrentFighterName.text = ScriptLocalization.Screens_GymVSGym.chooseFighter;
        }
    }

    bool CheckAce()
    {
        // True only when both sides stand at three wins.
        return playerScore == 3 && opponentScore == 3;
    }

    #endregion PROCESSING




    #region VISUALS

    /// <summary>
    /// Initiate avatars faiting depending on who won the fight
    /// </summary>
    public void PostFightRequest()
    {
        // Without a user pick, no request is sent; a prompt appears and the screen returns to
        // USER_CHOOSING.
        if (playerCurrentFighterInfo == null)
        {
            PopupSystem.Instance.ShowMessagePopup(ScriptLocalization.Screens_GymVSGym.pleaseSelectFighter, null);
            UpdateState(GymVsGymState.USER_CHOOSING);
            return;
        }

        UpdateState(GymVsGymState.FIGHT);
        fightTextTween.PlayForward();
        matchPointObject.gameObject.SetActive(false);

        // The request carries the challenge ID and both picked fighter IDs, and the callback reads
        // the outcome and rewards.
        CustomNetwork.Operations.StartGymVsGymFightOp.SendRequest(new OperationResponseHandler<StartGymVsGymFightResponse>((response) =>
        {
            // idOfWon stays 0 on a tie, so a tie changes no score. RedWinner records the opponent
            // fighter's ID, and BlueWinner records the user fighter's ID.
            long idOfWon = 0;
            fightReward = response.GetCountableItems();
            switch (response.FightResult)
            {
                case Common.Types.FightResult.RedWinner:
                    idOfWon = opponentCurrentFighterInfo.ID;
                    break;
                case Common.Types.FightResult.BlueWinner:
                    idOfWon = playerCurrentFighterInfo.ID;
                    break;
                case Common.Types.FightResult.Tie:
                    break;
                default:
                    // Any other result value throws inside the response callback.
                    throw new ArgumentOutOfRangeException("data.FightResult");
            }

            if (idOfWon > 0)
            {
                // The flag is true exactly for RedWinner, so RedWinner adds to playerScore and
                // BlueWinner adds to opponentScore.
                UpdateScore(response.FightResult == Common.Types.FightResult.RedWinner);
            }

            // win is 1 when the user has four wins, 2 when the opponent has four, and 0 otherwise.
            // win > 0 therefore tells the round sequence that the match is over for either side.
            var win = CheckIfUserWin();
            StartCoroutine(sequenceHandler.RoundOver((response.FightResult == Common.Types.FightResult.RedWinner), idOfWon, win > 0, CheckAce()));

            // When the match ends, the screen moves to RESULT and the win UI animates with the
            // rewards from this response.
            if (win != 0)
            {
                matchPointObject.gameObject.SetActive(false);
                UpdateState(GymVsGymState.RESULT);
                StartCoroutine(sequenceHandler.AnimateWinUI(win, fightReward));
            }
        }), new StartGymVsGymFightRequest(currentOpponentID, playerCurrentFighterInfo.ID, opponentCurrentFighterInfo.ID),
        new FailCallback((errorCode) =>
        {
            // Failures pass the error code to the shared error handler.
            OperationErrorHandler.MessagePopupWithScreenBack(errorCode);
        }), null);

        // The 60-second timer restarts and its widget is shown as soon as the request is sent,
        // before any response arrives.
        timeLeft = 60;
        if (timeLeft > 0)
        {
            timeLeftWidget.SetActive(true);

        }
    }


    public void SwitchToGroupPhoto(bool playerWin)
    {
        // Poses the winning team's fighters for the ending shot, then switches to the group
        // camera.
        FightManager.Instance.arenaCameraManager.ShootGvsgEnding(playerWin ? playerFighters : opponentFighters);
        FightManager.Instance.arenaCameraManager.SwitchToCamera(ArenaCameras.GROUP);
    }

    void FadeAvatar(bool isUser)
    {
        // The flag is inverted, so the round result animates for the other side.
        StartCoroutine(sequenceHandler.AnimateRoundResult(!isUser));
    }

    public void UpdateScoreVisuals(bool userWon)
    {
        // Reverses the fight text and rechecks match point, then writes only the winning side's
        // label from the score UpdateScore already counted and plays its tweens.
        fightTextTween.PlayReverse();
        CheckMatchPoint();
        if (userWon)
        {
            playerScoreLabel.text = playerScore.ToString();
            playerScoreLabel.GetComponentInParent<MultiTweener>().TweenAllForward();
        }
        else
        {
            opponentScoreLabel.text = opponentScore.ToString();
            opponentScoreLabel.GetComponentInParent<MultiTweener>().TweenAllForward();
        }
    }


    /// <summary>
    /// Only the user's widgets are enabled or disabled; opponent widgets are left as they are.
    /// </summary>
    void DisableFighterSelection() { widgetHandler.GetWidgets(true).ForEach(p => { p.Enable(false); }); }


    void EnableFighterSelection() { widgetHandler.GetWidgets(true).ForEach(p => { p.Enable(true); }); }


    #endregion VISUALS






    #region FINISH


    #region FIGHT END

    byte CheckIfUserWin()
    {
        // First to four wins in seven rounds, with the user checked first. For example, 4–2 gives
        // 1, 2–4 gives 2 and 3–3 gives 0.
        if (playerScore >= 4) { return 1; }
        else if (opponentScore >= 4) { return 2; }
        else return 0;
    }

    /// <summary>
    /// Called from animations. Processes widgets and avatar reactions.
    /// </summary>
    /// <param name="user">If set to <c>true</c> user.</param>
    public void DefeatedSignal(bool user)
    {
        // The callback runs once and is then cleared, so later animation signals are ignored until
        // RoundOver arms it again.
        if (waitingForSignal != null)
        {
            waitingForSignal(user);

            waitingForSignal = null;
        }
    }

    #endregion FIGHT END

    public void OnClose()
    {
        // Opens the loading screen and loads the user's current gym scene. After loading, it
        // spawns the gym items and returns to the main screen.
        ScreensManager.Instance.OpenNewBundleScreen(MMAScreen_Type.LoadingScene);
        LoadingManager.Instance.LoadGymScene(GymManager.Instance.Gym.Player.GymData.CurrentGymType, () =>
        {
            GymDesignManager.Instance.SpawnAllGymItems();
            ScreensManager.Instance.OpenMainScreen();
        });
    }

    #endregion FINISH





    #region PREVIOUS FIGHT HANDLING

    /// <summary>
    /// Handles fight flow based on previous server response
    /// </summary>
    /// <param name="data">Server ChallengeDTO</param>
    public void Init(ChallengeDTO data)
    {
        Obravel.Logger.Log.e("challenge id: " + data.ChallengeId);
        // Red team entries are matched against the user's owned fighters by ID and keyed by the
        // owned-fighter key. A red fighter not found there is skipped.
        List<KeyValuePair<long, FighterInfo>> playerTeam = new List<KeyValuePair<long, FighterInfo>>();

        foreach (GymVsGymFighterSimpleDTO item in data.GetRedTeam())
        {
            foreach (var ownedFighter in GymManager.Instance.Gym.OwnedFighters)
            {
                if (ownedFighter.Value.ID == item.Id)
                {
                    playerTeam.Add(new KeyValuePair<long, FighterInfo>(ownedFighter.Key, ownedFighter.Value));
                    break;
                }
            }
        }

        // The blue team is built straight from the DTOs and keyed by fighter ID.
        List<KeyValuePair<long, FighterInfo>> opponentTeam = new List<KeyValuePair<long, FighterInfo>>();
        foreach (GymVsGymFighterSimpleDTO item in data.GetBlueTeam())
        {
            opponentTeam.Add(new KeyValuePair<long, FighterInfo>(item.Id, new FighterInfo(item as FighterSimpleDTO)));
        }

        // Runs the list-based Init first, so the handlers and team lists are set for the steps
        // below.
        Init(playerTeam, opponentTeam, data.ChallengeId);
        foreach (GymVsGymFighterSimpleDTO item in data.GetRedTeam())
        {
            Obravel.Logger.Log.e("1Error: " + item.IsDefeated + " teamId" + item.Id);
            if (item.IsDefeated)
            {
                // Scans indices 0 to 6, which needs seven widgets per team. Each defeated red
                // fighter gives the opponent a point, marks its widget and advances the round. For
                // example, two defeated red fighters and one defeated blue fighter give 2–1 and
                // raise currentRound by 3.
                for (int i = 0; i < 7; i++)
                {
                    if (widgetHandler.GetWidget(i, true).Fighter.ID == item.Id)
                    {
                        UpdateScore(false);
                        widgetHandler.GetWidget(i, true).Defeated();

                        currentRound++;
                    }
                }
            }
        }

        foreach (GymVsGymFighterSimpleDTO item in data.GetBlueTeam())
        {
            Obravel.Logger.Log.e("2Error: " + item.IsDefeated + " teamId" + item.Id);
            if (item.IsDefeated)
            {
                for (int i = 0; i < 7; i++)
                {
                    if (widgetHandler.GetWidget(i, false).Fighter.ID == item.Id)
                    {
                        widgetHandler.GetWidget(i, false).Defeated();
                        currentRound++;
                        UpdateScore(true);
                    }
                }
            }
        }








        // Replays saved picks. RedId selects the user fighter, and BlueId selects the opponent
        // only when a user pick exists, which schedules PostFightRequest two seconds later.
        if (data.RedId != 0)
        {
            UpdatePlayerFighter((int)data.RedId);
        }

        if (data.BlueId != 0)
        {
            if (playerCurrentFighterInfo == null)
            {
                EnableFighterSelection();
            }
            else
            {
                UpdateOpponentFighter((int)data.BlueId);
            }
        }

        // Decides how to resume. With no user pick, selection is enabled; with no opponent pick,
        // Ready draws one; with both IDs saved, the pending two-second post is cancelled and Ready
        // posts now. The last two branches run only when both infos are set but one saved ID is
        // zero.
        if (playerCurrentFighterInfo == null) { EnableFighterSelection(); }
        else if (opponentCurrentFighterInfo == null) { Ready(); }
        else if (data.BlueId != 0 && data.RedId != 0) { CancelInvoke("PostFightRequest"); Ready(); }
        else if (data.RedId == 0) { EnableFighterSelection(); }
        else if (data.BlueId == 0)
        {
            DisableFighterSelection(); Ready();
        }
    }

    #endregion PREVIOUS FIGHT HANDLING
}
