/*
 * Runs the Processor service through OnStart and OnStop on its real timer against control files in
 * a temporary spool, with process starts recorded by ServiceScope. The tests cover which control
 * files get run, how a failed run is marked in the job's Error entry so it is not retried, and how
 * many runs may be active at once when RunParallel is above 1. Ticks run on a timer thread, so
 * results are polled with WaitFor and short sleeps, and Halt disposes the timer so no tick
 * outlives the test.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Lanrolin.Core;
using Xunit;

namespace Lanrolin.Tests.Services
{
    public class ProcessorTests
    {
        /// <summary>The service as the service manager drives it: OnStart, then OnStop.</summary>
        private sealed class StartedProcessor : Lanrolin.Processor.Processor
        {
            public void Begin()
            {
                OnStart(new string[0]);
            }

            /// <summary>
            /// OnStop, then the timer is disposed: no tick may run after the test has put
            /// Settings.ini back.
            /// </summary>
            public void Halt()
            {
                OnStop();
                ((IDisposable)typeof(Lanrolin.Processor.Processor).GetField("timer", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(this)).Dispose();
            }
        }

        /// <summary>
        /// Sampling 100 gives a tick every 100 ms, which the failed-run test counts on.
        /// </summary>
        private static void SetProcessor(ServiceScope scope, int runParallel)
        {
            Settings.ServicesProcessorLog = Path.Combine(scope.Dir, "processor.log");
            Settings.ServicesProcessorDetailed = true;
            Settings.ServicesProcessorSampling = 100;
            Settings.ServicesProcessorRunParallel = runParallel;
            Settings.ServicesProcessorJobTimeout = 0;
            // Current names the job in progress; the first test waits for it to be empty again
            // after Halt.
            Settings.ServicesProcessorCurrent = "";
        }

        [Fact]
        public void RunsTheProcessOnEachControlFileWhoseErrorIsEmpty()
        {
            using (var scope = new ServiceScope())
            {
                SetProcessor(scope, 1);
                scope.UseProcessRecorder(null);
                // An empty Error marks a job as ready. 00000003 has a non-empty one and must be
                // skipped, as must the .org file, while 00000002.Ctl checks that the extension
                // matches regardless of case.
                string collected = scope.WriteControlFile("00000001.ctl", "");
                string spooled = scope.WriteControlFile("00000002.Ctl", "");
                string failed = scope.WriteControlFile("00000003.ctl", "4");
                File.WriteAllText(Path.Combine(scope.Spool, "00000004.org"), "not a control file");
                DateTime before = DateTime.Now.AddSeconds(-1);
                var processor = new StartedProcessor();
                processor.Begin();
                try
                {
                    Assert.True(Settings.ServicesProcessorFlag);
                    // Distinct counts files rather than runs, since ticks keep going while the
                    // test waits.
                    Assert.True(ServiceScope.WaitFor(() => scope.ProcessRuns().Select(r => r[0]).Distinct().Count() >= 2, 60),
                        "runs: " + scope.ProcessRuns().Count + "; log: " + ServiceScope.ReadLog(Settings.ServicesProcessorLog));
                }
                finally
                {
                    processor.Halt();
                }

                // A tick still running at the halt finishes its job first.
                System.Threading.Thread.Sleep(300);
                Assert.True(ServiceScope.WaitFor(() => Settings.ServicesProcessorCurrent == "", 60));
                var runs = scope.ProcessRuns();
                Assert.Contains(new[] { collected, "-p" }, runs);
                Assert.Contains(new[] { spooled, "-p" }, runs);
                Assert.DoesNotContain(runs, r => r[0] == failed || r[0].EndsWith(".org"));
                Assert.True(Settings.ServicesProcessorLifesign > before);
                Assert.False(Settings.ServicesProcessorFlag);
                Assert.Contains("Service Starting.", ServiceScope.ReadLog(Settings.ServicesProcessorLog));
            }
        }

        [Fact]
        public void ASequentialFailedRunIsMarkedAndNotRunAgain()
        {
            using (var scope = new ServiceScope())
            {
                SetProcessor(scope, 1);
                // With this recorder setting a run fails; the job ends with GenericError below.
                scope.UseProcessRecorder(3);
                string job = scope.WriteControlFile("00000001.ctl", "");
                var processor = new StartedProcessor();
                processor.Begin();
                try
                {
                    Assert.True(ServiceScope.WaitFor(() => new IniFile(job).ReadString("General", "Error") != "", 30));
                    // Ten more ticks of 100 ms.
                    System.Threading.Thread.Sleep(1000);
                }
                finally
                {
                    processor.Halt();
                }

                // After about ten more ticks there is still one recorded run, because a non-empty
                // Error keeps the job out of every later scan.
                Assert.Equal(JobControl.ErrorCode.GenericError, new JobControl(job).Error);
                Assert.Single(scope.ProcessRuns());
            }
        }

        [Fact]
        public void ParallelRunsStayWithinTheLimitAndAFailedRunIsMarked()
        {
            using (var scope = new ServiceScope())
            {
                SetProcessor(scope, 2);
                // RunParallel 2 with three jobs, and the recorder keeps each run alive long enough
                // for the limit to be seen.
                scope.UseProcessRecorder(3, 1.5);
                string[] jobs = { scope.WriteControlFile("00000001.ctl", ""), scope.WriteControlFile("00000002.ctl", ""), scope.WriteControlFile("00000003.ctl", "") };
                var processor = new StartedProcessor();
                processor.Begin();
                try
                {
                    // Wait for both places to fill before checking that no third start follows.
                    Assert.True(ServiceScope.WaitFor(() => scope.ProcessRuns().Count >= 2, 30));
                    System.Threading.Thread.Sleep(600);
                    // Two still running: the third job waits for a free place.
                    Assert.Equal(2, scope.ProcessRuns().Count);
                    Assert.True(ServiceScope.WaitFor(() => jobs.All(j => new IniFile(j).ReadString("General", "Error") != ""), 30),
                        "log: " + ServiceScope.ReadLog(Settings.ServicesProcessorLog));
                }
                finally
                {
                    processor.Halt();
                }

                // Runs started before the halt still end, and their Exited handler writes the log.
                System.Threading.Thread.Sleep(300);
                // Each recorded run must produce one "Parallel Process finished" line from its
                // Exited handler, including runs that end after Halt.
                Assert.True(ServiceScope.WaitFor(() => Regex.Matches(ServiceScope.ReadLog(Settings.ServicesProcessorLog), "Parallel Process finished").Count >= scope.ProcessRuns().Count, 30));
                System.Threading.Thread.Sleep(200);
                foreach (string job in jobs)
                {
                    var control = new JobControl(job);
                    Assert.Equal(JobControl.ErrorCode.GenericError, control.Error);
                    // Each job's own log records the failure.
                    Assert.Contains("Lanrolin Process ended unexpectedly!", ServiceScope.ReadLog(control.Log.Path));
                }
                // Every job ran at least once and no other file was run.
                Assert.Equal(jobs.OrderBy(j => j), scope.ProcessRuns().Select(r => r[0]).Distinct().OrderBy(j => j));
            }
        }
    }
}
