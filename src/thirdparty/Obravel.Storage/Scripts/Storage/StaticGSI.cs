/*
 * Grid item that stores only a count in data slot 0 and derives its inner keys as 1 through that
 * count, converted to T by subclasses; DeleteLast shrinks the range from the top.
 */
using System.Collections.Generic;

namespace Obravel.Storage
{
    public abstract class StaticGSI<T, TR> : GridStorageItem<T, TR>, IStaticGSI
        where T : struct
        where TR : GridRowStorageItem
    {
        [Data(Desc = "Inner keys count", Index = 0)]
        protected T InnerKeysCount
        {
            get { return Get<T>(0); }
            private set { SetObject(value, 0); }
        }

        protected abstract T Convert(int i);

        protected abstract int Convert(T i);

        public int DeleteCount
        {
            get {
                return Count - 1;
            }
        }

        public override bool IsStatic
        {
            get { return true; }
        }

        public override int Count
        {
            get {
                return Convert(InnerKeysCount);
            }
        }

        protected override IEnumerable<T> InnerKeys
        {
            get
            {
                // Starts at 1, so a count of 3 yields keys 1, 2 and 3 and a count of 0 yields
                // none.
                for (var i = 1; i <= Count; i++)
                {
                    yield return Convert(i);
                }
            }
        }

        public void DeleteLast()
        {
            // Round-trips through int so the subtraction happens there; only the highest key is
            // dropped.
            InnerKeysCount = Convert(Convert(InnerKeysCount) - 1);
        }
    }
}
