/*
 * Quartz job that refreshes the token of every user holding one and then applies the same
 * escalating expiry warnings as CheckTokensExpiration, without its counters or closing log line. A
 * user whose refresh throws is logged and skipped, so no warning is sent for that user on that
 * run.
 */
using Extentions;
using Quartz;
using Lanrolin.Core;
using Lanrolin.Core.Helpers;

namespace Lanrolin.iTaxer.Workers
{
    public class RefreshTokens : IJob
    {
        private readonly ILogger<IJob> _logger;

        public RefreshTokens(ILogger<IJob> logger)
        {
            _logger = logger;
        }

        public Task Execute(IJobExecutionContext context)
        {
            _logger.LogInformation("Refresh Tokens Started!");

            calveMexHelper.GetUsers()
                .Where(u => u.Token is not null)
                .ForEach(u =>
            {
                try
                {
                    calveMexHelper.RefreshToken(u);

                    if (u.Token is not null)
                    {
                        double? days = (u.Token.RefreshExpiresOn - DateTime.Now)?.TotalDays;

                        // Example: NumWarnings is 1 and the expiry is 2.5 days away, so the second
                        // warning goes out and NumWarnings becomes 2; later runs stay quiet until
                        // the expiry is under 1 day.
                        if ((u.NumWarnings == 0 && days < 7) ||
                            (u.NumWarnings == 1 && days < 3) ||
                            (u.NumWarnings == 2 && days < 1))
                        {
                            calveMexHelper.calveMexApplication a = calveMexHelper.GetApplication(u.ApplicationName);
                            Mailer.SendMail(u.WarningEmail, $"calveMex Token will expire soon!", $"The token for user <b>{u.UserName} ({u.UserId})</b> for company <b>{a.CompanyName} ({a.CompanyVatNumber})</b> expires on {u.Token.RefreshExpiresOn:dd/MM/yyyy HH:mm}");
                            u.NumWarnings++;
                            calveMexHelper.UpsertUser(u);
                        }
                    }
                }
                catch (Exception e)
                {
                    _logger.LogError("Error during Refresh Tokens Job: {err}", e.Message);
                }
            });

            return Task.CompletedTask;
        }
    }
}
