/// <summary>
/// Returns true for null, empty, or all-whitespace strings by char.IsWhiteSpace, and false at the
/// first other character.
/// </summary>
public static class StringExtension
{
    public static bool IsNullOrWhiteSpace(this string value)
    {
        if (string.IsNullOrEmpty(value))
        {
            return true;
        }

        for (int i = 0; i < value.Length; i++)
        {
            if (!char.IsWhiteSpace(value[i]))
            {
                return false;
            }
        }

        return true;
    }
}
