/*
 * Builds the campaign ladder screen. It requests the player's campaign opponents, keeps the first
 * 60 in the gym's CampaignFighters list, and preloads icons for those up to the current tier. Once
 * the icon manager reports back, a coroutine places the fighters into five-fighter tiers with a
 * timed scroll that stops after the tier of the first unbeaten fighter. Tapping a fighter fills an
 * info panel and sets the shared selectedFighter and bossPressed fields, which the info, choose
 * and start-fight steps read later to open the pre-fight screens. Init must run first, since
 * OnResoursesLoaded only fills in what LoadCampaignFighters stored.
 */
using Assets.Scripts.User;
using Common.Enums;
using Common.Helpers;
using Common.Models.StorageModels.GridStorageItems;
using Common.Operations.DataTransferObjects;
using Common.Operations.RequestAndResponse;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Obravel.Storage;
using Obravel.Logger;
public class Campaign_Index: GridScreen
{
    [SerializeField]
    private UILabel fighterName;
    [SerializeField]
    private GameObject infoPanel;
    [SerializeField]
    private UILabel desc;
    [SerializeField]
    private UITexture portrait;
    [SerializeField]
       private UITable rewardTable;
    [SerializeField]
    private UILabel goldReward;
    [SerializeField]
    private UILabel prestigeReward;
    [SerializeField]
    private UILabel tokenReward;
    [SerializeField]
    private TweenAlpha rewardTween;
    [SerializeField]
    private UILabel rewardHeader;
    [SerializeField]
    private LevelBar levelBar;
    [SerializeField]
    private GameObject scrollBlocker;
    /// <summary>
    /// Opponent most recently tapped. OpenInfoPanel, ShowInfo and StartCampaignFight all read it,
    /// so each of them needs a tap first.
    /// </summary>
    CampaignFighterInfo selectedFighter;
    [SerializeField]
    private GameObject tierPrefab;
    [SerializeField]
    private GameObject bossPrefab;
    /// <summary>
    /// Guards OnResoursesLoaded so the ladder coroutine starts only once, even if the icon manager
    /// calls back again.
    /// </summary>
    private bool alreadyLoaded;
    /// <summary>
    /// Set in LoadCampaignFighters to a multiple of five. It is both the number of fighters
    /// preloaded and the index that a skipped scroll centres on.
    /// </summary>
    private Int32 progress;
    /// <summary>
    /// Set by SkipScroll. FillFighterElements reads it on each step to drop its delays and to
    /// centre on the progress tier.
    /// </summary>
    private bool scrollSkipped;
    /// <summary>
    /// Whether the selected opponent is a boss; it is passed on to the pre-fight screens.
    /// </summary>
    private bool bossPressed;

    public override void Init()
    {
        // The request is asynchronous, so the loading animation shown next stays up until
        // OnResoursesLoaded or the error handler hides it.
        LoadCampaignFighters();
        Singleton<PopupSystem>.Instance.ShowLoadingAnimation();
    }

    /// <summary>
    /// called by the icon manager when the fighters are loaded
    /// </summary>
    public override void OnResoursesLoaded()
    {
        // Only the first callback builds the ladder; later callbacks are ignored so tiers and
        // items are not created twice.
        if (!alreadyLoaded)
        {
            Singleton<PopupSystem>.Instance.HideLoadingAnimation(-0.001f);
            StartCoroutine(FillFighterElements());
            alreadyLoaded = true;
        }
    }

    public override void ReturnTo(bool shouldAnimate = true)
    {
        base.ReturnTo(shouldAnimate);
        // Reopens the panel for the last selected opponent when the player comes back from a later
        // screen, so selectedFighter must already be set.
        OpenInfoPanel();
    }

    void LoadCampaignFighters()
    {
        // The list is cleared before the request so a reload does not append a second copy of it.
        Singleton<GymManager>.Instance.Gym.CampaignFighters.Clear();
        CustomNetwork.Operations.GetCampaignFightersOp.SendRequest(
        delegate (GetCampaignFightersResponse campaignResponse)
        {
            //get progress
            progress = 0;
            foreach (var f in campaignResponse.GetFighters())
            {
                // The increment is a separate statement after the if. The loop therefore counts
                // defeated fighters up to the first undefeated one and stops there, so defeats
                // after a gap are not counted.
                if (!f.Defeated)
                    break; progress++;
            }
            //round up to next tier
            progress = (Int32)Mathf.Ceil((progress + 1) / 5f) * 5;
            //make sure there are 12+ tiers
            for (Int32 i = 0; i < 60; i++)
                Singleton<GymManager>.Instance.Gym.CampaignFighters.Add(new CampaignFighterInfo(campaignResponse.GetFighters().ElementAt(i)));
            //preload fighters
            Dictionary<Int64, FighterInfo> topFighters = new Dictionary<Int64, FighterInfo>();
            // progress now marks the end of the tier holding the first undefeated fighter. For
            // example, 7 defeated gives ceil(8/5)*5 = 10, 0 defeated gives 5, and 5 defeated gives
            // ceil(6/5)*5 = 10. The 60 fighters copied above make 12 tiers of five, and the count
            // check covers a list shorter than progress. Ids are dictionary keys, so a repeated Id
            // would make Add throw.
            for (var i = 0; i < progress; i++)
                if (Singleton<GymManager>.Instance.Gym.CampaignFighters.Count > i)
                    topFighters.Add(Singleton<GymManager>.Instance.Gym.CampaignFighters[i].GetDTO().Id, new FighterInfo(Singleton<GymManager>.Instance.Gym.CampaignFighters[i].GetDTO()));
            // This screen is passed as the listener, so the icon manager later calls
            // OnResoursesLoaded.
            Singleton<IconManager>.Instance.PreloadFightersFromList(topFighters, this, false);
        },
        new GetCampaignFightersRequest(),
        delegate (short code)
        {
            // On failure the ladder is never built: the error is logged, the loading animation is
            // hidden and a popup is shown for the code.
            Log.e("[Campaign_Index] GetCampaignFightersRequest failed {0}", (Common.Operations.CustomErrorCode)code);
            Singleton<PopupSystem>.Instance.HideLoadingAnimation(-0.001f);
            OperationErrorHandler.SimpleMessageShowPopup(code);
        },
        null);
    }

    /// <summary>
    /// shows all fighters at the same time
    /// </summary>
    public void SkipScroll()
    {
        // Only raises the flag. The running coroutine picks it up on its next step, turning the
        // remaining waits into zero and centring on the progress tier.
        scrollSkipped = true;
    }
    /// <summary>
    /// Places one fighter per step: a frame or 0.1s per fighter and 0.2s at each tier change, all
    /// zero once SkipScroll has been called. The scroll blocker stays active until the coroutine
    /// ends by either exit.
    /// </summary>
    IEnumerator FillFighterElements()
    {
        //block scroll so the player doesnt see random fighters running around
        scrollBlocker.SetActive(true);
        // Becomes true at the first undefeated fighter. Every fighter placed after it is locked,
        // and the loop stops at the next tier boundary.
        bool progressLatch = false;
        //sort fighters by order number
        Singleton<GymManager>.Instance.Gym.CampaignFighters.Sort(
            delegate (CampaignFighterInfo a, CampaignFighterInfo b)
            {
                // Sorting by OrderNumber fixes the ladder order that the index, tier and lock
                // state below all depend on.
                return a.GetDTO().OrderNumber.CompareTo(b.GetDTO().OrderNumber);
            });
        Int32 index = 0;
        // Five fighters per tier: four regular slots, then one boss slot.
        Int32 tierLimit = 5;
        //number of remaining fighters in a tier
        Int32 tierCount = 0;
        //add tier gameobjects
        List<CampaignTier> tiers = new List<CampaignTier>();
        // Creates one tier object per key in the campaign tiers grid. Each fighter's tier is
        // picked as index / 5 into this list, so the grid needs enough keys for every fighter
        // placed.
        foreach (var k in Storage.GetGrid<CampaignTiersGSI>().Keys)
        {
            var t = NGUITools.AddChild(Grid.gameObject, tierPrefab).GetComponent<CampaignTier>();
            tiers.Add(t);
            t.Init(k);
        }
        ItemsScroll.ResetPosition();
        Grid.enabled = true;
        //foreach fighter
        foreach (var dto in Singleton<GymManager>.Instance.Gym.CampaignFighters)
        {
            //fast scroll
            float lerpProgress = Mathf.InverseLerp(0, progress / 2, index);
            // tierCount reaches 5 only when the previous tier is full, so this branch runs at each
            // tier boundary before the next fighter is placed.
            if (tierCount == tierLimit)
            {
                // Lock starts at index / 5, which at a boundary is the next tier. With index 10,
                // tiers 2 onward are locked and no further fighter items are created.
                if (progressLatch)
                {
                    //just lock all remaining
                    for (Int32 i = (Int32)(index / 5f); i < tiers.Count; i++)
                        tiers[i].Lock();
                    ItemsScroll.GetComponent<UICenterOnChild>().enabled = false;
                    scrollBlocker.SetActive(false);
                    yield break;
                }
                tierCount = 0;
                Singleton<AudioManager>.Instance.UIPlayOneShot(UIOneShots.SWIPE);
                //delay tier switch to make scrolling more natural
                yield return new WaitForSeconds((!scrollSkipped ? 0.2f : 0));
            }
            else
            {
                yield return new WaitForEndOfFrame();
            }
            // 1-based tier of this fighter, later used to look up the tier description. For
            // example, index 7 gives 7 / 5 + 1 = 2.4, which is cast to 2.
            dto.tierID = (Byte)((Single)index / 5 + 1);

            CampaignItem newElement = null;
            // Slots 0 to 3 of a tier use the regular grid item and slot 4 uses the boss prefab;
            // the last Init argument marks the boss the same way.
            if (tierCount < 4)
            {
                newElement = CreateNewGridItem().GetComponent<CampaignItem>();
            }
            else
            {
                newElement = NGUITools.AddChild(Grid.gameObject, bossPrefab).GetComponent<CampaignItem>();
            }
            CampaignItem.CampaignAIstate theState = CampaignItem.CampaignAIstate.FREE;
            // After the latch every fighter is LOCKED. Before it, defeated fighters are BEATEN,
            // and the first undefeated one is FREE and sets the latch, so the rest of its tier is
            // locked.
            if (progressLatch)
            {
                theState = CampaignItem.CampaignAIstate.LOCKED;
                newElement.Init(dto, OnLockedPressed, theState, false, (tierCount == 4));
            }
            else
            {
                if (dto.GetDTO().Defeated)
                {
                    theState = CampaignItem.CampaignAIstate.BEATEN;
                    newElement.Init(dto, OnBeatenPressed, theState, false, (tierCount == 4));
                }
                else
                {
                    progressLatch = true;
                    newElement.Init(dto, OnFreePressed, theState, true, (tierCount == 4));
                }
            }
            Grid.enabled = true;
            // Integer division maps indices 0 to 4 to tier 0, 5 to 9 to tier 1, and so on. After
            // adding, the scroll centres on that tier; once skipped, it centres on tier (progress
            // - 1) / 5 clamped to the last tier, so progress 10 gives tier 1.
            tiers[(Int32)index / 5].AddFighter(newElement);
            //center on current tier as to not loose scroll when an object is added or removed
            ItemsScroll.gameObject.GetOrAddComponent<UICenterOnChild>().CenterOn(tiers[Mathf.Min((Int32)((!scrollSkipped ? index : (progress - 1)) / 5), tiers.Count - 1)].transform);
            tierCount++;
            index++;
            //delay fighter creation to make scrolling more natural
            yield return new WaitForSeconds((!scrollSkipped ? 0.1f : 0));
        }
        // Reached when every fighter is placed without meeting a boundary after the latch.
        // Centring is turned off so the player can scroll freely again.
        ItemsScroll.GetComponent<UICenterOnChild>().enabled = false;
        scrollBlocker.SetActive(false);
        yield break;
    }

    public void OnFreePressed(CampaignItem opponent)
    {
        selectedFighter = opponent.fighter;
        fighterName.text = selectedFighter.GetDTO().Info.GetFighterInfo().GetFullname();
        // The description is the fighter's name followed by the tier text, looked up by the tierID
        // set while the ladder was built.
        desc.text = fighterName.text + Storage.GetGrid<CampaignTiersGSI>().Get(selectedFighter.tierID).Description;
        //fill reward info
        tokenReward.gameObject.SetActive(false);
        goldReward.gameObject.SetActive(false);
        prestigeReward.gameObject.SetActive(false);
        // The labels were hidden just above. Only reward types present in the decoded data are
        // shown again; any other key falls through the switch.
        foreach (var r in CampaignHelper.ReadRewardData(selectedFighter.GetDTO().RewardBytes))
        {
            switch (r.Key)
            {
                case (Int16)CampaignRewardBitTypeEnum.Gold:
                    goldReward.text = r.Value.ToString();
                    goldReward.gameObject.SetActive(true);
                    break;
                case (Int16)CampaignRewardBitTypeEnum.FighterToken:
                    tokenReward.text = r.Value.ToString();
                    tokenReward.gameObject.SetActive(true);
                    break;
                case (Int16)CampaignRewardBitTypeEnum.Prestige:
                    prestigeReward.text = r.Value.ToString();
                    prestigeReward.gameObject.SetActive(true);
                    break;
            }
        }
        bossPressed = opponent.isBoss;
        rewardHeader.text = I2.Loc.ScriptLocalization.Game_Fight.reward + ":";
        // Invoke finds the method by its name string, which must match RepositionDelayed. The
        // table repositions 0.1s later, after the label visibility changes above.
        Invoke("RepositionDelayed", 0.1f);
        OpenInfoPanel();
    }
    void RepositionDelayed()
    {
        rewardTable.Reposition();
    }
    void OnLockedPressed(CampaignItem opponent)
    {
        // Locked fighters only give feedback, a shake animation trigger and a warning sound;
        // nothing is selected.
        opponent.GetComponent<Animator>().SetTrigger("shake");
        Singleton<AudioManager>.Instance.UIPlayOneShot(UIOneShots.WARNING);
    }
    void OnBeatenPressed(CampaignItem opponent)
    {
        // Opens the same panel with no rewards shown and a claimed header. selectedFighter and
        // bossPressed are still set, so ShowInfo and StartCampaignFight act on this fighter as
        // with a free one.
        bossPressed = opponent.isBoss;
        selectedFighter = opponent.fighter;
        fighterName.text = selectedFighter.GetDTO().Info.GetFighterInfo().GetFullname() + " (" + I2.Loc.ScriptLocalization.Game_Fight.defeated + "!)";
        desc.text = fighterName.text + Storage.GetGrid<CampaignTiersGSI>().Get(selectedFighter.tierID).Description;
        goldReward.gameObject.SetActive(false);
        prestigeReward.gameObject.SetActive(false);
        tokenReward.gameObject.SetActive(false);
        Invoke("RepositionDelayed", 0.1f);
        OpenInfoPanel();
        rewardHeader.text = I2.Loc.ScriptLocalization.Game_Fight.rewardClaimed;
    }
    /// <summary>
    /// Needs selectedFighter set, since it feeds the level bar and the real-time portrait. The
    /// reward tween restarts from the beginning on every open.
    /// </summary>
    public void OpenInfoPanel()
    {
        infoPanel.gameObject.SetActive(true);
        levelBar.Init(selectedFighter);
        portrait.mainTexture = Singleton<IconManager>.Instance.GetRealTimeTextureByFighter(selectedFighter.GetDTO(), true);
        rewardTween.ResetToBeginning();
        rewardTween.PlayForward();
    }
    public void CloseInfoPanel()
    {
        infoPanel.gameObject.SetActive(false);
        PortraitRenderSceneHelper.StopRenderingPortrait();
    }

    public override void RefreshScreen()
    {
        base.RefreshScreen();
        NavigationPanelHelper.ChangeCrossPanelTitle(I2.Loc.ScriptLocalization.Screens_Titles.campain);
    }
    public override void Close()
    {
        base.Close();
        BodyRenderSceneHelper.StopRenderingPortrait();
    }
    public void ShowInfo()
    {
        // Loads the opponent's extra data first. Only on success is the information screen opened,
        // with its fight button routed to ChooseFighter.
        Singleton<GymManager>.Instance.Gym.LoadSingleAdditionalDTO(selectedFighter,
        delegate
        {
            FighterInformation infoScreen = (FighterInformation)Singleton<ScreensManager>.Instance.OpenNewBundleScreen(MMAScreen_Type.Fighter_Information, true, false);
            infoScreen.Init(selectedFighter, false);
            infoScreen.EnableFightButton(ChooseFighter);
        },
         delegate (short errorCode)
         {
             OperationErrorHandler.SimpleMessageShowPopup(errorCode);
         });
    }
    public void ChooseFighter()
    {
        // Opens the campaign fighter picker with StartCampaignFight as the click callback, so
        // picking a fighter leads to a fight against selectedFighter.
        FighterSelectCampaign achievementsScreen = (FighterSelectCampaign)Singleton<ScreensManager>.Instance.OpenNewBundleScreen(MMAScreen_Type.CampaignFighterSelect);
        achievementsScreen.Init(null, new System.Action<FighterInfo>(StartCampaignFight), null, false, false, true, MMAScreen_Type.NotReady);
    }
    public void StartCampaignFight(FighterInfo _chosenFighter)
    {
        BodyRenderSceneHelper.StopRenderingPortrait();
        // Loads the chosen fighter's extra data before opening the pre-fight screens with the
        // player's fighter, the campaign opponent, the Campaign fight type and bossPressed. On
        // error only a popup is shown.
        Singleton<GymManager>.Instance.Gym.LoadSingleAdditionalDTO(_chosenFighter,
        delegate
        {
            NavigationBundlesHelper.OpenPreFightInfoBundleScreens(_chosenFighter, selectedFighter, Common.Enums.FightType.Campaign, true, 180, 0, null, bossPressed);
        },
         delegate (short errorCode)
         {
             OperationErrorHandler.SimpleMessageShowPopup(errorCode);
         });
    }
}
