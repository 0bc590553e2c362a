/*
 * Wraps a DI API journal entry so callers can load one by transaction number, set header, line and
 * user-field values, and then add, update or remove it. Each property setter writes straight to
 * the underlying JournalEntries object and also passes the field name and value to
 * SetUpdatedField. Line fields are tagged with a running line counter. Add, Update and Remove each
 * hand the DI return code to the base AddRemoveUpdate, which produces the string result. Line
 * values must be set after the matching Document_Lines_Add call, since the line setters act on
 * whichever line is current.
 */
using BxLibCore;
using SAPbobsCOM;
using System;


namespace BxPPSDALModules
{
  public class SBODIJournalEntryDocument : SBODIBOBase<JournalEntries>
  {
    /// <summary>
    /// Used only to label line fields passed to SetUpdatedField. It starts at 0 for the line
    /// present before any Document_Lines_Add call and is only ever incremented, so a reused
    /// instance keeps counting.
    /// </summary>
    private int _myLineID = 0;

    public SBODIJournalEntryDocument(SAPbobsCOM.Company company)
      : base(company, BoObjectTypes.oJournalEntries)
    {
    }

    protected SAPbobsCOM.JournalEntries Documents
    {
      get { return this.myDIBO; }
    }

    protected override SAPbobsCOM.Fields UserFields
    {
      get { return this.Documents.UserFields.Fields; }
    }

    public bool GetByKey(int transId)
    {
      bool res = Documents.GetByKey(transId);
      // The name comes from GetType, so a derived class logs under its own name; e.g. a failed
      // GetByKey(42) logs "SBODIJournalEntryDocument not found for GetByKey(42)".
      Log(this.GetType().Name + (res ? "" : " not") + " found for GetByKey(" + transId.ToString() + ")", false);
      return res;
    }

    protected string AddRemoveUpdateInner(int errorCode, AddRemoveUpdateEnum command, bool throwExceptionOnError)
    {
      // JdtNum is read as the key to report only when the DI call returned 0; on any other code,
      // -1 is passed instead.
      return base.AddRemoveUpdate(errorCode, command, this.GetType().Name + " document", (errorCode == 0) ? Documents.JdtNum : -1, "DocNum", throwExceptionOnError);
    }

    public string Remove(bool throwExceptionOnError)
    {
      // Remove, Add and Update differ only in which DI call supplies the error code and which
      // command is reported.
      return this.AddRemoveUpdateInner(this.Documents.Remove(), AddRemoveUpdateEnum.Remove, throwExceptionOnError);
    }

    public string Add(bool throwExceptionOnError)
    {
      return this.AddRemoveUpdateInner(this.Documents.Add(), AddRemoveUpdateEnum.Add, throwExceptionOnError);
    }

    public string Update(bool throwExceptionOnError)
    {
      return this.AddRemoveUpdateInner(this.Documents.Update(), AddRemoveUpdateEnum.Update, throwExceptionOnError);
    }

    #region Header properties

    /// <summary>
    /// Header setters record the field under its plain property name, while line setters add the
    /// line index to it.
    /// </summary>
    public string Reference
    {
      get { return this.Documents.Reference; }
      set
      {
        this.Documents.Reference = value;
        this.SetUpdatedField("Reference", value);
      }
    }
    public string Reference2
    {
      get { return this.Documents.Reference2; }
      set
      {
        this.Documents.Reference2 = value;
        this.SetUpdatedField("Reference2", value);
      }
    }
    public DateTime ReferenceDate
    {
      get { return this.Documents.ReferenceDate; }
      set
      {
        this.Documents.ReferenceDate = value;
        this.SetUpdatedField("ReferenceDate", value);
      }
    }
    public DateTime DueDate
    {
      get { return this.Documents.DueDate; }
      set
      {
        this.Documents.DueDate = value;
        this.SetUpdatedField("DueDate", value);
      }
    }
    public DateTime TaxDate
    {
      get { return this.Documents.TaxDate; }
      set
      {
        this.Documents.TaxDate = value;
        this.SetUpdatedField("TaxDate", value);
      }
    }
    public string Memo
    {
      get { return this.Documents.Memo; }
      set
      {
        this.Documents.Memo = value;
        this.SetUpdatedField("Memo", value);
      }
    }

    #endregion

    #region Document lines properties

    /// <summary>
    /// Lines.Add appends a line and makes it current, and the counter moves in step with it: values
    /// set before the first call are tagged [0], values set after the first call [1], and so on.
    /// </summary>
    public void Document_Lines_Add()
    {
      this.Documents.Lines.Add();
      this._myLineID++;
    }

    public string Document_Lines_AccountCode
    {
      get { return this.Documents.Lines.AccountCode; }
      set
      {
        this.Documents.Lines.AccountCode = value;
        // The tag embeds the counter, e.g. after two Document_Lines_Add calls the account code is
        // recorded as "Document_Lines[2].AccountCode".
        this.SetUpdatedField("Document_Lines[" + _myLineID + "].AccountCode", value);
      }
    }
    public double Document_Lines_Debit
    {
      get { return this.Documents.Lines.Debit; }
      set
      {
        this.Documents.Lines.Debit = value;
        this.SetUpdatedField("Document_Lines[" + _myLineID + "].Debit", value);
      }
    }
    public double Document_Lines_Credit
    {
      get { return this.Documents.Lines.Credit; }
      set
      {
        this.Documents.Lines.Credit = value;
        this.SetUpdatedField("Document_Lines[" + _myLineID + "].Credit", value);
      }
    }
    public string Document_Lines_LineMemo
    {
      get { return this.Documents.Lines.LineMemo; }
      set
      {
        this.Documents.Lines.LineMemo = value;
        this.SetUpdatedField("Document_Lines[" + _myLineID + "].LineMemo", value);
      }
    }
    public string Document_Lines_ContraAccount
    {
      get { return this.Documents.Lines.ContraAccount; }
      set
      {
        this.Documents.Lines.ContraAccount = value;
        this.SetUpdatedField("Document_Lines[" + _myLineID + "].ContraAccount", value);
      }
    }
    public string Document_Lines_Reference1
    {
      get { return this.Documents.Lines.Reference1; }
      set
      {
        this.Documents.Lines.Reference1 = value;
        this.SetUpdatedField("Document_Lines[" + _myLineID + "].Reference1", value);
      }
    }
    public string Document_Lines_Reference2
    {
      get { return this.Documents.Lines.Reference2; }
      set
      {
        this.Documents.Lines.Reference2 = value;
        this.SetUpdatedField("Document_Lines[" + _myLineID + "].Reference2", value);
      }
    }

    #endregion

    #region Set/Get values of UserFields

    /// <summary>
    /// Item(name) looks up the user field by the given name, and the value comes back as object for
    /// the caller to cast.
    /// </summary>
    public object Document_GetUserFieldValue(string name)
    {
      return this.Documents.UserFields.Fields.Item(name).Value;
    }

    public void Document_SetUserFieldValue(string name, object value)
    {
      this.Documents.UserFields.Fields.Item(name).Value = value;
      // Recorded as "UserFields.Value " plus the field name, e.g. name "Project" gives
      // "UserFields.Value Project".
      this.SetUpdatedField("UserFields.Value " + name, value);
    }

    #endregion
  }
}
