/*
 * Quartz job that scans every user holding a token, counts tokens whose refresh expiry is under
 * seven days away, and mails escalating warnings. NumWarnings selects the threshold: 0 means under
 * 7 days, 1 under 3 and 2 under 1. Once NumWarnings is incremented and saved, the same threshold
 * does not mail again, and at three warnings no further mail is sent. A failure for one user is
 * logged and the loop moves on to the next.
 */
using Extentions;
using Quartz;
using Lanrolin.Core;
using Lanrolin.Core.Helpers;

namespace Lanrolin.iTaxer.Workers
{
    public class CheckTokensExpiration : IJob
    {
        private readonly ILogger<IJob> _logger;

        public CheckTokensExpiration(ILogger<IJob> logger)
        {
            _logger = logger;
        }

        public Task Execute(IJobExecutionContext context)
        {
            _logger.LogInformation("Check Tokens Expiration Started!");
            int countTokens = 0;
            int countEmails = 0;

            calveMexHelper.GetUsers()
                .Where(u => u.Token is not null)
                .ForEach(u =>
                {
                    try
                    {
                        if (u.Token is not null)
                        {
                            // If the refresh expiry is null, days is null and every comparison
                            // below is false, so that user is neither counted nor warned.
                            double? days = (u.Token.RefreshExpiresOn - DateTime.Now)?.TotalDays;

                            // An already expired token gives negative days and is counted too.
                            countTokens += days < 7 ? 1 : 0;

                            if ((u.NumWarnings == 0 && days < 7) ||
                                (u.NumWarnings == 1 && days < 3) ||
                                (u.NumWarnings == 2 && days < 1))
                            {
                                calveMexHelper.calveMexApplication a = calveMexHelper.GetApplication(u.ApplicationName);
                                Mailer.SendMail(u.WarningEmail, $"calveMex Token will expire soon!", $"The token for user <b>{u.UserName} ({u.UserId})</b> for company <b>{a.CompanyName} ({a.CompanyVatNumber})</b> expires on {u.Token.RefreshExpiresOn:dd/MM/yyyy HH:mm}");
                                u.NumWarnings++;
                                calveMexHelper.UpsertUser(u);
                                ++countEmails;
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        _logger.LogError("Error during Check Tokens Expiration Job: {err}", e.Message);
                    }
                });

            _logger.LogInformation($"Check Tokens Expiration Finished: {countTokens} tokens are about to expire and {countEmails} emails were sent");
            return Task.CompletedTask;
        }
    }
}
