using System.Collections.Generic;
using System.Data;
using System.Text;

namespace BxLibCore
{
    /// <summary>
    /// The values set on an object, in the order they were set, for the log.
    /// </summary>
    public class BxDebugValueTrace
    {
        #region Variables
        private List<KeyValuePair<string, object>> myValues = new List<KeyValuePair<string, object>>();
        #endregion

        public void Add(string name, object value)
        {
            myValues.Add(new KeyValuePair<string, object>(name, value));
        }

        /// <summary>A value set on a column: recorded under the column's name.</summary>
        public void Add(DataColumn column, object value)
        {
            Add(column.ColumnName, value);
        }

        /// <summary>The values of a part of the object (a line), shown in parentheses.</summary>
        public void Add(string name, BxDebugValueTrace trace)
        {
            Add(name, (object)trace);
        }

        /// <summary>name=value pairs separated by ", ", a nested trace as name=(…); empty when nothing was added.</summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, object> v in myValues)
            {
                if (sb.Length > 0) sb.Append(", ");
                sb.Append(v.Key).Append('=');
                if (v.Value is BxDebugValueTrace) sb.Append('(').Append(v.Value).Append(')');
                else sb.Append(v.Value);
            }
            return sb.ToString();
        }
    }
}
