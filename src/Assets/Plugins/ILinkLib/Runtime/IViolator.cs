/*
 * Generic contract with a single Violate method, where T must implement IViolateable<T2>.
 */
using UnityEngine;

namespace ILinkLib
{
	public interface IViolator<T, T2> where T : IViolateable<T2>
	{
		void Violate();
	}
}
