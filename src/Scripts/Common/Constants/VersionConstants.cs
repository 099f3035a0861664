/*
 * Holds the version numbers and formats them for display; with these values Version is "0.6.16"
 * and DisplayVersion is "v.0.6.16 build 295".
 */
namespace Common.Constants
{
    public static class VersionConstants
    {
        public const byte MajorVersion = 0;
        public const byte MinorVersion = 6;
        public const byte PatchVersion = 16;
        public const uint BuildNumber = 295;
        public static string Version
        {
            get { return string.Format("{0}.{1}.{2}", MajorVersion, MinorVersion, PatchVersion); }
        }

        public static string DisplayVersion
        {
            get { return string.Format("v.{0} build {1}", Version, BuildNumber); }
        }
    }
}
