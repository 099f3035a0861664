
/*
 * Storage item whose data slot 0 holds one string, read by GetLocalized.
 */
namespace Obravel.Storage
{
	public class LocalizedSI : BaseStorageItem
	{
		[Data(Desc = "Text", Index = 0)]
		public string Text
		{
			get { return Get<string>(0); }
		}
	}
}
