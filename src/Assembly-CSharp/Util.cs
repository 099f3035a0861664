/*
 * Static helpers for text formatting, skill bar fill, and Transform lookup and placement, plus
 * extension methods on string and Transform; each method stands alone and keeps no state.
 */
using System.Collections.Generic;
using Common.Enums;
using Common.Helpers;
using I2.Loc;
using UnityEngine;

public static class Util {
    // 1234567 -> "1,234,567"
    public static string BigNumberCommas(long number) {
        // Invariant culture keeps the comma as the group separator whatever the device locale is.
        return number.ToString("#,0", System.Globalization.CultureInfo.InvariantCulture);
    }

    public static string UppercaseFirst(this string text) {
        if (string.IsNullOrEmpty(text)) {
            return text;
        }
        return char.ToUpper(text[0]) + text.Substring(1);
    }

    // Seconds as "1 days 2 hours", showing at most maxParts units from the largest one
    public static string IntToTimeString(int seconds, int maxParts = 2) {
        // Negative input is treated as zero, so it prints as 0 of the last unit.
        if (seconds < 0) {
            seconds = 0;
        }
        int[] amounts = { seconds / 86400, seconds % 86400 / 3600, seconds % 3600 / 60, seconds % 60 };
        string[] units = { ScriptLocalization.Game_Common.days, ScriptLocalization.Game_Common.hours, ScriptLocalization.Game_Common.minutes, ScriptLocalization.Game_Common.seconds };

        var parts = new List<string>();
        for (int i = 0; i < amounts.Length && parts.Count < maxParts; i++) {
            // Leading zero units are skipped, but once a unit is shown the following ones are
            // shown even when zero, and the seconds entry is kept if nothing came before it; 65
            // gives 1 minute and 5 seconds, 86401 with two parts gives 1 day and 0 hours, and 0
            // gives 0 seconds, using the localized unit words.
            if (amounts[i] > 0 || parts.Count > 0 || i == amounts.Length - 1) {
                parts.Add(amounts[i] + " " + units[i]);
            }
        }
        return string.Join(" ", parts.ToArray());
    }

    // Fill of a skill bar: the skill's points against the maximum of an individual skill
    public static float GetSkillBarFillValue(int level, int skillPoints) {
        // Clamp01 keeps the fill between 0 and 1, so points above the configured maximum show a
        // full bar.
        return Mathf.Clamp01(skillPoints / ConfigHelper.Get(ConfigTypes.maximum_individual_skills));
    }

    // The first descendant of that name, else what the parent's Find answers for it
    public static Transform FindDeepChild(Transform parent, string name) {
        Transform found = FindDescendant(parent, name);
        // Transform.Find also accepts a slash path such as "a/b", which no single child name can
        // match in the search above.
        return found != null ? found : parent.Find(name);
    }

    static Transform FindDescendant(Transform parent, string name) {
        // Depth-first: a match deep under an earlier child wins over a later direct child, and the
        // parent itself is never compared.
        foreach (Transform child in parent) {
            if (child.name == name) {
                return child;
            }
            Transform found = FindDescendant(child, name);
            if (found != null) {
                return found;
            }
        }
        return null;
    }

    public static void ResetTransform(this Transform transform) {
        transform.localPosition = Vector3.zero;
        transform.localRotation = Quaternion.identity;
        transform.localScale = Vector3.one;
    }

    // Puts target where source is (world position and rotation, local scale)
    public static void CopyTransform(Transform target, Transform source, bool position = true, bool rotation = true, bool scale = true) {
        if (position) {
            target.position = source.position;
        }
        if (rotation) {
            target.rotation = source.rotation;
        }
        if (scale) {
            target.localScale = source.localScale;
        }
    }

    public static void RandomizeHeight(Transform transform, float minHeight, float maxHeight) {
        Vector3 position = transform.localPosition;
        transform.localPosition = new Vector3(position.x, Random.Range(minHeight, maxHeight), position.z);
    }
}
