/*
 * Packs and unpacks a character appearance as an Int32 holding one byte-sized item id per
 * AppearanceTypes member. Each type's slot starts at bit 8 × (enum value − 1). Deserialize reads
 * each slot and looks up its AppearanceDetailGRSI in AppearanceDetailGSI. Generate picks a random
 * detail per type, and Serialize ORs the ids back into their slots. The cost methods read the
 * Price lists of those details.
 */
using Common.Enums;
using Common.Models.StorageModels.GridStorageItems;
using Common.Types;
using System;
using System.Collections.Generic;
using System.Linq;
using Obravel.Extentions;

namespace Common.Helpers
{
    public static class AppearanceDetailHelper
    {
        #region Deserialization

        public static Dictionary<AppearanceTypes, AppearanceDetailGRSI> Deserialize(int appearance)
        {
            Dictionary<AppearanceTypes, AppearanceDetailGRSI> res = new Dictionary<AppearanceTypes, AppearanceDetailGRSI>();
            AppearanceDetailGSI appearanceDetailGSI = AppearanceDetailGSI.Instance;
            foreach (AppearanceTypes appearanceType in EnumExt.Elements<AppearanceTypes>())
            {
                // With a type value of 2, the shift is 8 and the id comes from bits 8 to 15. Only
                // enum values 1 to 4 map to distinct bytes of the Int32.
                Byte itemId = (Byte)(appearance >> (8 * ((Byte)appearanceType - 1)));
                AppearanceDetailGRSI appearanceDetail = appearanceDetailGSI.Get(itemId);
                res.Add(appearanceType, appearanceDetail);
            }
            return res;
        }

        #endregion Deserialization

        #region Generation

        public static Dictionary<AppearanceTypes, AppearanceDetailGRSI> Generate()
        {
            Dictionary<AppearanceTypes, AppearanceDetailGRSI> res = new Dictionary<AppearanceTypes, AppearanceDetailGRSI>();
            AppearanceDetailGSI appearanceDetailGSI = AppearanceDetailGSI.Instance;
            foreach (AppearanceTypes appearanceType in EnumExt.Elements<AppearanceTypes>())
            {
                // Candidates are details whose Type equals the appearance type's byte value, and
                // one of them is chosen at random.
                res.Add(appearanceType, appearanceDetailGSI.Values.Where(m => m.Value.Type == (Byte)appearanceType).RandomElement().Value);
            }
            // After the loop, Hand is overwritten with the Weapon detail, so the two always match
            // in generated appearances.
            res[AppearanceTypes.Hand] = res[AppearanceTypes.Weapon];
            return res;
        }

        public static Int32 GenerateAndSerialize()
        {
            return Serialize(Generate());
        }

        #endregion Generation

        #region Serialization

        public static Int32 Serialize(Dictionary<AppearanceTypes, AppearanceDetailGRSI> res)
        {
            Int32 appearanceBits = 0;
            foreach (AppearanceTypes appearanceType in EnumExt.Elements<AppearanceTypes>())
            {
                AppearanceDetailGRSI appearanceDetail;
                // A type missing from the dictionary leaves its slot as zero.
                if (res.TryGetValue(appearanceType, out appearanceDetail))
                {
                    appearanceBits |= appearanceDetail.ItemId << (8 * ((Byte)appearanceType - 1));
                }
            }
            return appearanceBits;
        }

        #endregion Serialization

        #region Cost

        public static IEnumerable<ItemIdCount> GetAppearanceCost(int appearance)
        {
            Dictionary<AppearanceTypes, AppearanceDetailGRSI> dictionary = Deserialize(appearance);
            // Grouping by ItemId and then flattening each group unchanged does not sum counts; it
            // only places equal ids together. For example, prices {A:1, B:2} and {A:3} give A:1,
            // A:3, B:2.
            return dictionary.SelectMany(m => m.Value.Price).GroupBy(m => m.ItemId).SelectMany(group =>
            {
                return group.Select(m => m);
            });
        }

        public static IEnumerable<ItemIdCount> GetCostForAppearanceDetail(byte itemId)
        {
            AppearanceDetailGSI appearanceDetailGSI = AppearanceDetailGSI.Instance;
            // An unknown id throws OperationException instead of returning an empty list.
            if (!appearanceDetailGSI.Values.ContainsKey(itemId))
            {
                throw new Obravel.Operations.CustomOperations.OperationException(string.Concat("Appearance detail ", itemId, " not found!"), null, null);
            }
            return appearanceDetailGSI.Get(itemId).Price;
        }

        #endregion Cost
    }
}
