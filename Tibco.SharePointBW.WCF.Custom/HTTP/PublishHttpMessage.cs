/*
 * Posts a message body as UTF-8 over HTTP to the configured listener URL and retries on failure.
 * PublishHttpMessages builds a new request for each attempt through CreateHttpWebRequest. That
 * method adds Basic credentials and, when SSL is on, a client certificate from the local machine
 * store. The send returns on the first 200 OK response and throws once every attempt has been
 * used.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using System.Net;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using Tibco.SharePointBW.WCF.Custom.Constants;
using Tibco.SharePointBW.Common;
using TIBCO.EMS;
using Microsoft.SharePoint;

namespace Tibco.SharePointBW.WCF.Custom.HTTP
{
    public class PublishHttpMessage : AbstractPublishHttpMessage
    {
        public override void PublishHttpMessages(HttpConfig httpConfig, string msg, IDictionary<String, Object> properties)
        {
            string url = httpConfig.ServerUrl;
            // Retries counts extra tries, so Retries 2 gives maxAttempts 3; Retries of -1 or less
            // gives no attempts and goes straight to the throw.
            int maxAttempts = httpConfig.Retries + 1;
            for (int attempt = 0; attempt < maxAttempts; attempt++)
            {
                try
                {
                    HttpStatusCode statusCode = HttpStatusCode.OK;
                    // A new request is built for each attempt because an HttpWebRequest can be
                    // sent only once.
                    HttpWebRequest httpReq = this.CreateHttpWebRequest(httpConfig);
                    byte[] buf = System.Text.Encoding.UTF8.GetBytes(msg);
                    using (Stream reqStream = httpReq.GetRequestStream())
                    {
                        reqStream.Write(buf, 0, buf.Length);
                        // GetResponse throws WebException for error status codes, so only non-200
                        // success codes reach the retry log below; thrown errors go to the catch
                        // instead.
                        using (HttpWebResponse response = httpReq.GetResponse() as HttpWebResponse)
                        {
                            statusCode = response.StatusCode;
                            if (statusCode == HttpStatusCode.OK)
                            {
                                return;
                            }
                        }
                    }
                    LogManagement.WriteLine("Publish HTTP Message happended error:", LogLevel.ERROR, WCFConstants.WCFCUSTOMWFSERVICENAME);
                    // Waits only between attempts, never after the last one; with an interval of
                    // 500, two non-OK responses followed by a third attempt sleep 500 ms twice.
                    if (attempt + 1 < maxAttempts)
                    {
                        if (httpConfig.RetriesInterval > 0)
                        {
                            LogManagement.WriteLine(string.Format("Waiting for {0} millisecond", httpConfig.RetriesInterval), LogLevel.ERROR, WCFConstants.WCFCUSTOMWFSERVICENAME);
                            Thread.Sleep(httpConfig.RetriesInterval);
                        }
                        LogManagement.WriteLine(string.Format("Resend data to {0},retry {1} times......", url, attempt), LogLevel.INFO, WCFConstants.WCFCUSTOMWFSERVICENAME);
                    }
                }
                catch (Exception e)
                {
                    // An exception is logged, and the loop moves straight to the next attempt
                    // without waiting the retry interval.
                    LogManagement.WriteLine(string.Format("Exception was thrown when send data to listener server {0}.Exception:{1}", url, e.ToString()), LogLevel.ERROR, WCFConstants.WCFCUSTOMWFSERVICENAME);
                }
            }
            throw new Exception(string.Format("The data could not be sent to listener server {0} in {1} attempts.", url, maxAttempts));
        }

        /// <summary>
        /// Builds a POST with text/xml content type and a 30-second timeout.
        /// </summary>
        private HttpWebRequest CreateHttpWebRequest(HttpConfig cfg)
        {
            HttpWebRequest httpReq = HttpWebRequest.Create(cfg.ServerUrl) as HttpWebRequest;
            httpReq.Method = "POST";
            httpReq.ContentType = "text/xml";
            httpReq.UserAgent = "Mozilla/5.0 (compatible; MSIE 9.0; Windows NT 6.1; Trident/5.0;TIBCO-PLUGIN)";
            httpReq.Timeout = 30000;
            // Basic credentials are added only when both user name and password are non-empty;
            // user a with password b encodes a:b to YTpi.
            if (!string.IsNullOrEmpty(cfg.UserName) && !string.IsNullOrEmpty(cfg.Password))
            {
                string userName_Password = cfg.UserName + ":" + cfg.Password;
                string userName_Password64 = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(userName_Password));
                httpReq.Headers[HttpRequestHeader.Authorization] = "BASIC " + userName_Password64;
            }
            if (cfg.UseSsl)
            {
                //Add an https (SSL) client cerificate to the request.
                LogManagement.WriteLine(cfg.CertificateName, LogLevel.INFO, "Test Delete");
                // Searches the local machine's personal store, and OpenExistingOnly stops a
                // missing store from being created.
                X509Store store = new X509Store(StoreName.My, StoreLocation.LocalMachine);
                store.Open(OpenFlags.OpenExistingOnly);

                //Find Certificates:
                X509Certificate2Collection certs = store.Certificates.Find(X509FindType.FindBySubjectName, cfg.CertificateName.Trim(), true);

                // The final true passed to Find returns only certificates that pass validation;
                // the first match is attached, and with no match the request is sent without a
                // client certificate.
                if (certs.Count > 0)
                {
                    LogManagement.WriteLine(certs[0].SubjectName.ToString(), LogLevel.INFO, "Certificate");
                    httpReq.ClientCertificates.Add(certs[0]);
                }
            }
            return httpReq;
        }
    }
}
