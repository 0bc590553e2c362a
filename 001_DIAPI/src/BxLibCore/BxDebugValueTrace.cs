using System.Collections.Generic;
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

        /// <summary>name=value pairs separated by ", "; empty when nothing was added.</summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, object> v in myValues)
            {
                if (sb.Length > 0) sb.Append(", ");
                sb.Append(v.Key).Append('=').Append(v.Value);
            }
            return sb.ToString();
        }
    }
}
