/*
 * Base controller that holds the BLL and WebAPI module given to its constructor and turns the
 * current HTTP request into a BLRequestContext for BLL calls.
 */
using System.Net.Http;
using System.Security.Authentication.ExtendedProtection;
using System.Web;
using System.Web.Http;
using BxServiceBrokerWebAPIBase;
using BxServiceCommon;
using BLServicesBaseInterfaces;
using System;

namespace BXManufacturing.PDCProcessor
{
    public class BXPPSPDCProcessorControllerBase : ApiController
    {
        private BXPPSPDCProcessorBLL myServices;
        private BXPPSPDCProcessorWebAPI myWebAPI;
        protected BXPPSPDCProcessorBLL Services => myServices;

        public BXPPSPDCProcessorControllerBase(BXPPSPDCProcessorBLL services, BXPPSPDCProcessorWebAPI webApi)
        {
            myServices = services;
            myWebAPI = webApi;
        }

        protected BLRequestContext GetRequestContext()
        {
            return GetRequestContext(false);
        }

        /// <summary>
        /// Unless common is true, the database name must be in the request's properties under
        /// BX_DATABASE, and a missing or empty value throws. With common true,
        /// AuthenticationContext stays null, which the BLL's dictionary lookups reject.
        /// </summary>
        protected BLRequestContext GetRequestContext(bool common)
        {
            string database = null;
            if (!common)
            {
                database = Request.Properties.ContainsKey("BX_DATABASE") ? Convert.ToString(Request.Properties["BX_DATABASE"]) : null;
                if (string.IsNullOrEmpty(database))
                {
                    throw new Exception("RequestContext: DATABASE not specified");
                }
            }

            return new BLRequestContext()
            {
                AuthenticationContext = database
            };
        }

    }
}
