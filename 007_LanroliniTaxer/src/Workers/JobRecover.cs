/*
 * Relaunches spooled jobs for one user and application. Each .ctl file in the spool folder is
 * parsed, and those whose calveMexAuth key and value match userId and applicationName are handed
 * to the configured process with the quoted file path and -p. The processes are started but not
 * waited for, so the method returns right after launching them.
 */
using Extentions;
using Lanrolin.Core;
using System.Diagnostics;

namespace Lanrolin.iTaxer.Workers
{
    public static class JobRecover
    {
        public static async Task RecoverJobsFor(string userId, string applicationName)
        {
            Directory.GetFiles(Settings.SpoolFolder, "*.ctl")
                .ForEach(f =>
                {
                    JobControl j = new(f);
                    if (j.calveMexAuth.Key == userId && j.calveMexAuth.Value == applicationName)
                    {
                        Process p = new()
                        {
                            StartInfo = new ProcessStartInfo()
                            {
                                FileName = Settings.ProcessPath,
                                Arguments = $"\"{j.Path}\" -p",
                                UseShellExecute = false,
                                CreateNoWindow = true
                            }
                        };
                        p.Start();
                    }
                });

            await Task.CompletedTask;
        }
    }
}
