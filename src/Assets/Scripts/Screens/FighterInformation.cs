/*
 * Displays a fighter profile: title, win/loss/draw record, level bar, origin, body data,
 * win-method percentages and a grid of per-move statistics. One Init takes a fighter held on the
 * client, asks the gym to load its additional data and then fills the screen through
 * UpdateInformation; the other Init takes fighter data as FighterInfoJsonData and fills everything
 * at once. The portrait is rendered by a coroutine once IconManager is ready, and again on
 * returning to the screen and when this fighter's skills change. Owned fighters can be removed
 * through a confirmation popup and a server request, and the tutorial methods highlight parts of
 * the screen.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Assets.Common.Helpers;
using Common.Models.StorageModels.GridStorageItems;
using Common.Operations.DataTransferObjects;
using Common.Operations.RequestAndResponse;
using GameAnalyticsSDK;
using I2.Loc;
using UnityEngine;
using Obravel.Logger;
using Obravel.Operations.CustomOperations;
using Obravel.Storage;

public class FighterInformation : SwipingMMAScreen
{
    /// <summary>
    /// Set only by the FighterInfo overload of Init; the JSON overload leaves it untouched, and
    /// RefreshScreen and SkillUpdated do nothing while it is null.
    /// </summary>
    private Assets.Scripts.User.FighterInfo fighter;

    [SerializeField]
    UIElements.FighterInformation informationData = new UIElements.FighterInformation();

    [SerializeField]
    UIGrid grid;

    [SerializeField]
    FighterStatItem statPrefab;

    [SerializeField]
    UILabel proLabel;

    [SerializeField]
    UITexture portrait;

    [SerializeField]
    UISprite splash;

    [SerializeField]
    UISprite levelImage;

    [SerializeField]
    GameObject kickButton;

    [SerializeField]
    UIProgressBar tkoCircle;

    [SerializeField]
    UIProgressBar subCircle;

    [SerializeField]
    UIProgressBar decCircle;

    [SerializeField]
    GameObject levelBarPrefab;

    [SerializeField]
    GameObject levelBarAnchor;

    LevelBar levelBarInstance;

    bool playerOwned;
    /// <summary>
    /// Set by EnableFightButton and run by FightButtonClicked.
    /// </summary>
    System.Action fightButtonAction;
    [SerializeField]
    GameObject fightButton;

    /// <summary>
    /// The stat rows now in the grid; each FillStatistics call destroys them and builds new ones.
    /// </summary>
    List<FighterStatItem> statItemList;
    
    /// <summary>
    /// The data last passed to FillStatistics(bool, ...), reused by ToggleProStats to rebuild the
    /// grid.
    /// </summary>
    FighterAdditionalDTO fighterAdditionalTargetAdditionalDto;

    /// <summary>
    /// Flipped by ToggleProStats to choose between professional and amateur statistics.
    /// </summary>
    bool displayingPro;

    TutorialHighlight tutHighLight;

    /// <summary>
    /// Removing the handler before adding it keeps repeated enables from registering SkillUpdated
    /// more than once.
    /// </summary>
    void OnEnable()
    {
        if(Singleton<GymManager>.Instance.Gym != null)
        {
            Singleton<GymManager>.Instance.Gym.OnChangedSkills -= SkillUpdated;
            Singleton<GymManager>.Instance.Gym.OnChangedSkills += SkillUpdated;
        }
    }

    /// <summary>
    /// Unsubscribes so the gym does not call SkillUpdated on a destroyed screen.
    /// </summary>
    protected override void OnDestroy()
    {
        if (Singleton<GymManager>.Instance.Gym != null)
        {
            Singleton<GymManager>.Instance.Gym.OnChangedSkills -= SkillUpdated;
        }
        base.OnDestroy();
    }


    public override void ReturnTo(bool shouldAnimate = true)
    {
        base.ReturnTo(shouldAnimate);
        // Renders the portrait again each time the screen is returned to.
        StartCoroutine(SetRTdelayed());
    }

    //Fighter in collection Initialization
    public void Init(Assets.Scripts.User.FighterInfo fighter, bool _playerOwned, bool removeAllowed=true)
    {
        this.fighter = fighter;

        InitFighter(_playerOwned,removeAllowed);
        
        // Owned fighters also get an InterruptActivityButton, loaded from Resources and bound to
        // this fighter.
        if (_playerOwned)
        {
            var interruptActivityButton = NGUITools.AddChild(gameObject,Resources.Load("GUI/InterruptActivityButton") as GameObject).GetComponent<InterruptActivityButton>();
            interruptActivityButton.Init(fighter);
        }
    }

    //Public Fighter Information Screen Initialization
    public void Init(FighterInfoJsonData fighterInfo, bool owned)
    {
        playerOwned = owned;
        kickButton.gameObject.SetActive(false);
        Color titleColor = !playerOwned ? Color.blue : Color.red;
        NavigationPanelHelper.ChangeCrossPanelTitle(fighterInfo.FighterInfo.FullName, false, titleColor);

        // If no weight class matches this weight, the label keeps its previous text.
        var weightClass = Storage.GetGrid<Common.Models.StorageModels.GridStorageItems.WeightClassGSI>().GetWeightClass(fighterInfo.FighterInfo.Weight);
        if (weightClass != null)
            informationData.WeightClassLabel.text = weightClass.Name;

        informationData.WinLabel.text = fighterInfo.FighterInfo.TotalWins.ToString();
        informationData.LossLabel.text = fighterInfo.FighterInfo.LoosesCount.ToString();
        informationData.DrawLabel.text = fighterInfo.FighterInfo.DrawsCount.ToString();

        informationData.WinLabel.GetComponentInParent<UITable>().Reposition();
        // ShowWLDTitles runs after 0.05 s and is found by name, so it must keep that name.
        Invoke("ShowWLDTitles", 0.05f);

        // The level bar is created once and reused by later Init or UpdateInformation calls.
        if (levelBarInstance == null)
        {
            levelBarInstance = NGUITools.AddChild(levelBarAnchor, levelBarPrefab).GetComponent<LevelBar>();
        }

        levelBarInstance.Init(fighterInfo.FighterInfo.Level, fighterInfo.FighterInfo.TotalSkillPoints);
        informationData.FromIcon.spriteName = Singleton<FighterHelper>.Instance.GetFlagSpriteName(fighterInfo.FighterInfo.NationalityID);

        informationData.CityLabel.text = Storage.GetGrid<Common.Models.StorageModels.GridStorageItems.CityGSI>().Get((short) fighterInfo.FighterInfo.CityID).Name;

        informationData.AgeLabel.text = fighterInfo.FighterInfo.Age.ToString();

        informationData.HeightLabel.text = Singleton<FighterHelper>.Instance.GetHeightString(fighterInfo.FighterInfo.Height);

        informationData.WeightLabel.text = Singleton<FighterHelper>.Instance.GetWeightString(fighterInfo.FighterInfo.Weight);

        informationData.AssociationLabel.text = Util.UppercaseFirst(fighterInfo.FighterInfo.Association);

        // Percentages arrive as fractions from 0 to 1 and are shown rounded times 100, e.g. 0.456
        // gives "46%".
        informationData.WinsProgressBar.value = fighterInfo.FighterInfo.WinsPersentage;
        informationData.WinsLabel.text = Mathf.Round(fighterInfo.FighterInfo.WinsPersentage * 100).ToString() + "%";

        tkoCircle.value = fighterInfo.FighterInfo.KOWinsPersentage;
        informationData.KotkoPercentageLabel.text = string.Format("{0}%",
            Mathf.Round(tkoCircle.value * 100));
        subCircle.value = fighterInfo.FighterInfo.SubmissionWinsPersentage;
        informationData.SubPercentageLabel.text = string.Format("{0}%",
            Mathf.Round(subCircle.value * 100));
        decCircle.value = fighterInfo.FighterInfo.DecWinsPersentage;
        informationData.DecPercentageLabel.text = string.Format("{0}%",
            Mathf.Round(decCircle.value * 100));

        FillStatistics(fighterInfo);
    }


    /// <summary>
    /// Ignores updates for other fighters, and all updates while no fighter is set; otherwise
    /// refreshes the level bar and portrait.
    /// </summary>
    void SkillUpdated(Common.Operations.DataTransferObjects.FighterSkillFullDTO dto)
    {
        if (fighter == null || dto.FighterId != fighter.ID)
        {
            return;
        }
        levelBarInstance.Init(fighter);
        StartCoroutine(SetRTdelayed());
    }

    void InitFighter(bool _playerOwned, bool removeAllowed)
    {
        playerOwned = _playerOwned;

        // The kick button appears only for an owned fighter when removal is allowed.
        kickButton.SetActive(playerOwned&&removeAllowed);

        StartCoroutine(SetRTdelayed());

        if (playerOwned)
            splash.color = Color.red;
        else
            if (!playerOwned)
            splash.color = Color.blue;
        // The splash is red for owned and blue for other fighters, both at 0.53 alpha.
        splash.alpha = 0.53f;
        FillInfo();
    }

    public void EnableFightButton(System.Action _fightButtonAction)
    {
        fightButtonAction = _fightButtonAction;
        fightButton.SetActive(true);
    }

    public void FightButtonClicked()
    {
        if (fightButtonAction != null)
            fightButtonAction();
    }








    //  Fill Elements

    IEnumerator SetRTdelayed()
    {
        // Waits until IconManager can take another render; a training fighter is drawn with the
        // STRENGTH move and "Spine2", any other with no moves.
        yield return new WaitWhile(() => !Singleton<IconManager>.Instance.ReadyForNext());

        if (fighter.IsTraining)
            portrait.mainTexture =
                Singleton<IconManager>.Instance.GetRealTimeTextureByFighter(fighter.fighterSimpleDTO, false,
                    new UI_Fighter_Moves[] { UI_Fighter_Moves.STRENGTH }, "Spine2");
        else
            portrait.mainTexture =
                Singleton<IconManager>.Instance.GetRealTimeTextureByFighter(fighter.fighterSimpleDTO, false, null, null);
    }

    /// <summary>
    /// Picks up stat rows already under the grid, so the next FillStatistics destroys them too.
    /// </summary>
    public void FillElements()
    {
        //  Get statItems

        statItemList = grid.GetComponentsInChildren<FighterStatItem>().ToList();
    }

    /// <summary>
    /// UpdateInformation runs only after the gym has loaded this fighter's additional data; on
    /// error a popup is shown that also leads back from the screen.
    /// </summary>
    void FillInfo()
    {
        Singleton<GymManager>.Instance.Gym.LoadSingleAdditionalDTO(fighter, () =>
        {
            UpdateInformation(fighter);
        },
        errorCode =>
        {
            OperationErrorHandler.MessagePopupWithScreenBack(errorCode);
        });
    }

    /// <summary>
    /// Most values come from the field fighter, while the KO, submission and points percentages and
    /// the statistics come from the parameter; FillInfo passes the same fighter for both.
    /// </summary>
    void UpdateInformation(Assets.Scripts.User.FighterInfo fighterInfo)
    {
        Color titleColor = !playerOwned ? Color.blue : Color.red;
        NavigationPanelHelper.ChangeCrossPanelTitle(fighter.fighterSimpleDTO.Info.GetFighterInfo().GetFullname(), false, titleColor);

        informationData.WeightClassLabel.text = fighter.fighterSimpleDTO.FighterInfo().WeightClass();

        int wins, draws, losses;

        fighter.fighterSimpleDTO.GetWDLCount(out wins, out draws, out losses);

        informationData.WinLabel.text = wins.ToString();

        informationData.LossLabel.text = losses.ToString();

        informationData.DrawLabel.text = draws.ToString();

        informationData.WinLabel.GetComponentInParent<UITable>().Reposition();
        Invoke("ShowWLDTitles", 0.05f);

        if (levelBarInstance == null)
        {
            levelBarInstance = NGUITools.AddChild(levelBarAnchor, levelBarPrefab).GetComponent<LevelBar>();
        }

        levelBarInstance.Init(fighter);

        informationData.FromIcon.spriteName =
            Singleton<FighterHelper>.Instance.GetFlagSpriteName(fighter.fighterSimpleDTO.FighterInfo().NatonalityId);

        informationData.CityLabel.text = Storage.GetGrid<Common.Models.StorageModels.GridStorageItems.CityGSI>().Get(fighter.fighterSimpleDTO.FighterInfo().CityId).Name;

        informationData.AgeLabel.text = fighter.fighterSimpleDTO.FighterInfo().Age.ToString();

        informationData.HeightLabel.text =
            Singleton<FighterHelper>.Instance.GetHeightString(fighter.fighterSimpleDTO.FighterInfo().Height);

        informationData.WeightLabel.text =
            Singleton<FighterHelper>.Instance.GetWeightString(fighter.fighterSimpleDTO.FighterInfo().Weight);

        // Campaign fighters show their campaign tier name in the association label instead of an
        // association.
        if (fighterInfo is CampaignFighterInfo)
            informationData.AssociationLabel.text =
            Util.UppercaseFirst(Storage.GetGrid<Common.Models.StorageModels.GridStorageItems.CampaignTiersGSI>().Get(((CampaignFighterInfo) fighterInfo).tierID).Name);
        else
            informationData.AssociationLabel.text =
            Util.UppercaseFirst(fighter.fighterSimpleDTO.Association);

        informationData.WinsProgressBar.value =  fighter.fighterSimpleDTO.GetWinsPercentage();
        informationData.WinsLabel.text  = Mathf.Round(fighter.fighterSimpleDTO.GetWinsPercentage()*100) + "%";

        
        tkoCircle.value = fighterInfo.GetKOWinsPercentage();
        informationData.KotkoPercentageLabel.text = string.Format("{0}%",
            Mathf.Round(tkoCircle.value * 100));
        subCircle.value = fighterInfo.GetSubmissionsWinsPercentage();
        informationData.SubPercentageLabel.text = string.Format("{0}%",
            Mathf.Round(subCircle.value * 100));
        decCircle.value = fighterInfo.GetPointsWinsPercentage();
        informationData.DecPercentageLabel.text = string.Format("{0}%",
            Mathf.Round(decCircle.value * 100));

        // The grid starts with professional statistics.
        FillStatistics(true,fighterInfo.fighterAdditionalDTO);
    }

    void ShowWLDTitles()
    {
        informationData.WinLabel.transform.GetChild(0).gameObject.SetActive(true);
        informationData.LossLabel.transform.GetChild(0).gameObject.SetActive(true);
        informationData.DrawLabel.transform.GetChild(0).gameObject.SetActive(true);
    }

    /// <summary>
    /// Rebuilds the grid at alpha 0 with one row per move in the statistics from
    /// FighterHelper.GetStatistics, then fades it in with TweenAlpha from its start and repositions
    /// it a frame later.
    /// </summary>
    void FillStatistics(bool isPro, FighterAdditionalDTO fighterAdditional)
    {
        fighterAdditionalTargetAdditionalDto = fighterAdditional;

        //  destroy existing and make it a list
        if (statItemList == null)
        {
            statItemList = new List<FighterStatItem>();
        }
        else
        {
            foreach (FighterStatItem item in statItemList)
            {
                Destroy(item.gameObject);
            }
            statItemList.Clear();
        }

        proLabel.text = !isPro ? "Amateur stats" : "Professional stats";

        grid.GetComponent<UIWidget>().alpha = 0;

    
        Dictionary<byte, StatisticsValues> statistics = FighterHelper.GetStatistics(fighterAdditional,isPro);

        foreach (var row in statistics)
        {

            FighterStatItem statitem = NGUITools.AddChild(grid.gameObject, statPrefab.gameObject).GetComponent<FighterStatItem>();

            statitem.Init(row.Key, 
                row.Value.GetSuccessesPercentage(),
                row.Value.Attempts);

            statItemList.Add(statitem);
        }

        grid.enabled = true;

        grid.GetComponent<TweenAlpha>().ResetToBeginning();
        grid.GetComponent<TweenAlpha>().PlayForward();
        // Any exception from starting the coroutine is swallowed, and the grid then keeps its
        // layout unrepositioned.
        try
        {
            StartCoroutine(RepositionStatistic());
        }
        catch
        {
            
        }
    }

    /// <summary>
    /// Same rebuild as the other overload, but the rows and the pro/amateur label come straight
    /// from the JSON data.
    /// </summary>
    void FillStatistics(FighterInfoJsonData fighterInfo)
    {
        //  destroy existing and make it a list
        if (statItemList == null)
        {
            statItemList = new List<FighterStatItem>();
        }
        else
        {
            foreach (FighterStatItem item in statItemList)
            {
                Destroy(item.gameObject);
            }
            statItemList.Clear();
        }

        proLabel.text = !fighterInfo.FighterInfo.isProfessional ? "Amateur stats" : "Professional stats";

        grid.GetComponent<UIWidget>().alpha = 0;

        foreach (FighterStatisticsMoveEntryJson item in fighterInfo.FighterStatistics)
        {
            FighterStatItem statitem = NGUITools.AddChild(grid.gameObject, statPrefab.gameObject).GetComponent<FighterStatItem>();
            
            float winPercentage = 0f;
            // A move with no attempts shows 0 instead of dividing by zero.
            if (item.TotalAttempts > 0)
            {
                // Multiplying by 1.0f first makes the division floating point for integer counts:
                // 3 successes in 4 attempts gives 0.75, not 0.
                winPercentage = 1.0f *  item.Successes / item.TotalAttempts;
            }


            statitem.Init(item.MoveGroupID, winPercentage, item.TotalAttempts);

            statItemList.Add(statitem);
        }

        grid.enabled = true;

        grid.GetComponent<TweenAlpha>().ResetToBeginning();
        grid.GetComponent<TweenAlpha>().PlayForward();
        try
        {
            StartCoroutine(RepositionStatistic());
        }
        catch
        {

        }
    }

    /// <summary>
    /// Destroy takes effect only at the end of the frame, so repositioning at once would still lay
    /// out the removed rows.
    /// </summary>
    IEnumerator RepositionStatistic()
    {
        yield return new WaitForEndOfFrame();
        grid.Reposition();
    }


    /// <summary>
    /// Rebuilds the grid from the saved data with the other stat set; it needs UpdateInformation to
    /// have stored that data first.
    /// </summary>
    public void ToggleProStats()
    {
        displayingPro = !displayingPro;
 
        FillStatistics(displayingPro,fighterAdditionalTargetAdditionalDto);
    }

    public override void RefreshScreen()
    {
        if(fighter == null)
        {
            return;
        }

        Color titleColor = !playerOwned ? Color.blue : Color.red;
        NavigationPanelHelper.ChangeCrossPanelTitle(fighter.fighterSimpleDTO.Info.GetFighterInfo().GetFullname(), false, titleColor);

        base.RefreshScreen();
    }

    /// <summary>
    /// Prompt Kick Fighter Dialog
    /// </summary>
    public void KickFighterPrompt()
    {
        // Removal is blocked during the tutorial.
        if(Singleton<TutorialManager>.Instance.isTutorial)
        {
            return;
        }
            // Holding Left Shift skips the confirmation and removes at once.
            if(Input.GetKey(KeyCode.LeftShift))
            {
            OnRemoveConfirm();
                return;
            }
        Singleton<PopupSystem>.Instance.ShowSecureDeletePopup(
            string.Format(ScriptLocalization.Screens_Popup.fighters_removeConfirm, fighter.fighterSimpleDTO.Info.GetFighterInfo().FirstName),
        OnRemoveConfirm, null, "DELETE");
    }

    /// <summary>
    /// Only recruited fighters can be removed, and a fighter in training gets a refusal popup
    /// instead of a request.
    /// </summary>
    public void OnRemoveConfirm()
    {
        if (!fighter.IsRecruited)
            return;

        if (!fighter.IsTraining)
        {
            Singleton<PopupSystem>.Instance.ShowLoadingAnimation();

            Log.i("[FighterInformation] Remove fighter");
            CustomNetwork.Operations.FighterRemoveOp.SendRequest(OnFighterRemoveCompletedListener
            , new FighterRemoveRequest((int) fighter.ID)
            , OnFighterRemoveOpFailedeHandler);

        }
        else
        {
            Singleton<PopupSystem>.Instance.ShowMessagePopup(string.Format(ScriptLocalization.Screens_Popup.fighters_removeFail,fighter.fighterSimpleDTO.Info.GetFighterInfo().GetFullname()));
        }

    }

    /// <summary>
    /// On success logs one fighter as a resource sink, hides the loading animation, reports the
    /// removal, closes the navigation panel and returns to the previous bundle screen.
    /// </summary>
    private void OnFighterRemoveCompletedListener(FighterRemoveResponse response)
    {
        Log.i("[FighterInformation] response.FighterRemoveRequest: Success");

        AnalyticsAggregator.LogResources(GAResourceFlowType.Sink, "Fighter", 1.0f, "Fighter", fighter.ID.ToString());

        Singleton<PopupSystem>.Instance.HideLoadingAnimation();
        Singleton<PopupSystem>.Instance.ShowMessagePopup(string.Format(ScriptLocalization.Screens_Popup.fighters_removed,fighter.fighterSimpleDTO.Info.GetFighterInfo().FirstName));
        Singleton<ScreensManager>.Instance.CloseCurrentNavigationPanel(true);
        Singleton<ScreensManager>.Instance.OpenPreviousBundleScreen();
    }

    private void OnFighterRemoveOpFailedeHandler(short errorCode)
    {
        OperationErrorHandler.SimpleMessageShowPopup(errorCode);
    }


    // Tutorial methods

    public void ShowTutorialPortrait(RenderTexture rt)
    {
        portrait.mainTexture = rt;
    }


    /// <summary>
    /// The highlight over the "KoForeground" child is created on the first show and only toggled on
    /// later calls.
    /// </summary>
    public void ShowKOFighterTween(bool show)
    {

        if(show && tutHighLight == null)
        {
            tutHighLight = ScreenElementsHelper.GetWidgetHighlight(Util.FindDeepChild(this.transform, "KoForeground").GetComponent<UIWidget>()).GetComponent<TutorialHighlight>();
        }
        if (tutHighLight != null)
            tutHighLight.gameObject.SetActive(show);
    }

    /// <summary>
    /// Activates the tutorial on the first stat row whose _skillIdw matches each ID; IDs with no
    /// row are skipped, and statItemList must already be filled.
    /// </summary>
    public void ShowSubmissionFighterSkillTween(List<byte> listOfSkillActivate)
    {
        listOfSkillActivate.ForEach(id =>
        {
            var s = statItemList.Find(p => p._skillIdw == id);
            if (s != null)
                s.ActivateTutorial();
        }
        );
    }

    public void HideSkillsHighlights()
    {
        statItemList.ForEach(p => p.HideTutorial());
    }
}
