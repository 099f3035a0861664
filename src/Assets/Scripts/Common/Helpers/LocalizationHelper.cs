/*
 * Steps the I2 Localization current language through the available languages in a cycle. It maps
 * the current language name to a two-letter storage code, which is written to Storage.Language.
 * Unmapped names give "EN", and mapped codes outside the default storage list also give "EN"
 * unless restrict is false.
 */
using I2.Loc;
using Obravel.Storage;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class LocalizationHelper : MonoBehaviour
{
    public static void SetNextLanguage()
    {
        // The language is set first because GetStorageLanguage reads the current language.
        LocalizationManager.CurrentLanguage = GetNextLanguage();
        Storage.Language = GetStorageLanguage();
    }

    private static string GetNextLanguage()
    {
        List<string> langs = LocalizationManager.GetAllLanguages();
        int index = langs.IndexOf(LocalizationManager.CurrentLanguage);
        // A current language missing from the list restarts at the first entry, so at least one
        // language must exist.
        if (index < 0)
        {
            index = 0;
        }
        else
        {
            // Wraps around at the end of the list: with three languages, index 2 moves to 0.
            index = (index + 1) % langs.Count;
        }
        return langs[index];
    }

    public static string GetStorageLanguage(bool restrict = true)
    {
        if (!locStoreLan.ContainsKey(LocalizationManager.CurrentLanguage))
            return "EN";
        else
        {
            string s = locStoreLan[LocalizationManager.CurrentLanguage];
            // Example: "Swedish" maps to "SE", which is not in the default list, so it gives "EN"
            // when restrict is true and "SE" when it is false.
            if (!defStorageLanguage.Contains(s))
            {
                if (restrict) return "EN";
            }
            return s;
        }
    }

    static Dictionary<string, string> locStoreLan = new Dictionary<string, string>()
    {
        { "English",  "EN"},
        {"Swedish",  "SE"},
        {"German",  "DE"},
        {"French (France)","FR"},
        {"Italian",  "IT"},
        {"Spanish", "ES"},
        { "Russian",  "RU"},
        {"Ukrainian",  "UA" },
 };

    static List<string> defStorageLanguage = new List<string>() { "EN", "DE", "UA" };
}
