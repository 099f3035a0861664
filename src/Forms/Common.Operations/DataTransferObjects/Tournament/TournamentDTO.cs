/*
 * Describes a tournament: id, state, type, tier, stage progress, an optional next stage period and
 * winner, and the Created and Changed integers. Its requirements are embedded as a byte-keyed
 * dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Obravel.Operations.DataTransferObjects;
using Obravel.Operations.Types;

namespace Common.Operations.DataTransferObjects.Tournament
{
	public class TournamentDTO : BaseDTO
	{
		public TournamentDTO() : base() { }

		/// <summary>
		/// Converts requirements with ToDictionary and copies every other argument unchanged.
		/// Passing null for nextStagePeriod or winner leaves those optional fields empty. This
		/// constructor does not write base(), but C# still runs the parameterless base constructor
		/// first.
		/// </summary>
		public TournamentDTO(TournamentRequirementsDTO requirements, long tournamentId, byte state, byte type, byte tier, short currentStage, int? nextStagePeriod, short totalStages, long? winner, int created, int changed)
		{
			Requirements = requirements.ToDictionary();
			TournamentId = tournamentId;
			State = state;
			Type = type;
			Tier = tier;
			CurrentStage = currentStage;
			NextStagePeriod = nextStagePeriod;
			TotalStages = totalStages;
			Winner = winner;
			Created = created;
			Changed = changed;
		}

		/// <summary>
		/// The embedded requirements carry their own TournamentId under code 2, the same code this
		/// class uses.
		/// </summary>
		[DataMember(Code = 7, IsOptional = false)]
		public Dictionary<byte, object> Requirements { get; set; }
		[DataMember(Code = 2, IsOptional = false)]
		public long TournamentId { get; set; }
		[DataMember(Code = 3, IsOptional = false)]
		public byte State { get; set; }
		[DataMember(Code = 4, IsOptional = false)]
		public byte Type { get; set; }
		[DataMember(Code = 5, IsOptional = false)]
		public byte Tier { get; set; }
		[DataMember(Code = 15, IsOptional = false)]
		public short CurrentStage { get; set; }
		[DataMember(Code = 16, IsOptional = true)]
		public int? NextStagePeriod { get; set; }
		[DataMember(Code = 17, IsOptional = false)]
		public short TotalStages { get; set; }
		[DataMember(Code = 6, IsOptional = true)]
		public long? Winner { get; set; }
		[DataMember(Code = 13, IsOptional = false)]
		public int Created { get; set; }
		[DataMember(Code = 14, IsOptional = false)]
		public int Changed { get; set; }
	}
}
