// Working replacement for the maker's missing Obravel.Common library: Unix seconds as a date, called on the number.
using System;

namespace Obravel.Common
{
    public static class CustomDateExt
    {
        public static DateTime DateTimeFromSeconds(this int seconds)
        {
            return CustomDate.DateTimeFromSeconds(seconds);
        }
    }
}
