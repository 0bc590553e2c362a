/*
 * XML export modes as ints, numbered 0 to 3 in declared order.
 */
namespace BxPPSDALModules
{
    public enum SBODIVVBoXmlExportTypes : int
    {
	    xet_AllNodes = 0,
	    xet_ValidNodesOnly,
	    xet_NodesAsProperties,
	    xet_ExportImportMode
    }
}
