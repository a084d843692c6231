/*
 * Carries the validate-and-retrieve reply; ValidateAndRetrieveResponseModel is parsed from the
 * body only on Ok, otherwise null.
 */
using Newtonsoft.Json;
using Seam.SDK.Core;
using Seam.SDK.gdpr.Model;
using log4net;

namespace Seam.SDK.gdpr.Result {
    public class ValidateAndRetrieveHandlerResult : SeamBaseResult
    {        public ValidateAndRetrieveHandlerResult()
        {            }
        public ValidateAndRetrieveResponseModel ValidateAndRetrieveResponseModel { get; set; }
    }
}
