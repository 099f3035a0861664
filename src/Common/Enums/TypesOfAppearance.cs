using Common;

namespace Common.Enums
{
    /// <summary>
    /// Describes the appearance types enum
    /// 
    /// 
    /// <i>Attention! For correct work of appearance generation, please, do not change appearance type id's, but you can add new ones!</i>
    /// </summary>
    public enum AppearanceTypes : byte
    {
          Hair  = 1
        , HairColor = 2
        , Beard = 3
        , BeardColor = 4
        , Hand = 5
        , Weapon = 6
        , Lips = 7
        , Eyes = 8
        , Chest = 9
    }
}
