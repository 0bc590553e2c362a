using System.Collections.Generic;

namespace BxLibCore
{
    /// <summary>
    /// A Dictionary whose indexer gives default(TValue) for a missing key instead of throwing.
    /// </summary>
    public class BxDictionary<TKey, TValue> : Dictionary<TKey, TValue>
    {
        public BxDictionary()
        {
        }

        public BxDictionary(IEqualityComparer<TKey> comparer)
            : base(comparer)
        {
        }

        public new TValue this[TKey key]
        {
            get
            {
                TValue value;
                return TryGetValue(key, out value) ? value : default(TValue);
            }
            set { base[key] = value; }
        }
    }
}
