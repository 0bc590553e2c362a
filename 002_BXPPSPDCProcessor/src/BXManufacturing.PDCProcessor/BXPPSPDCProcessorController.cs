/*
 * Exposes booking processing over HTTP GET; each action builds the request context and forwards
 * the call to the shared BLL.
 */
using System.Web.Http;

using BxPPSBLLModules;

namespace BXManufacturing.PDCProcessor
{
    public class BXPPSPDCProcessorController : BXPPSPDCProcessorControllerBase
    {
        
        public const int MAXPROCESSDURATION = 1000;

        public BXPPSPDCProcessorController(BXPPSPDCProcessorBLL services, BXPPSPDCProcessorWebAPI webApi) : base(services, webApi)
        {
        }

        /// <summary>
        /// The scheduler calls this with a bookingid query parameter and counts a null or empty
        /// result as success.
        /// </summary>
        [HttpGet]
        [BxServiceCommon.BXLongAction(MAXPROCESSDURATION)]
        [BxServiceCommon.BXReadWriteAction]
        public string ProcessBooking(string bookingId)
        {
            return Services.ProcessBooking(GetRequestContext(), bookingId);
        }

        [HttpGet]
        public bool TriggerProcessing(int trigger)
        {
            return Services.TriggerProcessing(GetRequestContext());
        }
    }
}
