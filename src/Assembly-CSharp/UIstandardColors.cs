/*
 * Fixed UI colors as 32-bit RGBA values; each call builds a new Color32, and all of them are
 * opaque except Spectral, whose alpha is 100 of 255.
 */
using UnityEngine;

public static class UIstandardColors {
    public static Color32 Yellow() {
        return new Color32(255, 208, 107, 255);
    }

    public static Color32 DarkGray() {
        return new Color32(59, 59, 59, 255);
    }

    public static Color32 LightGray() {
        return new Color32(170, 170, 170, 255);
    }

    public static Color32 ReddishGray() {
        return new Color32(160, 118, 118, 255);
    }

    public static Color32 DarkRed() {
        return new Color32(203, 77, 77, 255);
    }

    public static Color32 HighlightBlue() {
        return new Color32(130, 193, 223, 255);
    }

    public static Color32 Spectral() {
        return new Color32(150, 200, 255, 100);
    }
}
