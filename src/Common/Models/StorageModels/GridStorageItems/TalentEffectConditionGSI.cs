/*
 * Links talent effects to conditions. Each row names a talent effect by short id, a condition by
 * byte id, a condition sign id and an int value. The rows live in a grid keyed by short, whose
 * Parse overloads convert keys between short, a two-byte array, a string and a long.
 */
using System;
using Obravel.Storage;
using Obravel.Types;

namespace Common.Models.StorageModels.GridStorageItems
{
    [Grid(GridKey = Network.Services.Living.TALENT_EFFECT_CONDITION_GSI)]
    public class TalentEffectConditionGRSI : GridRowStorageItem
    {
        public TalentEffectConditionGRSI()
        { }

        /// <summary>
        /// A short, because TalentEffectGSI is itself keyed by short. RelatedGrid shows the effect
        /// by its Name.
        /// </summary>
        [Data(Index = Index.TALENT_EFFECT_CONDITION_GRSI.TALENT_EFFECT_ID, Desc = "TalentEffectId", Value = typeof(short))]
        [RelatedGrid(typeof(TalentEffectGSI), "Name")]
        public short TalentEffectId { get { return Get<short>(Index.TALENT_EFFECT_CONDITION_GRSI.TALENT_EFFECT_ID); } }

        [Data(Index = Index.TALENT_EFFECT_CONDITION_GRSI.CONDITION_ID, Desc = "ConditionId", Value = typeof(byte))]
        [RelatedGrid(typeof(ConditionGSI), "Name")]
        public byte ConditionId { get { return Get<byte>(Index.TALENT_EFFECT_CONDITION_GRSI.CONDITION_ID); } }

        /// <summary>
        /// Stored as a plain byte with no RelatedGrid, unlike the two ids above.
        /// </summary>
        [Data(Index = Index.TALENT_EFFECT_CONDITION_GRSI.CONDITION_SIGN_ID, Desc = "ConditionSignId", Value = typeof(byte))]
        public byte ConditionSignId { get { return Get<byte>(Index.TALENT_EFFECT_CONDITION_GRSI.CONDITION_SIGN_ID); } }

        [Data(Index = Index.TALENT_EFFECT_CONDITION_GRSI.VALUE, Desc = "Value", Value = typeof(int))]
        public int Value { get { return Get<int>(Index.TALENT_EFFECT_CONDITION_GRSI.VALUE); } }
    }

    [Grid(GridKey = Network.Services.Living.TALENT_EFFECT_CONDITION_GSI)]
    public class TalentEffectConditionGSI : DynamicGSI<short, TalentEffectConditionGRSI>
    {
        public override byte GridKey { get { return Network.Services.Living.TALENT_EFFECT_CONDITION_GSI; } }

        /// <summary>
        /// Writes the key low byte first: 258 gives {2, 1}.
        /// </summary>
        protected override byte[] Parse(short innerKey)
        {
            return new byte[] { (byte)(innerKey), (byte)(innerKey >> 8) };
        }

        protected override short Parse(string innerKey)
        {
            // short.Parse throws on text that is not a number or is outside -32768..32767.
            return short.Parse(innerKey);
        }

        protected override short Parse(long innerKey)
        {
            return (short)innerKey;
        }
    }
}
