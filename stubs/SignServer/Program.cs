// Stands in for the remote prosigner signing server that ValroTo (006) reaches through the client stand-in in
// stubs/ProSigner. It checks API id/code against its accounts, keeps logins and sessions in memory and really signs
// the PDF (a PKCS#7 signature in a visible field) with a self-signed certificate made at start.
// It also stands in for the SmartSign signing server of Lanrolin.Core's DigitalSignature (method SmartSignServer),
// whose protocol appears nowhere in the code: the client posts the PDF to /smartsign/<channel> and gets it back signed.
// Start: dotnet bin/SignServer/SignServer.dll --port 5090 --account ID:CODE [--account ID:CODE ...] [--accounts FILE]
// [--channel NAME ...] (FILE: one ID:CODE a line; NAME: a SmartSign channel it serves). It listens on 127.0.0.1 only.
// Routes, JSON in and out, errors as {message} with 4xx:
//   GET  /api/status                                  -> {status, version}
//   POST /api/login {apiId, apiCode}                  -> {token}
//   POST /api/session/open {token, reason, location, option}
//   POST /api/sign {token, fileName, pdf (base64), reason, option, location, operationMode, format} -> {pdf}
//   POST /api/session/close {token, reason}
//   POST /api/logout {token}
//   POST /smartsign/{channel} (body: the PDF)       -> the PDF with an invisible signature, reason "SmartSign <channel>"
using System.Collections.Concurrent;
using SignServer;

int port = 0;
var accounts = new Dictionary<string, string>();
var channels = new HashSet<string>();
for (int i = 0; i + 1 < args.Length; i += 2)
{
    switch (args[i])
    {
        case "--port":
            port = int.Parse(args[i + 1]);
            break;
        case "--account":
            AddAccount(args[i + 1]);
            break;
        case "--channel":
            channels.Add(args[i + 1]);
            break;
        case "--accounts":
            foreach (string line in File.ReadAllLines(args[i + 1]))
            {
                AddAccount(line);
            }
            break;
    }
}
if (port <= 0 || accounts.Count + channels.Count == 0)
{
    Console.Error.WriteLine("usage: SignServer --port N --account ID:CODE [--account ID:CODE ...] [--accounts FILE] [--channel NAME ...]");
    return 1;
}

var signer = new PdfSigner();
var logins = new ConcurrentDictionary<string, Login>();

var builder = WebApplication.CreateBuilder();
builder.WebHost.UseUrls($"http://127.0.0.1:{port}");
builder.Logging.SetMinimumLevel(LogLevel.Warning);
var app = builder.Build();

app.MapGet("/api/status", () => Results.Ok(new { status = "UP", version = $"SignServer stand-in 1.0 on port {port}" }));

app.MapPost("/api/login", (LoginRequest request) =>
{
    if (request.ApiId == null || !accounts.TryGetValue(request.ApiId, out string code))
    {
        return Error(401, "Wrong User ID");
    }
    if (request.ApiCode != code)
    {
        return Error(401, "Wrong Password");
    }
    string token = Guid.NewGuid().ToString("N");
    logins[token] = new Login { ApiId = request.ApiId };
    return Results.Ok(new { token });
});

app.MapPost("/api/session/open", (SessionRequest request) =>
{
    if (!Find(request.Token, out Login login))
    {
        return Error(401, "Unknown token");
    }
    login.SessionOpen = true;
    login.Reason = request.Reason;
    login.Location = request.Location;
    return Results.Ok(new { });
});

app.MapPost("/api/sign", (SignRequest request) =>
{
    if (!Find(request.Token, out Login login))
    {
        return Error(401, "Unknown token");
    }
    if (!login.SessionOpen)
    {
        return Error(409, "No open session");
    }
    if (request.Pdf == null || request.Pdf.Length == 0)
    {
        return Error(400, "No PDF");
    }
    try
    {
        byte[] signed = signer.Sign(request.Pdf, request.Format ?? new SigFormat(), request.Reason ?? login.Reason, request.Location ?? login.Location);
        Console.WriteLine($"Signed {request.FileName} for {login.ApiId} ({signed.Length} bytes)");
        return Results.Ok(new { pdf = signed });
    }
    catch (Exception ex)
    {
        return Error(400, "Unable to sign: " + ex.Message);
    }
});

app.MapPost("/api/session/close", (SessionRequest request) =>
{
    if (!Find(request.Token, out Login login))
    {
        return Error(401, "Unknown token");
    }
    login.SessionOpen = false;
    return Results.Ok(new { });
});

app.MapPost("/api/logout", (SessionRequest request) =>
{
    return request.Token != null && logins.TryRemove(request.Token, out _) ? Results.Ok(new { }) : Error(401, "Unknown token");
});

app.MapPost("/smartsign/{channel}", async (string channel, HttpRequest request) =>
{
    if (!channels.Contains(channel))
    {
        return Error(404, "Unknown channel " + channel);
    }
    var pdf = new MemoryStream();
    await request.Body.CopyToAsync(pdf);
    try
    {
        byte[] signed = signer.Sign(pdf.ToArray(), new SigFormat(), "SmartSign " + channel, null);
        Console.WriteLine($"SmartSign {channel}: signed {signed.Length} bytes");
        return Results.Bytes(signed, "application/pdf");
    }
    catch (Exception ex)
    {
        return Error(400, "Unable to sign: " + ex.Message);
    }
});

app.Start();
Console.WriteLine($"SignServer listening on http://127.0.0.1:{port}/");
app.WaitForShutdown();
return 0;

void AddAccount(string entry)
{
    int colon = entry.IndexOf(':');
    if (colon > 0)
    {
        accounts[entry.Substring(0, colon).Trim()] = entry.Substring(colon + 1).Trim();
    }
}

bool Find(string token, out Login login)
{
    login = null;
    return token != null && logins.TryGetValue(token, out login);
}

static IResult Error(int status, string message)
{
    return Results.Json(new { message }, statusCode: status);
}

namespace SignServer
{
    class Login
    {
        public string ApiId;
        public bool SessionOpen;
        public string Reason;
        public string Location;
    }

    record LoginRequest(string ApiId, string ApiCode);

    record SessionRequest(string Token, string Reason, string Location, string Option);

    record SignRequest(string Token, string FileName, byte[] Pdf, string Reason, string Option, string Location, int OperationMode, SigFormat Format);

    /// <summary>The client's SigFormat: appearance of the visible signature.</summary>
    class SigFormat
    {
        public string Contact { get; set; }
        public string Reason { get; set; }
        public string Location { get; set; }
        public string Sigpage { get; set; }
        public string ImageBase64 { get; set; }
        public bool ImageOnly { get; set; }
        public int XCordinate { get; set; }
        public int YCordinate { get; set; }
        public int ImageWidth { get; set; }
        public int ImageHeight { get; set; }
    }
}
