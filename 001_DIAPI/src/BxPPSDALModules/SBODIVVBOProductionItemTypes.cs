/*
 * Three production item kinds as ints, counting up from 0: item, resource and text.
 */
namespace BxPPSDALModules
{
    public enum SBODIVVBOProductionItemTypes : int
    {
        pitItem = 0,
        pitResource,
        pitText
    }
}
