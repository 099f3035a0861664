/*
 * Extension helpers read a fighter's result statistics and turn them into counts, record strings,
 * win ratios and skill ratios; others convert dictionary data back into DTOs. Most helpers walk
 * RecordsList and each record's FighterResultList, and GetWDLCount does the counting that the
 * record-string and win-ratio helpers format. UpdateResultStatistics is the one helper that
 * changes the fighter.
 */
using Common.Enums;
using Common.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Obravel.Operations.DataTransferObjects;
using Obravel.Operations.Types;

namespace Common.Operations.DataTransferObjects
{
    public static class FighterSimpleDTOExt
    {
        /// <summary>
        /// Converts the Info dictionary into a new FighterInfoDTO on every call, with no caching.
        /// </summary>
        public static FighterInfoDTO FighterInfo(this FighterSimpleDTO fighterSimpleDto)
        {
            return fighterSimpleDto.Info.GetFighterInfo();
        }

        public static string GetAmateurRecordString(this FighterSimpleDTO fighterSimpleDto)
        {
            return "0-0-0";
        }

        public static FighterInfoDTO GetFighterInfo(this Dictionary<byte, object> fighterInfo)
        {
            return fighterInfo.ToDTO <FighterInfoDTO>();
        }

        /// <summary>
        /// A plain static helper rather than an extension; it turns each dictionary in records into
        /// a FighterStatisticsSimpleDTO.
        /// </summary>
        public static IEnumerable<FighterStatisticsSimpleDTO> GetFighterRecords(List<Dictionary<byte, object>> records)
        {
            return records.ToDTOEnumerable<FighterStatisticsSimpleDTO>();
        }

        /// <summary>
        /// Formats the counts as win-lose-draw even though GetWDLCount hands back draws before
        /// losses; for example, 5 wins, 1 draw and 2 losses give "5-2-1".
        /// </summary>
        public static string GetProfessionalRecordString(this FighterSimpleDTO fighterSimpleDto)
        {
            int winCount, drawCount, loseCount;
            fighterSimpleDto.GetWDLCount(out winCount, out drawCount, out loseCount);
            return string.Format("{0}-{1}-{2}", winCount, loseCount, drawCount); // WIN - LOSE - DRAW
        }

        /// <summary>
        /// Builds the same string with one result taken away: 0 removes a win, 1 a loss and 2 a
        /// draw, and any other value changes nothing. A count that is already zero stays zero. For
        /// example, 5 wins, 2 losses and 1 draw with result 1 give "5-1-1".
        /// </summary>
        public static string GetProfessionalRecordStringModified(this FighterSimpleDTO fighterSimpleDto, byte result)
        {
            int winCount, drawCount, loseCount;
            fighterSimpleDto.GetWDLCount(out winCount, out drawCount, out loseCount);

            switch (result)
            {
                case 0:
                    {
                        if (winCount > 0)
                        {
                            winCount--;
                        }

                        break;
                    }
                case 1:
                    {
                        if (loseCount > 0)
                        {
                            loseCount--;
                        }

                        break;
                    }
                case 2:
                    {
                        if (drawCount > 0)
                        {
                            drawCount--;
                        }

                        break;
                    }
            }

            return string.Format("{0}-{1}-{2}", winCount, loseCount, drawCount); // WIN - LOSE - DRAW
        }


        /// <summary>
        /// Returns the counts as three separate strings in win, lose, draw order.
        /// </summary>
        public static string[] GetProfessionalRecordStrings(this FighterSimpleDTO fighterSimpleDto)
        {
            int winCount, drawCount, loseCount;
            fighterSimpleDto.GetWDLCount(out winCount, out drawCount, out loseCount);
            return new string[3] { winCount.ToString(), loseCount.ToString(), drawCount.ToString() };
        }

        public static float GetTotalSkillPointsPercentage(this FighterSimpleDTO fighterSimpleDto)
        {
            // Zero skills returns early without reading the config value.
            if (fighterSimpleDto.Skills == 0)
            {
                return 0;
            }
            return fighterSimpleDto.Skills / ConfigHelper.Get(ConfigTypes.maximum_total_skills);
        }

        /// <summary>
        /// Returns how much of the current level is filled, using GymManager to split the total
        /// Skills; the float cast makes the division fractional.
        /// </summary>
        public static float GetTotalSkillPointsPercentageRelativeToLevel(this FighterSimpleDTO fighterSimpleDto)
        {
            if (fighterSimpleDto.Skills == 0)
            {
                return 0;
            }
            return Singleton<GymManager>.Instance.GetCurrentSkillpoints(fighterSimpleDto.Skills) / (float)Singleton<GymManager>.Instance.GetSkillpointsThresholdForNextLevel(fighterSimpleDto.Skills);
        }

        /// <summary>
        /// Sums Value over every statistic of every record, but counts only the plain Win, Draw and
        /// Lose types, so WinByKo and similar types add nothing here.
        /// </summary>
        public static void GetWDLCount(this FighterSimpleDTO fighterSimpleDto, out int winCount, out int drawCount, out int loseCount)
        {
            winCount = 0;
            drawCount = 0;
            loseCount = 0;

            foreach (var record in fighterSimpleDto.RecordsList)
            {
                foreach (var result in record.FighterResultList)
                {
                    switch (result.ResultType)
                    {
                        case ResultTypes.Win:
                            {
                                winCount += result.Value;
                            }
                            break;
                        case ResultTypes.Draw:
                            {
                                drawCount += result.Value;
                            }
                            break;
                        case ResultTypes.Lose:
                            {
                                loseCount += result.Value;
                            }
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Counts the four WinBy types instead of plain Win, and takes entries of every Type.
        /// </summary>
        public static int GetWinsCount(this FighterSimpleDTO fighterSimpleDto)
        {
            return
                fighterSimpleDto.GetFighterResultStatistics()
                    .Where(
                        statistic =>
                            statistic.ResultType == ResultTypes.WinByKo || statistic.ResultType == ResultTypes.WinByTkoReferee ||
                            statistic.ResultType == ResultTypes.WinByPoints
                            || statistic.ResultType == ResultTypes.WinBySubmition).Sum(statistic => statistic.Value);
        }

        /// <summary>
        /// Returns a fraction, not a percent, rounded to four places; for example, 1 win and 2
        /// losses give 0.3333. With no wins it returns 0, which also covers an empty record.
        /// </summary>
        public static float GetWinsPercentage(this FighterSimpleDTO fighterSimpleDto)
        {
            int win, draw, lose;
            GetWDLCount(fighterSimpleDto, out win, out draw, out lose);
            if (win == 0)
                return 0f;
            float p = (float)win / (win + lose + draw);
            return (float)Math.Round(p, 4);
        }

        public static IEnumerable<FighterResultStatisticDTO> GetFighterResultStatistics(this FighterSimpleDTO dto)
        {
            return dto.RecordsList.SelectMany(r => r.FighterResultList);
        }

        /// <summary>
        /// Only entries whose Type is TypeStatistic.LastPosition count here, as they do in
        /// PointsWins and SubmissionWins.
        /// </summary>
        public static int KoTkoWins(this FighterSimpleDTO dto)
        {
            return dto.GetFighterResultStatistics()
                .Where(p => (p.ResultType == ResultTypes.WinByTkoReferee || p.ResultType == ResultTypes.WinByKo) && p.Type == TypeStatistic.LastPosition)
                .Sum(fighterResultStatistics => fighterResultStatistics.Value);
        }

        public static int PointsWins(this FighterSimpleDTO dto)
        {
            return dto.GetFighterResultStatistics()
                .Where(p => p.ResultType == ResultTypes.WinByPoints && p.Type == TypeStatistic.LastPosition)
                .Sum(fighterResultStatistics => fighterResultStatistics.Value);
        }

        public static int SubmissionWins(this FighterSimpleDTO dto)
        {
            return dto.GetFighterResultStatistics()
                .Where(p => p.ResultType == ResultTypes.WinBySubmition && p.Type == TypeStatistic.LastPosition)
                .Sum(fighterResultStatistics => fighterResultStatistics.Value);
        }

        /// <summary>
        /// Passes the incoming Value to UpdateValue on every entry that matches Type, ResultType
        /// and FighterId, across all records, without stopping at the first match. When nothing
        /// matches, the statistic is appended to the first record; when there are no records, it is
        /// not stored.
        /// </summary>
        public static void UpdateResultStatistics(this FighterSimpleDTO fighterSimpleDto, FighterResultStatisticDTO fighterResultStatisticDto)
        {
            bool updated = false;
            foreach (var record in fighterSimpleDto.RecordsList)
            {
                foreach (var result in record.FighterResultList)
                {
                    if (result.Type == fighterResultStatisticDto.Type && result.ResultType == fighterResultStatisticDto.ResultType && result.FighterId == fighterResultStatisticDto.FighterId)
                    {
                        result.UpdateValue(fighterResultStatisticDto.Value);
                        updated = true;
                    }
                }
            }

            // The loop has already read FighterResultList of each record, which fills the
            // fighterResultList cache before this Add. The new entry goes only into that list and
            // not into FightResultStatistics, so GetFighterRresultStatistics does not return it.
            if (!updated && fighterSimpleDto.RecordsList.Count > 0)
            {
                //guess first one
                fighterSimpleDto.RecordsList[0].fighterResultList.Add(fighterResultStatisticDto);
            }
        }
    }
}
