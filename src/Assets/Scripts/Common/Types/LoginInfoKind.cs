/*
 * Ways an account can log in, kept in one byte, with None first.
 */
namespace Common.Types
{
    public enum LoginInfoKind : byte
    {
        None,
        Guest,
        Device,
        Facebook,
        GooglePlay,
        IosCircle
    }
}
