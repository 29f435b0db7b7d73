using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using ixviRo;
using ixviRo.DTOs;
using Xunit;

namespace Lanrolin.Tests.IxviRo
{
    /// <summary>
    /// How ixviRo reads the tax authority's replies (004_ixviRo/src/ResponseReader.cs): a valid body is
    /// returned, every error body shape the client knows becomes its exception.
    /// </summary>
    public class ResponseReaderTests
    {
        private static HttpResponseMessage Reply( HttpStatusCode status, string body )
        {
            return new HttpResponseMessage( status )
            {
                Content = new StringContent( body, Encoding.UTF8, "application/json" )
            };
        }

        [Fact]
        public async Task ValidSuccessBodyIsReturned()
        {
            var reply = Reply( HttpStatusCode.OK, "{\"Status\":200,\"Confirmation_Number\":\"202400000123\",\"Message\":\"Approved\"}" );

            var result = await ResponseReader.GetResultAsync<InvoiceApprovalResponse>( reply );

            Assert.Equal( 200, result.Status );
            Assert.Equal( "202400000123", result.Confirmation_Number );
            Assert.Equal( "Approved", result.Message );
        }

        /// <summary>
        /// A 2xx reply whose own type is also an error shape (a rejection: confirmation number "0")
        /// is judged by its message: known messages ignoring case, anything else is a bad request.
        /// </summary>
        [Theory]
        [InlineData( "Not Acceptable", typeof( calveMexNotAcceptable ), "NotAcceptable" )]
        [InlineData( "Cannot retrieve information", typeof( calveMexInvoiceNotFound ), "Cannot retrieve information" )]
        [InlineData( "Invoice amount below minimum", typeof( calveMexBadRequest ), "Invoice amount below minimum" )]
        public async Task SuccessStatusWithRejectionIsJudgedByItsMessage( string message, Type expected, string expectedMessage )
        {
            var reply = Reply( HttpStatusCode.OK, "{\"Status\":200,\"Confirmation_Number\":\"0\",\"Message\":\"" + message + "\"}" );

            var ex = await Record.ExceptionAsync( () => ResponseReader.GetResultAsync<InvoiceApprovalResponse>( reply ) );

            Assert.IsType( expected, ex );
            Assert.Equal( expectedMessage, ex.Message );
        }

        /// <summary>
        /// Error statuses: each error body shape ixviRo knows, and the exception it becomes.
        /// </summary>
        [Theory]
        // ErrorResponse: plain message
        [InlineData( HttpStatusCode.NotAcceptable, "{\"Status\":406,\"Message\":\"Not Acceptable\",\"Error_Id\":\"e-1\"}", typeof( calveMexNotAcceptable ), "NotAcceptable" )]
        [InlineData( HttpStatusCode.NotFound, "{\"Status\":404,\"Message\":\"Cannot retrieve information\"}", typeof( calveMexInvoiceNotFound ), "Cannot retrieve information" )]
        [InlineData( HttpStatusCode.BadRequest, "{\"Status\":400,\"Message\":\"customer_vat_number is invalid\"}", typeof( calveMexBadRequest ), "customer_vat_number is invalid" )]
        // InvoiceErrorResponse: {"Message":{"errors":[{code,message,...}]}}
        [InlineData( HttpStatusCode.BadRequest, "{\"Status\":400,\"Message\":{\"errors\":[{\"code\":11,\"message\":\"invoice_date is not a valid date\",\"param\":\"invoice_date\",\"location\":\"body\"}]}}", typeof( calveMexBadRequest ), "invoice_date is not a valid date" )]
        // MultipleErrorsResponse: {"Message":{"errors":[{msg,...}]}}
        [InlineData( (HttpStatusCode)422, "{\"Status\":422,\"Message\":{\"errors\":[{\"location\":\"body\",\"msg\":\"vat_number is required\",\"param\":\"vat_number\",\"value\":\"\"}]},\"Error_Id\":\"e-2\"}", typeof( calveMexBadRequest ), "vat_number is required" )]
        // InvoiceDetailsErrorResponse: {"Message":[{code,message,...}]}
        [InlineData( HttpStatusCode.NotFound, "{\"Status\":404,\"Message\":[{\"code\":404,\"message\":\"Cannot retrieve information\",\"param\":\"confirmation_number\",\"location\":\"body\"}]}", typeof( calveMexInvoiceNotFound ), "Cannot retrieve information" )]
        // HttpErrorResponse: gateway shape
        [InlineData( HttpStatusCode.InternalServerError, "{\"httpCode\":\"500\",\"httpMessage\":\"URL Open error\",\"moreInformation\":\"Could not connect to endpoint\"}", typeof( calveMexBadRequest ), "500 (URL Open error): Could not connect to endpoint" )]
        public async Task ErrorBodyShapeBecomesItsException( HttpStatusCode status, string body, Type expected, string expectedMessage )
        {
            var reply = Reply( status, body );

            var ex = await Record.ExceptionAsync( () => ResponseReader.GetResultAsync<InvoiceDetailsResponse>( reply ) );

            Assert.IsType( expected, ex );
            Assert.Equal( expectedMessage, ex.Message );
        }

        /// <summary>
        /// A 2xx body that is not a valid T (and T is no error shape) is searched for an error shape too.
        /// </summary>
        [Fact]
        public async Task SuccessStatusWithInvalidBodyFallsThroughToErrorShapes()
        {
            var reply = Reply( HttpStatusCode.OK, "{\"Status\":400,\"Message\":\"no emergency numbers left for this VAT\"}" );

            var ex = await Assert.ThrowsAsync<calveMexBadRequest>( () => ResponseReader.GetResultAsync<EmergencyNumbersResponse>( reply ) );

            Assert.Equal( "no emergency numbers left for this VAT", ex.Message );
        }

        /// <summary>
        /// A body that fits no shape with a message is an unexpected response carrying the raw body.
        /// </summary>
        [Theory]
        [InlineData( HttpStatusCode.ServiceUnavailable, "<html><body>Service Unavailable</body></html>" )]
        [InlineData( HttpStatusCode.BadRequest, "{\"Status\":400}" )]
        [InlineData( HttpStatusCode.OK, "" )]
        public async Task UnknownBodyIsUnexpectedResponse( HttpStatusCode status, string body )
        {
            var reply = Reply( status, body );

            var ex = await Assert.ThrowsAsync<calveMexUnexpectedResponse>( () => ResponseReader.GetResultAsync<InvoiceDetailsResponse>( reply ) );

            Assert.Equal( "Server response was not in the expected format: `" + body + "`", ex.Message );
        }

        /// <summary>
        /// The raw body is saved when a path is given; a path that cannot be written does not hide the reply.
        /// </summary>
        [Theory]
        [InlineData( true )]
        [InlineData( false )]
        public async Task RawBodyIsSavedBestEffort( bool writable )
        {
            string body = "{\"Status\":200,\"Confirmation_Number\":\"777000111\",\"Message\":\"ok\"}";
            string dir = Path.Combine( Path.GetTempPath(), "ixviRo-reader-" + Guid.NewGuid().ToString( "N" ) );
            if ( writable )
            {
                Directory.CreateDirectory( dir );
            }
            string path = Path.Combine( dir, "response.json" );
            try
            {
                var result = await ResponseReader.GetResultAsync<InvoiceApprovalResponse>( Reply( HttpStatusCode.OK, body ), path );

                Assert.Equal( "777000111", result.Confirmation_Number );
                Assert.Equal( writable, File.Exists( path ) );
                if ( writable )
                {
                    Assert.Equal( body, File.ReadAllText( path ) );
                }
            }
            finally
            {
                if ( Directory.Exists( dir ) )
                {
                    Directory.Delete( dir, true );
                }
            }
        }
    }
}
