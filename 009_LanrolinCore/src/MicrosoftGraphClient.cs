/*
 * Sends a MimeKit message through Microsoft Graph with app-only authentication. One of the
 * Authenticate overloads must run first to build the confidential client. SendMail then gets a
 * token, serialises the message to base64 MIME and posts it to the sendMail endpoint of the first
 * From mailbox. A non-success status becomes a LanrolinException of the Email type.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security.Cryptography.X509Certificates;
using Microsoft.Identity.Client;
using MimeKit;

namespace Lanrolin.Core
{
    /// <summary>
    /// Sends mail through Microsoft Graph as an application (client secret or certificate). The
    /// message goes out as MIME through the sender's /sendMail.
    /// </summary>
    public class MicrosoftGraphClient
    {
        /// <summary>
        /// The .default scope asks for the application permissions already granted to the app
        /// registration, which is the form client-credential tokens use.
        /// </summary>
        private static readonly string[] Scopes = { "https://graph.microsoft.com/.default" };
        /// <summary>
        /// This stays null until an Authenticate overload runs, so SendMail must come after one of
        /// them.
        /// </summary>
        private IConfidentialClientApplication application;

        public class ClientCertificate
        {
            public string TenantId;
            public string ClientId;
            public X509Certificate2 Certificate;
        }

        public class ClientCredentials
        {
            public string TenantId;
            public string ClientId;
            public string ClientSecret;
        }

        public void Authenticate(ClientCertificate credentials)
        {
            application = ConfidentialClientApplicationBuilder.Create(credentials.ClientId)
                .WithTenantId(credentials.TenantId).WithCertificate(credentials.Certificate).Build();
        }

        public void Authenticate(ClientCredentials credentials)
        {
            application = ConfidentialClientApplicationBuilder.Create(credentials.ClientId)
                .WithTenantId(credentials.TenantId).WithClientSecret(credentials.ClientSecret).Build();
        }

        public void SendMail(MimeMessage message)
        {
            // Blocks synchronously on the asynchronous token request.
            string token = application.AcquireTokenForClient(Scopes).ExecuteAsync().GetAwaiter().GetResult().AccessToken;
            // The mail is sent as the first From address; a message with no From mailbox throws
            // here before anything is posted.
            string sender = message.From.Mailboxes.First().Address;

            string mime;
            using (var stream = new MemoryStream())
            {
                message.WriteTo(stream);
                mime = Convert.ToBase64String(stream.ToArray());
            }

            using (var client = new HttpClient())
            using (var request = new HttpRequestMessage(HttpMethod.Post, "https://graph.microsoft.com/v1.0/users/" + Uri.EscapeDataString(sender) + "/sendMail"))
            {
                request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);
                // Graph's sendMail takes the whole message as base64 MIME in a text/plain body, so
                // the MIME content type is not used here.
                request.Content = new StringContent(mime);
                request.Content.Headers.ContentType = new MediaTypeHeaderValue("text/plain");
                var response = client.SendAsync(request).GetAwaiter().GetResult();
                if (!response.IsSuccessStatusCode)
                    throw new LanrolinException("Microsoft Graph refused the mail: " + (int)response.StatusCode + " " + response.Content.ReadAsStringAsync().GetAwaiter().GetResult(), LogFile.MessageType.Email);
            }
        }
    }
}
