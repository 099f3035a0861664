/*
 * Memberless abstract BaseStorageItem subtype; grid classes constrain their row type TR to it.
 */
namespace Obravel.Storage
{
	public abstract class GridRowStorageItem : BaseStorageItem
	{
	}
}
