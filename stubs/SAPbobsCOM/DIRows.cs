// Stand-in for SAP Business One's DI API (SAPbobsCOM), not SAP's code: the rows of named values that a DI object,
// its lines and their sub-lines hold, with a current row, the user fields, and the XML form of SaveXML; Fields gives
// the named values of a user-field row or of a Recordset record.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Xml.Linq;

namespace SAPbobsCOM
{
    public abstract class DIRows
    {
        #region Variables
        internal List<Dictionary<string, object>> myRows = new List<Dictionary<string, object>> { new Dictionary<string, object>() };
        internal int myCurrentLine;
        #endregion

        internal Dictionary<string, object> CurrentRow
        {
            get { return myRows[myCurrentLine]; }
        }

        protected T Get<T>([CallerMemberName] string name = null)
        {
            object value;
            if (!CurrentRow.TryGetValue(name, out value) || value == null) return typeof(T) == typeof(string) ? (T)(object)"" : default(T);
            if (value is T) return (T)value;
            if (typeof(T).IsEnum) return (T)Enum.Parse(typeof(T), (string)value);
            return (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
        }

        protected void Set(object value, [CallerMemberName] string name = null)
        {
            CurrentRow[name] = value;
        }

        /// <summary>The current row's collection of T (its lines, sub-lines or user fields), made empty on first use.</summary>
        protected T Child<T>() where T : DIRows, new()
        {
            object child;
            if (!CurrentRow.TryGetValue(typeof(T).Name, out child)) CurrentRow[typeof(T).Name] = child = new T();
            return (T)child;
        }

        /// <summary>Index of the first row in which the value is not set, or -1.</summary>
        internal int RowWithout(string name)
        {
            return myRows.FindIndex(r => !r.ContainsKey(name) || r[name] == null || "".Equals(r[name]));
        }

        #region Copies
        internal List<Dictionary<string, object>> CloneRows()
        {
            return myRows.Select(r => r.ToDictionary(kv => kv.Key, kv => kv.Value is DIRows ? ((DIRows)kv.Value).Clone() : kv.Value)).ToList();
        }

        internal DIRows Clone()
        {
            DIRows copy = (DIRows)MemberwiseClone();
            copy.myRows = CloneRows();
            copy.myCurrentLine = 0;
            return copy;
        }
        #endregion

        #region XML
        /// <summary>Writes the rows as &lt;TypeName&gt;&lt;row&gt;…&lt;/row&gt;&lt;/TypeName&gt;; the user fields stand in the row,
        /// child collections in the row or, when siblings is given, beside this element.</summary>
        internal XElement ToXml(List<XElement> siblings)
        {
            XElement element = new XElement(GetType().Name);
            foreach (Dictionary<string, object> row in myRows)
            {
                XElement xrow = new XElement("row");
                foreach (KeyValuePair<string, object> kv in row)
                {
                    if (kv.Value is UserFields) xrow.Add(((UserFields)kv.Value).CurrentRow.Where(f => f.Value != null).Select(f => new XElement(f.Key, Text(f.Value))));
                    else if (kv.Value is DIRows && siblings != null) siblings.Add(((DIRows)kv.Value).ToXml(null));
                    else if (kv.Value is DIRows) xrow.Add(((DIRows)kv.Value).ToXml(null));
                    else if (kv.Value != null) xrow.Add(new XElement(kv.Key, Text(kv.Value)));
                }
                element.Add(xrow);
            }
            return element;
        }

        /// <summary>Reads what ToXml wrote; values come back as text and are converted when read.</summary>
        internal void FromXml(XElement element, IEnumerable<XElement> siblings)
        {
            myRows = element.Elements("row").Select(xrow => new Dictionary<string, object>()).ToList();
            myCurrentLine = 0;
            foreach (XElement xrow in element.Elements("row"))
            {
                foreach (XElement value in xrow.Elements().Concat(siblings ?? Enumerable.Empty<XElement>()))
                {
                    if (value.Elements("row").Any())
                    {
                        DIRows child = (DIRows)Activator.CreateInstance(Type.GetType(typeof(DIRows).Namespace + "." + value.Name.LocalName));
                        child.FromXml(value, null);
                        CurrentRow[value.Name.LocalName] = child;
                    }
                    else if (value.Name.LocalName.StartsWith("U_")) Child<UserFields>().CurrentRow[value.Name.LocalName] = value.Value;
                    else CurrentRow[value.Name.LocalName] = value.Value;
                }
                siblings = null;
                myCurrentLine++;
            }
            myCurrentLine = 0;
        }

        private static string Text(object value)
        {
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }
        #endregion
    }

    /// <summary>A line collection: Add appends a line and makes it current.</summary>
    public abstract class DILines : DIRows
    {
        public int Count
        {
            get { return myRows.Count; }
        }

        public void SetCurrentLine(int lineNum)
        {
            myCurrentLine = lineNum;
        }

        public void Add()
        {
            myRows.Add(new Dictionary<string, object>());
            myCurrentLine = myRows.Count - 1;
        }
    }

    public class UserFields : DIRows
    {
        public Fields Fields
        {
            get { return new Fields(CurrentRow, true); }
        }
    }

    /// <summary>The named values of one row: the user fields of a DI object, or the current record of a Recordset.</summary>
    public class Fields
    {
        private Dictionary<string, object> myRow;
        private bool myUserFields;

        internal Fields(Dictionary<string, object> row, bool userFields)
        {
            myRow = row;
            myUserFields = userFields;
        }

        public int Count
        {
            get { return myRow.Count; }
        }

        /// <summary>A field by name or by position; a user field's U_ prefix may be left out. A Recordset has only its fields.</summary>
        public Field Item(object index)
        {
            string name = index is int ? myRow.Keys.ElementAt((int)index) : (string)index;
            // Any name gives a Field here, even one the table never defined, and reading it gives
            // null; the DI API throws for a user field that does not exist.
            if (myUserFields) return new Field(myRow, name.StartsWith("U_") ? name : "U_" + name);
            if (!myRow.ContainsKey(name)) throw new System.Runtime.InteropServices.COMException("Item - The field '" + name + "' was not found", -1);
            return new Field(myRow, myRow.Keys.First(k => string.Equals(k, name, StringComparison.OrdinalIgnoreCase)));
        }
    }

    public class Field
    {
        private Dictionary<string, object> myRow;

        internal Field(Dictionary<string, object> row, string name)
        {
            myRow = row;
            Name = name;
        }

        public string Name { get; private set; }

        public object Value
        {
            get { object value; return myRow.TryGetValue(Name, out value) ? value : null; }
            set { myRow[Name] = value is Enum ? Convert.ChangeType(value, Enum.GetUnderlyingType(value.GetType())) : value; } // COM passes an enum as its number
        }
    }
}
