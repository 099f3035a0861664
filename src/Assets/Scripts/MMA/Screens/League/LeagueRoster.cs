/*
 * Lists the gym's fighters as a league roster on the infinite grid. Init only starts preloading
 * fighter icons, passing this screen along, and the grid itself is set up by base.Init inside
 * OnResoursesLoaded. Each requested page maps fighter indexes to LeagueFighterData, and the scroll
 * count equals the number of fighters.
 */
using System;
using System.Collections.Generic;
using Common.Enums;
using Common.Operations.DataTransferObjects;
using UnityEngine;

public class LeagueRoster : InfiniteGridScreen
{
    public override void Init()
    {
        IconManager.Instance.PreloadFightersFromList(Singleton<GymManager>.Instance.Gym.AllFighters, this, false);
    }

    public override void OnResoursesLoaded()
    {
        base.Init();
    }

    #region LOGIC

    public override void GetData(int startPlace, int count, Action<List<object>> receivedCallback)
    {
        var sourceData = new List<object>();
        // Indexes run from startPlace to startPlace + count - 1, so start 20 and count 10 read
        // fighters 20 to 29; each is used directly as an index into AllFighters.
        for (int i = startPlace; i < startPlace + count ; i++)
        {
            sourceData.Add(GenerateFighterData(i));
        }
        receivedCallback.Invoke(sourceData);
    }


    public LeagueFighterData GenerateFighterData(int index)
    {
        var fighter = Singleton<GymManager>.Instance.Gym.AllFighters[index];
        // League is a random member of Leagues and nextMatch is now plus a random offset of -400
        // to 299 seconds, so these two values differ on each call.
        var newData = new LeagueFighterData
        {
            id = fighter.ID,
            country = Singleton<Assets.Common.Helpers.FighterHelper>.Instance.GetNationality(fighter.fighterSimpleDTO.Info.GetFighterInfo().NatonalityId).Name,
            name = fighter.fighterSimpleDTO.Info.GetFighterInfo().FirstName,
            league = (Leagues)UnityEngine.Random.Range(0, Enum.GetNames(typeof(Leagues)).Length),
            nextMatch = DateTime.UtcNow.AddSeconds(UnityEngine.Random.Range(-400, 300))
        };

        return newData;
    }

    #endregion LOGIC

    protected override int ScrollDataCount { get { return Singleton<GymManager>.Instance.Gym.AllFighters.Count;} }

    public override void RefreshScreen()
    {
        NavigationPanelHelper.ChangeCrossPanelTitle("League Roaster");
        base.RefreshScreen();
    }
}
