/*
 * Packs appearance choices as raw byte values, one per AppearanceTypes member, into an Int32, with
 * each slot at bit 8 × (enum value − 1). Generate picks a random value for each type, bounded by
 * that type's MaxValue in AppearanceGSI. IsValid unpacks an Int32 and checks every slot against
 * that maximum, and Serialize reverses Deserialize.
 */
using Common.Enums;
using Common.Models.StorageModels.GridStorageItems;
using System;
using System.Collections.Generic;
using System.Text;
using Obravel.Common;
using Obravel.Extentions;

namespace Common.Helpers
{
    public static class AppearanceHelper
    {
        #region Deserialization

        public static Dictionary<AppearanceTypes, Byte> Deserialize(Int32 appearance)
        {
            Dictionary<AppearanceTypes, Byte> res = new Dictionary<AppearanceTypes, Byte>();
            foreach (AppearanceTypes appearanceType in EnumExt.Elements<AppearanceTypes>())
            {
                // The cast to Byte keeps only the low 8 bits after shifting, so each type reads
                // just its own slot.
                res.Add(appearanceType, (Byte)(appearance >> (8 * ((Byte)appearanceType - 1))));
            }
            return res;
        }

        #endregion Deserialization

        #region Generation

        public static Dictionary<AppearanceTypes, Byte> Generate()
        {
            AppearanceGSI appearanceGSI = AppearanceGSI.Instance;
            Dictionary<AppearanceTypes, Byte> res = new Dictionary<AppearanceTypes, Byte>();
            foreach (AppearanceTypes appearanceType in EnumExt.Elements<AppearanceTypes>())
            {
                res.Add(appearanceType, (Byte)CustomRandom.RandomRange(0, appearanceGSI.Get(appearanceType).MaxValue + 1));
            }
            // Hand is forced to equal Weapon after the random picks, matching
            // AppearanceDetailHelper.Generate.
            res[AppearanceTypes.Hand] = res[AppearanceTypes.Weapon];
            return res;
        }

        public static Int32 GenerateAndSerialize()
        {
            return Serialize(Generate());
        }

        #endregion Generation

        #region Validation

        public static Boolean IsValid(Int32 appearance, out String message)
        {
            // Every out-of-range slot appends its own sentence to this prefix. For example, a max
            // of 5 and a value of 7 add "X value = 7, can't be more then 5. ".
            StringBuilder sbResult = new StringBuilder("Invalid values. ");
            Boolean result = true;
            AppearanceGSI appearanceGSI = AppearanceGSI.Instance;
            Dictionary<AppearanceTypes, Byte> res = Deserialize(appearance);
            foreach (KeyValuePair<AppearanceTypes, Byte> appearanceKVP in res)
            {
                Byte maxValue = appearanceGSI.Get(appearanceKVP.Key).MaxValue;
                if (appearanceKVP.Value > maxValue)
                {
                    result = false;
                    sbResult.AppendFormat("{0} value = {1}, can't be more then {2}. ", appearanceKVP.Key, appearanceKVP.Value, maxValue);
                }
            }
            // A valid appearance returns an empty message, not the prefix.
            message = result ? string.Empty : sbResult.ToString();
            return result;
        }

        #endregion Validation

        #region Serialization

        public static Int32 Serialize(Dictionary<AppearanceTypes, Byte> res)
        {
            Int32 appearanceBits = 0;
            foreach (AppearanceTypes appearanceType in EnumExt.Elements<AppearanceTypes>())
            {
                Byte appearanceTypeValue;
                // Types absent from the dictionary contribute nothing, so their slot stays zero.
                if (res.TryGetValue(appearanceType, out appearanceTypeValue))
                {
                    // The byte is shifted into its slot and ORed in; since slots do not overlap,
                    // the order of types does not matter.
                    appearanceBits |= appearanceTypeValue << (8 * ((Byte)appearanceType - 1));
                }
            }
            return appearanceBits;
        }

        #endregion Serialization
    }
}
