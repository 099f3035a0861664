/*
 * Key for localized text, derived from a parent key by appending a language code and a slot index.
 */
using System.Text;

namespace Obravel.Storage
{
	public class LocalizedSK : StorageKey
	{
		public LocalizedSK(long key) : base(key)
		{}

		protected LocalizedSK(params byte[] bytes) : base(bytes)
		{}

		public LocalizedSK(StorageKey key, params byte[] bytes) : base(key, bytes)
		{}

		/// <summary>
		/// With parent bytes [7], code "en" and index 2 the key bytes are [7, 101, 110, 2]; the
		/// total must stay within 8 bytes or computing Key throws.
		/// </summary>
		public static LocalizedSK Create(StorageKey storageKey, string languageCode, byte propertyIndex)
		{
			var bytes = Encoding.UTF8.GetBytes(languageCode);
			var newBytes = new byte[bytes.Length + 1];
			for (int i = 0; i < bytes.Length; i++)
			{
				newBytes[i] = bytes[i];
			}
			newBytes[bytes.Length] = propertyIndex;
			return new LocalizedSK(storageKey, newBytes);
		}
	}
}
