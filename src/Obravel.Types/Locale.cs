namespace Obravel.Types.Locale
{
    // Language codes of translated storage texts (Storage.Language, LocalizedSK).
    public static class Locale
    {
        /// <summary>
        /// The one language code defined here, written in upper case.
        /// </summary>
        public const string EN = "EN";
    }
}
