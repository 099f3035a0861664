namespace Obravel.Storage
{
    /// <summary>
    /// indicates destination storages which either have one shared object for different keys or manages real keys for inner purposes.
    /// </summary>
    public interface IDynamicGSI
    {
        void SetDynamicInnerKeys(object value);
    }
}
