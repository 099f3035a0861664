/*
 * Shows one tournament bracket match. Init fills the names, gyms and face icons straight from the
 * bracket DTO. It also requests the fight data for the bracket's latest fight. When that data
 * arrives, LoadFighterInfos completes the first fighter, then the second, and only then shows the
 * pre-fight or post-fight panel and sets both level sprites. fightDTO, bracketDTO and the two
 * fighters are the state shared along this callback chain; any failed request stops the chain with
 * an error popup.
 */
using Common.Operations.CustomOperations;
using Common.Operations.RequestAndResponse;
using Common.Operations.RequestAndResponse.Interfaces;
using UnityEngine;
using Obravel.Common;
using Obravel.Operations.CustomOperations;

using Common.Operations.DataTransferObjects;
using Common.Operations.DataTransferObjects.Tournament;
using Assets.Scripts.User;

public class TournamentBreakdown : FightArenaBreakdown
{
    [SerializeField]
    private UILabel redName;

    [SerializeField]
    private UILabel blueName;

    [SerializeField]
    private UILabel redGym;

    [SerializeField]
    private UILabel blueGym;

    [SerializeField]
    private UISprite redLevel;

    [SerializeField]
    private UISprite blueLevel;

    [SerializeField]
    private GameObject prefightObject;

    [SerializeField]
    private GameObject postFightObject;
    
    [Header("Post Fight fields")]
    [SerializeField]
    private UILabel roundWonLabel;

    [SerializeField]
    private UILabel methodLabel;

    [Header("Prefight fields")]
    [SerializeField]
    private UILabel weightclassLabel;

    [SerializeField]
    private UILabel tierLabel;

    [SerializeField]
    private UILabel bestOfLabel;

    [SerializeField]
    private UILabel timeLeftLabel;

    [SerializeField]
    private UILabel dateLabel;

    [SerializeField]
    private UILabel timeLabel;


    [SerializeField]
    private UITexture redFighterTexture;

    [SerializeField]
    private UITexture blueFighterTexture;

    /// <summary>
    /// Needed for the time counter
    /// </summary>
    private Common.Operations.DataTransferObjects.FightDTO fightDTO;

    /// <summary>
    /// Kept from Init so the callbacks can read IDs, names and the winner.
    /// </summary>
    private TournamentBracketDTO bracketDTO;

    /// <summary>
    /// Filled by LoadFighterInfos; read only once both fighters are complete.
    /// </summary>
    private FighterInfo redFighter;

    private FighterInfo blueFighter;

    public void Init(TournamentBracketDTO _bracket)
    {
        bracketDTO = _bracket;
        
        // The labels and icons below are set whatever the response, so a failed request still
        // shows names but never switches panels.
        CustomNetwork.Operations.FightDataOp.SendRequest(
            (response) =>
            {
                fightDTO = response.GetFight();
                LoadFighterInfos();
            },
            new FightDataRequest(bracketDTO.GetLatestFightID()),
            (returnCode) => { OperationErrorHandler.SimpleMessageShowPopup(returnCode); });

        redName.text = bracketDTO.FirstFighterName;
        blueName.text = bracketDTO.SecondFighterName;
        redGym.text = bracketDTO.FirstFighterGymName;
        blueGym.text = bracketDTO.SecondFighterGymName;

        // .Value throws InvalidOperationException if either fighter ID is null, so both bracket
        // slots must be filled.
        playerIcon.mainTexture = Singleton<IconManager>.Instance.GetIcon(IconType.FighterFace, bracketDTO.FirstFighterId.Value);
        opponentIcon.mainTexture = Singleton<IconManager>.Instance.GetIcon(IconType.FighterFace, bracketDTO.SecondFighterId.Value);
    }

    void LoadFighterInfos()
    {
        Singleton<GymManager>.Instance.Gym.CompleteFighterFromID(
            bracketDTO.FirstFighterId.Value,
            first =>
            {
                redFighter = first;
                // Nested so the second lookup starts only after the first succeeds; the panel
                // choice and level sprites need both fighters.
                Singleton<GymManager>.Instance.Gym.CompleteFighterFromID(
                    bracketDTO.SecondFighterId.Value,
                    second =>
                    {
                        blueFighter = second;
                        // No winner yet means the match is still upcoming.
                        if (!bracketDTO.WinnerUserId.HasValue)
                        {
                            InitPre();
                        }
                        else
                        {
                            InitPost();
                        }
                        // Sprite names are the prefix plus the level, so level 12 gives
                        // "save_numbers_12".
                        redLevel.spriteName = "save_numbers_" + redFighter.Level;
                        blueLevel.spriteName = "save_numbers_" + blueFighter.Level;
                    },
                    errorCode => { OperationErrorHandler.SimpleMessageShowPopup(errorCode); });
            },
            errorCode => { OperationErrorHandler.SimpleMessageShowPopup(errorCode); });
    }

    void InitPre()
    {
        prefightObject.SetActive(true);
        postFightObject.SetActive(false);

        // The remaining time is fightDTO.Date minus CustomDate.Now. If the fight date has already
        // passed, the difference is negative.
        timeLeftLabel.text = Util.IntToTimeString((fightDTO.Date - CustomDate.Now), 1000);
        dateLabel.text = fightDTO.Date.ToString();
        timeLabel.text = fightDTO.Date.ToString();
    }

    void InitPost()
    {
        prefightObject.SetActive(false);
        postFightObject.SetActive(true);
    }

    public void RedFighterInfo()
    {
    }

    public void BlueFighterInfo()
    {
    }
}
