/*
 * Wraps one SAP Business One DI API business object of type T, taken from a Company either by
 * object type or from an XML file. Dispose releases the wrapped COM object, and reloading from XML
 * releases the old one first. Derived classes record the fields they change with SetUpdatedField
 * and then pass the DI API return code of an add, remove or update to AddRemoveUpdate. That method
 * builds the success or error text, logs it, and by default throws SBODIBOException when the code
 * is not zero.
 */
namespace BxPPSDALModules
{
    using System;
    using BxLibCore;
    using SAPbobsCOM;
    using System.Data;
    using System.Runtime.InteropServices;

    public abstract class SBODIBOBase<T> : IDisposable
    {
        #region Internal enums

        protected enum AddRemoveUpdateEnum { Add, Remove, Update }

        #endregion

        #region Variables

        private Company myCompany = null;
        protected T myDIBO;

        #endregion

        #region Dynamic variables
        private BxDebugValueTrace myUpdatedFields = null;
        #endregion

        #region Construction / Disposing

        protected SBODIBOBase(Company company, BoObjectTypes boType)
        {
            if (company == null) throw new SBODIBOException("company is null");
            myCompany = company;
            myDIBO = (T)(object)company.GetBusinessObject(boType);
        }

        /// <summary>
        /// This constructor loads the object from entry 0 of the XML file; boType is not used here.
        /// </summary>
        protected SBODIBOBase(Company company, BoObjectTypes boType, string xmlFilename)
        {
            if (company == null) throw new SBODIBOException("company is null");
            myCompany = company;
            GetBusinessObjectFromXML(xmlFilename, 0);
        }

        public void GetBusinessObjectFromXML(string xmlFileName, int index)
        {
            // Releasing the current object first stops the COM object from leaking when the file
            // is loaded again; on the first load myDIBO is still empty and nothing is released.
            Dispose();
            myDIBO = (T)(object)myCompany.GetBusinessObjectFromXML(xmlFileName, index);
        }

        public Company Company
        {
            get { return myCompany; }
        }

        public void Dispose()
        {
            if (myDIBO != null)
            {
                // Only runtime COM objects are released, and the field is reset to default so that
                // a second Dispose does nothing.
                if (Marshal.IsComObject(myDIBO))
                Marshal.ReleaseComObject(myDIBO);
                myDIBO = default(T);
            }
        }

        #endregion

        #region Logging methods
        /// <summary>
        /// Returns null on success, that is when errorCode is 0, after logging okText. Otherwise it
        /// appends the company's last error description, logs the result, and then throws or
        /// returns the text depending on throwExceptionOnError.
        /// </summary>
        protected string GetErrorMessageOnError(int errorCode, string errorText, string okText, bool logUpdatedFields, bool throwExceptionOnError)
        {
            if (errorCode != 0)
            {
                string error = myCompany.GetLastErrorDescription();
                errorText = errorText + ": " + error;
                Log(errorText, logUpdatedFields);
                if (throwExceptionOnError) throw new SBODIBOException(errorText);
                return errorText;
            }
            else
            {
                Log(okText, logUpdatedFields);
                return null;
            }
        }

        public void SetFieldValuesFromDataTableRow(DataTable dt, DataRow dr, BxLibCore.BxDebugValueTrace trace, bool ignoreNulls)
        {
            // The field values are written through the UserFields collection that the derived
            // class supplies.
            BxDALforSBODIAPI.BxDataTableSBODIAdapter.SetFieldValuesFromDataTableRow(this.UserFields, dt, dr, trace, ignoreNulls);
        }

        protected abstract Fields UserFields { get; }

        protected void SetUpdatedField(string fieldName, object value)
        {
            // The trace is created on first use, so it stays null until some field is recorded.
            if (myUpdatedFields == null) myUpdatedFields = new BxDebugValueTrace();
            myUpdatedFields.Add(fieldName, value);
        }

        protected void ResetUpdatedFields()
        {
            // The trace is replaced only when one already exists; otherwise it stays null and Log
            // adds nothing.
            if (myUpdatedFields != null) myUpdatedFields = new BxDebugValueTrace();
        }

        protected void Log(string text, bool logUpdatedFields)
        {
            // The trace text is appended after ":" only when asked for and when it is not empty.
            if (logUpdatedFields)
            {
                if (myUpdatedFields != null)
                {
                    string updatedFields = myUpdatedFields.ToString();
                    if (!BxCoreUtility.IsEmpty(updatedFields)) text = text + ":" + updatedFields;
                }
            }
            BxCoreUtility.DebugWriteLine(text);
        }
        #endregion

        #region SBODIAPI Helpers

        /// <summary>
        /// This overload always throws on a nonzero error code.
        /// </summary>
        protected string AddRemoveUpdate(int errorCode, AddRemoveUpdateEnum command, string element, object id, string idName)
        {
            return AddRemoveUpdate(errorCode, command, element, id, idName, true);
        }

        protected string AddRemoveUpdate(int errorCode, AddRemoveUpdateEnum command, string element, object id, string idName, bool throwExceptionOnError)
        {
            string op = null;
            string opEnd = null;
            bool logUpdatedFields = false;
            // Add and update logs include the recorded field values, and remove logs do not.
            switch(command)
            {
                case AddRemoveUpdateEnum.Add: op = "add"; opEnd = "added"; logUpdatedFields = true; break;
                case AddRemoveUpdateEnum.Remove: op = "remove"; opEnd = "removed"; logUpdatedFields = false; break;
                case AddRemoveUpdateEnum.Update: op = "update"; opEnd = "updated"; logUpdatedFields = true; break;
            }
            // For example, an Update of element "Item" with id 42 and idName "code" logs "Item
            // updated for code 42" when errorCode is 0, and "Can not update Item 42: " followed by
            // the DI API error description otherwise.
            return GetErrorMessageOnError(errorCode, "Can not " + op + " " + element + " " + id.ToString(), element + " " + opEnd + " for " + idName + " " + id.ToString(), logUpdatedFields, throwExceptionOnError);
        }
        #endregion
    }
}
