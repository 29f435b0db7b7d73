/*
 * Quartz job that passes calveMexHelper.TrimUsedEmergencyNumber a cutoff of the current local time
 * minus Settings.iTaxerKeepEmergencyDays days; a setting of 30 puts the cutoff exactly 30 days
 * before the run.
 */
using Quartz;
using Lanrolin.Core;
using Lanrolin.Core.Helpers;

namespace Lanrolin.iTaxer.Workers
{
    public class TrimEmergencyInvoices : IJob
    {
        private readonly ILogger<IJob> _logger;

        public TrimEmergencyInvoices(ILogger<IJob> logger)
        {
            _logger = logger;
        }

        public Task Execute(IJobExecutionContext context)
        {
            _logger.LogInformation("Trim Emergency Invoices Started!");
            calveMexHelper.TrimUsedEmergencyNumber(DateTime.Now.AddDays(-1 * Settings.iTaxerKeepEmergencyDays));
            return Task.CompletedTask;
        }
    }
}
