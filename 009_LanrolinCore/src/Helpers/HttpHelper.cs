/*
 * Creates HTTP clients that follow the proxy settings in Settings: CreateWebRequest for the
 * HttpWebRequest calls and CreateHttpClient for HttpClient users.
 */
using System.Net;
using System.Net.Http;

namespace Lanrolin.Core.Helpers
{
    static class HttpHelper
    {
        public static HttpWebRequest CreateWebRequest(string url)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            if (Settings.ProxyEnabled)
            {
                // The proxy logs in with the configured credentials and skips local addresses when
                // ProxyBypassOnLocal is set; null means no extra bypass list.
                request.Proxy = new WebProxy(Settings.ProxyAddress, Settings.ProxyBypassOnLocal, null, new NetworkCredential(Settings.ProxyUsername, Settings.ProxyPassword));
            }
            return request;
        }

        public static HttpClient CreateHttpClient(bool allowInsecureConnection = false)
        {
            // With neither option a plain HttpClient is returned; otherwise one handler carries
            // the certificate option and the proxy, so either can be on without the other.
            if (!allowInsecureConnection && !Settings.ProxyEnabled)
            {
                return new HttpClient();
            }
            HttpClientHandler handler = new HttpClientHandler();
            if (allowInsecureConnection)
            {
                handler.ClientCertificateOptions = ClientCertificateOption.Manual;
            }
            if (Settings.ProxyEnabled)
            {
                handler.Proxy = new WebProxy(Settings.ProxyAddress, Settings.ProxyBypassOnLocal, null, new NetworkCredential(Settings.ProxyUsername, Settings.ProxyPassword));
            }
            return new HttpClient(handler);
        }
    }
}
