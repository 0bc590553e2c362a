/*
 * Transaction types, where complete is 0 and reject is 1.
 */
namespace BxPPSDALModules
{
    public enum SBODIVVBoTransactionTypeEnum : int
    {
	    botrntComplete = 0,
	    botrntReject
    }
}
