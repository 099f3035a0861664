/*
 * Grid item whose inner keys are every element of the enum T, obtained once from EnumExt.Elements
 * and cached; Count is their number.
 */
using System.Collections.Generic;
using Obravel.Extentions;

namespace Obravel.Storage
{
	public abstract class EnumKeyGSI<T, TR> : GridStorageItem<T, TR>
		where T : struct
        where TR : GridRowStorageItem
    {
        private T[] _innerKeys;
        private T[] GetinnerKeys { get { return _innerKeys = _innerKeys ?? EnumExt.Elements<T>(); } }

		public override int Count {
			get { return GetinnerKeys.Length; }
		}

		protected override IEnumerable<T> InnerKeys
		{
			get { return GetinnerKeys; }
		}
	}
}
