/*
 * Inventory costing systems numbered 0 to 2: moving average, standard and FIFO.
 */
namespace BxPPSDALModules
{
    public enum SBODIVVBoInventorySystem : int
    {
        bis_MovingAverage = 0,
        bis_Standard,
        bis_FIFO
    }
}
