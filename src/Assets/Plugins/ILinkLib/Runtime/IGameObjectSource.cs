namespace ILinkLib
{
	// Something backed by a scene object.
	public interface IGameObjectSource
	{
	}
}
