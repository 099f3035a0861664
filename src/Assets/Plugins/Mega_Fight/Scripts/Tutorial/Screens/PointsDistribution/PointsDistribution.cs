/*
 * Runs a screen where the player spreads a pool of skill points over a fighter's skills before
 * recruiting. Init sets the pool from config and, outside the tutorial, loads extra fighter data
 * before FighterLoaded builds one row per skill and fills pointsPlacement, the skill-id-to-points
 * map that each +/- press edits through PressedAction and SkillsDistribution. A press also plays a
 * matching animation on up to two preview avatars, which arrive through TakeControl. AcceptPressed
 * confirms and may Autofill leftover points, then Submit sends the map to the server or, in the
 * tutorial, only fires the tutorial callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.User;
using Common.Enums;
using Common.Helpers;
using Common.Models.StorageModels.GridStorageItems;
using Common.Operations.DataTransferObjects;
using Common.Operations.RequestAndResponse;
using I2.Loc;
using UnityEngine;
using Obravel.Extentions;
using Obravel.Operations.CustomOperations;
using Obravel.Storage;

public class PointsDistribution : MMAScreen
{

    [SerializeField]
    private GameObject elementPrefab;
    [SerializeField]
    private UIGrid grid;
    [SerializeField]
    private UILabel poolLabel;
    [SerializeField]
    private UILabel skillTitleLabel;
    [SerializeField]
    private UILabel skillDescLabel;
    [SerializeField]
    private UITexture portrait;
    [SerializeField]
    private AnimatedButton acceptButton;    

    private List<PointsDistElement> elements;
    /// <summary>
    /// Row whose highlight is on; PressedAction turns it off before moving the highlight, so at
    /// most one row is lit.
    /// </summary>
    private PointsDistElement highlightedElement;
    /// <summary>
    /// Skill id to its current points; rows are built from the same list, so its keys and the rows'
    /// skills match.
    /// </summary>
    private Dictionary<byte, int> pointsPlacement;
    /// <summary>
    /// Points still unspent; it grows on a minus press and shrinks on a plus press.
    /// </summary>
    private int startingPool = 0; //base pool
    private FighterInfo myFighter;
    private List<FighterSkillDTO> fighterSkills;
    private Transform fighter2Mover;
    private Action customCallback;
    /// <summary>
    /// Starts at 0, so the first press on any row with a nonzero skill id always plays that skill's
    /// animation.
    /// </summary>
    private byte lastSkill;
    private List<UI_Fighter_Animation> fighterAvatars;
    private bool isFirst = true;
    /// <summary>
    /// Snapshot of pointsPlacement taken on the first press; it is the lower bound a minus press
    /// can't go below.
    /// </summary>
    private Dictionary<byte, int> firstPoints = new Dictionary<byte, int>();

    public void Init(FighterInfo fighter, Action _callback = null)
    {
        customCallback = _callback;
        base.Init();
        myFighter = fighter;
        // Adding 0.5 before the int cast rounds a non-negative config value to the nearest whole
        // number, e.g. 9.6 becomes (int)10.1 = 10.
        startingPool += (int)(ConfigHelper.Get(ConfigTypes.total_skill_point_for_figter_recruit_manually) + 0.5f);
		poolLabel.text = startingPool.ToString();
        elements = new List<PointsDistElement>();


        // Outside the tutorial the rows need the fighter's extra data, so FighterLoaded waits for
        // the load to finish; on failure the error handler shows a popup and goes back, and the
        // rows are not built.
        if (!TutorialManager.Instance.isTutorial)
        {
            PopupSystem.Instance.ShowLoadingAnimation();



            GymManager.Instance.Gym.LoadSingleAdditionalDTO(myFighter, () => {
                FighterLoaded();
                PopupSystem.Instance.HideLoadingAnimation();
            }, (short errorCode) =>
            {
                OperationErrorHandler.MessagePopupWithScreenBack(errorCode);
            });
        }
        else
        {
            FighterLoaded();
        }
    }

    private void FighterLoaded()
    {
        pointsPlacement = new Dictionary<byte, int>();
        List<FighterSkillDTO> skillList = new List<FighterSkillDTO>();

        // A fighter with skills keeps them minus skill id 18; one without gets every AllSkillsEnum
        // value at 0 points.
        if (myFighter.Skills.Count > 0)
        {
            foreach(FighterSkillDTO STR in myFighter.Skills)
            {
                if(STR.SkillId!=18)
                {
                    skillList.Add(STR);
                }
            }
        }
        else
        {
            foreach (AllSkillsEnum allskiSkills in Enum.GetValues(typeof(AllSkillsEnum)))
            {
                skillList.Add(new FighterSkillDTO((byte)allskiSkills, 0));
            }
        }

        // Row order follows FighterSkills.SkillSorting, not the order the fighter or the enum
        // gives.
        skillList.Sort(delegate (FighterSkillDTO a, FighterSkillDTO b) { return FighterSkills.SkillSorting(a.SkillId,b.SkillId);});

        
        foreach (FighterSkillDTO fS in skillList)
        {
            GameObject _go = NGUITools.AddChild(grid.gameObject, elementPrefab);
            PointsDistElement elScript = _go.GetComponent<PointsDistElement>();
            elScript.Init(fS.SkillId, fS.SkillPoints, false, PressedAction);
            elements.Add(elScript);
            // Dictionary.Add throws on a repeated key, so each skill id may appear only once in
            // skillList.
            pointsPlacement.Add(fS.SkillId, fS.SkillPoints);
        }

        grid.enabled = true;
        grid.GetComponentInParent<UIScrollView>().ResetPosition();
        // TakeControl is handed over as the avatar callback; the avatars it collects are what
        // SetFightersMover and DisplayMove index below.
        portrait.mainTexture = IconManager.Instance.GetRealTimeTextureByFighters(myFighter.fighterSimpleDTO, myFighter.fighterSimpleDTO, false, null, null, TakeControl);

        // Needs fighterAvatars to hold at least two avatars by now, as it reads indexes 0 and 1
        // without a check.
        SetFightersMover();

        DisplayMove(0,UI_Fighter_Moves.IDLE);
        DisplayMove(1,UI_Fighter_Moves.INVISIBLE);

        if (ShowingNavigation)
        {
            ShowQuestsNavigation();
        }
    }
    public override void Close()
    {
        base.Close();
        BodyRenderSceneHelper.StopRenderingPortrait();
    }
    /// <summary>
    /// Caches the mover under avatar 0 that Calibrate2ndFighterPos shifts, and resets the scale of
    /// both avatars' calibration nodes to 1.
    /// </summary>
    private void SetFightersMover()
    {
        fighter2Mover = Util.FindDeepChild(fighterAvatars[0].transform, "CalibrationMover");

        var objToScaleTransform = Util.FindDeepChild(fighterAvatars[0].transform, "Calibration");
        if (objToScaleTransform != null)
        {
            objToScaleTransform.transform.localScale = new Vector3(1, 1, 1);
        }

        var objToScaleTransform2 = Util.FindDeepChild(fighterAvatars[1].transform, "Calibration");
        if (objToScaleTransform2 != null)
        {
            objToScaleTransform2.transform.localScale = new Vector3(1, 1, 1);
        }
    }

    /// <summary>
    /// Eases the pool label's color and scale back to white and 1 after ClickEffect pushes them
    /// away; the lerp uses deltaTime, so each frame closes a fraction of the gap.
    /// </summary>
    private void Update()
    {
        if (poolLabel.color != Color.white)
        {
            poolLabel.color = Color.Lerp(poolLabel.color, Color.white, Time.deltaTime);
        }
        if (poolLabel.gameObject.transform.localScale != Vector3.one)
        {
            poolLabel.gameObject.transform.localScale = Vector3.Lerp(poolLabel.gameObject.transform.localScale, Vector3.one, Time.deltaTime * 2);
        }
    }

    /// <summary>
    /// Called by a row's +/- buttons with modifier as the signed step. It selects and describes the
    /// pressed skill, picks the animation, and only then applies points unless a tutorial step
    /// holds the press back.
    /// </summary>
    private void PressedAction(PointsDistElement pde, int modifier)
    {
        // Once the tutorial's accept step is active, presses change nothing, not even the
        // highlight.
        if (tutorialSkillsDistributeAccept != null)
        {
            return;
        }

        if (highlightedElement != null)
        {
            highlightedElement.SetHighlight(false);
        }

        highlightedElement = pde;

        highlightedElement.SetHighlight(true);
        SkillGRSI skillData = Storage.GetGrid<SkillGSI>().Get(pde.GetSkill());
        skillTitleLabel.text = skillData.Name;
        skillDescLabel.text = skillData.Description;

        UI_Fighter_Moves moveToDisplay = UI_Fighter_Moves.IDLE;
        UI_Fighter_Moves secondMove = UI_Fighter_Moves.INVISIBLE;

        // Skills flagged here need a partner figure, so avatar 1 plays a paired move.
        bool multipleSkeletons = false;

        switch (pde.GetSkill())
        {
            case 1:
                moveToDisplay = UI_Fighter_Moves.CLINCHWORK;
                multipleSkeletons = true;
                break;
            case 2:
                moveToDisplay = UI_Fighter_Moves.PUNCH;
                break;
            case 3:
                moveToDisplay = UI_Fighter_Moves.ELBOW;
                break;
            case 4:
                moveToDisplay = UI_Fighter_Moves.AGILITY;
                break;
            case 5:
                moveToDisplay = UI_Fighter_Moves.CONDITIONING;
                break;
            case 6:
                moveToDisplay = UI_Fighter_Moves.STRENGTH;
                break;
            case 7:
                moveToDisplay = UI_Fighter_Moves.GRAPPLING;
                multipleSkeletons = true;
                break;
            case 8:
                moveToDisplay = UI_Fighter_Moves.SUBMISSIONDEFENSE;
                multipleSkeletons = true;
                break;
            case 9:
                moveToDisplay = UI_Fighter_Moves.TAKEDOWN;
                multipleSkeletons = true;
                break;
            case 10:
                moveToDisplay = UI_Fighter_Moves.TAKEDOWNDEFENSE;
                multipleSkeletons = true;
                break;
            case 11:
                moveToDisplay = UI_Fighter_Moves.SUBMISSION;
                multipleSkeletons = true;
                break;
            case 12:
                moveToDisplay = UI_Fighter_Moves.STRIKEDEFENSE;
                multipleSkeletons = true;
                break;
            case 13:
                moveToDisplay = UI_Fighter_Moves.KNEEDEFENSE;
                multipleSkeletons = true;
                break;
            case 14:
                moveToDisplay = UI_Fighter_Moves.KICKDEFENSE;
                multipleSkeletons = true;
                break;
            case 15:
                moveToDisplay = UI_Fighter_Moves.LOWKICK;
                break;
            case 16:
                moveToDisplay = UI_Fighter_Moves.HIGHKICK;
                break;
            case 17:
                moveToDisplay = UI_Fighter_Moves.KNEE;
                break;
        }
        // Positions are set on every press, even when the same skill is pressed again and the
        // animation is not replayed.
        Calibrate2ndFighterPos(moveToDisplay);


        if (lastSkill != pde.GetSkill())
        {
            if (multipleSkeletons)
            {
                // The partner's move is the same enum value plus 100, e.g. a paired move with
                // value v sends v + 100 to avatar 1.
                secondMove = moveToDisplay + 100;
            }

            DisplayMove(0,moveToDisplay);
            DisplayMove(1, secondMove);
   

            lastSkill = pde.GetSkill();
        }

        // While the skill-pick step is active, only the requested skill completes it; every press
        // in this step returns before any points change.
        if (tutorialSkillSelect != null)
        {
            if (pde.GetSkill() == tutorialSkillSelectID)
            {
                Destroy(skillHighlight.gameObject);
                tutorialSkillSelect();
                tutorialSkillSelect = null;
            }
            return;
        }
        SkillsDistribution(pde, modifier);
        ClickEffect();

    }

    /// <summary>
    /// Applies one +/- step to the pressed skill. A step goes through only if it is positive, or
    /// negative on a skill above 0; the pool can't drop below 0; and the skill can't go under its
    /// first-press value.
    /// </summary>
    private void SkillsDistribution(PointsDistElement pde, int modifier)
    {
        
        int actualPoints = pointsPlacement[pde.GetSkill()];
        // Snapshot on the first call only, taken before any change, so it holds the points the
        // rows started with.
        if(isFirst)
        {
            foreach(KeyValuePair<byte,int> a in pointsPlacement)
            {
                firstPoints.Add(a.Key, a.Value);
            }
        }

        // The two ifs nest with no braces. Example: pool 0 and modifier +1 gives 0 - 1 = -1, which
        // is not > -1, so it is blocked; pool 3 and modifier -1 on a skill at 0 fails the first
        // test.
        if(modifier >0 || (actualPoints >0 && modifier <0))
        if (startingPool - modifier > -1)
        {
                if(tutorialSkillsDistributeAccept == null)
                if (pointsPlacement[pde.GetSkill()]+modifier >= firstPoints[pde.GetSkill()])
                {
                    pointsPlacement[pde.GetSkill()] = pointsPlacement[pde.GetSkill()] + modifier;
                    startingPool -= modifier;
                    poolLabel.text = startingPool.ToString();
                    highlightedElement.UpdatePoints(actualPoints + modifier);
                }
            // Runs whenever the pool check passes, even if the floor check skipped the change.
            SkillsDistributionTutorial(pde);

        }
        
        if (isFirst)
        {
            isFirst = false;
        }
    }

    /// <summary>
    /// In the spend-points tutorial step, the first accepted press ends the flashing loop via
    /// isPressedPlus, and reaching a pool of exactly 0 fires the step's callback once and clears
    /// every row's highlight.
    /// </summary>
    private void SkillsDistributionTutorial(PointsDistElement pde)
    {
        if (tutorialSkillsDistributed != null)
        {
            if (!isPressedPlus)
            {
                isPressedPlus = true;
                StopCoroutine(PlusFlash());
            }
            if (startingPool == 0)
            {
                tutorialSkillsDistributed();
                tutorialSkillsDistributed = null;
                elements.ForEach(e => e.DeleteHighlight());
            }
        }
    }
    /// <summary>
    /// Each press grows the label by 0.25 per axis; ClampMagnitude caps the vector length at 3, so
    /// each axis stays under about 1.73 (3 / √3).
    /// </summary>
    private void ClickEffect()
    {
        if (startingPool <= 0)
        {
            poolLabel.color = Color.red;
        }

        poolLabel.gameObject.transform.localScale += new Vector3(0.25f,0.25f,0.25f);
        poolLabel.gameObject.transform.localScale = Vector3.ClampMagnitude(poolLabel.gameObject.transform.localScale,3.0f);
    }
    /// <summary>
    /// Places avatar 0 and the partner mover for the move's paired stance; moves with no case here
    /// keep their positions, but the rotation is always zeroed.
    /// </summary>
    private void Calibrate2ndFighterPos(UI_Fighter_Moves fighterMove)
    {
        switch (fighterMove)
        {
            case(UI_Fighter_Moves.INVISIBLE):
            case(UI_Fighter_Moves.PUNCH):
            case (UI_Fighter_Moves.HIGHKICK):
            case (UI_Fighter_Moves.LOWKICK):
            case (UI_Fighter_Moves.ELBOW):
            case (UI_Fighter_Moves.KNEE):
            case (UI_Fighter_Moves.AGILITY):
            case (UI_Fighter_Moves.STRENGTH):
            case (UI_Fighter_Moves.CONDITIONING):
            case (UI_Fighter_Moves.IDLE):
                fighterAvatars[0].transform.localPosition = Vector3.zero; 
                break;
            case (UI_Fighter_Moves.SUBMISSION):
            case (UI_Fighter_Moves.SUBMISSIONDEFENSE):
            case (UI_Fighter_Moves.GRAPPLING):
            case (UI_Fighter_Moves.SUBMISSIONVICTIM):
            case (UI_Fighter_Moves.FAILEDSUBMISSION):
            case (UI_Fighter_Moves.GRAPPLINGVICTIM):
                fighter2Mover.localPosition = new Vector3(0, 0, 0);
                fighterAvatars[0].transform.localPosition = Vector3.zero; 
                break;

            case (UI_Fighter_Moves.TAKEDOWN):
            case (UI_Fighter_Moves.TAKEDOWNDEFENSE):
            case (UI_Fighter_Moves.CLINCHWORK):
            case (UI_Fighter_Moves.KNEEDEFENSE):
            case (UI_Fighter_Moves.TAKEDOWNVICTIM) :
            case (UI_Fighter_Moves.FAILEDTAKEDOWN) :
            case (UI_Fighter_Moves.CLINCHVICTIM) :
                fighter2Mover.localPosition = new Vector3(0, 0, 90);
                fighterAvatars[0].transform.localPosition = new Vector3(0, 0, -1.5f);
                break;

            case (UI_Fighter_Moves.STRIKEDEFENSE):
            case (UI_Fighter_Moves.KICKDEFENSE):
            case (UI_Fighter_Moves.FAILEDSTRIKE):
            case (UI_Fighter_Moves.FAILEDKNEE):
            case (UI_Fighter_Moves.FAILEDKICK):
                fighter2Mover.localPosition = new Vector3(0,0,150);
                fighterAvatars[0].transform.localPosition = new Vector3(0, 0, -2.45f);
                break;

        }
        fighterAvatars[0].transform.localEulerAngles = Vector3.zero;
    }

    /// <summary>
    /// Blocks repeat accepts in the tutorial accept step; unLatch clears it after 2 seconds, and
    /// Submit's fail callback clears it too.
    /// </summary>
    bool lagLatch;
    public void AcceptPressed()
    {
        // Accept is ignored during skill picking, and during point spending unless the screen is
        // in quest navigation, where ShowQuestsNavigation runs the same spending step.
        if (tutorialSkillSelect != null || (tutorialSkillsDistributed != null && !ShowingNavigation))
        {
            return;
        }
        if (tutorialSkillsDistributeAccept != null)
        {
            if (!lagLatch)
            {             
                lagLatch = true;
                Autofill();
                Submit();
                // Invoke finds the method by name, so renaming unLatch would make the latch stay
                // set.
                Invoke("unLatch", 2);
            }
        }

        else
        {
            // Leftover points ask whether to spread them at random before submitting; a fully
            // spent pool asks for a plain confirmation.
            if (startingPool != 0)
            {
                PopupSystem.Instance.ShowConfirmationPopup(I2.Loc.ScriptLocalization.Screens_Popup.fighter_distributeUnspent, () =>
                {
                    Autofill();
                    Submit();
                }, null, false, false);
            }
            else
            {
                PopupSystem.Instance.ShowConfirmationPopup(I2.Loc.ScriptLocalization.Screens_Popup.fighter_skillsConfim, Submit, null, false, true);
            }
        }
    }

    private void unLatch()
    {
        lagLatch = false;
    }

    /// <summary>
    /// In the tutorial no request is sent; only the accept-step callback runs, if one is set.
    /// </summary>
    private void Submit()
    {

        if (TutorialManager.Instance.isTutorial)
        {
            if (tutorialSkillsDistributeAccept != null)
            {
                tutorialSkillsDistributeAccept();
            }
            return;
        }

        fighterSkills = new List<FighterSkillDTO>();
        PopupSystem.Instance.ShowLoadingAnimation();
        // Sends every skill in pointsPlacement, including ones left at 0.
        foreach (KeyValuePair<byte, int> entry in pointsPlacement)
        {
            FighterSkillDTO fighterSkill = new FighterSkillDTO(entry.Key, entry.Value);
            fighterSkills.Add(fighterSkill);
        }

        CustomNetwork.Operations.FighterRecruitManuallyOp.SendRequest(
            (FighterRecruitManuallyResponse response) =>
            {
                // With a custom callback the screen returns and hands control to that callback;
                // otherwise it returns to the previous screen and, if that is Recruit, tells it
                // points were given.
                if (customCallback != null)
                {
                    ScreensManager.Instance.OpenPreviousBundleScreen();
                    customCallback();
                }
                else
                {
                    if (ShowingNavigation)
                    {
                        NavigationQuestsManager.Instance.MarkCompleted(this);
                    }
                    ScreensManager.Instance.OpenPreviousBundleScreen();
                    if (ScreensManager.Instance.CurrentScreen is Recruit)
                    {
                        Recruit mmaScreen = ((Recruit)ScreensManager.Instance.CurrentScreen);
                        mmaScreen.PointsDistributed(myFighter);
                    }
                    PopupSystem.Instance.HideLoadingAnimation();
                }
            },
            new FighterRecruitManuallyRequest(myFighter.ID, fighterSkills.ToArray()),
            new FailCallback((short code) =>
            {
                PopupSystem.Instance.ShowMessagePopup(string.Format(I2.Loc.ScriptLocalization.Screens_Popup.game_error, code));
                lagLatch = false;
            })
        );

    }

    /// <summary>
    /// Adds startingPool single points, each to a skill key picked uniformly at random, so one
    /// skill may get several; e.g. a pool of 3 over 17 skills makes 3 independent picks.
    /// </summary>
    private void Autofill()
    {
        for (int i = 0; i < startingPool; i++)
        {
            byte a = new List<byte>(pointsPlacement.Keys)[UnityEngine.Random.Range(0, pointsPlacement.Count)];
            pointsPlacement[a] = pointsPlacement[a] + 1;
        }
    }

    /// <summary>
    /// Avatars are kept in the order they arrive, so the first becomes index 0, the main fighter,
    /// and the second becomes index 1, the partner.
    /// </summary>
    public void TakeControl(UI_Fighter_Animation fighter)
    {
        if (fighterAvatars == null)
        {
            fighterAvatars = new List<UI_Fighter_Animation>();
        }
        fighterAvatars.Add(fighter);
    }

    /// <summary>
    /// Does nothing if the avatar at that index hasn't arrived yet, so early calls are harmless.
    /// </summary>
    private void DisplayMove(int fighterIndex,UI_Fighter_Moves move)
    {
        if(fighterAvatars!=null && fighterAvatars.Count > fighterIndex)
        {
            fighterAvatars[fighterIndex].anim.speed = 1f;
            fighterAvatars[fighterIndex].SetNewQueue(new UI_Fighter_Moves[] { move});
        }
    }

    #region TutorialSpecific

    /// <summary>
    /// Scrolling is locked during skill picking and accepting so the highlighted row or button
    /// stays in place.
    /// </summary>
    private void SetScrollEnabled(bool state)
    {
        UIScrollView scrollComponent = grid.transform.parent.GetComponent<UIScrollView>();
        if (scrollComponent != null)
        {
            scrollComponent.enabled = state;
        }
    }
    private TutorialHighlight skillHighlight;
    private Action tutorialSkillSelect;
    private int tutorialSkillSelectID;
    /// <summary>
    /// Starts the skill-pick step: highlights the row for skillID if there is one, and
    /// PressedAction calls doneCallback once that skill is pressed.
    /// </summary>
    public void TutorialHighlightSkills(byte skillID, Action doneCallback)
    {
        PointsDistElement _el = elements.Find(x => x.GetSkill() == skillID);
        if (_el != null)
        {
            skillHighlight = ScreenElementsHelper.GetWidgetHighlight(_el.GetComponent<UIWidget>());
        }
        tutorialSkillSelect = doneCallback;
        tutorialSkillSelectID = skillID;
        SetScrollEnabled(false);
    }

    private Action tutorialSkillsDistributed;
    private bool isPressedPlus = false;
    /// <summary>
    /// Starts the spend-points step; SkillsDistributionTutorial calls doneCallback once the pool
    /// reaches 0.
    /// </summary>
    public void TutorialHighlightPlus(Action doneCallback)
    {
        tutorialSkillsDistributed = doneCallback;
        SetScrollEnabled(true);
        StartCoroutine(PlusFlash());
    }
    /// <summary>
    /// Flashes each row in turn 0.1 s apart, waits 2 s, then starts a new run of itself until
    /// isPressedPlus is set.
    /// </summary>
    private IEnumerator PlusFlash()
    {
        foreach (PointsDistElement point in elements)
        {
            point.TutorialHighlight();
            yield return new WaitForSeconds(0.1f);
        }
        yield return new WaitForSeconds(2);

        if (!isPressedPlus)
        {
            StartCoroutine(PlusFlash());
        }
    }


    private Action tutorialSkillsDistributeAccept;
    /// <summary>
    /// Starts the accept step; from now on PressedAction ignores presses and AcceptPressed
    /// autofills and submits.
    /// </summary>
    public void TutorialHighlightAccept(Action doneCallback)
    {
        SetScrollEnabled(false);
        tutorialSkillsDistributeAccept = doneCallback;
        ScreenElementsHelper.GetWidgetHighlight(acceptButton.GetComponent<UIWidget>());
    }




    #endregion
    #region Quest Navigation

    /// <summary>
    /// Quest navigation reuses the tutorial steps: spend the pool, then highlight accept, with an
    /// empty final callback.
    /// </summary>
    private void ShowQuestsNavigation()
    {
        TutorialHighlightPlus(() => {
            TutorialHighlightAccept(() =>
            {

            });
        });
    }

    #endregion

}
