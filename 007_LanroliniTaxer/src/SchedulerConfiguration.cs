/*
 * Gathers Quartz jobs into a static dictionary through AddJob, each with one trigger that starts
 * at once and repeats forever. Registers Quartz and its hosted service with dependency injection,
 * and later hands that dictionary to the scheduler. Every AddJob call must come before
 * UseSchedulerConfiguration, because the dictionary is copied to an immutable snapshot when
 * scheduled and later additions are not seen by that call.
 */
using Quartz;
using System.Collections.Immutable;
using Lanrolin.iTaxer.Workers;

namespace Lanrolin.iTaxer
{
    public static class SchedulerConfiguration
    {
        private static readonly IDictionary<IJobDetail, IReadOnlyCollection<ITrigger>> jobs =
         new Dictionary<IJobDetail, IReadOnlyCollection<ITrigger>>();

        public static IServiceCollection AddSchedulerConfiguration(this IServiceCollection services)
        {
            services.AddQuartz(q => { });
            services.AddQuartzHostedService(q => q.WaitForJobsToComplete = true);
            return services;
        }

        public static async Task<IApplicationBuilder> UseSchedulerConfiguration(this WebApplication app)
        {
            IScheduler sc = await app.Services.GetRequiredService<ISchedulerFactory>().GetScheduler();
            // With replace set to false, Quartz rejects a job or trigger whose key already exists
            // in the scheduler rather than overwriting it.
            await sc.ScheduleJobs(jobs.ToImmutableDictionary(), replace: false);
            return app;
        }

        private class TestJob : IJob
        {
            private readonly ILogger<IJob> logger;

            public TestJob(ILogger<IJob> logger)
            {
                this.logger = logger;
            }

            public Task Execute(IJobExecutionContext context)
            {
                logger.LogInformation("Test Job Started!");
                return Task.CompletedTask;
            }
        }

        public static void AddJob<T>(string name, string group, TimeSpan interval) where T : IJob
        {
            // Keys come from name plus group: AddJob<Backup>("Backup", "g", interval) yields job
            // BackupJob and trigger BackupTrigger in group g.
            var job = JobBuilder.Create<T>()
                .WithIdentity(name + "Job", group)
                .Build();

            var trigger = TriggerBuilder.Create()
                .WithIdentity(name + "Trigger", group)
                .StartNow()
                .WithSimpleSchedule(x =>
                {
                    x
                    .WithInterval(interval)
                    .RepeatForever();
                })
                .Build();

            List<ITrigger> triggers = new() { trigger };
            jobs.Add(job, triggers.ToImmutableList());
        }
    }
}
