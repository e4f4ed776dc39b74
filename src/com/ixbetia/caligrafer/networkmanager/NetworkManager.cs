/*
 * Sends HTTP requests that all share one static CookieContainer, so cookies a server sets on one
 * call are sent on later calls. This holds whether the call is made by the probe, the JSON GET or
 * a WebClient from GetWebClientInstance. WebClientEx carries the shared container into WebClient
 * requests.
 */
using Android.OS;
using System;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using System.Json;

namespace com.ixbetia.caligrafer.networkmanager
{
    internal class NetworkManager
    {
        public NetworkManager()
        {
        }

        private static CookieContainer _CookieContainer = new CookieContainer();

        /// <summary>
        /// Blocks the calling thread for up to 60000 ms, which is one minute. Only a WebException
        /// gives false; other exceptions reach the caller.
        /// </summary>
        public static bool IsNetworkAvailable()
        {
                string url = "http://www.google.com";
                try
                {
                    HttpWebRequest httpWebRequest = (HttpWebRequest)HttpWebRequest.Create(url);
                    httpWebRequest.CookieContainer = _CookieContainer;
                    httpWebRequest.Timeout = 60000;

                    httpWebRequest.GetResponse().Close();
                    return true;
                }
                catch (WebException e)
                {
                    return false;
                }
        }

        public static async Task<JsonValue> GetServiceResponse(string url)
        {
            try
            {
                HttpWebRequest httpWebRequest = (HttpWebRequest)HttpWebRequest.Create(new Uri(url));
                httpWebRequest.ContentType = "application/json; charset=utf-8";
                httpWebRequest.ContentLength = 0;
                httpWebRequest.Method = "GET";
                httpWebRequest.CookieContainer = _CookieContainer;
                // 180000 ms is three minutes.
                httpWebRequest.Timeout = 180000;

                using (WebResponse webResponse = await httpWebRequest.GetResponseAsync())
                using (Stream stream = webResponse.GetResponseStream())
                {
                    // JSON parsing runs on a thread-pool thread, and the whole response is then
                    // written to the console.
                    JsonValue json = await Task.Run(() => JsonValue.Load(stream));
                    Console.Out.WriteLine("Response: {0}", json.ToString());
                    return json;
                }
            }
            catch (Exception ex)
            {
                // Any failure, from the request or the parse, prints the stack trace and returns
                // null, so callers must check for null.
                Console.Out.WriteLine(ex.StackTrace);
            }
            return null;
        }

        public static WebClient GetWebClientInstance()
        {
            return new WebClientEx(_CookieContainer);
        }
    }


    internal class WebClientEx : WebClient
    {
        public WebClientEx(CookieContainer cookieContainer)
        {
            CookieContainer = cookieContainer;
        }

        public CookieContainer CookieContainer { get; private set; }

        /// <summary>
        /// HTTP requests get the shared cookies. Any other request type gets a fresh request from
        /// the base class, unchanged.
        /// </summary>
        protected override WebRequest GetWebRequest(Uri address)
        {
            WebRequest request = base.GetWebRequest(address);
            HttpWebRequest  httpRequest = request as HttpWebRequest;
            if (httpRequest == null)
            {
                return base.GetWebRequest(address);
            }
            else
            {
                httpRequest.CookieContainer = CookieContainer;
                return httpRequest;
            }
        }
    }
}
