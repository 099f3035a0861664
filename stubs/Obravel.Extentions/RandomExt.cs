// Working replacement for the maker's missing Obravel.Extentions library: a random element of a sequence.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Obravel.Extentions
{
    public static class RandomExt
    {
        public static T RandomElement<T>(this IEnumerable<T> source)
        {
            IList<T> list = source as IList<T> ?? source.ToList();
            return list[Random.Shared.Next(list.Count)];
        }
    }
}
