/*
 * Quartz job that logs a start message, reads the minimum sum from calveMexHelper.GetMinimumSum
 * and logs that number as a structured value, then returns without acting on it.
 */
using Quartz;
using Lanrolin.Core.Helpers;

namespace Lanrolin.iTaxer.Workers
{
    public class MinimumSumChecker : IJob
    {
        private readonly ILogger<IJob> _logger;

        public MinimumSumChecker(ILogger<IJob> logger)
        {
            _logger = logger;
        }

        public Task Execute(IJobExecutionContext context)
        {
            _logger.LogInformation("Minimum Sum Checker Started!");
            int s = calveMexHelper.GetMinimumSum();
            _logger.LogInformation("Minimum Sum: {sum}", s);
            return Task.CompletedTask;
        }
    }
}
