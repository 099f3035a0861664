/*
 * Platforms a client device can run on, each stored as one byte.
 */
namespace Common.Types
{
    public enum DevicePlatformType : byte
    {
        Android,
        Ios,
        WP8,
        Unity
    }
}
