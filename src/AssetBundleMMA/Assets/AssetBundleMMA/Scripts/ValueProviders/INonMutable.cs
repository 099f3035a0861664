namespace AssetBundleMMA
{
	// Marks a value that DefaultValueProvider sets only once.
	public interface INonMutable
	{
	}
}
