// Working replacement for the maker's missing Obravel.Common library: random numbers.
using System;

namespace Obravel.Common
{
    public static class CustomRandom
    {
        // min inclusive, max exclusive.
        public static int RandomRange(int min, int max)
        {
            return Random.Shared.Next(min, max);
        }
    }
}
