/*
 * Component issue methods, where backflush is 0 and manual is 1.
 */
namespace BxPPSDALModules
{
    public enum SBODIVVBoIssueMethod : int
    {
        im_Backflush = 0,
	    im_Manual
    }
}
