// Something that has an icon in IconManager: the id its icon is stored under.
public interface IconManagerElement
{
	/// <summary>
	/// Ids may repeat across IconTypes. In the cache, the pair of type and id is unique.
	/// </summary>
	long IconID { get; }
}
