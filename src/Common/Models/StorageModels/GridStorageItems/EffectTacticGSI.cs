/*
 * Static grid of effect-tactic rows keyed by the TacticEffectGroup enum, not read-only, with grid
 * key 132.
 */
using Obravel.Storage;
using Common.Enums;

namespace Common.Models.StorageModels.GridStorageItems {
    [StaticTable(ReadOnly = false)]
    public class EffectTacticGSI : EnumKeyGSI<TacticEffectGroup, EffectTacticGRSI> {
        #region Ovverides

        public override byte GridKey { get { return 132; } }

        /// <summary>
        /// The three Parse overloads share a one-byte key encoding. The enum is cast to a single
        /// byte, text is read with byte.Parse, and a long is narrowed to byte before the enum cast.
        /// </summary>
        protected override byte[] Parse(TacticEffectGroup innerKey) { return new byte[] { (byte)innerKey }; }
        protected override TacticEffectGroup Parse(string innerKey) { return (TacticEffectGroup)byte.Parse(innerKey); }
        protected override TacticEffectGroup Parse(long innerKey) { return (TacticEffectGroup)(byte)innerKey; }

        #endregion
    }
}
