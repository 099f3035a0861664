namespace ILinkLib
{
	// A value whose nonmutable state can be violated by an IViolator.
	public interface IViolateable<T>
	{
	}
}
