/*
 * Sends one fixed JSON log event by HTTP POST to the URL in the LOGGING_SERVICE_URL environment
 * variable. Test builds the request, writes the UTF-8 body, then waits for the response.
 */
using System;
using System.Net;
using System.Text;
using System.IO;

namespace LoggingServiceForInstallShield
{
    class LoggingService
    {
        /// <summary>
        /// Returns true once the POST completes; an unset variable, a network error or an error
        /// status surfaces as an exception rather than false.
        /// </summary>
        public Boolean Test()
        {
            string serviceUrl = Environment.GetEnvironmentVariable("LOGGING_SERVICE_URL");
            // WebRequest.Create throws if the variable is unset, since it then receives null.
            HttpWebRequest httpRequest = (HttpWebRequest)WebRequest.Create(serviceUrl);
            httpRequest.Method = "POST";
            httpRequest.Headers.Add("X-Topic: Obrotro.GoToMeeting.Integrations");
            httpRequest.Accept = "*/*";
            httpRequest.ContentType = "application/json";

            string logdata = "{\"product\":\"obrotro.saas.platform.integration.outlook.InstallShield\",\"buildVersion\":\"1.0.0.0\",\"accountKey\":\"\",\"organizerKey\":\"\",\"outlookVersion\":\"0.0.0.0\",\"OSVersion\":\"Microsoft Test\",\"userId\":\"test.user@mail.example\",\"cultureInfo\":null,\"pluginVersion\":null,\"events\":[{\"eventType\":\"OV4Outlook.ReportingEvent\",\"eventVersion\":\"1.1\",\"eventTime\":\"\",\"isEventValid\":\"true\",\"clientName\":\"InstallShield\",\"hostName\":\"\",\"actionType\":\"Test\",\"actionDate\":\"\",\"eventName\":\"TestFromInstallShield\",\"eventSource\":\"InstallShield\",\"eventCode\":\"200\",\"eventMessage\":\"\"}]}";
            var data = Encoding.UTF8.GetBytes(logdata);
            // The length comes from the encoded bytes, not the string's character count, and must
            // be set before GetRequestStream.
            httpRequest.ContentLength = data.Length;
            using (var stream = httpRequest.GetRequestStream())
            {
                stream.Write(data, 0, data.Length);
            }
            // GetResponse throws WebException on error status codes; Close releases the
            // connection.
            HttpWebResponse response = (HttpWebResponse)httpRequest.GetResponse();
            response.Close();
            return true;
        }
    }
}
