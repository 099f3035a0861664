/*
 * Serializable data model for one log record. LogEntry groups a level, date, device name, branch,
 * optional user id, a Platform (type plus version string), a four-part Version, and optional
 * name/content pairs. The long constructor builds the nested Platform and Version objects and
 * copies a dictionary into CustomEntries. The parameterless constructors create empty objects that
 * are filled through their setters.
 */
using System;
using System.Collections.Generic;

namespace LogData
{   
    [Serializable]
    public class LogEntry
    {
        public LogEntry() { }

        /// <summary>
        /// Text is not a parameter, so it stays null until set. Platform and Version are always
        /// created here, while CustomEntries stays null rather than empty when no dictionary is
        /// passed.
        /// </summary>
        public LogEntry(LogLevel level, 
                        Branch branch, 
                        DateTime date, 
                        string deviceName,
                        long? userID, 
                        PlatformType platformType, 
                        string platformVersion, 
                        byte majorVersion,
                        byte minorVersion,
                        byte patchVersion,
                        int buildNumber,
                        Dictionary<string, string> customEnties = null)
        {
            Level = level;
            Date = date;
            DeviceName = deviceName;
            Branch = branch;
            UserId = userID;
            Platform = new Platform(platformType, platformVersion);
            Version = new Version(majorVersion, minorVersion, patchVersion, buildNumber);
            if (customEnties != null)
            {
                CustomEntries = new List<CustomLogData>();
                // Each dictionary key becomes one CustomLogData, so names are unique at
                // construction.
                foreach (var pair in customEnties)
                {
                    CustomEntries.Add(new CustomLogData(pair.Key, pair.Value));   
                }

            }
        }

        public LogLevel Level { get; set; }

        public Platform Platform { get; set; }

        public Version Version { get; set; }

        public DateTime Date { get; set; }

        public string Text { get; set; }

        public string DeviceName { get; set; }

        public Branch Branch { get; set; }

        /// <summary>
        /// Nullable so that a record can carry no user.
        /// </summary>
        public long? UserId { get; set; }

        public List<CustomLogData> CustomEntries { get; set; }

    }

 

    [Serializable]

    public class Platform

    {

        public Platform() { }

        public Platform(PlatformType type, string version)
        {
            Type = type;
            Version = version;
        }

        public PlatformType Type { get; set; }

        public string Version { get; set; }

    }

 

 

    /// <summary>
    /// Inside this namespace, Version refers to this class rather than System.Version. The three
    /// version parts are bytes, each from 0 to 255, while BuildNumber is an int.
    /// </summary>
    [Serializable]
    public class Version
    {
        public Version() { }

        public Version(byte majorVersion, byte minorVersion, byte patchVersion, int buildNumber)
        {
            MajorVersion = majorVersion;
            MinorVersion = minorVersion;
            PatchVersion = patchVersion;
            BuildNumber = buildNumber;
        }

        public byte MajorVersion { get; set; }

        public byte MinorVersion { get; set; }

        public byte PatchVersion { get; set; }

        public int BuildNumber { get; set; }
    } 

    public class CustomLogData 
    { 
        public CustomLogData() { } 
        /// <summary>
        /// The parameters share the property names, so this. is needed to assign the properties
        /// instead of the parameters.
        /// </summary>
        public CustomLogData (string Name, string Content) 
        { 
            this.Name = Name; 
            this.Content = Content; 
        } 
        public string Name { get; set; } 
        public string Content { get; set; } 
    } 
}
