using System.Collections.Generic;

/// <summary>
/// Plain property bag for one media attachment: its URLs, type, an index array, named size variants
/// and optional video details.
/// </summary>
public class MediaItem
    {
    public string MediaURL { get; set; }
    public string MediaURLHttps { get; set; }
    public string URL { get; set; }
    public string ExpandedURL { get; set; }
    public string MediaType { get; set; }
    public int[] Indices { get; set; }
    public Dictionary<string, IMediaEntitySize> Sizes { get; set; }
        public IVideoInformationEntity VideoDetails { get; set; }

}
