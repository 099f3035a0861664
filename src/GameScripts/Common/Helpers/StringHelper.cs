/*
 * String extensions that check for, or mask, the words stored in the CurseWordGSI grid.
 * FilterBadWords relies on the case-insensitive Replace overload defined here.
 */
using Common.Models.StorageModels.GridStorageItems;
using Obravel.Storage;
using System.Linq;
using System.Text;
using System;

namespace Common.Helpers
{
    public static class StringHelper
    {

        public static bool ContainsBadWords(this string str)
        {
            // The match is on a substring and ignores case, so a listed word inside a longer word
            // also counts.
            return Storage.GetGrid<CurseWordGSI>().Values.Any(
                row => str.IndexOf(row.Value.Word, StringComparison.InvariantCultureIgnoreCase) != -1);
        }

        public static string FilterBadWords(this string str)
        {
            // The words are replaced one after another, each acting on the output of the last.
            // Every match becomes exactly five asterisks, whatever its length.
            return Storage.GetGrid<CurseWordGSI>().Values.Aggregate(str, (current, row) => current.Replace(row.Value.Word, "*****", StringComparison.InvariantCultureIgnoreCase));
        }

        public static string Replace(this string str, string oldValue, string newValue, StringComparison comparison)
        {
            if (oldValue == null) throw new ArgumentNullException("oldValue");
            if (oldValue.Length == 0) throw new ArgumentException("String cannot be of zero length.", "oldValue");

            StringBuilder sb = null;

            int startIndex = 0;
            int index = str.IndexOf(oldValue, comparison);
            while (index != -1)
            {
                if (sb == null)
                    sb = new StringBuilder(str.Length + (newValue == null ? 0 : Math.Max(0, 5 * (newValue.Length - oldValue.Length))));

                sb.Append(str, startIndex, index - startIndex);
                sb.Append(newValue);

                // The search resumes after the whole match, so matches never overlap. For example,
                // replacing "aa" in "aaa" gives one replacement and a trailing "a".
                startIndex = index + oldValue.Length;
                index = str.IndexOf(oldValue, startIndex, comparison);
            }

            // startIndex stays 0 only when nothing matched, because a match at index 0 still moves
            // it to oldValue.Length. With a null newValue, matches are simply removed.
            if (startIndex == 0 || sb == null)
                return str; // common case: no match

            // append the rest of the string
            sb.Append(str, startIndex, str.Length - startIndex);

            return sb.ToString();
        }
    }
}
