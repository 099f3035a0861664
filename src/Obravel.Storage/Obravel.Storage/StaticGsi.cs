namespace Obravel.Storage
{
    /// <summary>
    /// indicates storages which can remove last element
    /// </summary>
    public interface IStaticGSI
    {
        void DeleteLast();
    }
}
