/*
 * Carries the opt-out reply; only the inherited SeamResponse is set.
 */
using Newtonsoft.Json;
using Seam.SDK.Core;
using Seam.SDK.gdpr.Model;
using log4net;

namespace Seam.SDK.gdpr.Result {
    public class OptOutHandlerResult : SeamBaseResult
    {        public OptOutHandlerResult()
        {            }
    }
}
