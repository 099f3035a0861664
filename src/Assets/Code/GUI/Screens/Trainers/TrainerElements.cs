/*
 * Fills a reusable list row with one trainer's name, discipline, costs, tier stars and per-skill
 * point items. UpdateData is the entry point: it reads the trainer from the storage grid, sets
 * costs and highlight state, then DisplaySkillPoints builds or updates the stat items beside a
 * compare fighter's points. Stat items are rebuilt only when the row now shows a different
 * trainer, and updated in place otherwise. Init must run first because it creates skillStats and
 * records the default discipline colour that SetNormalState restores.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Helper;
using UnityEngine;
using Common.Constants;
using Common.Helpers;
using Assets.Scripts.User;
using Obravel.Common;
using Assets.Scripts.UserData;
using Common.Operations.DataTransferObjects;
using Common.Models.StorageModels.GridStorageItems;
using Obravel.Storage;
using Common.Models.StorageModels;
using I2.Loc;

public class TrainerElements : LoopBaseItem
{
    [SerializeField]
    private UILabel trainerName, discipline, trainingCost, tokenCost;

    [SerializeField]
    private UISprite background;

    [SerializeField]
    private TrainerStatItem statPrefab;

    [SerializeField]
    private UIGrid grid;

    [SerializeField]
    private GameObject TierStarsAnchor;

    [SerializeField]
    private UIElements.Skills uiDataTrainer = new UIElements.Skills();

    /// <summary>
    /// May be null, in which case every stat item is given -1 as the compare value.
    /// </summary>
    public FighterInfo compareFighter;

    private Action<short> OnTrainerClickAction;

    public List<TrainerStatItem> skillStats;

    private short trainerId;

    private bool owned;

    /// <summary>
    /// Total of the points of only the skills that pass RelevantSkill, written to the total label
    /// by UpdateData.
    /// </summary>
    private int skillSum;

    private Color normalDisciplineColor;

    private TierStars tierStars;

    /// <summary>
    /// Starts true so the first display always builds stat items.
    /// </summary>
    private bool skillsNeedRefreshing = true;

    public TutorialHighlight highlighting;

    public short TrainerId
    {
        get { return trainerId; }
    }

    public void Init(Action<short> OnClickAction, FighterInfo compareFighter,bool _owned)
    {
        this.owned = _owned;
        OnTrainerClickAction = OnClickAction;
        this.compareFighter = compareFighter;
        skillStats = new List<TrainerStatItem>();
        // Captures the colour set on the label so SetNormalState can return to it after
        // SetFreeState changes it.
        normalDisciplineColor = discipline.color;
    }

    public void UpdateFighterToCompare(FighterInfo compareFighter)
    {
        // A reference match means the shown comparison is already current, so the grid lookup and
        // redraw are skipped.
        if (compareFighter == this.compareFighter) return;

        this.compareFighter = compareFighter;

        DisplaySkillPoints(Storage.GetGrid<TrainerGSI>().Get(trainerId),compareFighter);
    }

    private void DisplaySkillPoints(TrainerGRSI trainer, FighterInfo compareFighter)
    {
        // Rebuild when the trainer changed or no items exist yet; otherwise reuse the items and
        // only change their values.
        bool createNew = skillsNeedRefreshing || skillStats.Count == 0;

        if(createNew) ClearPrevious();

        skillsNeedRefreshing = false;
        TrainerStatItem instance = null;

        List<FighterSkillDTO> compareSkills = new List<FighterSkillDTO>();

        if(compareFighter != null)
            foreach (FighterSkillDTO skill in compareFighter.Skills)
                compareSkills.Add(skill);

        skillSum = 0;

        foreach (KeyValuePair<byte, short> stat in trainer.TrainingSkillIdPoint)
        {
            // Skills of the wrong kind for this trainer are skipped and add nothing to skillSum.
            if (!RelevantSkill(trainer.IsCoach(), stat.Key)) continue;

            skillSum += stat.Value;

            // Find returns null when the compare fighter lacks the skill or there is no compare
            // fighter, which becomes -1 below.
            FighterSkillDTO compSkill = compareSkills.Find(o => o.SkillId == stat.Key);

            instance = GetOrCreateStatItem(createNew,stat.Key);

            if(createNew) instance.Init(stat.Key, stat.Value, compSkill == null ? -1 : compSkill.SkillPoints);
            else if (instance != null) instance.SetValues(stat.Value, compSkill == null ? -1 : compSkill.SkillPoints);
        }

        grid.enabled = true;
    }

    private void ClearPrevious()
    {
        if (skillStats != null)
        {
            foreach (TrainerStatItem item in skillStats)
            {
                GameObject.Destroy(item.gameObject);
            }

            skillStats.Clear();
        }   
    }

    public void SetFreeState()
    {
        background.spriteName = "whiteButton";

        trainerName.color = Color.black;

        discipline.color = UIstandardColors.DarkGray();

        UILabel[] statLabels = grid.GetComponentsInChildren<UILabel>();

        foreach (UILabel statLabel in statLabels)
            statLabel.color = Color.black;

        // Runs after the blanket black recolouring above, so each stat item's Value ends white.
        foreach (TrainerStatItem item in skillStats)
        {
            item.Value.color = Color.white;
        }
    }

    public void SetNormalState()
    {
        background.spriteName = "nameBarBG_rounded";

        trainerName.color = Color.white;

        discipline.color = normalDisciplineColor;

        UILabel[] statLabels = grid.GetComponentsInChildren<UILabel>();

        foreach (UILabel statLabel in statLabels)
            statLabel.color = Color.white;
    }

    private TrainerStatItem GetOrCreateStatItem(bool createNew, byte skill)
    {
        TrainerStatItem instance = null;

        if (createNew)
        {
            instance = NGUITools.AddChild(grid.gameObject, statPrefab.gameObject).GetComponent<TrainerStatItem>();
            skillStats.Add(instance);
        }
        else
        {
            // Matches by SkillID, so reuse relies on the trainer still having the same skills as
            // when the items were built.
            instance = skillStats.Find(x => x.SkillID == skill);
        }

        return instance;
    }

    private bool RelevantSkill(bool isCoach, byte skillID)
    {
        var skillTypes = Storage.GetGrid<SkillGSI>().Get(skillID).Types;
        // A Types value of 0 counts as a method, as does any value whose bits above the lowest
        // three equal 1. Example: Types 8 gives 8 >> 3 = 1, a method, so a coach skips it; Types 4
        // gives 0, not a method, so a coach keeps it.
        bool isMethod = skillTypes == 0 || (skillTypes >> 3) == 1;

        return !(isMethod == isCoach);
    }

    public void OnItemClicked()
    {
        if (OnTrainerClickAction != null)
            OnTrainerClickAction(trainerId);
    }

    TutorialHighlight Highlighting
    {
        // Builds the highlight widget on first use and keeps it in the public field for later
        // calls.
        get { return highlighting ?? (highlighting = ScreenElementsHelper.GetWidgetHighlight(GetComponent<UIWidget>(), -50, -23)); }
    }

    public override void UpdateData(object updateData)
    {
        ShopTrainerElementData myData = (ShopTrainerElementData)updateData;

        // A recycled row showing a different trainer must rebuild its stat items; the same trainer
        // only refreshes values.
        skillsNeedRefreshing = !(trainerId == myData.TrainerID);

        trainerId = myData.TrainerID;

        var item = Storage.GetGrid<TrainerGSI>().Get(this.trainerId);

        trainerName.text = item.Name.ToUpper();
        discipline.text = Storage.GetGrid<DisciplineGSI>().Get(item.DisciplineId).Name;

        if (!owned)
        {
            trainingCost.text = item.GetGold(item.Price).ToString();
            tokenCost.text = item.GetTokens(item.Price).ToString();

            // The token cost group is hidden when the price converts to zero tokens.
            tokenCost.transform.parent.gameObject.SetActive(!tokenCost.text.Equals("0"));

            // The gold cost group is hidden for a free trainer shown with navigation, or when the
            // gold text is empty.
            if ((myData.ShowNavigation && myData.IsFree) || trainingCost.text.Equals(string.Empty))
                trainingCost.transform.parent.gameObject.SetActive(false);
            else trainingCost.transform.parent.gameObject.SetActive(true);
        }
        else
        {
            trainingCost.transform.parent.gameObject.SetActive(false);
            tokenCost.transform.parent.gameObject.SetActive(false);
        }

        if (myData.ShowNavigation)
        {
            Highlighting.gameObject.SetActive(true);

            if(myData.IsFree)
            {
                // The cost text is replaced by the free label and the row takes the free
                // colouring.
                trainingCost.text = ScriptLocalization.Game_Common.Free;
                SetFreeState();
            }
        }
        else if (highlighting != null) highlighting.gameObject.SetActive(false);

        DisplaySkillPoints(item, compareFighter);

        uiDataTrainer.TotalSkillPointsLabel.text = skillSum.ToString();

        // Tier stars are created on the first update and only re-set when the row is reused.
        if (tierStars == null) tierStars = ScreenElementsHelper.GetStarsObject(item.Tier, TierStarsAnchor);
        else tierStars.Set(item.Tier, true);   
    }
}
