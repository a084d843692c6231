/*
 * Turns a spin-service failure into an analytics report through the supplied delegate. Only a
 * WebException is reported, as its HTTP status code and a description, and any other exception is
 * ignored.
 */
using System;
using System.Net;
using System.Text;
using Raltero.Modules.Games;

namespace Raltero.ContainerIntegration.Handlers 
{
    public class AnalyticsSpinServiceHelper 
    {
        public static void TriggerSpinServiceErrorEvent(Exception exception, PublishSpinServiceErrorEvent spinErrorAnalyticsDelegate)
        {
            if (exception is WebException) 
            {
                var webException = (WebException) exception;

                var httpWebResponse = (HttpWebResponse)webException.Response;
                // The code stays -1 when the exception carries no HTTP response, as in a
                // connection failure.
                int errorCode = -1;

                if (httpWebResponse!=null) 
                {
                    errorCode = (int)httpWebResponse.StatusCode;
                }

                var errorDescriptionStringBuilder = new StringBuilder();
                // For example, a 500 reply yields code 500 and a description such as
                // "Status:ProtocolError - Exception:..." followed by the full exception text.
                errorDescriptionStringBuilder.AppendFormat("Status:{0} - Exception:{1}",
                      webException.Status.ToString(), webException.ToString());           

                spinErrorAnalyticsDelegate(errorCode,errorDescriptionStringBuilder.ToString());

            }
        }
       
    }
}
