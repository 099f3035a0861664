/*
 * Advances a gym's popularity, stash and member count over elapsed time, and derives a member
 * change rate and a happiness percentage. The ref-based Calculate sorts the stored time and the
 * current time into minute and hour buckets. Popularity drops for each elapsed hour, then the
 * stash grows and members may drop minute by minute, each capped by config. Callers store the
 * updated timestamp and pass it back next time.
 */
using Common.Enums;
using Common.Models.StorageModels.GridStorageItems;
using Common.Types;
using System;
using Obravel.Common;
using Obravel.Storage;

namespace Common.Helpers
{
	public static class MemberHelper
	{
		public static bool Calculate(byte storageGymTypeId, ref int lastCalculation, ref int currentPopularity, ref int currentStatsh, ref int currentMembersCounts)
		{
			var now = CustomDate.Now;

			int lastInMinutes = lastCalculation / 60;
			int currentInMinutes = now / 60;

			int lastCalculationInHour = lastCalculation / (60 * 60);
			int currentCalculationInHour = now / (60 * 60);

			// Within the same minute bucket nothing is computed, and false tells the caller that
			// no values changed.
			if (currentInMinutes <= lastInMinutes)
			{
				lastCalculation = now;
				return false;
			}

			var gymType = Storage.GetGrid<GymTypeGSI>().Get(storageGymTypeId);
			// The Count of the required entry with ItemId 1002 is passed on as the popularity
			// threshold for losing members.
			ItemIdCount gold = Array.Find(gymType.Required, x => (x.ItemId == 1002));

			if (currentCalculationInHour > lastCalculationInHour)
			{
				// Popularity drops once for each newly entered hour bucket; for example, last at
				// 3540 and now at 7260 counts two hours.
				DecreasePrestige(ref currentPopularity, currentMembersCounts, gymType.CostPerMemberPerMinute, currentCalculationInHour - lastCalculationInHour);
			}

			Calculate(currentPopularity, ref currentStatsh, ref currentMembersCounts, gold.Count, gymType.GoldStashLimit, gymType.MembersLimit, lastInMinutes, currentInMinutes, gymType.CollectPerMemberPerMinute);

			lastCalculation = now;
			return true;
		}

		public static void Calculate(int currentPopularity, ref int currentStash, ref int currentMembersCount, int minPopularity, int maxStash, short maxMembersCount, int lastInMinutes, int currentInMinutes, float collectPerMemberPerMinute)
		{
			if (maxMembersCount < currentMembersCount)
				currentMembersCount = maxMembersCount;

			int membersLooseAfterPeriodInMiutes = (int)ConfigHelper.Get(ConfigTypes.members_loose_period_in_minutes);
			int membersMaxLooseOnCalculation = (int)ConfigHelper.Get(ConfigTypes.members_loose_max_period);

			int stashMaxGenerateOnCalculation = (int)ConfigHelper.Get(ConfigTypes.stash_add_max_period_in_minutes);

			int decreaseCount = 0;
			int genCount = 0;
			// Walks each elapsed minute. Stash growth stops after a configured number of minutes
			// and member loss after its own cap, though the loop still visits every minute.
			for (; lastInMinutes < currentInMinutes; ++lastInMinutes)
			{
				if (genCount < stashMaxGenerateOnCalculation)
				{
					GenerateStash(ref currentStash, currentMembersCount, maxStash, collectPerMemberPerMinute);
					++genCount;
				}

				// Members drop only on minutes divisible by the configured period, and only while
				// popularity is at or below the threshold.
				if (lastInMinutes % membersLooseAfterPeriodInMiutes == 0 && minPopularity >= currentPopularity && (decreaseCount < membersMaxLooseOnCalculation))
				{
					DecreaseMembers(ref currentMembersCount);
					++decreaseCount;
				}
			}

			if (currentMembersCount < 1)
				currentMembersCount = 1;
		}

		public static int GetHappinessForCurrentGym(int currentPop, int requiredPop)
		{
			if (requiredPop > 0)
			{
				// The percentage is truncated: 30 of 40 gives 75, and popularity above the
				// requirement gives more than 100.
				var result = (int)(((float)currentPop / (float)requiredPop) * 100);
				return result;
			}
			return 100;
		}

		public static int GetMemberChangeRate(byte storageGymType, int currentPopularity, int memberCount)
		{
			var gymType = Storage.GetGrid<GymTypeGSI>().Get(storageGymType);
			// This uses the first required entry's count as the threshold, while the timed
			// Calculate searches for ItemId 1002.
			return GetMemberChangeRate(currentPopularity, gymType.Required[0].Count, gymType.MembersLimit, memberCount, gymType.CollectPerMemberPerMinute);
		}

		public static int GetMemberChangeRate(int currentPop, int requiredPop, int maxMembersCount, int memberCount, float collectPerMember)
		{
			int loose = currentPop >= requiredPop ? 0 : Loose();
			short gain = GetGain(maxMembersCount, memberCount, collectPerMember);

			// Example: a limit of 50, 40 members and a rate of 2.0 collect 80, so the gain is
			// Round(80/100) = 1. Below the threshold with a configured loss of 2, the result is
			// -1.
			return gain + loose;
		}

		public static int Round(float value)
		{
			int result = (int)value;
			if (value - result >= 0.5)
				++result;
			return result;
		}

		private static int Collect(int membersCount, float collectPerMember)
		{
			return Round(membersCount * collectPerMember);
		}

		private static void DecreaseMembers(ref int currentMembersCount)
		{
			currentMembersCount += MemberDecrease();
		}

		private static void DecreasePrestige(ref int currentPopularity, int currentMembersCount, float costPerMemberPerHour, int hours)
		{
			var periodHourMax = (int)(ConfigHelper.Get(ConfigTypes.popularity_loose_max_period_in_minutes) / 60);
			// The hour cap comes from a minutes setting: 180 allows three spends even if five
			// hours have passed.
			hours = Math.Min(periodHourMax, hours);
			while (hours > 0)
			{
				SpendPopularity(ref currentPopularity, currentMembersCount, costPerMemberPerHour);
				--hours;
			}
		}

		private static short Gain(int memberCount, int maxMembersCount, int collectedAmout)
		{
			return (short)Math.Min(maxMembersCount - memberCount, Round(collectedAmout / (maxMembersCount * 2f)));
		}

		private static void GenerateStash(ref int currentStash, int currentMembersCount, int maxStash, float collectPerMember)
		{
			if (currentMembersCount == 0)
				return;

			if (currentStash >= maxStash)
				return;

			// Adds at most the room left: 10 members at 0.25 collect Round(2.5) = 3, but a stash
			// at 98 of 100 gains only 2.
			currentStash += Math.Min(Collect(currentMembersCount, collectPerMember), (maxStash - currentStash));
		}

		private static short GetGain(int maxMembersCount, int memberCount, float collectPerMember)
		{
			return Gain(memberCount, maxMembersCount, Collect(memberCount, collectPerMember));
		}

		private static void IncreaseMembers(ref int currentMembersCount, int maxMembersCount, int collectedAmout)
		{
			MemberIncease(ref currentMembersCount, maxMembersCount, collectedAmout);
		}

		private static int Loose()
		{
			return -1 * ((int)ConfigHelper.Get(ConfigTypes.members_loose_count_per_period));
		}

		private static int MemberDecrease()
		{
			return Loose();
		}

		private static void MemberIncease(ref int currentMembersCount, int maxMembersCount, int collectedAmout)
		{
			currentMembersCount += Gain(currentMembersCount, maxMembersCount, collectedAmout);
		}

		private static void SpendPopularity(ref int currentPopularity, int currentMembersCount, float costPerMember)
		{
			if (currentMembersCount == 0)
				return;

			if (currentPopularity > 0 && costPerMember > 0)
			{
				// 10 members at a cost of 1.5 remove 15, taking popularity from 100 to 85; the
				// result never goes below 0.
				currentPopularity = Math.Max(currentPopularity - Round(currentMembersCount * costPerMember), 0);
			}
		}
	}
}
