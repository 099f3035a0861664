namespace AssetBundleMMA
{
    /// <summary>
    /// Status of the asset bundle download.
    /// </summary>
    public enum DownloadStatus
    {
        NONACTIVE = 0,
        CHECKING_VERSIONS = 1,
        DOWNLOADING = 2,
        SAVING = 3,
        ERROR = 4
    }
}
