/*
 * Checks rules computed from storage tables: gym members and stash over time, training times,
 * gains and fees, fighter levels, weight classes, item prices and regeneration, tournament sizes,
 * bad-word filtering and campaign rewards. Each test fills only the tables its helper reads,
 * through StorageFixture's Table and Row or through Config for single settings. Expected values
 * come inline or as InlineData rows, and times are given as seconds before CustomDate.Now.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Common.ByteParser;
using Common.Enums;
using Common.Helpers;
using Common.Models.StorageModels.GridStorageItems;
using Common.Types;
using Obravel.Common;
using Obravel.Storage;
using Xunit;

public class RulesTests : StorageFixture
{
    /// <summary>
    /// One ConfigGSI row per setting, keyed by the ConfigTypes value.
    /// </summary>
    private static void Config(ConfigTypes type, float value)
    {
        Row(new ConfigGSI(), (long)type, value);
    }

    private static void MemberConfig()
    {
        Config(ConfigTypes.members_loose_period_in_minutes, 10);
        Config(ConfigTypes.members_loose_max_period, 2);
        Config(ConfigTypes.members_loose_count_per_period, 3);
        Config(ConfigTypes.stash_add_max_period_in_minutes, 5);
        Config(ConfigTypes.popularity_loose_max_period_in_minutes, 120);
    }

    // A gym of type 1 that needs 980 prestige (item 1002), holds 30 members and a stash of 20, costs 1.5 and collects 2 per member.
    [Theory]
    [InlineData(0, false, 1000, 0, 10)]
    [InlineData(3 * 3600, true, 970, 20, 4)]
    public void MemberHelperCalculatesTheGymSinceTheLastCalculation(int secondsAgo, bool calculated, int popularity, int stash, int members)
    {
        MemberConfig();
        Row(Table<GymTypeGSI>((byte)1), 1, null, null, null, null, null, new[] { new ItemIdCount(1000, 5), new ItemIdCount(1002, 980) },
            (short)30, null, null, 20, null, 1.5f, 2f);
        // start is read before the call so last can be checked against it afterwards; last lies
        // secondsAgo before it.
        int start = CustomDate.Now, last = start - secondsAgo, pop = 1000, gold = 0, count = 10;

        // Zero seconds returns false with nothing changed; three hours returns true, the stash
        // filled to the row's 20 and the 10 members down to 4.
        Assert.Equal(calculated, MemberHelper.Calculate(1, ref last, ref pop, ref gold, ref count));
        Assert.Equal(new[] { popularity, stash, members }, new[] { pop, gold, count });
        // The calculation time is moved up to at least the start.
        Assert.True(last >= start);
    }

    // 30 minutes at 0.5 collected per member, at most 5 collections and 2 losses of 3 members every 10 minutes while popularity <= 100.
    [Theory]
    [InlineData(50, 20, 1000, 46, 14)]
    [InlineData(100, 20, 25, 25, 14)]
    [InlineData(101, 40, 1000, 75, 30)]
    [InlineData(50, 6, 1000, 11, 1)]
    public void MemberHelperCollectsStashAndLosesMembers(int popularity, int members, int maxStash, int stash, int membersAfter)
    {
        MemberConfig();
        int gold = 0;
        // Rows one and two both lose 6 members, 20 to 14, popularity 100 still counting; at 101
        // the 40 members end at 30 with no such loss; row two's stash stops at its maxStash of 25.
        MemberHelper.Calculate(popularity, ref gold, ref members, 100, maxStash, 30, 0, 30, 0.5f);
        Assert.Equal(new[] { stash, membersAfter }, new[] { gold, members });
    }

    [Theory]
    [InlineData(50, 50, 100, 40, 5f, 1)]
    [InlineData(49, 50, 100, 40, 5f, -2)]
    [InlineData(100, 50, 10, 10, 5f, 0)]
    [InlineData(100, 50, 100, 40, 7.5f, 2)]
    public void MemberHelperChangeRateIsGainPlusLoss(int popularity, int required, int maxMembers, int members, float collect, int rate)
    {
        MemberConfig();
        // Popularity 49 against a requirement of 50 turns the rate from 1 to -2; a full gym, 10 of
        // 10 members, gives 0.
        Assert.Equal(rate, MemberHelper.GetMemberChangeRate(popularity, required, maxMembers, members, collect));
    }

    [Theory]
    [InlineData(1, 3, 33)]
    [InlineData(5, 0, 100)]
    public void MemberHelperHappinessIsPopularityPercentOfRequired(int popularity, int required, int happiness)
    {
        // 1 of 3 is 33.3 percent, truncated to 33; a requirement of 0 gives 100 rather than
        // dividing by zero.
        Assert.Equal(happiness, MemberHelper.GetHappinessForCurrentGym(popularity, required));
    }

    [Theory]
    [InlineData(60, 10, 30, 5860)]
    [InlineData(1, 2, 0, 1058)]
    public void TrainingFinishesAfterTheReducedTypeAndTrainerMinutes(short minutes, byte reducePercent, short trainerMinutes, int finishAt)
    {
        // The reduction applies to the type's minutes plus the trainer's: (60 + 30) less 10% is 81
        // minutes, and 1000 + 4860 seconds is 5860; 1 minute less 2% is 58.8 seconds, cut to 58.
        Assert.Equal(finishAt, TrainingHelper.TrainingFinishAt(1000, minutes, reducePercent, trainerMinutes));
    }

    [Theory]
    [InlineData(4860, true)]
    [InlineData(4000, false)]
    public void TrainingIsFinishedOnceItsTimeHasPassed(int secondsAgo, bool finished)
    {
        // With the same 60, 10 and 30, a start 4860 seconds ago, exactly the 81 minutes, counts as
        // finished; 4000 seconds does not.
        Assert.Equal(finished, TrainingHelper.IsTrainingFinished(CustomDate.Now - secondsAgo, 60, 10, 30));
    }

    [Fact]
    public void TrainingGainsAreCappedByTrainerPointsAndTotalFightSkills()
    {
        // Skills 1, 5 and 8 get 8 in their third field and skill 4 gets 16; the rest get 0.
        var skills = Table<SkillGSI>((byte)8);
        for (byte id = 1; id <= 8; id++)
            Row(skills, id, null, null, (byte)(id == 1 || id == 5 || id == 8 ? 8 : id == 4 ? 16 : 0));
        Config(ConfigTypes.maximum_total_skills, 25);
        var points = new Dictionary<byte, short> { { 1, 30 }, { 2, 8 }, { 3, 50 }, { 4, 50 }, { 5, 50 }, { 6, 50 }, { 7, 50 }, { 8, 1 } };
        Row(Table<TrainerGSI>((short)1), 1, null, null, null, null, points, null, null, null, null, (byte)2);
        Row(Table<TrainingTypeGSI>((byte)1), 1, null, new byte[] { 1, 2, 3, 4, 5, 7, 8 });
        // Skill 5 is trained by the type but absent from the fighter, and skill 2 is already at
        // 10, above its trainer cap of 8.
        var fighter = new Dictionary<byte, int> { { 1, 5 }, { 2, 10 }, { 3, 3 }, { 4, 9 }, { 7, 0 }, { 8, 0 } };

        var gains = TrainingHelper.GetTrainingSkillIncreases(fighter, Storage.GetGrid<TrainerGSI>().Get(1), Storage.GetGrid<TrainingTypeGSI>().Get(1));
        // Skills 2, 5 and 7 gain nothing; skill 8 gains 1, its trainer cap.
        Assert.Equal(new Dictionary<byte, int> { { 1, 2 }, { 3, 2 }, { 4, 1 }, { 8, 1 } }, gains);
    }

    private static void Fees(params short[] minutesFee)
    {
        // Even positions are minute keys and odd ones the fee per minute, so an odd count would
        // index past the end.
        var fees = Table<TrainingCompleteDGSI>(minutesFee.Where((m, i) => i % 2 == 0).ToArray());
        for (int i = 0; i < minutesFee.Length; i += 2)
            Row(fees, minutesFee[i], (float)minutesFee[i + 1]);
    }

    [Theory]
    [InlineData(1800, 48)]
    [InlineData(300, 10)]
    [InlineData(7200, 120)]
    [InlineData(45, 2)]
    [InlineData(12, 1)]
    [InlineData(0, 0)]
    public void TrainingFeeInterpolatesTheFeePerMinuteBetweenKeys(int secondsLeft, int fee)
    {
        Fees(10, 2, 60, 1);
        // 30 minutes lies 20 of the 50 minutes between the keys, so the fee per minute falls from
        // 2 to 1.6 and 30 × 1.6 is 48; 5 minutes at 2 gives 10, 120 minutes at 1 gives 120; 45 and
        // 12 seconds give 1.5 and 0.4, rounded up to 2 and 1; zero stays 0.
        Assert.Equal(fee, Storage.GetGrid<TrainingCompleteDGSI>().GetFee(secondsLeft));
    }

    [Fact]
    public void TrainingFeeIsOneWithoutFeeKeys()
    {
        Fees();
        // With no fee keys, 30 minutes costs 1.
        Assert.Equal(1, Storage.GetGrid<TrainingCompleteDGSI>().GetFee(1800));
    }

    [Fact]
    public void TrainingIsCompletedWithTheTypesItemForTheFee()
    {
        // No rows, only item 1001, which comes back as the spend item.
        Table<TrainingTypeGSI>((byte)0, (short)1001);
        Fees(10, 2, 60, 1);
        ItemIdCount spend = TrainingHelper.GetTrainingSpendItem(Storage.GetGrid<TrainingTypeGSI>(), 1800);
        // 48 is the same 30-minute fee as in the interpolation test.
        Assert.Equal(new ItemIdCount(1001, 48), spend);
    }

    [Theory]
    [InlineData(0, 1)]
    [InlineData(100, 2)]
    [InlineData(10000, 4)]
    public void FighterLevelIsOnePastTheHighestLevelReached(int skillPoints, byte level)
    {
        // The byte column orders the thresholds 100, 250 and 500 though the rows don't; 100 counts
        // as reaching the first, giving 2, and 10000 passes all three, giving 4.
        var levels = Table<FighterLevelGSI>((byte)3);
        Row(levels, 1, (byte)1, 100);
        Row(levels, 2, (byte)3, 500);
        Row(levels, 3, (byte)2, 250);
        Assert.Equal(level, FighterSkillHelper.GetFighterLevel(skillPoints));
    }

    [Theory]
    [InlineData(3, true)]
    [InlineData(4, false)]
    public void SkillsAreSetManuallyUpToTierThree(byte tier, bool manual)
    {
        Assert.Equal(manual, FighterSkillHelper.CanSetManually(tier));
    }

    [Theory]
    [InlineData(60, 2)]
    [InlineData(61, 2)]
    [InlineData(81, 0)]
    public void WeightClassIsTheSmallestThatHoldsTheWeight(byte weight, byte weightClass)
    {
        var classes = Table<WeightClassGSI>((byte)3);
        Row(classes, 1, (byte)70);
        Row(classes, 2, (byte)61);
        Row(classes, 3, (byte)80);
        // 60 fits both 70 and 61 but gives class 2, the smallest limit; 61 is inclusive; 81 fits
        // none and gives 0.
        Assert.Equal(weightClass, Storage.GetGrid<WeightClassGSI>().GetWeightClassId(weight));
    }

    // Items sell for 50% of their price in item 1000, at least 1.
    [Theory]
    [InlineData(301, 10, 150)]
    [InlineData(1, 0, 1)]
    [InlineData(0, 10, 1)]
    public void ItemSellsForAPercentOfItsPriceInTheSellCurrency(int price1000, int price1002, int sellCount)
    {
        var items = Table<ItemGSI>((short)1, (byte)50, (short)1000);
        // Zero counts are dropped, so the last row has only a 1002 price.
        var price = new[] { new ItemIdCount(1002, price1002), new ItemIdCount(1000, price1000) }.Where(p => p.Count > 0).ToArray();
        Row(items, 1, null, null, null, null, price);
        // 50% of 301 is 150.5, cut to 150, with the 1002 price not counted; 1 gives 0.5, raised to
        // 1; with no 1000 price at all the result is still 1 of item 1000.
        Assert.Equal(new ItemIdCount(1000, sellCount), Storage.GetGrid<ItemGSI>().Get(1).SellPrice);
    }

    [Theory]
    [InlineData(1800, 5)]
    [InlineData(36000, 25)]
    public void ItemRegeneratesPopularityPerHourUpToItsLimit(int secondsAgo, int popularity)
    {
        // Half an hour gives 5 of the 10 per hour; ten hours would give 100 and stops at the 25
        // limit.
        Row(Table<ItemGSI>((short)1), 1, null, null, null, null, null, 10, 25);
        Assert.Equal(popularity, Storage.GetGrid<ItemGSI>().Get(1).Regenerate(CustomDate.Now - secondsAgo));
    }

    [Theory]
    [InlineData(2000, ItemType.Regenerating)]
    [InlineData(2099, ItemType.Regenerating)]
    [InlineData(2100, ItemType.Currency)]
    public void ItemTypeIsFoundFromTheIdRanges(short id, ItemType type)
    {
        var ranges = new ItemRangeGSI();
        Row(ranges, (long)ItemType.Currency, (short)1000, (short)1099);
        Row(ranges, (long)ItemType.Regenerating, (short)2000, (short)2099);
        // Both ends of the 2000 to 2099 range count; 2100, in neither range, gives Currency.
        Assert.Equal(type, ItemHelper.GetItemType(id));
    }

    [Theory]
    [InlineData(3, 32)]
    [InlineData(4, 16)]
    [InlineData(1, 0)]
    public void TournamentParticipantsDependOnItsType(byte type, short participants)
    {
        Assert.Equal(participants, TournamentHelper.GetMaximumParticipantsForType(type));
    }

    [Theory]
    [InlineData(32, 5)]
    [InlineData(12, 2)]
    [InlineData(0, 0)]
    public void TournamentStagesHalveTheParticipantsWhileEven(short participants, byte stages)
    {
        // 32 halves five times down to 1; 12 halves to 6 and then 3, stopping at the odd count
        // after 2 stages; 0 gives 0.
        Assert.Equal(stages, TournamentHelper.GetTotalTournamentStagesForParticipants(participants));
    }

    [Theory]
    [InlineData(1, 3, 16, 1)]
    [InlineData(3, 3, 4, 3)]
    [InlineData(1, 1, 0, 3)]
    public void TournamentStageHasBracketsAndRounds(short stage, byte type, byte brackets, byte rounds)
    {
        Assert.Equal(brackets, TournamentHelper.GetTotalBracketsPerTournamentStage(stage, type));
        // Type 3's 32 participants make 16 brackets of 1 round at stage 1 and 4 brackets of 3
        // rounds at stage 3; type 1, with no participants, has no brackets yet 3 rounds at stage
        // 1.
        Assert.Equal(rounds, TournamentHelper.GetFightingRoundsPerBracketByTournamentStageAndType(stage, type));
    }

    [Theory]
    [InlineData("You IDIOT!", true, "You *****!")]
    [InlineData("dumb and dumber", true, "***** and *****er")]
    [InlineData("Nice gym", false, "Nice gym")]
    public void BadWordsAreFoundAndFilteredIgnoringCase(string text, bool bad, string filtered)
    {
        var words = Table<CurseWordGSI>((short)2);
        Row(words, 1, "idiot");
        Row(words, 2, "Dumb");
        Assert.Equal(bad, text.ContainsBadWords());
        // Matching ignores case and works inside words, and every match becomes five asterisks
        // whatever its length, four-letter Dumb included.
        Assert.Equal(filtered, text.FilterBadWords());
    }

    [Fact]
    public void CampaignRewardGrowsWithTheFightersOrder()
    {
        // The third fighter pays 9000 of item 1000 and 3000 of item 1002; the campaign UI test
        // shows the same 9000 as gold.
        Assert.Equal(new[] { new ItemIdCount(1000, 9000), new ItemIdCount(1002, 3000) }, CampaignHelper.Reward(3));
    }

    [Fact]
    public void CampaignRewardDataIsReadFromItsBytes()
    {
        var reward = new Dictionary<short, int> { { 1000, 3000 }, { 1002, 7 } };
        var stream = new MemoryStream();
        // Written in the DictionaryShortInt format the reader takes; null and empty input both
        // read as an empty dictionary.
        CustomLibrary.DictionaryShortInt.WriteData(new BinaryWriter(stream), reward);
        Assert.Equal(reward, CampaignHelper.ReadRewardData(stream.ToArray()));
        Assert.Empty(CampaignHelper.ReadRewardData(null));
        Assert.Empty(CampaignHelper.ReadRewardData(new byte[0]));
    }
}
