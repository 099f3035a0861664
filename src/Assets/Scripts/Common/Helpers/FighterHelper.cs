/*
 * Totals fighter results from statistics DTOs into win, draw and loss counts and into win-method
 * counts, and turns them into fractions between 0 and 1 rounded to four decimals. It also builds
 * StatisticsValues dictionaries for the simulator from skill DTOs, move-statistic DTOs and the
 * skill and statistic storage grids, and formats height, weight, nationality and flag sprite names
 * for display. The win-method shares divide by the sum of KO/TKO, judges' decision and submission
 * wins, and every helper they call enumerates the input again. A small extension class reads gold,
 * token and popularity counts from an item-count array.
 */
using Common.Enums;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Obravel.Storage;
using Common.Operations.DataTransferObjects;
using Obravel.Logger;
using Common.Models.StorageModels.GridStorageItems;
using System.Linq;
using I2.Loc;
using Common.Helpers;

namespace Assets.Common.Helpers
{
    class FighterHelper : Singleton<FighterHelper>
    {
        #region // wpc

        /// <summary>
        /// Adds the Value of every result entry across all fighters to one of three totals by
        /// result type. Entries of any other result type add nothing, and an empty list gives 0, 0
        /// and 0.
        /// </summary>
        public void GetWDLCount(IEnumerable<FighterStatisticsSimpleDTO> list, out int winCount, out int drawCount, out int loseCount)
        {
            winCount = 0;
            drawCount = 0;
            loseCount = 0;
            foreach (var fighterInfo in list)
            {
                foreach (var fighterResult in fighterInfo.FighterResultList)
                {
                    switch (fighterResult.ResultType)
                    {
                        case FighterResultTypeIds.Win:
                            winCount += fighterResult.Value;
                            break;
                        case FighterResultTypeIds.Draw:
                            drawCount += fighterResult.Value;
                            break;
                        case FighterResultTypeIds.Lose:
                            loseCount += fighterResult.Value;
                            break;
                    }
                }
            }
        }

        public float GetWinsPercentage(IEnumerable<FighterStatisticsSimpleDTO> list)
        {
            int winCount, drawCount, loseCount;
            GetWDLCount(list, out winCount, out drawCount, out loseCount);

            // Returning early when there are no wins also avoids dividing by zero, because any
            // positive win count keeps the denominator positive. Example: 3 wins, 1 draw and 1
            // loss give 3 / 5 = 0.6.
            if (winCount == 0)
                return 0f;

            float winsPercentage = ((float)winCount / ((float)winCount + (float)loseCount + (float)drawCount));

            // Rounds to four decimal places, so 2 wins out of 3 results give 0.6667.
            return (float)Math.Round(winsPercentage, 4);
        }

        /// <summary>
        /// Sums KO and TKO win values, counting only entries whose Type equals the local type value
        /// of 0.
        /// </summary>
        public int KoTkoWins(IEnumerable<FighterStatisticsSimpleDTO> statistics)
        {
            int result = 0;
            byte type = 0;

            foreach (FighterStatisticsSimpleDTO fighterStatistics in statistics)
                result += fighterStatistics.FighterResultList.Where(p => (p.ResultType == FighterResultTypeIds.TKO_Win || p.ResultType == FighterResultTypeIds.KO_Win) && p.Type == type).Sum(p => p.Value);

            return result;
        }

        /// <summary>
        /// Sums judges' decision win values, again counting only entries whose Type is 0.
        /// </summary>
        public int PointsWins(IEnumerable<FighterStatisticsSimpleDTO> statistics)
        {
            int result = 0;
            byte type = 0;

            foreach (FighterStatisticsSimpleDTO fighterStatistics in statistics)
                result += fighterStatistics.FighterResultList.Where(p => p.ResultType == FighterResultTypeIds.Judges_Decision_Win && p.Type == type).Sum(p => p.Value);

            return result;
        }

        /// <summary>
        /// Flattens the result lists of all fighters and sums the submission entries whose Type is
        /// the grappling move type.
        /// </summary>
        public int SubmissionWins(IEnumerable<FighterStatisticsSimpleDTO> statistics)
        {
            return statistics.SelectMany(fighterStatistics => fighterStatistics.FighterResultList.Where(p => p.ResultType == FighterResultTypeIds.Submission && p.Type == (byte)FighterMoveTypes.Grappling)).Sum(fighterResultStatistics => fighterResultStatistics.Value);
        }

        /// <summary>
        /// Share of KO/TKO wins among the three win methods, so draws and plain Win entries don't
        /// affect it. Example: 4 KO/TKO, 3 points and 1 submission win give 4 / 8 = 0.5.
        /// </summary>
        public float GetKOWinsPercentage(IEnumerable<FighterStatisticsSimpleDTO> statistics)
        {
            // The numerator is also part of the denominator, so this check rules out dividing by
            // zero.
            if (KoTkoWins(statistics) == 0)
                return 0f;

            float koWinsPercentage = ((float)KoTkoWins(statistics) / ((float)KoTkoWins(statistics) + (float)PointsWins(statistics) + (float)SubmissionWins(statistics)));

            return (float)Math.Round(koWinsPercentage, 4);
        }

        /// <summary>
        /// Same ratio as above with points wins as the numerator: 3 / 8 = 0.375 for the example
        /// counts.
        /// </summary>
        public float GetPointsWinsPercentage(IEnumerable<FighterStatisticsSimpleDTO> statistics)
        {
            if (PointsWins(statistics) == 0)
                return 0f;

            float winPointsPercentage = ((float)PointsWins(statistics) / ((float)KoTkoWins(statistics) + (float)PointsWins(statistics) + (float)SubmissionWins(statistics)));

            return (float)Math.Round(winPointsPercentage, 4);
        }

        /// <summary>
        /// Same ratio with submission wins as the numerator: 1 / 8 = 0.125 for the example counts.
        /// </summary>
        public float GetSubmissionsWinsPercentage(IEnumerable<FighterStatisticsSimpleDTO> statistics)
        {
            if (SubmissionWins(statistics) == 0)
                return 0f;

            float winSubPercentage = ((float)SubmissionWins(statistics) / ((float)KoTkoWins(statistics) + (float)PointsWins(statistics) + (float)SubmissionWins(statistics)));

            return (float)Math.Round(winSubPercentage, 4);
        }

        /// <summary>
        /// Get skill list and statistics list for simulator
        /// </summary>
        public static Dictionary<byte, StatisticsValues> GetSkillsAndStatistics(List<FighterSkillDTO> skillsList)
        {
            Dictionary<byte, StatisticsValues> result = new Dictionary<byte, StatisticsValues>();

            SkillGSI skillsGSI = Obravel.Storage.Storage.GetGrid<SkillGSI>();

            // Builds one entry per skill id. A repeated SkillId overwrites the earlier entry, and
            // an empty list gives an empty dictionary.
            foreach (FighterSkillDTO skill in skillsList)
            {
                byte type = skillsGSI.Get(skill.SkillId).Types;
                // Only the first value comes from the skill points, and the other two start at
                // zero. The flag is true when the grid Types byte equals the striking skill type,
                // or when the byte shifted right by three equals the striking move type. The shift
                // drops the low three bits, so 13 (binary 1101) becomes 1.
                result[skill.SkillId] = new StatisticsValues(skill.SkillPoints,
                                                             0,
                                                             0,
                                                             type == (byte)FighterSkillTypes.Striking || type >> 3 == (byte)FighterMoveTypes.Striking);
            }

            return result;
        }

        /// <summary>
        /// Get statistics list for simulator
        /// </summary>
        /// <param name="isPro">If we need pro or amateur statistics</param>
        public static Dictionary<byte, StatisticsValues> GetStatistics(FighterAdditionalDTO fighterAddionalDTO, bool isPro = false)
        {
            // Every row key in the statistic grid starts with zeroed values and a false flag, so
            // rows with no matching move data still appear in the result.
            Dictionary<byte, StatisticsValues> result = Obravel.Storage.Storage.GetGrid<FighterStatisticGSI>().Keys.ToDictionary(rowId => rowId, _ => new StatisticsValues(0, 0, 0, false));

            IDictionary<byte, FighterStatisticGRSI> storageStatistics = FighterStatisticGSI.Instance.Values;
            // Flattens the storage rows into (row id, skill id, defended flag) tuples, which are
            // matched against each move DTO below.
            List<(byte Key, byte SkillId, bool IsDefended)> list = storageStatistics.Select(x => (x.Key, x.Value.SkillId, x.Value.IsDefended)).ToList();
            List<byte> skillIds = list.Select(x => x.SkillId).ToList();

            // Moves whose skill is in no storage row are dropped without a warning. The warning
            // below only covers a known skill that has no row with the same defended flag.
            IEnumerable<FighterMoveStatisticDTO> dtos = fighterAddionalDTO.GetFighterMoveStatistics().Where(dto => skillIds.Contains(dto.SkillId));
            foreach (var dto in dtos)
            {
                IEnumerable<byte> potentialRowIds = list.Where(y => y.SkillId == dto.SkillId && y.IsDefended == dto.IsDefended).Select(y => y.Key);
                if (!potentialRowIds.Any())
                {
                    Log.w($"Can't find storage id for {{SkillId: {dto.SkillId}, Defended: {dto.IsDefended}}}");
                    continue;
                }

                // When several rows share the skill and the defended flag, only the first one
                // receives the counts.
                byte rowId = potentialRowIds.First();
                int actions = dto.Successes + dto.Failures;

                // && binds tighter than ||, so this keeps Type 0 moves when isPro is true and Type
                // 1 moves when it is false.
                if (isPro && dto.Type == 0 || !isPro && dto.Type == 1)
                    if (result.ContainsKey(rowId))
                    {
                        StatisticsValues value = result[rowId];
                        // Adds the move's successes plus failures to the first and third values
                        // and its successes to the second, keeping the flag. Example: a zeroed row
                        // and a move with 3 successes and 2 failures gives (5, 3, 5). A second
                        // move with 1 and 1 then gives (7, 4, 7).
                        result[rowId] = new StatisticsValues(value.Attempts + actions, value.Successes + dto.Successes, value.Attempts + actions, value.isBaseType);
                    }
                    else result[rowId] = new StatisticsValues(actions, dto.Successes, actions, false);
            }

            return result;
        }
        #endregion

        public float GetBarValue(int skillValue)
        {
            return skillValue / ConfigHelper.Get(ConfigTypes.maximum_individual_skills);
        }

        public string GetHeightString(byte height)
        {
            // Treats height as centimetres and converts it to whole inches, then to feet and
            // remaining inches: 180 becomes 71 inches, which is 5 feet 11.
            int inches = (int)Math.Round(height * 0.393701f);
            int foots = inches / 12;
            inches = inches % 12;

            // The metric format uses the raw height, and the computed feet and inches are used
            // only by the other branch.
            if (GameManager.Instance.chosenMeasuringSystem == ChosenMeasuringSystem.Metrical)
                return string.Format(ScriptLocalization.Game_Fighter.santimetr, height);
            return string.Format(ScriptLocalization.Game_Fighter.inches, foots, inches);
        }

        public string GetWeightString(byte weight)
        {
            float kgToLb = 0.453592f;

            if (GameManager.Instance.chosenMeasuringSystem == ChosenMeasuringSystem.Metrical)
                return string.Format(ScriptLocalization.Game_Fighter.kg, weight);

            // Divides kilograms by 0.453592 kg per pound and rounds, so 70 becomes 154 lb.
            return string.Format(ScriptLocalization.Game_Fighter.lbs, Math.Round(weight / kgToLb));
        }

        public NationalityGRSI GetNationality(byte nationalityID)
        {
            // An unknown id falls back to the row of the first key in the grid. With an empty
            // grid, FirstOrDefault gives 0.
            if (Obravel.Storage.Storage.GetGrid<NationalityGSI>().ContainsInnerKey(nationalityID))
                return Obravel.Storage.Storage.GetGrid<NationalityGSI>().Get(nationalityID);

            return Obravel.Storage.Storage.GetGrid<NationalityGSI>().Get(Obravel.Storage.Storage.GetGrid<NationalityGSI>().Keys.FirstOrDefault());
        }

        public string GetFlagSpriteName(byte nationalityID)
        {
            // Trims the English name and turns each space into a hyphen, so "United Kingdom" gives
            // "flag-of-United-Kingdom".
            return "flag-of-" + GetNationality(nationalityID).NameEN.Trim().Replace(' ', '-');
        }
    }
}

public static class GridRowStorageItemExt
{
    /// <summary>
    /// Returns the Count of the first gold entry in the array, or 0 when there is none. A repeated
    /// item id only counts once.
    /// </summary>
    public static int GetGold(this GridRowStorageItem storageItem, Common.Types.ItemIdCount[] itemsCount)
    {
        foreach (var item in itemsCount)
        {
            if (item.ItemId == ItemIds.Gold)
                return item.Count;
        }
        return 0;
    }

    /// <summary>
    /// Same lookup as for gold, for the tokens item id.
    /// </summary>
    public static int GetTokens(this GridRowStorageItem storageItem, Common.Types.ItemIdCount[] itemsCount)
    {
        foreach (var item in itemsCount)
        {
            if (item.ItemId == ItemIds.Tokens)
                return item.Count;
        }
        return 0;
    }

    /// <summary>
    /// Same lookup as for gold, for the popularity item id.
    /// </summary>
    public static int GetPopularity(this GridRowStorageItem storageItem, Common.Types.ItemIdCount[] itemsCount)
    {
        foreach (var item in itemsCount)
        {
            if (item.ItemId == ItemIds.Popularity)
                return item.Count;
        }
        return 0;
    }
}
