/*
 * Returns fixed, fully opaque colours for four talent tiers, which the talent popup and talent
 * buttons use for tinting.
 */
using Common.Enums;
using UnityEngine;

public static class GetTalentColor {
    public static Color32 Common() {
        return new Color32(255, 255, 255, 255);
    }

    public static Color32 Rare() {
        return new Color32(129, 201, 255, 255);
    }

    public static Color32 Epic() {
        return new Color32(181, 57, 230, 255);
    }

    public static Color32 Legendary() {
        return new Color32(244, 181, 91, 255);
    }
}
