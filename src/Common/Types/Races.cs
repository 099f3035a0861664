/*
 * Skin color options numbered one to five; zero matches none.
 */
using Common.Enums;

public enum SkinColor
{
    ASIANHAPPY = 1,
    ASIANSTERN = 2,
    BLACK = 3,
    WHITE = 4,
    BLACK_AFRICAN = 5
}
