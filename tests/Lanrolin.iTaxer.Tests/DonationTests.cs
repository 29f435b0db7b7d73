/*
 * Posts donation receipts to the donation report API and checks the confirmation answers and the
 * usage count. Donation builds each request body with only the id and the charity number varying,
 * so a test can repeat a post with the same id. Errors are read from the JSON status field,
 * because JsonAsync already requires a successful HTTP status.
 */
using System.Net;
using System.Net.Http.Json;
using Lanrolin.Core.Helpers;
using static Lanrolin.iTaxer.Tests.ITaxerFixture;

namespace Lanrolin.iTaxer.Tests
{
    [Collection(ITaxerCollection.Name)]
    public class DonationTests(ITaxerFixture fixture)
    {
        /// <summary>
        /// Receipt_number is derived from the id: id "7" gives "R7". The other fields are fixed.
        /// </summary>
        private static object Donation(string id, string charity) => new
        {
            Charity_association_number = charity,
            Donation_ID = id,
            Receipt_number = "R" + id,
            Donor_identity = "123456782",
            Donor_name = "A Donor",
            Receipt_date = DateTime.Today,
            Receipt_issuance_date = DateTime.Today,
            Amount_in_NIS = 500.0,
            Document_Type = 405,
            Payment_Method = 1,
            Accounting_software_number = 123456
        };

        [Fact]
        public async Task DonationAllocationGetsAConfirmationNumberOnce()
        {
            string id = InvoiceTests.NewId();
            // Sums TransmittedDonationData over every usage statistics row, so the
            // before-and-after comparison holds whatever other rows exist.
            int Transmitted() => calveMexHelper.GetUsageStatistics().Sum(s => s.TransmittedDonationData);
            int before = Transmitted();
            // No application named: the charity's application is found by its number.
            var first = await (await fixture.SignedIn.PostAsJsonAsync("/Donation/report", Donation(id, CharityVat))).JsonAsync();
            Assert.Equal(200, first.Get("status").GetInt32());
            string confirmation = first.Get("confirmation_Number").GetString()!;
            Assert.Matches(@"^\d{9,30}$", confirmation);

            // Reposting the same Donation_ID must return the stored confirmation number and
            // "Already Sent", not a new number.
            var again = await (await fixture.SignedIn.PostAsJsonAsync("/Donation/report", Donation(id, CharityVat))).JsonAsync();
            Assert.Equal(confirmation, again.Get("confirmation_Number").GetString());
            Assert.Equal("Already Sent", again.Get("message").GetString());
            // The usage statistics count the donation once.
            Assert.Equal(before + 1, Transmitted());
        }

        [Fact]
        public async Task DonationErrors()
        {
            // The anonymous post is refused before the id matters, so a fixed id "1" is enough.
            Assert.Equal(HttpStatusCode.Unauthorized, (await fixture.Anonymous.PostAsJsonAsync("/Donation/report", Donation("1", CharityVat))).StatusCode);

            // No stored application has this charity number, so the API answers with status 1003
            // in the body.
            var noApp = await (await fixture.SignedIn.PostAsJsonAsync("/Donation/report", Donation(InvoiceTests.NewId(), "580000099"))).JsonAsync();
            Assert.Equal(1003, noApp.Get("status").GetInt32());
            Assert.Equal("Could not find application for Charity Association number '580000099'.", noApp.Get("message").GetString());

            // bob is no user of the charity's application.
            var bob = await (await fixture.SignedIn.PostAsJsonAsync($"/Donation/report?UserId=bob&ApplicationName={Uri.EscapeDataString(CharityApp)}", Donation(InvoiceTests.NewId(), CharityVat))).JsonAsync();
            // A refused report still returns a body, with a status other than 200 and a
            // confirmation number of "0".
            Assert.NotEqual(200, bob.Get("status").GetInt32());
            Assert.Equal("0", bob.Get("confirmation_Number").GetString());
        }
    }
}
