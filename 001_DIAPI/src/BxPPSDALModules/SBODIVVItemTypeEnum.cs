/*
 * Item type kinds as ints: items is 0, labor is 1 and travel is 2.
 */
namespace BxPPSDALModules
{
    public enum SBODIVVItemTypeEnum : int
    {
	    itItems = 0,
	    itLabor,
	    itTravel
    }
}
