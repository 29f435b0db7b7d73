using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Microsoft.AspNetCore.Authentication.Negotiate;
using Lanrolin.Core;
using Lanrolin.Core.Helpers;
using Lanrolin.iTaxer;
using Lanrolin.iTaxer.Workers;

// Lanrolin.iTaxer: the calveMex REST API (Auth, Invoice, Donation), /health for the Monitor, and the
// scheduled workers. Run as a console program or a Windows service
// ("Lanrolin.iTaxer"); Settings.ini is the installation's, in the folder above the iTaxer's own.
Settings.Initialize();
// The workers and the OAuth callback look for parked jobs in the spool folder.
Directory.CreateDirectory(Settings.SpoolFolder);
// Opening the calveMex databases creates missing ones, so the first backup finds them to copy.
calveMexHelper.OpenDatabases();

var builder = WebApplication.CreateBuilder(args);
builder.Host.UseWindowsService(o => o.ServiceName = "Lanrolin.iTaxer");

// HTTPS on the iTaxer port, and on each application's RedirectPort for the OAuth callback
// (https://localhost:{RedirectPort}/auth, served by AuthController). Applications added later need
// a restart, as the settings window says.
X509Certificate2 certificate = ServerCertificate.Load();
int[] redirectPorts;
try
{
    redirectPorts = calveMexHelper.GetApplications().Select(a => a.RedirectPort)
        .Where(p => p > 0 && p != Settings.iTaxerPort).Distinct().ToArray();
}
catch (Exception e)
{
    Console.Error.WriteLine("No OAuth redirect ports: the applications could not be read: " + e.Message);
    redirectPorts = [];
}
builder.WebHost.ConfigureKestrel(k =>
{
    k.ListenAnyIP(Settings.iTaxerPort, l => l.UseHttps(certificate));
    foreach (int port in redirectPorts)
        k.ListenLocalhost(port, l => l.UseHttps(certificate));
});

builder.Services.AddControllers();
builder.Services.AddAuthentication(NegotiateDefaults.AuthenticationScheme).AddNegotiate();
builder.Services.AddAuthorization();
builder.Services.AddHealthChecks();
builder.Services.AddSchedulerConfiguration();

// Intervals come from the settings where they name one; the rest run daily. Every job runs first at
// the start; Backup ends with the licence check, which stops the host when the licence is not valid.
const string group = "iTaxer";
TimeSpan day = TimeSpan.FromDays(1);
SchedulerConfiguration.AddJob<TransmitEmergencyInvoices>("TransmitEmergencyInvoices", group, TimeSpan.FromSeconds(Math.Max(1, Settings.iTaxerConnectionSampling)));
if (Settings.iTaxerAutoRefreshTokens)
    SchedulerConfiguration.AddJob<RefreshTokens>("RefreshTokens", group, TimeSpan.FromMinutes(Math.Max(1, Settings.iTaxerRefreshInterval)));
SchedulerConfiguration.AddJob<CheckTokensExpiration>("CheckTokensExpiration", group, day);
SchedulerConfiguration.AddJob<MinimumSumChecker>("MinimumSumChecker", group, day);
SchedulerConfiguration.AddJob<TrimEmergencyInvoices>("TrimEmergencyInvoices", group, day);
SchedulerConfiguration.AddJob<Backup>("Backup", group, day);

var app = builder.Build();
app.UseAuthentication();
app.UseAuthorization();
app.MapControllers();
app.MapHealthChecks("/health");
await app.UseSchedulerConfiguration();
app.Run();

public partial class Program
{
}

namespace Lanrolin.iTaxer
{
    /// <summary>
    /// The server certificate that the iTaxerCertificate* settings choose: a self-signed one made at
    /// start, a PFX file, or one from a certificate store by thumbprint.
    /// </summary>
    public static class ServerCertificate
    {
        public static X509Certificate2 Load()
        {
            switch (Settings.iTaxerCertificateType)
            {
                case Settings.CertificateType.File:
                    return X509CertificateLoader.LoadPkcs12FromFile(Settings.iTaxerCertifiacteFile, Settings.iTaxerCertifiacteFilePass);
                case Settings.CertificateType.Store:
                    using (var store = new X509Store(Settings.iTaxerCertifiacteStoreName, Settings.iTaxerCertifiacteStoreLocation))
                    {
                        store.Open(OpenFlags.ReadOnly);
                        return store.Certificates.Find(X509FindType.FindByThumbprint, Settings.iTaxerCertifiacteThumbprint, false)
                            .OfType<X509Certificate2>().FirstOrDefault()
                            ?? throw new InvalidOperationException($"No certificate with thumbprint '{Settings.iTaxerCertifiacteThumbprint}' in {Settings.iTaxerCertifiacteStoreLocation}/{Settings.iTaxerCertifiacteStoreName}.");
                    }
                default:
                    return SelfSigned();
            }
        }

        private static X509Certificate2 SelfSigned()
        {
            using RSA key = RSA.Create(2048);
            var request = new CertificateRequest("CN=localhost", key, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
            var names = new SubjectAlternativeNameBuilder();
            names.AddDnsName("localhost");
            names.AddDnsName(Environment.MachineName);
            names.AddIpAddress(IPAddress.Loopback);
            request.CertificateExtensions.Add(names.Build());
            request.CertificateExtensions.Add(new X509EnhancedKeyUsageExtension(new OidCollection { new Oid("1.3.6.1.5.5.7.3.1") }, false));
            using X509Certificate2 made = request.CreateSelfSigned(DateTimeOffset.Now.AddDays(-1), DateTimeOffset.Now.AddYears(1));
            // Through PFX, so that the key is usable by SslStream on Windows too.
            return X509CertificateLoader.LoadPkcs12(made.Export(X509ContentType.Pfx), null);
        }
    }
}
