// Stand-in for the three outside web services that Lanrolin.Core talks to, served by one program on loopback:
//   DocCycle  (signing workflow; 009_LanrolinCore/src/Helpers/DocCycleHelper.cs, WJODocCycle, Services/Uploader) under /doccycle
//   DocServer (document delivery; 009_LanrolinCore/src/Helpers/DocServerHelper.cs, WJODocServer, WJOWizard)  under /docserver
//   POD       (print on demand; 009_LanrolinCore/src/Helpers/PODHelper.cs, WJOPOD)                         under /pod
// State (sessions, cycles, temporary signers, documents, barcodes, orders) is kept in memory.
//
//   dotnet bin/WebServices/WebServices.dll --port 5095
//        [--doccycle USER:PASSWORD:COMPANY]... [--docserver USER:PASSWORD:COMPANY]...
//        [--pod USER:PASSWORD:USERTYPE:ORGANIZATION[:MODE]]... [--pod-path ORGANIZATION:PATHTYPE:PATH[:ADDRESS|ADDRESS...]]...
//
// Settings: [DocCycle] Url=http://127.0.0.1:5095/doccycle, [DocServer] Url=http://127.0.0.1:5095/docserver,
// [POD] Url=http://127.0.0.1:5095/pod/api/user/login. Connect (DocCycle, DocServer) answers with an APIUri and the
// POD login with a url, both pointing back at this program.
using System.Net;

var config = WebServices.Config.Load(args);
var builder = WebApplication.CreateBuilder(new WebApplicationOptions { ApplicationName = "WebServices" });
builder.Logging.SetMinimumLevel(LogLevel.Warning);
builder.WebHost.ConfigureKestrel(k =>
{
    k.Listen(IPAddress.Loopback, config.Port);
    k.Limits.MaxRequestBodySize = null;
});
var app = builder.Build();
new WebServices.DocCycleService(config).Map(app);
new WebServices.DocServerService(config).Map(app);
new WebServices.PodService(config).Map(app);
app.Lifetime.ApplicationStarted.Register(() => Console.WriteLine($"WebServices listening on http://127.0.0.1:{config.Port}/"));
app.Run();
