// Size of one rendition of a MediaItem (no members are read).
public interface IMediaEntitySize
{
}
