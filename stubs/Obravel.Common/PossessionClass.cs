// Working replacement for the maker's missing Obravel.Common library: item ids of the player's currencies (as the game's CurrencyType).
namespace Obravel.Common
{
    public static class PossessionClass
    {
        public const short Cash = 1000;
        public const short Credits = 1001;
        public const short Prestige = 1002;
    }
}
