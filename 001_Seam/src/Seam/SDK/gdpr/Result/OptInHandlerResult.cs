/*
 * Carries the opt-in reply; OptInResponseModel is filled only on an Ok status, otherwise null.
 */
using Newtonsoft.Json;
using Seam.SDK.Core;
using Seam.SDK.gdpr.Model;
using log4net;

namespace Seam.SDK.gdpr.Result {
    public class OptInHandlerResult : SeamBaseResult
    {        public OptInHandlerResult()
        {            }
        public OptInResponseModel OptInResponseModel { get; set; }
    }
}
