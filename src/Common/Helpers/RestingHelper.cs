/*
 * Returns the complete-resting fee list held on the QuickFightGSI grid.
 */
using Common.Models.StorageModels.GridStorageItems;
using Common.Types;
using Obravel.Storage;

namespace Common.Helpers
{
	public static class RestingHelper
	{
		public static ItemIdCount[] CompleteFee()
		{
			return Storage.GetGrid<QuickFightGSI>().CompleteRestingFee;
		}
	}
}
