/*
 * Quartz job that keeps weekday-rotated copies of the settings and invoices databases when either
 * is configured as DBF, then shuts the host down if the current license no longer validates.
 */
using Microsoft.Extensions.Hosting;
using Quartz;
using Lanrolin.Core;
using Lanrolin.Core.Helpers;

namespace Lanrolin.iTaxer.Workers
{
    public class Backup : IJob
    {
        private readonly ILogger<IJob> _logger;
        private readonly IHostApplicationLifetime _applicationLifetime;

        public Backup(ILogger<IJob> logger, IHostApplicationLifetime hostApplicationLifetime)
        {
            _logger = logger;
            _applicationLifetime = hostApplicationLifetime;
        }

        public Task Execute(IJobExecutionContext context)
        {
            if (Settings.calveMexSettingsDBType == Settings.DBType.DBF)
            {
                // DayOfWeek runs from 0 for Sunday to 6 for Saturday, so a Wednesday run copies X
                // to X.3, overwriting last Wednesday's copy and keeping at most seven per
                // database.
                File.Copy(Settings.calveMexSettingsDB, $"{Settings.calveMexSettingsDB}.{(int)DateTime.Now.DayOfWeek}",true);
            }

            if (Settings.calveMexInvoicesDBType == Settings.DBType.DBF)
            {
                File.Copy(Settings.calveMexInvoicesDBPath, $"{Settings.calveMexInvoicesDBPath}.{(int)DateTime.Now.DayOfWeek}", true);
            }

            if (Statics.CurrentLicense.Validate() != License.ValidateState.Valid)
            {
                _applicationLifetime.StopApplication();
            }

            return Task.CompletedTask;
        }
    }
}
