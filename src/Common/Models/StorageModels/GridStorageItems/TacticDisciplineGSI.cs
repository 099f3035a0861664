/*
 * Defines tactic discipline rows, each holding a localized name and description, and
 * TacticDisciplineGSI, the grid that holds them. TacticGRSI.DisciplineId points into this grid.
 */
using System.Collections.Generic;
using Obravel.Storage;

namespace Common.Models.StorageModels.GridStorageItems
{
    [Grid(GridKey = Network.Services.InFight.TACTIC_DISCIPLINE_GSI)]
    public class TacticDisciplineGRSI : GridRowStorageItem
    {
        public TacticDisciplineGRSI()
        { }

        /// <summary>
        /// This property and DescriptionTranslate both return new empty dictionaries. They exist
        /// only to carry the Data attributes; the text is read through Name and Description.
        /// </summary>
        [Data(Index = Index.TACTIC_DISCIPLINE_GRSI.NAME, Desc = "Name", Value = typeof(Dictionary<string, string>))]
        public Dictionary<string, string> NameTranslate { get { return new Dictionary<string, string>(); } }

        public string Name
        {
            get
            {
                return GetLocalized(Index.TACTIC_DISCIPLINE_GRSI.NAME);
            }
        }

        [Data(Index = Index.TACTIC_DISCIPLINE_GRSI.DESCRIPTION, Desc = "Description", Value = typeof(Dictionary<string, string>))]
        public Dictionary<string, string> DescriptionTranslate { get { return new Dictionary<string, string>(); } }

        public string Description
        {
            get
            {
                return GetLocalized(Index.TACTIC_DISCIPLINE_GRSI.DESCRIPTION);
            }
        }
    }

    [Grid(GridKey = Network.Services.InFight.TACTIC_DISCIPLINE_GSI)]
    public class TacticDisciplineGSI : ByteStaticGSI<TacticDisciplineGRSI>
    {
        /// <summary>
        /// Returns the same key as the Grid attribute, so registration and lookup agree.
        /// </summary>
        public override byte GridKey { get { return Network.Services.InFight.TACTIC_DISCIPLINE_GSI; } }
    }
}
