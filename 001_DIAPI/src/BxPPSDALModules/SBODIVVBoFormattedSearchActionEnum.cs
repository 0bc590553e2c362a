/*
 * Formatted search actions numbered 0 to 2: none, valid values and query.
 */
namespace BxPPSDALModules
{
    public enum SBODIVVBoFormattedSearchActionEnum : int
    {
        bofsaNone = 0,
        bofsaValidValues,
        bofsaQuery
    }
}
