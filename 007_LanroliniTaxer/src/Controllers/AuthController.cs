/*
 * Turns an authorization code into a stored token for one user-application pair, then restarts
 * that pair's jobs through JobRecover. Get is the browser callback and reads the pending pair from
 * the shared Settings, so that pair must be set before the browser returns. Set does the same for
 * authorized callers who name the pair themselves. The other authorized endpoints import or export
 * a token string, or list users joined with their application details.
 */
using System.Net;
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Options;
using Lanrolin.Core;
using Lanrolin.Core.Extensions;
using Lanrolin.Core.Helpers;
using Lanrolin.iTaxer.DTO;
using Lanrolin.iTaxer.Workers;

namespace Lanrolin.iTaxer.Controllers
{
    [ApiController]
    [Route("[controller]")]
    public class AuthController : ControllerBase
    {

        #region Default calveMex Mode
        [HttpGet]
        public ContentResult Get(string code)
        {
            try
            {
                // The pair comes from Settings, not from the request. If no user matches, the
                // throw lands in the catch below, so the browser sees an error page.
                var user = calveMexHelper.GetUser(Settings.iTaxerUserId, Settings.iTaxerApplicationName) ?? throw new Exception("No user-application found!");

                var application = calveMexHelper.GetApplication(Settings.iTaxerApplicationName);
                calveMexHelper.InitializeToken(user.UserId, user.ApplicationName, code);

                // These are cleared only after InitializeToken succeeds, so a failed exchange
                // leaves the pending pair in place for another attempt.
                Settings.iTaxerUserId = string.Empty;
                Settings.iTaxerApplicationName = string.Empty;

                JobRecover.RecoverJobsFor(user.UserId, user.ApplicationName);

                // Names are HTML-encoded before they are embedded. The script rewrites the address
                // to 'authcompleted' so the code no longer shows in the URL, then tries to close
                // the window.
                return new ContentResult()
                {
                    ContentType = "text/html;charset=UTF-8",
                    Content = $"<h1>Authentication Completed</h1>for user {WebUtility.HtmlEncode(user.UserName)} in company {WebUtility.HtmlEncode(application.CompanyName)}.</br></br>You may close this windows.<script type='text/javascript'>history.replaceState(null, window.location.href, 'authcompleted');window.close();</script>"
                };
            }
            catch(Exception e) 
            {
                // Every failure, including token exchange errors, is rendered as an HTML page with
                // the encoded message instead of escaping the action.
                return new ContentResult() 
                {
                    ContentType = "text/html;charset=UTF-8",
                    Content = "<h1>Error!</h1>" + WebUtility.HtmlEncode(e.Message)
                };
            }
        }
        #endregion

        #region AppSettings Mode
        [HttpPost, Authorize]
        public ActionResult Set(string userid, string applicationname, string code)
        {            
            // Unlike Get, an unknown pair throws Error.UnrecognizedUser out of the action instead
            // of being rendered as a page.
            var user = calveMexHelper.GetUser(userid, applicationname) ?? throw Error.UnrecognizedUser(userid, applicationname);
            var application = calveMexHelper.GetApplication(applicationname);

            calveMexHelper.InitializeToken(user.UserId, application.ApplicationName, code);
            JobRecover.RecoverJobsFor(user.UserId, user.ApplicationName);

            return Ok();
        }

        [HttpPost("token"), Authorize]
        public ActionResult Import(string userid, string applicationname, [FromBody] string token)
        {
            calveMexHelper.ImportToken(userid, applicationname, token);
            return Ok();
        }

        [HttpGet("token"), Authorize]
        public ActionResult Export(string userid, string applicationname)
        {
            var token = calveMexHelper.ExportToken(userid, applicationname);
            return Ok(token);
        }

        [HttpGet("users"), Authorize]
        public JsonResult GetApplicationUsers()
        {
            var users = calveMexHelper.GetUsers();
            var applications = calveMexHelper.GetApplications();

            // This is an inner join on ApplicationName, so users whose application is not listed
            // are left out. A user is repeated once for each application with that name.
            return new JsonResult(users.Join(applications, u => u.ApplicationName, a => a.ApplicationName, (u, a) => (u, a)).Select(j => new AppUser()
            {
                UserId = j.u.UserId,
                UserName = j.u.UserName,
                TokenExpiration = j.u.TokenExpirationDate,

                ApplicationName = j.a.ApplicationName,
                CompanyName = j.a.CompanyName,
                CompanyVatNumber = j.a.CompanyVatNumber,
                ApplicationPort = j.a.RedirectPort,
                AuthUrl = j.a.AuthUrl
            }));
        }
        #endregion
    }
}
