/*
 * Reads a float setting from the shared config grid by its config type key.
 */
using Common.Enums;
using Common.Models.StorageModels.GridStorageItems;

namespace Common.Helpers
{
	public static class ConfigHelper
	{
		public static float Get(ConfigTypes innerKey)
		{
			var gsi = ConfigGSI.Instance;
			var csi = gsi.Get(innerKey);
			return csi.Value;
		}
	}
}
