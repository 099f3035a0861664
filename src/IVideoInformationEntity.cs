// Video details of a MediaItem (no members are read).
public interface IVideoInformationEntity
{
}
