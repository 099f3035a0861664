/// <summary>
/// The gym prefabs; the values are the keys of the gym types in storage (GymTypeGSI).
/// </summary>
public enum GymPrefabType : byte
{
    NotDefined = 0,
    TinyBasement = 1,
    SmallBasement = 2,
    MediumBasement = 3,
    BigBasement = 4,
    SmallSuburban = 5,
    MediumSuburban = 6,
    BigSuburban = 7,
    SmallCity = 8,
    MediumCity = 9,
    BigCity = 10
}
