using System;
using BxLibCore;

namespace BxDALInterfaces
{
    /// <summary>
    /// The records of a statement, read one at a time. A field is named as the statement names it (case ignored);
    /// a NULL gives the empty value of the type (BxCoreUtility.NULL_Date, the null BxTime); past the last record every field is NULL.
    /// </summary>
    public interface TxISQLRecordset : IDisposable
    {
        bool EoF { get; }
        void MoveNext();
        string GetFieldString(string name);
        int GetFieldInt(string name);
        decimal GetFieldDecimal(string name);
        double GetFieldDouble(string name);
        bool GetFieldBool(string name);
        DateTime GetFieldDate(string name);
        BxTime GetFieldTime(string name);
    }
}
