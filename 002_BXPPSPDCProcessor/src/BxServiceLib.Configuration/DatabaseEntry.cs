using System.Collections.Generic;
using Newtonsoft.Json;

namespace BxServiceLib.Configuration
{
    /// <summary>
    /// One company database that the service broker serves, as its configuration lists them.
    /// </summary>
    public class DatabaseEntry
    {
        public string Server { get; set; }
        public string DatabaseName { get; set; }
        public string SAPUsername { get; set; }
        public string SAPPassword { get; set; }
        public string Language { get; set; }
        public string SQLUser { get; set; }
        public string SQLPassword { get; set; }
        /// <summary>"MSSQL 2005", "MSSQL 2008", "MSSQL 2012" or "HANADB".</summary>
        public string SQLVersion { get; set; }
        /// <summary>The HANA port (Server:Port).</summary>
        public int Port { get; set; }

        /// <summary>The entries of a JSON array; none for an empty text.</summary>
        public static List<DatabaseEntry> ToList(string serialized)
        {
            if (string.IsNullOrWhiteSpace(serialized)) return new List<DatabaseEntry>();
            return JsonConvert.DeserializeObject<List<DatabaseEntry>>(serialized);
        }
    }
}
