/*
 * Picks a random value of enum T; the int overload of Random.Range excludes its upper bound.
 */
using System;

public static class EnumExtensions
{
    public static T GetRandomEnumValue<T>()
    {
        Array values = Enum.GetValues(typeof(T));
        return (T)values.GetValue(UnityEngine.Random.Range(0, values.Length));
    }
}
