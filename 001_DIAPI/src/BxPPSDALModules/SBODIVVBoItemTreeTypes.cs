/*
 * Item tree kinds numbered 0 to 5, with iNotATree as 0 for items that are not a tree.
 */
using SAPbobsCOM;


namespace BxPPSDALModules
{
    public enum SBODIVVBoItemTreeTypes : int
    {
        iNotATree = 0,
        iAssemblyTree,
        iSalesTree,
        iProductionTree,
        iTemplateTree,
        iIngredient
    }
}
