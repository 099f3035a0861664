// Working replacement for I2 Localization's LocalizationManager: no language source ships with the game, so each term is its own text.
using System.Collections.Generic;
using UnityEngine;

namespace I2.Loc
{
    public static class LocalizationManager
    {
        public static string CurrentLanguage { get; set; } = "English";

        public static List<string> GetAllLanguages()
        {
            return new List<string> { "English" };
        }

        public static string GetTranslation(string Term, bool FixForRTL = true, int maxLineLengthForRTL = 0, bool ignoreRTLnumbers = true,
            bool applyParameters = false, GameObject localParametersRoot = null, string overrideLanguage = null)
        {
            return Term;
        }
    }
}
