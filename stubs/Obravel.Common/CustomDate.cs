// Working replacement for the maker's missing Obravel.Common library: server time as Unix seconds.
using System;

namespace Obravel.Common
{
    public static class CustomDate
    {
        public static int Now
        {
            get { return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds(); }
        }

        public static DateTime DateTimeFromSeconds(long seconds)
        {
            return DateTimeOffset.FromUnixTimeSeconds(seconds).UtcDateTime;
        }
    }
}
