/*
 * Compares clan ranks as an extension method: Leader outranks all, Manager outranks Elder and
 * Regular, and Elder outranks Regular.
 */
using Common.Enums;
using System;

namespace Common.Helpers
{
	public static class ClanRankHelper
	{
		public static bool IsRankGreater(this ClanMemberRankType rank, ClanMemberRankType other)
		{
			switch (rank)
			{
				// This returns true even when other is also Leader.
				case ClanMemberRankType.Leader: return true;
				case ClanMemberRankType.Manager: return other == ClanMemberRankType.Elder || other == ClanMemberRankType.Regular;
				case ClanMemberRankType.Elder: return other == ClanMemberRankType.Regular;
				case ClanMemberRankType.Regular: return false;
				default: throw new ArgumentException("Missing case for clan rank types: checker -> " + rank + " other -> " + other);
			}
		}
	}
}
