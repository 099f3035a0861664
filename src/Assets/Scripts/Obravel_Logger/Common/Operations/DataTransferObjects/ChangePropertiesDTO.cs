/*
 * A data transfer object that carries a set of optional changes. Each property is tagged through
 * DataMember with a ParameterCode byte and marked IsOptional, so any subset of them can be
 * present. Single values are nullable bytes, changed rows are lists of byte-keyed dictionaries,
 * and deletions are arrays of long ids.
 */
using System.Collections.Generic;
using Obravel.Operations.DataTransferObjects;
using Obravel.Operations.Types;

namespace Common.Operations.DataTransferObjects
{
    public class ChangePropertiesDTO : BaseDTO
    {
        /// <summary>
        /// Parameterless constructor. Every property starts as null, so an object left untouched
        /// carries no changes at all.
        /// </summary>
        public ChangePropertiesDTO() { }

        /// <summary>
        /// A nullable byte rather than a plain byte, so that "not set" (null) is distinct from a
        /// real value of 0.
        /// </summary>
        [DataMember(Code = (byte)ParameterCode.AddedGymType, IsOptional = true)]
        public byte? AddedGymType { get; set; }

        /// <summary>
        /// Each dictionary is one changed row, keyed by byte codes with untyped values. Readers
        /// must cast each value themselves.
        /// </summary>
        [DataMember(Code = (byte)ParameterCode.AddedRestingFighters, IsOptional = true)]
        public List<Dictionary<byte, object>> AddedRestingFighters { get; set; }

        [DataMember(Code = (byte)ParameterCode.ChangedCountableItems, IsOptional = true)]
        public List<Dictionary<byte, object>> ChangedCountableItems { get; set; }

        [DataMember(Code = (byte)ParameterCode.ChangedFighterGuestCoached, IsOptional = true)]
        public List<Dictionary<byte, object>> ChangedFighterGuestCoaches { get; set; }

        [DataMember(Code = (byte)ParameterCode.ChangedFighters, IsOptional = true)]
        public List<Dictionary<byte, object>> ChangedFighters { get; set; }

        [DataMember(Code = (byte)ParameterCode.ChangedFighterSkills, IsOptional = true)]
        public List<Dictionary<byte, object>> ChangedFighterSkills { get; set; }

        [DataMember(Code = (byte)ParameterCode.ChangedFighterStatistics, IsOptional = true)]
        public List<Dictionary<byte, object>> ChangedFighterStatistics { get; set; }

        [DataMember(Code = (byte)ParameterCode.ChangedFighterTactics, IsOptional = true)]
        public List<Dictionary<byte, object>> ChangedFighterTactics { get; set; }

        [DataMember(Code = (byte)ParameterCode.ChangedFighterTalents, IsOptional = true)]
        public List<Dictionary<byte, object>> ChangedFighterTalents { get; set; }

        [DataMember(Code = (byte)ParameterCode.ChangedGym, IsOptional = true)]
        public byte? ChangedGym { get; set; }

        [DataMember(Code = (byte)ParameterCode.ChangedGymItems, IsOptional = true)]
        public List<Dictionary<byte, object>> ChangedGymItems { get; set; }

        [DataMember(Code = (byte)ParameterCode.ChangedGymTrainers, IsOptional = true)]
        public List<Dictionary<byte, object>> ChangedGymTrainers { get; set; }

        [DataMember(Code = (byte)ParameterCode.ChangedTrainings, IsOptional = true)]
        public List<Dictionary<byte, object>> ChangedTrainings { get; set; }

        [DataMember(Code = (byte)ParameterCode.ChangedUserQuests, IsOptional = true)]
        public List<Dictionary<byte, object>> ChangedUserQuests { get; set; }

        /// <summary>
        /// Deletions are sent as bare long ids rather than full rows. A null array means nothing of
        /// this kind was deleted.
        /// </summary>
        [DataMember(Code = (byte)ParameterCode.DeletedFighterIds, IsOptional = true)]
        public long[] DeletedFighterIds { get; set; }

        [DataMember(Code = (byte)ParameterCode.DeletedGymItemIds, IsOptional = true)]
        public long[] DeletedGymItemIds { get; set; }

        [DataMember(Code = (byte)ParameterCode.DeletedTrainingFighterIds, IsOptional = true)]
        public long[] DeletedTrainingFighterIds { get; set; }
    }
}
