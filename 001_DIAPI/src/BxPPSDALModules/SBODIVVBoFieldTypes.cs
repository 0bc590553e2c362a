/*
 * Five database field kinds as ints, numbered 0 through 4 in declared order.
 */
using SAPbobsCOM;

namespace BxPPSDALModules
{
    public enum SBODIVVBoFieldTypes : int
    {
	    db_Alpha = 0,
	    db_Memo,
	    db_Numeric,
	    db_Date,
	    db_Float
    }
}
