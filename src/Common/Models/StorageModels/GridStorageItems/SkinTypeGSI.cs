/*
 * Declares SkinTypeGRSI, whose Name is read as a plain string rather than a localized one, and
 * SkinTypeGSI, a grid declared over NameTypeGRSI rows under the skin type key.
 */
using Common.Models.StorageModels.GridStorageItems;
using System;
using Obravel.Storage;
using Obravel.Types;
using Obravel.Types.Locale;

namespace Common.Models.StorageModels.GridStorageItems
{
    [Grid(GridKey = Network.Services.InStore.SKIN_TYPE_GSI)]
    public class SkinTypeGRSI : GridRowStorageItem
    {
        [Data(Index = Index.SKIN_TYPE_GRSI.NAME, Desc = "Name", Value = typeof(string))]
        public string Name { get { return Get<string>(Index.SKIN_TYPE_GRSI.NAME); } }
    }

    [Grid(GridKey = Network.Services.InStore.SKIN_TYPE_GSI)]
    public class SkinTypeGSI : ByteStaticGSI<NameTypeGRSI>
    {
        public override byte GridKey { get { return Network.Services.InStore.SKIN_TYPE_GSI; } }
    }
}
