/*
 * Answers a donation report by choosing the application and user to act for, then passing the
 * report to GetAllocation. A missing application name falls back to a lookup by the charity
 * association number. A missing user falls back to the application's user with the latest token
 * expiry. Every outcome, including failed lookups and exceptions, is returned as a
 * DonationAllocationResponse whose Status field carries the result code.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

using Quartz.Util;

using Lanrolin.Core;
using Lanrolin.Core.Extensions;
using Lanrolin.Core.Helpers;
using Lanrolin.iTaxer.Workers;

using static Lanrolin.Core.Helpers.calveMexHelper;

namespace Lanrolin.iTaxer.Controllers
{
    public class DonationAllocationResponse
    {
        public int Status { get; set; } = 200;
        public string Message { get; set; } = string.Empty;
        public string Confirmation_Number { get; set; } = "0";

        /// <summary>
        /// Private, so only the factory methods below build responses without an approval. Those
        /// responses keep the default Confirmation_Number "0".
        /// </summary>
        DonationAllocationResponse() { }
        public DonationAllocationResponse(DonationApprovalResponse r)
        {
            Status = r.Status;
            Message = r.Message;
            Confirmation_Number = r.Confirmation_Number;
        }

        public static DonationAllocationResponse NoApplicationForVat(string VatNumber) => new()
        {
            Status = 1003,
            Message = $"Could not find application for Charity Association number '{VatNumber}'."
        };

        public static DonationAllocationResponse NoApplicationUsers(string ApplicationName) => new()
        {
            Status = 1002,
            Message = $"Could not find users for application '{ApplicationName}'."
        };

        public static DonationAllocationResponse UnknownError(string Message) => new()
        {
            Status = 9999,
            Message = $"Unknown error: {Message}"
        };
    }

    [Route("[controller]"), ApiController]
    public class DonationController
    {
        [HttpPost("report"), Authorize]
        public ActionResult<DonationAllocationResponse> GetConfirmationNumber(string UserId, string ApplicationName, [FromBody] calveMexDonationReport donation)
        {
            // A supplied name wins. Otherwise the VAT lookup result is used, and if that also
            // reduces to null the 1003 response is returned.
            ApplicationName = ApplicationName?.TrimEmptyToNull() ?? GetApplicationNameByVat(donation.Charity_association_number).TrimEmptyToNull();
            if (ApplicationName == null)
                return DonationAllocationResponse.NoApplicationForVat(donation.Charity_association_number);

            // Example: if user A's token expires tomorrow and user B's next month, both for this
            // application, B is chosen.
            UserId = UserId?.TrimEmptyToNull()
                ?? GetUsers().Where(u => u.ApplicationName == ApplicationName).OrderByDescending(u => u.TokenExpirationDate).Select(u => u.UserId).FirstOrDefault();
            if (UserId == null)
                return DonationAllocationResponse.NoApplicationUsers(ApplicationName);
            
            try
            {
                var response = GetAllocation(UserId, ApplicationName, donation, null);
                return new DonationAllocationResponse(response);
            }
            catch(LanrolinException e)
            {
                // Both handlers build the same 9999 response, so the exception message reaches the
                // caller in the response body.
                return DonationAllocationResponse.UnknownError(e.Message);
            }
            catch(Exception e)
            {
                return DonationAllocationResponse.UnknownError(e.Message);
            }
        }
    }
}
