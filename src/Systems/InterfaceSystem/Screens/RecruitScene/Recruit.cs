/*
 * Drives the recruiting screen, where the gym's or tutorial's recruitable fighters are shown in a
 * centering scroll carousel and one can be picked and recruited. Init fills recruitableFighters
 * and starts icon preloading. OnResoursesLoaded adds an empty entry at index 0 outside the
 * tutorial and sets up the grid in DelayedInit. Centering a cell makes it currentFighter and
 * enables the recruit button. GoToDistribution then sends an entry without a DTO to character
 * customization, a fighter with zero Skills to points distribution, and any other fighter through
 * a confirmation, a server request and a success popup that removes it from both lists.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.User;
using Common.Models;
using Common.Operations;
using Common.Operations.DataTransferObjects;
using Common.Operations.RequestAndResponse;
using Common.Types;
using I2.Loc;
using UnityEngine;
using Pathfinding.Serialization.JsonFx;

public class Recruit : InfiniteGridScreen
{
    /// <summary>
    /// Cell now centered in the carousel, set in ObjectCentered; it is cleared after a success
    /// popup closes, which also disables the recruit button.
    /// </summary>
    private RecruitFighterInformation currentFighter;
    [SerializeField]
    private GameObject elementPrefab;
    [SerializeField]
    private TogglableButton recruitBtn;
    [SerializeField]
    private GameObject noRecruitsLabel;
    [SerializeField]
    private GameObject successPopupPrefab;
    [SerializeField]
    private GameObject refreshButton;
    protected Action<Fighter> FighterClickCallback;
    protected Action<Fighter, bool> FighterTickClickCallback;
    List<RecruitFighterInformation> recruitInfo;
    /// <summary>
    /// Backing data for the scroll view, read by ScrollDataCount, GetData and TableCellCreated;
    /// outside the tutorial, index 0 holds the empty entry inserted in OnResoursesLoaded.
    /// </summary>
    List<FighterInfo> recruitableFighters;


    FighterInfoJsonData templateFighterJsonData;
    FighterInfo templateFighterInfo;
    bool inited;
    /// <summary>
    /// Deserializes the template JSON and builds the FighterInfo only once, then caches both. Every
    /// read writes the ID of the last recruitable fighter onto the same cached instance.
    /// </summary>
    public FighterInfo TemplateFighterData
    {
        get
        {
            if (templateFighterInfo == null)
            {
                if (templateFighterJsonData == null)
                {

                    TextAsset fighterJsonFile = MMABundleLoader.GetTutorialTextAsset("RecruitTemplateData");
                    templateFighterJsonData = JsonReader.Deserialize<FighterInfoJsonData>(fighterJsonFile.text);
                }

                templateFighterInfo = new FighterInfo(templateFighterJsonData, false);
            }
            // With one entry or fewer (e.g. only the empty index-0 entry) there is no ID to
            // borrow, so null is returned and CharacterCustomization opens nothing.
            if (recruitableFighters.Count <= 1)
                return null;

            templateFighterInfo.fighterSimpleDTO.Id = recruitableFighters[recruitableFighters.Count - 1].ID;
            return templateFighterInfo;
        }
    }

    /// <summary>
    /// The recruit button stays disabled and the loading animation stays up until OnResoursesLoaded
    /// hides it.
    /// </summary>
    public override void Init()
    {
        scrollViewManager.mScrollView.onDragStarted += new UIScrollView.OnDragNotification(ScrollDragStarted);
        recruitBtn.EnableButton(false);
        Singleton<PopupSystem>.Instance.ShowLoadingAnimation(null);
        if (Singleton<TutorialManager>.Instance.isTutorial)
        {
            // The tutorial list comes from TutorialManager; otherwise the gym's recruitable
            // dictionary is copied value by value.
            recruitableFighters = Singleton<TutorialManager>.Instance.RecruitableFighters.Values.ToList<FighterInfo>();
            Singleton<IconManager>.Instance.PreloadFightersFromList(Singleton<TutorialManager>.Instance.RecruitableFighters, this, true);
        }
        else
        {
            recruitableFighters = new List<FighterInfo>();
            foreach (var item in Singleton<GymManager>.Instance.Gym.RecruitableFighters)
            {
                recruitableFighters.Add(item.Value);
            }
            Singleton<IconManager>.Instance.PreloadFightersFromList(Singleton<GymManager>.Instance.Gym.RecruitableFighters, this, true);
        }
    }

    public override void OnResoursesLoaded()
    {
        if (!Singleton<TutorialManager>.Instance.isTutorial)
        {
            // The empty FighterInfo is inserted only outside the tutorial, so getDataCount and
            // ScrollDataCount include it there.
            recruitableFighters.Insert(0, new FighterInfo());
            refreshButton.SetActive(true);
        }
        Singleton<PopupSystem>.Instance.HideLoadingAnimation();

        GetComponentInChildren<UICenterOnChild>().onCenter = ObjectCentered;
        getDataCount = recruitableFighters.Count;
        StartCoroutine(DelayedInit());
    }

    /// <summary>
    /// Waits for the end of the frame before touching the scroll view. The first run calls
    /// base.Init. Later runs, after the list is reloaded, re-init the scroll, re-enable the
    /// portrait that RefreshRecruitableFightersList disabled, and reset the data.
    /// </summary>
    IEnumerator DelayedInit()
    {
        yield return new WaitForEndOfFrame();
        if (!inited)
        {
            base.Init();
        }
        else
        {
            InitScroll();
            if (currentFighter != null)
                currentFighter.Portrait3D.enabled = true;
            ResetData(true);
        }
        inited = true;
        CheckFullRoster();
    }

    /// <summary>
    /// Cleared by the first click in OnFighterClick together with disabling scrolling;
    /// SetCanInstant restores both 0.5 s after a centering.
    /// </summary>
    bool canInstantClick = true;

    void SetCanInstant()
    {
        canInstantClick = true;
        scrollViewManager.mScrollView.enabled = true;
    }

    protected override int ScrollDataCount
    {
        get
        {
            return recruitableFighters.Count;
        }
    }

    /// <summary>
    /// Indexes recruitableFighters directly from startPlace to startPlace+count-1, so callers must
    /// stay inside ScrollDataCount. It then clears every cell's highlight and centers the second
    /// child cell when more than one exists.
    /// </summary>
    public override void GetData(int startPlace, int count, Action<List<object>> receivedCallback)
    {
        List<object> objectList = new List<object>();

        for (int i = startPlace; i < startPlace + count; i++)
        {
            objectList.Add(recruitableFighters[i]);
        }        

        receivedCallback(objectList);
        ObjectCentered(null);
        if (scrollViewManager.mChildren.Count > 1)
        {
            ClickedCenterOn(scrollViewManager.mChildren[1].transform);
        }
    }

    protected override void TableCellCreated(GameObject theObject)
    {
        var infoHolder = theObject.GetComponent<RecruitFighterInformation>();
        // The last argument is true for every cell whenever the first list entry has no DTO, which
        // is the case once the empty entry is at index 0.
        infoHolder.Init(null, OnFighterClick, null, (recruitableFighters[0] != null && recruitableFighters[0].fighterSimpleDTO == null));
    }

    void CheckIfLastRecruit()
    {
        // Counts itemDatas as they are when called; OnRecruitConfirmed calls this before the popup
        // callback removes the recruited fighter.
        if (scrollViewManager.itemDatas.Count <= 1)
        {
            noRecruitsLabel.SetActive(true);
        }        
    }

    bool rosterFull = false;
    /// <summary>
    /// The tutorial leaves rosterFull untouched. Otherwise the roster is full once the owned count
    /// reaches MaxRoster, e.g. 10 owned of 10 allowed.
    /// </summary>
    public void CheckFullRoster()
    {
        if (Singleton<TutorialManager>.Instance.isTutorial)
        {
            return;
        }
        if (Singleton<GymManager>.Instance.Gym.OwnedFighters.Count() >= Singleton<GymManager>.Instance.Gym.CurrentGymTypeGRSI.MaxRoster)
        {
            rosterFull = true;
        }
        else
        {
            rosterFull = false;

        }
    }
    
    List<UIWidget> tutorialFighters;
    void ScrollDragStarted()
    {
        ObjectCentered(null);
        recruitBtn.EnableButton(false);
    }

    /// <summary>
    /// A null argument turns off the portrait and info sprite on every cell. Otherwise only the
    /// matching cell is lit up and becomes currentFighter.
    /// </summary>
    void ObjectCentered(GameObject _go)
    {
        List<UIWidget> tableObjects = scrollViewManager.mChildren;
        
        // Scheduled on every centering, including drag starts, so a click lock never outlasts the
        // next centering by more than half a second.
        Invoke("SetCanInstant", 0.5f);

        foreach (UIWidget child  in tableObjects)
        {
            if (_go == null || child != _go.GetComponent<UIWidget>())
            {
                RecruitFighterInformation com = child.GetComponent<RecruitFighterInformation>();
                if (com != null)
                {
                    com.UpdatePortrait(false, null);
                    com.ToggleInfoSprite(false);
                }
            }
            else
            {
                Singleton<AudioManager>.Instance.UIPlayOneShot(UIOneShots.SWIPE);
                RecruitFighterInformation com = _go.GetComponent<RecruitFighterInformation>();
                if (com != null)
                {
                    com.UpdatePortrait(true, PortraitLoaded);
                    com.ToggleInfoSprite(true);
                    currentFighter = com;
                    recruitBtn.EnableButton(currentFighter != null);
                    // Real fighters get the highlight blue and the DTO-less entry gets the
                    // legendary talent color.
                    recruitBtn.SetColor(currentFighter.FighterBase.fighterSimpleDTO != null ? UIstandardColors.HighlightBlue() : GetTalentColor.Legendary());
                }
            }            
        }
    }

    void PortraitLoaded(GameObject _go)
    {
    }

    /// <summary>
    /// Only the first click while unlocked disables scrolling; further clicks just recenter.
    /// </summary>
    void OnFighterClick(FighterInformationElements theFighter)
    {
        ClickedCenterOn(theFighter.transform);
        if (canInstantClick)
        {
            canInstantClick = false;
            scrollViewManager.mScrollView.enabled = false;
        }
    }

    void ClickedCenterOn(Transform trs)
    {
        GetComponentInChildren<UICenterOnChild>().CenterOn(trs);
    }

    public override void RefreshScreen()
    {
        base.RefreshScreen();
        NavigationPanelHelper.ChangeCrossPanelTitle(ScriptLocalization.Screens_Titles.recruit);
        CheckFullRoster();
    }

    #region Signals CallBacks

    /// <summary>
    /// Outside the tutorial, nothing happens without a centered cell. In the tutorial, the centered
    /// fighter is handed to the callback stored by OnActivateStartRecruitTutorial.
    /// </summary>
    public void GoToDistribution()
    {
        if (!Singleton<TutorialManager>.Instance.isTutorial)
        {
            if (currentFighter == null)
                return;
            // The DTO-less entry opens customization whether or not the roster is full; rosterFull
            // is passed on to that screen instead.
            if (currentFighter.FighterBase.fighterSimpleDTO == null)
            {
                CharacterCustomization();
            }
            else
            {
                
                if (!rosterFull)
                {
                    // A fighter with zero Skills goes to the points distribution screen instead of
                    // the confirmation popup; PointsDistributed then shows the success popup for
                    // the fighter it is given.
                    if (currentFighter.FighterBase.fighterSimpleDTO.Skills == 0)
                    {
                        PointsDistribution pointsScreen = (PointsDistribution)Singleton<ScreensManager>.Instance.OpenNewBundleScreen(MMAScreen_Type.Roster_PointsDistribution, true, false, true, true);
                        if (pointsScreen != null)
                        {
                            pointsScreen.Init(currentFighter.FighterBase);
                        }
                        TitleWithCross titlePanel = (TitleWithCross)Singleton<ScreensManager>.Instance.OpenNewNavigationPanel(MMANavigationPanel_Type.TitleWithCross, true, false);
                        titlePanel.SetNoTitleMode();
                    }
                    else
                    {
                        RecruitFighter();
                    }
                }
                else
                {
                    Singleton<PopupSystem>.Instance.ShowMessagePopup(ScriptLocalization.Screens_Popup.roaster_full);
                }
            }
        }
        else
        {
            if (onStartRecruitSucceded != null)
                onStartRecruitSucceded(currentFighter.FighterBase);
        }      
    }

    void CharacterCustomization()
    {
        FighterInfo templateData = TemplateFighterData;
        if (templateData == null)
            return;
        CharacterCustomization rosterScreen = (CharacterCustomization)Singleton<ScreensManager>.Instance.OpenNewBundleScreen(MMAScreen_Type.Roster_CharacterCustomization, true, true, true, true);
        rosterScreen.Init(templateData.fighterSimpleDTO, rosterFull);
    }
    private void RecruitFighter()
    {
        Singleton<PopupSystem>.Instance.ShowConfirmationPopup(string.Format(ScriptLocalization.Screens_Popup.fighter_recruitConfirm , currentFighter.FighterBase.fighterSimpleDTO.Info.GetFighterInfo().FirstName) ,
            OnRecruitConfirmed, null, Singleton<TutorialManager>.Instance.isTutorial);
    }


    /// <summary>
    /// The request runs only for fighters not yet recruited. On success it hides the loading
    /// animation, shows the popup and logs one Fighter as an analytics resource source. Fighters
    /// already recruited go straight to the popup. CheckIfLastRecruit runs at once, without waiting
    /// for the response.
    /// </summary>
    private void OnRecruitConfirmed()
    {
        Singleton<PopupSystem>.Instance.ShowLoadingAnimation();
        if (!currentFighter.FighterBase.IsRecruited)
        {
            Obravel.Logger.Log.i("[Recruit] Recruit fighter");
            CustomNetwork.Operations.FighterRecruitOp.SendRequest(
                response =>
                {
                    Obravel.Logger.Log.w("[Recruit] response.FighterRecruitOp: sucess");
                    Singleton<PopupSystem>.Instance.HideLoadingAnimation();
                    SuccessRecruitPopup();
                    AnalyticsAggregator.LogResources(GameAnalyticsSDK.GAResourceFlowType.Source,
                        "Fighter", 1, "Fighter", currentFighter.FighterBase.ID.ToString());
                },
                new FighterRecruitRequest((int)currentFighter.FighterBase.ID),
                code =>
                {
                    OperationErrorHandler.SimpleMessageShowPopup(code);
                });
        }
        else
        {
            SuccessRecruitPopup();
        }
        CheckIfLastRecruit();
    }

  

    public void RefreshQueueClicked()
    {
        // The refresh price is fixed at 5 of the Gems currency and shown in the confirmation
        // popup.
        ItemIdCount price = new ItemIdCount((short)Common.Enums.CurrencyType.Gems, 5);
        Singleton<PopupSystem>.Instance.ShowConfirmationPopupWithCost(ScriptLocalization.Screens_Popup.confirmRefreshRecruits, () =>
        {
            // Affordability is checked only after the player confirms, and the request is sent
            // only if the check passes.
            if (AccountState.User.CheckIfCanBuyWithPopup(price))
            {
                CustomNetwork.Operations.RefreshRecruitsOp.SendRequest(response =>
                {
                    Singleton<GymManager>.Instance.Gym.RefreshRecruits(response.GetFighters());
                    RefreshRecruitableFightersList();
                },
                new RefreshRecruitsRequest(AccountState.User.Id),
                code =>
                {
                    OperationErrorHandler.SimpleMessageShowPopup(code);
                });
            }
        }
        , null, price);
    }

    /// <summary>
    /// Rebuilds the list from the gym without the empty entry and clears itemDatas. It stops the
    /// portrait render and preloads icons again, with the loading animation up.
    /// </summary>
    void RefreshRecruitableFightersList()
    {
        recruitableFighters = new List<FighterInfo>();
        scrollViewManager.itemDatas.Clear();
        foreach (var item in Singleton<GymManager>.Instance.Gym.RecruitableFighters)
        {
            recruitableFighters.Add(item.Value);
        }

        currentFighter.Portrait3D.enabled = false;
        BodyRenderSceneHelper.StopRenderingPortrait();
        Singleton<PopupSystem>.Instance.ShowLoadingAnimation();
        Singleton<IconManager>.Instance.PreloadFightersFromList(Singleton<GymManager>.Instance.Gym.RecruitableFighters, this, true);
        scrollViewManager.RefreshLoopScrollView();
    }

    public void PointsDistributed(FighterInfo fighter)
    {
        SuccessRecruitPopup(fighter);
    }
    #endregion

    /// <summary>
    /// Without an argument, the recruit uses currentFighter and its live portrait texture. With a
    /// fighter passed in, as from PointsDistributed, a real-time texture is fetched for it. The
    /// popup's callback does the list cleanup.
    /// </summary>
    void SuccessRecruitPopup(FighterInfo fi = null)
    {
        SuccessPopup_RT popup = NGUITools.AddChild(this.gameObject, successPopupPrefab).GetComponent<SuccessPopup_RT>();
        FighterInfo recruitedFighter = fi != null ? fi : currentFighter.FighterBase;
        Texture t = null;
        if (fi == null)
        {
            t = currentFighter.Portrait3D.mainTexture;
        }
        else
        {
            t = Singleton<IconManager>.Instance.GetRealTimeTextureByFighter(recruitedFighter.fighterSimpleDTO, false);
        }
        popup.Init(SuccessPopupActions.RECRUIT, t, recruitedFighter.fighterSimpleDTO.Info.GetFighterInfo().GetFullname(), (a) =>
            {
                int index = scrollViewManager.itemDatas.FindIndex(x =>
                {
                    // The type check is false for a null DTO, so the empty entry can never match
                    // the recruited ID.
                    if (((FighterInfo)x).fighterSimpleDTO is FighterSimpleDTO)
                        return ((FighterInfo)x).ID == recruitedFighter.ID;
                    return false;
                });
                if (index >= 0)
                {
                    scrollViewManager.itemDatas.RemoveAt(index);
                }
                else
                {
                    Obravel.Logger.Log.e("[Recruit] Didn't found the fighter in recruitable data to remove with id {0} ", recruitedFighter.ID);
                }
                int listIndex = recruitableFighters.FindIndex((x) =>
                {
                    if (x.fighterSimpleDTO is FighterSimpleDTO)
                        return (x.ID == recruitedFighter.ID);
                    return false;
                });
                if (listIndex >= 0)
                {
                    recruitableFighters.RemoveAt(listIndex);
                }
                else
                {
                    Obravel.Logger.Log.e("[Recruit] Didn't found the fighter in recruitable list to remove with id {0} ", recruitedFighter.ID);
                }

                // After removal nothing is selected until the next centering, and the roster limit
                // is re-read since a fighter was just added.
                currentFighter = null;
                recruitBtn.EnableButton(false);
                scrollViewManager.RefreshLoopScrollView();
                CheckFullRoster();
                if (scrollViewManager.itemDatas.Count > 0)
                {
                    // Centers the cell before the removed one, e.g. removed index 3 recenters on
                    // child 2. An index of 0, or -1 when not found, clamps to 0.
                    int toCenterIndex = index - 1;
                    if (toCenterIndex < 0)
                        toCenterIndex = 0;
                    ClickedCenterOn(scrollViewManager.mChildren[toCenterIndex].transform);

                }

                // When fewer than two entries remain, e.g. only the empty entry, the list is
                // reloaded from the gym.
                if (recruitableFighters.Count < 2)
                {
                    RefreshRecruitableFightersList();
                }
            });
    }

    /// <summary>
    /// Portrait rendering is stopped after the base close so it does not keep running once the
    /// screen is gone.
    /// </summary>
    public override void Close()
    {
        base.Close();
        BodyRenderSceneHelper.StopRenderingPortrait();
    }

    /// <summary>
    /// Set through OnActivateStartRecruitTutorial and read only in the tutorial branch of
    /// GoToDistribution.
    /// </summary>
    Action<FighterInfo> onStartRecruitSucceded = null;
    
    public void OnActivateStartRecruitTutorial(Action<FighterInfo> onRecruitActions)
    {
        onStartRecruitSucceded = onRecruitActions;
       
    }
}
