/*
 * Builds Photon connection settings from a Resources text asset and caches them; the first
 * GetPhotonServerSettings call parses the asset.
 */
using System;
using UnityEngine;

public static class PhotonSettings
{
    // A text asset of "Key=Value" lines in a Resources folder.
    const string SettingsAssetName = "PhotonSettings";

    public class ConnectSettings : ServerSettings
    {
        public LogData.Branch ServerConnectBranch = LogData.Branch.None;
        public string StatusURL = string.Empty;
        public string StorageURL = string.Empty;
        public string FeedURL = string.Empty;
    }

    private static ConnectSettings _settings;

    public static void InitSetting()
    {
        var settings = new ConnectSettings();
        var asset = Resources.Load<TextAsset>(SettingsAssetName);

        // A missing asset leaves all defaults; lines without "=" and unknown keys are ignored.
        foreach (string line in (asset != null ? asset.text : string.Empty).Split('\n'))
        {
            int separator = line.IndexOf('=');
            if (separator < 0)
                continue;

            // Split at the first "=", so a value may contain more of them. Trim also drops a
            // trailing carriage return; for example, "ServerPort = 5055" gives key ServerPort and
            // value 5055.
            string value = line.Substring(separator + 1).Trim();
            switch (line.Substring(0, separator).Trim())
            {
                case "ServerAddress": settings.ServerAddress = value; break;
                case "ServerPort": settings.ServerPort = int.Parse(value); break;
                case "AppID": settings.AppID = value; break;
                case "ServerConnectBranch": settings.ServerConnectBranch = (LogData.Branch)Enum.Parse(typeof(LogData.Branch), value); break;
                case "StatusURL": settings.StatusURL = value; break;
                case "StorageURL": settings.StorageURL = value; break;
                case "FeedURL": settings.FeedURL = value; break;
            }
        }

        // Stored only after every line has parsed; if int.Parse or Enum.Parse throws, nothing is
        // cached and the next call parses again.
        _settings = settings;
    }

    public static ConnectSettings GetPhotonServerSettings()
    {
        if (_settings == null)
        {
            InitSetting();
        }
        return _settings;
    }
}
