/*
 * Builds a highscore query from a HighscoreType stored as a byte, SkipIndex and TakeCount, and
 * optional filters for period, gender, region, nationality, own entries, weight class and friends.
 * GetHighscoreType casts the stored byte back to the enum.
 */
using System;
using Common.Enums;
using Obravel.Operations.RequestAndResponse;
using Obravel.Operations.Types;

namespace Common.Operations.RequestAndResponse
{
    public class GetHighscoresRequest : BaseRequest
    {
        public GetHighscoresRequest()
        {
        }

        public GetHighscoresRequest(
            HighscoreType type,
            int skipIndex, 
            byte takeCount, 
            byte? period = null, 
            byte? gender = null, 
            byte? region = null, 
            byte? nationality = null, 
            bool? myOnly = null, 
            byte? weightClass = null,
            bool friends = false)
        {
            Type = (byte) type;
            SkipIndex = skipIndex;
            // TakeCount is a byte, so it ranges from 0 to 255, while SkipIndex is an int.
            TakeCount = takeCount;
            // Each nullable filter is copied only when it has a value; otherwise its property
            // stays null.
            if (period.HasValue) Period = period.Value;
            if (gender.HasValue) Gender = gender.Value;
            if (region.HasValue) Region = region.Value;
            if (nationality.HasValue) Nationality = nationality.Value;
            if (myOnly.HasValue) MyOnly = myOnly.Value;
            if (weightClass.HasValue) WeightClass = weightClass.Value;
            // Friends is a plain bool that is always assigned and defaults to false, unlike the
            // nullable filters.
            Friends = friends;
        }

        [DataMember(Code = 131, IsOptional = true)]
        public byte? Gender { get; private set; }

        [DataMember(Code = 93, IsOptional = true)]
        public bool? MyOnly { get; private set; }

        [DataMember(Code = 94, IsOptional = true)]
        public byte? Period { get; private set; }

        [DataMember(Code = 210, IsOptional = true)]
        public byte? Region { get; private set; }

        [DataMember(Code = 134, IsOptional = true)]
        public byte? Nationality { get; private set; }

        [DataMember(Code = 96, IsOptional = false)]
        public int SkipIndex { get; private set; }

        [DataMember(Code = 95, IsOptional = false)]
        public byte TakeCount { get; private set; }

        [DataMember(Code = 120, IsOptional = false)]
        public byte Type { get; private set; }

        [DataMember(Code = 130, IsOptional = true)]
        public byte? WeightClass { get; private set; }

        /// <summary>
        /// Marked optional like the filters, but as a non-nullable bool it always holds true or
        /// false.
        /// </summary>
        [DataMember(Code = 8, IsOptional = true)]
        public bool Friends { get; private set; }
    }

    public static class GetHighscoresRequestExt
    {
        /// <summary>
        /// Reverses the cast made in the constructor.
        /// </summary>
        public static HighscoreType GetHighscoreType(this GetHighscoresRequest request)
        {
            return (HighscoreType)request.Type;
        }
    }
}
