namespace Common.Types
{
    // Outer storage keys of tables read by key type; equal to the grid keys of those tables.
    public enum StorageKeyType : byte
    {
        CurrencyItems = 102,
        RegeneratingItems = 104
    }
}
