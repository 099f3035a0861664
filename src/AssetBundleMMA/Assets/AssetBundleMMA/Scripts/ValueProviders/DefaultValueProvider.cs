#region Usings
using System;
using System.Collections.Generic;
#endregion

namespace ILinkLib
{
	/// <summary>
	/// Default value provider.
	/// </summary>
	public static class DefaultValueProvider<T>
	{
		#region Constructors
		#endregion

		#region Properties
		public static T Value
		{ 
            get 
			{
				return m_val;
			}
			// Mutable values always replace the stored value. An INonMutable value is stored only
			// while the stored value is still default(T). After that it is dropped, and the
			// registered violator is called if there is one.
			set
			{
                // set value if not nonmutable or default value
				if (!(value is AssetBundleMMA.INonMutable) || EqualityComparer<T>.Default.Equals(default(T), m_val))
                    m_val = value;
                // value nonmutable and ! default value
				else if (value is AssetBundleMMA.INonMutable && value is IViolateable<T> && DefaultValueProvider<IViolator<IViolateable<T>,T>>.Value != null) 
					// violate nonmutableness
					DefaultValueProvider<IViolator<IViolateable<T>, T>>.Value.Violate();
            }
		}
        static T m_val = default(T);
		#endregion

		#region Methods

		#endregion
	}
}
