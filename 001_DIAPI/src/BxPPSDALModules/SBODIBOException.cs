/*
 * Exception type that carries only a message string, passed to the base Exception.
 */
using System;
using SAPbobsCOM;



namespace BxPPSDALModules
{
    public class SBODIBOException : System.Exception
    {
        public SBODIBOException(string text)
            : base(text)
        {
        }
    }
}
