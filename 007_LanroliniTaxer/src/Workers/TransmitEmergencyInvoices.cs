/*
 * Quartz job with two independent phases. First, when any company has invoices waiting and the
 * calveMex connection check passes, it transmits each company's waiting invoices concurrently,
 * using the user of that company's application with the latest token expiration, then calls
 * TransmitUnTransmitted. Second, it finds spool control files whose General/Error value marks
 * authorization needing validation and, if the connection check passes, relaunches the configured
 * process for each one. The second phase runs whether or not the first found anything or
 * succeeded.
 */
using Extentions;
using Quartz;
using System.Diagnostics;
using Lanrolin.Core;
using Lanrolin.Core.Helpers;

namespace Lanrolin.iTaxer.Workers
{
    public class TransmitEmergencyInvoices : IJob
    {
        private readonly ILogger<IJob> _logger;

        public TransmitEmergencyInvoices(ILogger<IJob> logger)
        {
            _logger = logger;
        }

        public async Task Execute(IJobExecutionContext context)
        {
            // Each entry's key is matched against an application's CompanyVatNumber below.
            var waitingPerCompany = calveMexHelper.GetWaitingToTransmit();

            if (waitingPerCompany.Any())
            {
                _logger.LogInformation("Transmit Emergency Invoices Started!");

                if (calveMexHelper.CheckConnection())
                {
                    // Users and applications are fetched once and shared, read-only, by all
                    // concurrent transmissions.
                    var users = calveMexHelper.GetUsers();
                    var applications = calveMexHelper.GetApplications();

                    // The transmissions run concurrently and are all awaited before
                    // TransmitUnTransmitted below starts.
                    await Task.WhenAll(waitingPerCompany.Select(async e =>
                    {
                        bool Success = false;
                        // First throws if no application has this VAT number; that throw is
                        // outside the try, so it fails Task.WhenAll and the job, skipping
                        // TransmitUnTransmitted and the spool phase.
                        calveMexHelper.calveMexApplication application = applications.First(a => a.CompanyVatNumber == e.Key);

                        // Attempts the transmission once; an authentication error or any other
                        // exception ends the attempt until the next run of the job.
                        while (!Success)
                        {
                            try
                            {
                                var calveMexUser = users.Where(u => u.ApplicationName == application.ApplicationName)
                                    .OrderByDescending(u => u.TokenExpirationDate)
                                    .FirstOrDefault();

                                if (calveMexUser is null)
                                {
                                    _logger.LogWarning("No authenticated user");
                                    break;
                                }
                                else
                                {
                                    await calveMexHelper.TransmitEmergencyInvoices(calveMexUser.UserId, calveMexUser.ApplicationName);
                                    Success = true;
                                }
                            }
                            catch (calveMexHelper.calveMexAuthenticationRequired)
                            {
                                _logger.LogWarning("calveMex authentication required");
                                break;
                            }
                            catch (Exception f)
                            {
                                _logger.LogError(f.Message);
                                break;
                            }
                        }
                    }));

                    // Runs once all transmissions have ended, whether each one succeeded or broke
                    // out of its loop.
                    calveMexHelper.TransmitUnTransmitted();
                }
                else
                {
                    _logger.LogWarning("calveMex connection unavailable!");
                }
            }

            // The query is lazy: Any and ForEach each enumerate it, so the folder listing and
            // every control file are read twice.
            var jobs = Directory.GetFiles(Settings.SpoolFolder, "*.ctl")
                .Select(f => new IniFile(f))
                .Where(ctl => ctl.ReadInt32("General", "Error") == (int)calveMexHelper.calveMexError.Authorization_Needs_To_Validate);

            // Short-circuit evaluation means the connection is checked only when at least one
            // control file matches.
            if (jobs.Any() && calveMexHelper.CheckConnection())
            {
                _logger.LogInformation("Recover calveMex Jobs Started!");

                jobs.ForEach(ctl =>
                {
                    try
                    {
                        Process p = new()
                        {
                            StartInfo = new ProcessStartInfo()
                            {
                                FileName = Settings.ProcessPath,
                                Arguments = $"\"{ctl.Path}\" -p",
                                UseShellExecute = false,
                                CreateNoWindow = true
                            }
                        };
                        // A file whose process fails to start is logged, and the remaining files
                        // are still processed.
                        p.Start();
                    }
                    catch (Exception e)
                    {
                        _logger.LogError("failed to process file \"" + ctl.Path + "\": " + e.Message);
                    }
                });
            }

            return;
        }
    }
}
