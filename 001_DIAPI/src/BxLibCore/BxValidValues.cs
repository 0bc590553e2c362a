/*
 * Keeps value and description pairs sorted by a string comparer as they are added, storing each
 * integer value as an invariant-culture string; enumeration walks the list in that sorted order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

namespace BxLibCore
{
    /// <summary>
    /// A list of valid values (value and description), kept in the order of its comparer.
    /// </summary>
    public class BxValidValues : IEnumerable<KeyValuePair<string, string>>
    {
        #region Variables
        private List<KeyValuePair<string, string>> myValues = new List<KeyValuePair<string, string>>();
        private IComparer<string> myComparer;
        #endregion

        /// <summary>Orders values that are numbers by their numeric value (text that is not a number comes after them).</summary>
        public class NumericComparer : IComparer<string>
        {
            public int Compare(string x, string y)
            {
                decimal a, b;
                bool aIsNumber = decimal.TryParse(x, NumberStyles.Number, CultureInfo.InvariantCulture, out a);
                bool bIsNumber = decimal.TryParse(y, NumberStyles.Number, CultureInfo.InvariantCulture, out b);
                if (aIsNumber && bIsNumber) return a.CompareTo(b);
                // Numbers come before text, so "9" sorts before "10" and both before "abc"; two
                // texts fall back to ordinal order.
                if (aIsNumber != bIsNumber) return aIsNumber ? -1 : 1;
                return string.CompareOrdinal(x, y);
            }
        }

        public BxValidValues(IComparer<string> comparer)
        {
            // A null comparer means ordinal order, where Add(10) then Add(9) leaves "10" ahead of
            // "9".
            myComparer = comparer ?? StringComparer.Ordinal;
        }

        private void Insert(string value, string description)
        {
            // Inserts before the first key that compares greater, so equal keys keep their add
            // order; with keys 1 and 3, adding 2 finds index 1 and yields 1, 2, 3.
            int index = myValues.FindIndex(v => myComparer.Compare(v.Key, value) > 0);
            myValues.Insert(index < 0 ? myValues.Count : index, new KeyValuePair<string, string>(value, description));
        }

        public void Add(int value, string description)
        {
            Insert(value.ToString(CultureInfo.InvariantCulture), description);
        }

        public IEnumerator<KeyValuePair<string, string>> GetEnumerator()
        {
            return myValues.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
