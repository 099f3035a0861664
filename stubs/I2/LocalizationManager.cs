// Working replacement for I2 Localization's LocalizationManager: texts from the language source in Resources (I2Languages, in I2's CSV form: Key,Type,Desc,English); a term it doesn't hold is its own text.
using System.Collections.Generic;
using UnityEngine;

namespace I2.Loc
{
    public static class LocalizationManager
    {
        static Dictionary<string, string> texts;

        public static string CurrentLanguage { get; set; } = "English";

        public static List<string> GetAllLanguages()
        {
            return new List<string> { "English" };
        }

        public static string GetTranslation(string Term, bool FixForRTL = true, int maxLineLengthForRTL = 0, bool ignoreRTLnumbers = true,
            bool applyParameters = false, GameObject localParametersRoot = null, string overrideLanguage = null)
        {
            if (texts == null) texts = LoadSource();
            string text;
            return Term != null && texts.TryGetValue(Term, out text) ? text : Term;
        }

        static Dictionary<string, string> LoadSource()
        {
            var result = new Dictionary<string, string>();
            TextAsset source = Resources.Load<TextAsset>("I2Languages");
            if (source == null) return result;
            string[] lines = source.text.Replace("\r", "").Split('\n');
            // The header names the columns; English, the last one here, may hold commas.
            for (int i = 1; i < lines.Length; i++)
            {
                string[] fields = lines[i].Split(new[] { ',' }, 4);
                if (fields.Length == 4) result[fields[0]] = fields[3];
            }
            return result;
        }
    }
}
