/*
 * Grid item whose inner keys are an explicit array kept in data slot 0, so Count is that array's
 * length and InnerKeys returns it directly.
 */
using System.Collections.Generic;
using System.Linq;

namespace Obravel.Storage
{
    public abstract class DynamicGSI<T, TR> : GridStorageItem<T, TR>, IDynamicGSI
        where T : struct
        where TR : GridRowStorageItem
    {
        [Data(Desc = "Dynamic inner keys", Index = 0)]
        protected T[] DynamicInnerKeys {
            get { return Get<T[]>(0); }
            private set { SetObject(value, 0); }
        }

        public void SetDynamicInnerKeys(object value)
        {
            // Each element is unboxed to T, so an element of another type, such as a boxed int
            // when T is short, throws InvalidCastException.
            DynamicInnerKeys = ConverToT((IEnumerable<object>) value).ToArray();
        }

        static IEnumerable<T> ConverToT(IEnumerable<object> enumerable)
        {
            foreach(var o in enumerable)
            {
                yield return (T)o;
            }
        }

        public override bool IsDynamic
        {
            get { return true; }
        }

        public override int Count {
            get { return DynamicInnerKeys.Length; }
        }

        protected override IEnumerable<T> InnerKeys
        {
            get { return DynamicInnerKeys; }
        }
    }
}
