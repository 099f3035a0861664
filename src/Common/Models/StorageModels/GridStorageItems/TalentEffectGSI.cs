/*
 * Describes talent effects. Each row ties a talent id (short) to an effect id (byte) with an int
 * value. TalentEffectGSI holds the rows under short keys and converts those keys in the same ways
 * as the other short-keyed grids here.
 */
using System;
using Obravel.Storage;
using Obravel.Types;


namespace Common.Models.StorageModels.GridStorageItems
{
    [Grid(GridKey = Network.Services.Living.TALENT_EFFECT_GSI)]
    public class TalentEffectGRSI : GridRowStorageItem
    {
        public TalentEffectGRSI()
        { }

        /// <summary>
        /// The property is TalentId but the stored index is TECHNIQUE_ID. The value refers to
        /// TalentGSI.
        /// </summary>
        [Data(Index = Index.TALENT_EFFECT_GRSI.TECHNIQUE_ID, Desc = "TalentId", Value = typeof(short))]
        [RelatedGrid(typeof(TalentGSI), "Name")]
        public short TalentId { get { return Get<short>(Index.TALENT_EFFECT_GRSI.TECHNIQUE_ID); } }

        [Data(Index = Index.TALENT_EFFECT_GRSI.EFFECT_ID, Desc = "EffectId", Value = typeof(byte))]
        [RelatedGrid(typeof(EffectGSI), "Name")]
        public byte EffectId { get { return Get<byte>(Index.TALENT_EFFECT_GRSI.EFFECT_ID); } }

        [Data(Index = Index.TALENT_EFFECT_GRSI.VALUE, Desc = "Value", Value = typeof(int))]
        public int Value { get { return Get<int>(Index.TALENT_EFFECT_GRSI.VALUE); } }
    }

    [Grid(GridKey = Network.Services.Living.TALENT_EFFECT_GSI)]
    public class TalentEffectGSI : DynamicGSI<short, TalentEffectGRSI>
    {
        public override byte GridKey { get { return Network.Services.Living.TALENT_EFFECT_GSI; } }

        /// <summary>
        /// Two bytes, low first: 513 gives {1, 2}. A long key is narrowed by a plain cast, so
        /// values beyond the short range wrap around.
        /// </summary>
        protected override byte[] Parse(short innerKey)
        {
            return new byte[] { (byte)(innerKey), (byte)(innerKey >> 8) };
        }

        protected override short Parse(string innerKey)
        {
            return short.Parse(innerKey);
        }

        protected override short Parse(long innerKey)
        {
            return (short)innerKey;
        }
    }
}
