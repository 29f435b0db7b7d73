/*
 * Integration tests that send invoices through the iTaxer HTTP endpoints of the shared fixture and
 * check the answers the tax API gives back. InvoiceTests builds each invoice with Invoice and
 * gives it a random number from NewId. Most requests use the signed-in client, with a user id and
 * an application name in the query. The PCN test posts Base64 files without signing in and reads
 * back a rewritten file. Later steps in each test depend on results from earlier ones, such as the
 * confirmation number of the first allocation.
 */
using System.Net.Http.Json;
using System.Text;
using static Lanrolin.iTaxer.Tests.ITaxerFixture;

namespace Lanrolin.iTaxer.Tests
{
    /// <summary>
    /// Every class in this xUnit collection shares one ITaxerFixture, and xUnit does not run tests
    /// of the same collection in parallel.
    /// </summary>
    [Collection(ITaxerCollection.Name)]
    public class InvoiceTests(ITaxerFixture fixture)
    {
        /// <summary>
        /// The application name is URI-escaped because it is placed in a query string. Every
        /// request in this class goes out as user alice.
        /// </summary>
        private static readonly string AppQuery = "UserId=alice&ApplicationName=" + Uri.EscapeDataString(App);

        /// <summary>An invoice of the company to its customer, as an ERP posts it.</summary>
        public static object Invoice(string id, double payment, double vat, string issuer = CompanyVat, string customer = CustomerVat) => new
        {
            Invoice_ID = id,
            Invoice_Type = 305,
            Vat_Number = issuer,
            Customer_Vat_Number = customer,
            Customer_Name = "Customer Ltd",
            Invoice_Reference_Number = id,
            Invoice_Date = DateTime.Today,
            Invoice_Issuance_Date = DateTime.Today,
            Accounting_Software_Number = 123456,
            Amount_Before_Discount = payment,
            Discount = 0.0,
            Payment_Amount = payment,
            VAT_Amount = vat,
            Payment_Amount_Including_VAT = payment + vat,
            Action = 0
        };

        /// <summary>
        /// Random.Next excludes its upper bound, so ids run from 100000 to 999998 and always have
        /// six digits.
        /// </summary>
        public static string NewId() => Random.Shared.Next(100000, 999999).ToString();

        [Fact]
        public async Task AllocationDetailsValidationAndDecisionGoToTheTaxApi()
        {
            string id = NewId();
            // A payment of 20000 with 3600 VAT is the size that gets a 9–30 digit confirmation
            // number here. The small invoice in AllocationRules gets "0" instead.
            var allocation = await (await fixture.SignedIn.PostAsJsonAsync($"/Invoice/allocation?{AppQuery}", Invoice(id, 20000, 3600))).JsonAsync();
            Assert.Equal(200, allocation.Get("status").GetInt32());
            string confirmation = allocation.Get("confirmation_Number").GetString()!;
            Assert.Matches(@"^\d{9,30}$", confirmation);

            // The same invoice again: the stored number, without a second request.
            var again = await (await fixture.SignedIn.PostAsJsonAsync($"/Invoice/allocation?{AppQuery}", Invoice(id, 20000, 3600))).JsonAsync();
            Assert.Equal(confirmation, again.Get("confirmation_Number").GetString());
            Assert.Equal("Already Sent", again.Get("message").GetString());

            // Details are looked up by the confirmation number together with the customer's VAT
            // number.
            var details = await (await fixture.SignedIn.GetAsync($"/Invoice/details?{AppQuery}&ConfirmationNumber={confirmation}&CustomerVatNumber={CustomerVat}")).JsonAsync();
            Assert.Equal(id, details.Get("invoiceNumber").GetString());
            Assert.Equal(CompanyVat, details.Get("issuerVatNumber").GetString());
            Assert.Equal(20000, details.Get("paymentAmount").GetDouble());
            Assert.Equal(3600, details.Get("vatAmount").GetDouble());
            // The date is compared as an ISO yyyy-MM-dd string, with no time part.
            Assert.Equal(DateOnly.FromDateTime(DateTime.Today).ToString("yyyy-MM-dd"), details.Get("invoiceDate").GetString());

            // The base query names every key field. The assertions below append the amounts or
            // alter one field at a time.
            string validation = $"/Invoice/validation?{AppQuery}&ConfirmationNumber={confirmation}&CustomerVatNumber={CustomerVat}&IssuerVatNumber={CompanyVat}&InvoiceNumber={id}";
            // The amounts match the allocated invoice, so the answer is code 0. The next three
            // requests each change one thing: the payment amount gives 3013, a prefixed invoice
            // number gives 3011 and a prefixed confirmation number gives 2404.
            Assert.Equal(0, (await (await fixture.SignedIn.GetAsync(validation + "&PaymentAmount=20000&VatAmount=3600")).JsonAsync()).Get("code").GetInt32());
            Assert.Equal(3013, (await (await fixture.SignedIn.GetAsync(validation + "&PaymentAmount=25000")).JsonAsync()).Get("code").GetInt32());
            Assert.Equal(3011, (await (await fixture.SignedIn.GetAsync(validation.Replace("InvoiceNumber=" + id, "InvoiceNumber=1" + id))).JsonAsync()).Get("code").GetInt32());
            Assert.Equal(2404, (await (await fixture.SignedIn.GetAsync(validation.Replace(confirmation, "9" + confirmation))).JsonAsync()).Get("code").GetInt32());

            // A decision refers to the invoice by its id, the issuer's VAT number and the software
            // number, not by its confirmation number.
            var decision = await (await fixture.SignedIn.PostAsJsonAsync($"/Invoice/decision?{AppQuery}",
                new { Choice = 2, Invoice_ID = id, Vat_Number = CompanyVat, Accounting_Software_Number = 123456 })).JsonAsync();
            Assert.Equal(200, decision.Get("status").GetInt32());
            Assert.Equal("Decision accepted", decision.Get("message").GetString());
        }

        [Fact]
        public async Task AllocationRules()
        {
            // Under the minimum sum no confirmation number is needed.
            var small = await (await fixture.SignedIn.PostAsJsonAsync($"/Invoice/allocation?{AppQuery}", Invoice(NewId(), 100, 18))).JsonAsync();
            // The confirmation number comes back as the string "0", not as a number or null.
            Assert.Equal("0", small.Get("confirmation_Number").GetString());

            // Without an application name the company's application is found by VAT number; a VAT
            // number no application has is answered with 1003.
            var byVat = await (await fixture.SignedIn.PostAsJsonAsync("/Invoice/allocation", Invoice(NewId(), 20000, 3600))).JsonAsync();
            Assert.Matches(@"^\d{9,30}$", byVat.Get("confirmation_Number").GetString());
            // Both the issuer and customer VAT numbers are replaced, so no application can match
            // either of them.
            var noApp = await (await fixture.SignedIn.PostAsJsonAsync("/Invoice/allocation", Invoice(NewId(), 20000, 3600, "999999998", "999999997"))).JsonAsync();
            Assert.Equal(1003, noApp.Get("status").GetInt32());

            // An unknown user gets the helper's answer, not a number.
            var unknown = await (await fixture.SignedIn.PostAsJsonAsync($"/Invoice/allocation?UserId=nobody&ApplicationName={Uri.EscapeDataString(App)}", Invoice(NewId(), 20000, 3600))).JsonAsync();
            Assert.NotEqual(200, unknown.Get("status").GetInt32());
            Assert.Contains("nobody", unknown.Get("message").GetString());
            Assert.Equal("0", unknown.Get("confirmation_Number").GetString());
        }

        [Fact]
        public async Task Pcn874CompletionFillsConfirmationNumbersAndListsIncompleteRows()
        {
            // There are four rows to cover. One number is allocated first, one is supplied by the
            // CSV, one has no source, and one is below the minimum sum.
            string stored = NewId(), fromCsv = NewId(), missing = NewId(), small = NewId();
            var allocation = await (await fixture.SignedIn.PostAsJsonAsync($"/Invoice/allocation?{AppQuery}", Invoice(stored, 20000, 3600))).JsonAsync();
            string confirmation = allocation.Get("confirmation_Number").GetString()!;

            // With a nine-digit VAT number the row prefix is 1+9+8+4+9+9+1+10 = 51 characters.
            // Offset 51 is therefore the trailing nine-zero field that the assertions read.
            string Row(string reference, int vat, int beforeVat)
                => $"S{CustomerVat}{DateTime.Today:yyyyMMdd}0000{reference.PadLeft(9, '0')}{vat:D9}+{beforeVat:D10}000000000";
            string pcn = string.Join("\n",
                $"O{CompanyVat}{DateTime.Today:yyyyMM}",
                Row(stored, 3600, 20000),
                Row(fromCsv, 3600, 20000),
                Row(missing, 3600, 20000),
                Row(small, 18, 100),
                $"X{CompanyVat}") + "\n";
            // The CSV supplies a 12-digit number for the fromCsv invoice only.
            string csv = $"VatNumber,InvNumber,ConfirmationNumber\n{CompanyVat},{fromCsv},987654321012\n";

            // The anonymous client is used, so this endpoint is exercised with no sign-in.
            var response = await (await fixture.Anonymous.PostAsJsonAsync("/Invoice/pcn", new
            {
                PcnFile = Convert.ToBase64String(Encoding.ASCII.GetBytes(pcn)),
                CsvFile = Convert.ToBase64String(Encoding.ASCII.GetBytes(csv))
            })).JsonAsync();

            string[] lines = Encoding.ASCII.GetString(Convert.FromBase64String(response.Get("pcnFile").GetString()!)).Split('\n', StringSplitOptions.RemoveEmptyEntries);
            // Six lines: the header, four rows and the trailer. No row is added or removed.
            Assert.Equal(6, lines.Length);
            // Only the last nine digits of a longer confirmation number fit the field. For
            // example, 987654321012 becomes 654321012 on the next line.
            Assert.Equal(confirmation.Substring(confirmation.Length - 9), lines[1].Substring(51, 9));
            Assert.Equal("654321012", lines[2].Substring(51, 9));
            Assert.Equal("000000000", lines[3].Substring(51, 9));
            Assert.Equal("000000000", lines[4].Substring(51, 9));
            // The row with no known number comes back unchanged, character for character.
            Assert.Equal(Row(missing, 3600, 20000), lines[3]);
            Assert.Equal(new[] { 3 }, response.Get("incomplete").EnumerateArray().Select(e => e.GetInt32()));
        }
    }
}
