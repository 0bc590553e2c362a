/*
 * Declares the booking operations the controller calls on the BLL, each resolved through the
 * request context.
 */
using BLServicesBaseInterfaces;

namespace BXManufacturing.PDCProcessor
{
    public interface IPDCProcessorServices
    {
        string ProcessBooking(BLRequestContext request, string id);
        bool TriggerProcessing(BLRequestContext request);
    }
}
