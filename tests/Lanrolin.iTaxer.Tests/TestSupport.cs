/*
 * Infrastructure shared by the iTaxer tests: local ports, external processes, a mail receiver,
 * sign-in and logging for the test host, and a way to run Quartz jobs on demand. The tax API runs
 * as a child process on a free loopback port, and WaitReadyAsync must succeed before requests are
 * sent to BaseUrl. SmtpSink and LogCapture gather what the host sends or logs into concurrent
 * queues that the tests inspect. JobRunner triggers a job and waits for a listener's completion
 * callback, so a test can assert on the job's effects once it returns.
 */
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Security.Claims;
using System.Text.Encodings.Web;
using Microsoft.AspNetCore.Authentication;
using Microsoft.Extensions.Options;
using Quartz;

namespace Lanrolin.iTaxer.Tests
{
    public static class Paths
    {
        /// <summary>The repository root (the folder of Lanrolin.slnx) above the test output.</summary>
        public static string RepoRoot
        {
            // The search walks up from the test binary folder until it finds a folder that holds
            // Lanrolin.slnx.
            get
            {
                var dir = new DirectoryInfo(AppContext.BaseDirectory);
                while (dir != null && !File.Exists(Path.Combine(dir.FullName, "Lanrolin.slnx")))
                    dir = dir.Parent;
                // If the search reaches the filesystem root without a match, dir is null and the
                // getter throws instead of returning a path.
                return dir?.FullName ?? throw new DirectoryNotFoundException("Lanrolin.slnx not found above " + AppContext.BaseDirectory);
            }
        }

        /// <summary>
        /// Binding to port 0 makes the OS choose an unused loopback port. The listener is stopped
        /// at once, so only the number is kept.
        /// </summary>
        public static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// The condition is polled every 100 ms. It throws a TimeoutException only when the
        /// condition is still false after the deadline, so a condition that is true at once returns
        /// with no delay.
        /// </summary>
        public static async Task WaitUntil(Func<bool> condition, string what, int seconds = 30)
        {
            var deadline = DateTime.UtcNow.AddSeconds(seconds);
            while (!condition())
            {
                if (DateTime.UtcNow > deadline)
                    throw new TimeoutException("Timed out waiting for " + what);
                await Task.Delay(100);
            }
        }
    }

    /// <summary>
    /// The tax-API stand-in (bin/TaxApi/TaxApi.dll, built from stubs/TaxApi) on a free loopback port.
    /// </summary>
    public sealed class TaxApiProcess : IDisposable
    {
        private readonly Process process;
        /// <summary>
        /// Standard output and standard error lines are collected here, so a failed start can
        /// report what the process printed.
        /// </summary>
        private readonly ConcurrentQueue<string> output = new();

        public string BaseUrl { get; }

        /// <summary>
        /// The caller's arguments are appended after the chosen --port, and the process is started
        /// with redirected output.
        /// </summary>
        public TaxApiProcess(string arguments)
        {
            string dll = Path.Combine(Paths.RepoRoot, "bin", "TaxApi", "TaxApi.dll");
            int port = Paths.FreePort();
            process = Process.Start(new ProcessStartInfo("dotnet", $"\"{dll}\" --port {port} {arguments}")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            })!;
            // Data is null when a stream closes. It is queued as an empty line instead.
            process.OutputDataReceived += (s, e) => output.Enqueue(e.Data ?? "");
            process.ErrorDataReceived += (s, e) => output.Enqueue(e.Data ?? "");
            // The handlers are attached before the asynchronous reads begin, so no early line is
            // missed. Draining both pipes also stops a full pipe buffer from blocking the child.
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();
            BaseUrl = $"http://127.0.0.1:{port}/shaam/production/";
        }

        /// <summary>
        /// Polls GET openaccess every 200 ms until it returns a success status. A refused
        /// connection throws HttpRequestException, which is swallowed so the loop keeps waiting.
        /// </summary>
        public async Task WaitReadyAsync()
        {
            using var http = new HttpClient();
            var deadline = DateTime.UtcNow.AddSeconds(60);
            while (true)
            {
                try
                {
                    if ((await http.GetAsync(BaseUrl + "openaccess")).IsSuccessStatusCode)
                        return;
                }
                catch (HttpRequestException)
                {
                }
                // Waiting stops early if the child has exited, or after 60 seconds. In both cases
                // the exception message carries all the captured output.
                if (process.HasExited || DateTime.UtcNow > deadline)
                    throw new InvalidOperationException("TaxApi did not start: " + string.Join("\n", output));
                await Task.Delay(200);
            }
        }

        /// <summary>
        /// Signs the user in at the authorize address (as the browser does) and returns the code
        /// sent to the redirect address.
        /// </summary>
        public static async Task<string> AuthorizeAsync(string authUrl, string user)
        {
            // Automatic redirects are turned off, so the 302 response and its Location header can
            // be read here.
            using var http = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false });
            // The user is appended with &user=, so authUrl must already contain a query string.
            using var response = await http.GetAsync(authUrl + "&user=" + user);
            Assert.Equal(HttpStatusCode.Found, response.StatusCode);
            string location = response.Headers.Location!.ToString();
            // Everything after the first "code=" is returned, including any parameters that follow
            // it.
            return location.Substring(location.IndexOf("code=", StringComparison.Ordinal) + 5);
        }

        /// <summary>
        /// Kills the child if it is still running and waits up to five seconds.
        /// InvalidOperationException is ignored, which covers a process that is already gone.
        /// </summary>
        public void Dispose()
        {
            try
            {
                if (!process.HasExited)
                {
                    process.Kill();
                    process.WaitForExit(5000);
                }
            }
            catch (InvalidOperationException)
            {
            }
            process.Dispose();
        }
    }

    /// <summary>
    /// A loopback SMTP sink: accepts every message and keeps its recipients and text.
    /// </summary>
    public sealed class SmtpSink : IDisposable
    {
        /// <summary>
        /// Port 0 lets the OS pick the port, and the constructor then publishes it through Port.
        /// </summary>
        private readonly TcpListener listener = new(IPAddress.Loopback, 0);
        private readonly CancellationTokenSource stop = new();

        /// <summary>
        /// Each entry pairs the comma-joined recipients of one message with its data lines.
        /// </summary>
        public ConcurrentQueue<(string To, string Data)> Messages { get; } = new();
        public int Port { get; }

        public SmtpSink()
        {
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            // The accept loop runs in the background until Dispose.
            _ = Task.Run(AcceptAsync);
        }

        /// <summary>
        /// Any exception from the accept call ends the loop. Cancellation and the listener being
        /// stopped both raise one.
        /// </summary>
        private async Task AcceptAsync()
        {
            while (!stop.IsCancellationRequested)
            {
                TcpClient client;
                try
                {
                    client = await listener.AcceptTcpClientAsync(stop.Token);
                }
                catch (Exception)
                {
                    return;
                }
                // Each connection gets its own task, so several clients can talk to the sink at
                // once.
                _ = Task.Run(() => ConverseAsync(client));
            }
        }

        /// <summary>
        /// A minimal SMTP exchange. Commands are matched on their first four characters, RCPT
        /// collects addresses, DATA reads lines up to a lone ".", QUIT ends the session, and every
        /// other command gets "250 ok".
        /// </summary>
        private async Task ConverseAsync(TcpClient client)
        {
            using (client)
            using (var stream = client.GetStream())
            using (var reader = new StreamReader(stream))
            using (var writer = new StreamWriter(stream) { NewLine = "\r\n", AutoFlush = true })
            {
                await writer.WriteLineAsync("220 sink ready");
                var to = new List<string>();
                string? line;
                while ((line = await reader.ReadLineAsync()) != null)
                {
                    // Upper-casing makes lower-case commands match too. Lines shorter than four
                    // characters are compared whole.
                    string command = line.Length >= 4 ? line.Substring(0, 4).ToUpperInvariant() : line.ToUpperInvariant();
                    if (command == "RCPT")
                        to.Add(line.Substring(line.IndexOf(':') + 1).Trim().Trim('<', '>'));
                    if (command == "DATA")
                    {
                        await writer.WriteLineAsync("354 end with .");
                        var data = new System.Text.StringBuilder();
                        // Data lines are kept as they arrive. A closed connection also ends the
                        // read.
                        while ((line = await reader.ReadLineAsync()) != null && line != ".")
                            data.AppendLine(line);
                        Messages.Enqueue((string.Join(",", to), data.ToString()));
                        // Recipients are cleared so a second message on the same connection does
                        // not inherit them.
                        to.Clear();
                        await writer.WriteLineAsync("250 queued");
                    }
                    else if (command == "QUIT")
                    {
                        await writer.WriteLineAsync("221 bye");
                        return;
                    }
                    else
                    {
                        await writer.WriteLineAsync("250 ok");
                    }
                }
            }
        }

        /// <summary>
        /// Cancelling first and then stopping the listener makes the pending accept throw, which
        /// ends AcceptAsync.
        /// </summary>
        public void Dispose()
        {
            stop.Cancel();
            listener.Stop();
        }
    }

    /// <summary>
    /// The plain stand-in sign-in of the test host: a request naming a user in the X-Test-User
    /// header is signed in as that user; any other request is not signed in.
    /// </summary>
    public class TestSignInHandler : AuthenticationHandler<AuthenticationSchemeOptions>
    {
        /// <summary>
        /// This is both the scheme name and the authentication type of the identity.
        /// </summary>
        public const string Name = "TestSignIn";
        public const string Header = "X-Test-User";

        public TestSignInHandler(IOptionsMonitor<AuthenticationSchemeOptions> options, ILoggerFactory logger, UrlEncoder encoder)
            : base(options, logger, encoder)
        {
        }

        protected override Task<AuthenticateResult> HandleAuthenticateAsync()
        {
            // A missing or empty header gives NoResult, so the request stays anonymous and is not
            // a failure.
            string? user = Request.Headers[Header];
            if (string.IsNullOrEmpty(user))
                return Task.FromResult(AuthenticateResult.NoResult());
            // A non-empty authentication type makes IsAuthenticated true. The identity carries
            // only a Name claim.
            var identity = new ClaimsIdentity(new[] { new Claim(ClaimTypes.Name, user) }, Name);
            return Task.FromResult(AuthenticateResult.Success(new AuthenticationTicket(new ClaimsPrincipal(identity), Name)));
        }
    }

    /// <summary>Keeps every log line the host writes.</summary>
    public sealed class LogCapture : ILoggerProvider
    {
        /// <summary>
        /// Log lines from all categories are gathered here, in the order they were written.
        /// </summary>
        public ConcurrentQueue<string> Lines { get; } = new();

        /// <summary>
        /// Every category gets a logger that writes to the same owner queue.
        /// </summary>
        public ILogger CreateLogger(string categoryName) => new Logger(this);

        public void Dispose()
        {
        }

        private sealed class Logger(LogCapture owner) : ILogger
        {
            /// <summary>
            /// Scopes are not supported, and every level, Trace included, is recorded.
            /// </summary>
            public IDisposable? BeginScope<TState>(TState state) where TState : notnull => null;

            public bool IsEnabled(LogLevel logLevel) => true;

            /// <summary>
            /// Only the formatter's text is stored, so the exception appears only if the formatter
            /// includes it.
            /// </summary>
            public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception? exception, Func<TState, Exception?, string> formatter)
                => owner.Lines.Enqueue(formatter(state, exception));
        }
    }

    /// <summary>
    /// Fires a job of a Quartz scheduler once, now, and waits until it has run.
    /// </summary>
    public static class JobRunner
    {
        /// <summary>
        /// The listener is registered before the trigger, so a fast run cannot finish before anyone
        /// is listening. The job's exception is returned, or null if there is none.
        /// </summary>
        public static async Task<JobExecutionException?> RunOnceAsync(IScheduler scheduler, JobKey key)
        {
            var listener = new DoneListener();
            scheduler.ListenerManager.AddJobListener(listener, Quartz.Impl.Matchers.KeyMatcher<JobKey>.KeyEquals(key));
            try
            {
                await scheduler.TriggerJob(key);
                // WaitAsync throws a TimeoutException after 60 seconds. A vetoed run never
                // completes Done, so it ends this way.
                return await listener.Done.Task.WaitAsync(TimeSpan.FromSeconds(60));
            }
            finally
            {
                // The listener is removed even after a timeout, so it does not outlive this call.
                scheduler.ListenerManager.RemoveJobListener(listener.Name);
            }
        }

        private sealed class DoneListener : IJobListener
        {
            /// <summary>
            /// Continuations run asynchronously so the awaiting test code does not run on the
            /// Quartz thread inside JobWasExecuted.
            /// </summary>
            public TaskCompletionSource<JobExecutionException?> Done { get; } = new(TaskCreationOptions.RunContinuationsAsynchronously);

            /// <summary>
            /// The unique name lets concurrent runs each remove only their own listener.
            /// </summary>
            public string Name { get; } = "done-" + Guid.NewGuid();

            public Task JobToBeExecuted(IJobExecutionContext context, CancellationToken cancellationToken = default) => Task.CompletedTask;

            public Task JobExecutionVetoed(IJobExecutionContext context, CancellationToken cancellationToken = default) => Task.CompletedTask;

            public Task JobWasExecuted(IJobExecutionContext context, JobExecutionException? jobException, CancellationToken cancellationToken = default)
            {
                // TrySetResult keeps the first completion and ignores any later one.
                Done.TrySetResult(jobException);
                return Task.CompletedTask;
            }
        }
    }
}
