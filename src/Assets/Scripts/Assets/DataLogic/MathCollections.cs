/*
 * Enums for training components, currency kinds and training tabs, spread over two namespaces and
 * the global one.
 */
using Common.Enums;
using Common;

namespace Assets.Scripts.Helper
{
    /// <summary>
    /// Describes training components
    /// </summary>
    public enum TrainingComponent
    {
        FIGHTER =0,
        TRAINER=1,
        ITEM=2
    }
}

namespace Common.Enums
{
    /// <summary>
    /// Backed by short, so every value must stay below 32768; CashStash sits apart at 5000.
    /// </summary>
    public enum CurrencyType : short
    {
        Cash            = 1000
      , Gems            = 1001
      , Prestige        = 1002
      , Members         = 1003
      , PrestigeStash   = 1004
      , Trophies        = 1005
      , MaxTrophies     = 1006

      , CashStash       = 5000
    }
}

/// <summary>
/// Types of trainuing states
/// </summary>
public enum TrainingTabsEnum
{
    /// <summary>
    /// Zero is the default, so an unset tab reads NOT_DEFINED.
    /// </summary>
    NOT_DEFINED = 0,
    FIGHTER = 1,
    TRAINING = 2,
    TRAINER = 3,
    ITEM = 4
}
