/*
 * Maps each row of the move grid to typed properties, one per data column index, and declares the
 * grid as a byte-keyed static grid with its own grid key. Column 0 holds the localized name.
 * Columns 1 to 3 hold the duration, the group id and the executable flag. Columns 4 to 9 hold, for
 * the attacker and the defender, the situation id after a success, after a miss and after a block.
 */
using Obravel.Storage;
using Obravel.Types.Locale;
using System.Collections.Generic;

namespace Common.Models.StorageModels.GridStorageItems
{
    public class MoveGRSI : GridRowStorageItem
    {
        [Data(Index = 0, Desc = "Name")]
        public Dictionary<string, string> NameTranslate { get { return new Dictionary<string, string>(); } }

        public string Name { get { return GetLocalized(0); } }

        public string NameEN { get { return GetLocalized(0, Locale.EN); } }

        [Data(Index = 1, Desc = "MoveDuration")]
        public float MoveDuration { get { return Get<float>(1); } }

        [Data(Index = 2, Desc = "MoveGroupId")]
        public byte MoveGroupId { get { return Get<byte>(2); } }

        [Data(Index = 3, Desc = "Executable")]
        public bool Executable { get { return Get<bool>(3); } }

        [Data(Index = 4, Desc = "SituationChangeSuccessAttackerId"), RelatedGrid(typeof(SituationGSI), "Name")]
        public byte SituationChangeSuccessAttackerId { get { return Get<byte>(4); } }

        [Data(Index = 5, Desc = "SituationChangeSuccessDefenderId"), RelatedGrid(typeof(SituationGSI), "Name")]
        public byte SituationChangeSuccessDefenderId { get { return Get<byte>(5); } }

        [Data(Index = 6, Desc = "SituationChangeMissAttackerId"), RelatedGrid(typeof(SituationGSI), "Name")]
        public byte SituationChangeMissAttackerId { get { return Get<byte>(6); } }

        [Data(Index = 7, Desc = "SituationChangeMissDefenderId"), RelatedGrid(typeof(SituationGSI), "Name")]
        public byte SituationChangeMissDefenderId { get { return Get<byte>(7); } }

        [Data(Index = 8, Desc = "SituationChangeBlockAttackerId"), RelatedGrid(typeof(SituationGSI), "Name")]
        public byte SituationChangeBlockAttackerId { get { return Get<byte>(8); } }

        [Data(Index = 9, Desc = "SituationChangeBlockDefenderId"), RelatedGrid(typeof(SituationGSI), "Name")]
        public byte SituationChangeBlockDefenderId { get { return Get<byte>(9); } }
    }

    public class MoveGSI : ByteStaticGSI<MoveGRSI>
    {
        public override byte GridKey
        {
            // This key is distinct from the keys of the other grids declared here, which range
            // from 140 to 150.
            get { return 141; }
        }
    }
}
