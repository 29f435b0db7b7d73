// Part of the signing server stand-in (see Program.cs): signs PDFs with iTextSharp (PdfStamper.CreateSignature) and
// a self-signed RSA certificate made with BouncyCastle when the server starts.
using iTextSharp.text;
using iTextSharp.text.pdf;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Operators;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509;

namespace SignServer
{
    class PdfSigner
    {
        private readonly AsymmetricKeyParameter key;
        private readonly X509Certificate[] chain;

        /// <summary>
        /// A new key pair and self-signed certificate are made on every start, so signatures chain
        /// to no trusted root and will not verify against a certificate from an earlier run. A real
        /// signing service signs with a key it is configured with.
        /// </summary>
        public PdfSigner()
        {
            var keys = new RsaKeyPairGenerator();
            keys.Init(new KeyGenerationParameters(new SecureRandom(), 2048));
            AsymmetricCipherKeyPair pair = keys.GenerateKeyPair();
            var name = new X509Name("CN=SignServer stand-in");
            var certificate = new X509V3CertificateGenerator();
            certificate.SetSerialNumber(BigInteger.ValueOf(DateTime.UtcNow.Ticks));
            certificate.SetIssuerDN(name);
            certificate.SetSubjectDN(name);
            certificate.SetNotBefore(DateTime.UtcNow.AddDays(-1));
            certificate.SetNotAfter(DateTime.UtcNow.AddYears(1));
            certificate.SetPublicKey(pair.Public);
            key = pair.Private;
            chain = new[] { certificate.Generate(new Asn1SignatureFactory("SHA256WithRSA", pair.Private)) };
        }

        /// <summary>
        /// Signs on the page sigpage names ("first", "last"; "all" adds one signature per page), in the rectangle
        /// x, y, width, height (PDF points from the lower-left corner). The format's reason and location win over
        /// the session's.
        /// </summary>
        public byte[] Sign(byte[] pdf, SigFormat format, string reason, string location)
        {
            var reader = new PdfReader(pdf);
            int pages = reader.NumberOfPages;
            reader.Close();
            IEnumerable<int> targets = format.Sigpage switch
            {
                "last" => [pages],
                "all" => Enumerable.Range(1, pages),
                _ => [1],
            };
            foreach (int page in targets)
            {
                pdf = SignPage(pdf, page, format, First(format.Reason, reason), First(format.Location, location));
            }
            return pdf;
        }

        private byte[] SignPage(byte[] pdf, int page, SigFormat format, string reason, string location)
        {
            var reader = new PdfReader(pdf);
            var output = new MemoryStream();
            PdfStamper stamper = PdfStamper.CreateSignature(reader, output, '\0', null, true);
            PdfSignatureAppearance appearance = stamper.SignatureAppearance;
            appearance.SetCrypto(key, chain, null, PdfSignatureAppearance.WincerSigned);
            appearance.Acro6Layers = true;
            appearance.Reason = reason;
            appearance.Location = location;
            appearance.Contact = format.Contact;
            if (!string.IsNullOrEmpty(format.ImageBase64))
            {
                Image image = Image.GetInstance(Convert.FromBase64String(format.ImageBase64));
                if (format.ImageOnly)
                {
                    appearance.Image = image;
                    appearance.Layer2Text = "";
                }
                else
                {
                    appearance.SignatureGraphic = image;
                    appearance.Render = PdfSignatureAppearance.SignatureRender.GraphicAndDescription;
                }
            }
            var rect = new Rectangle(format.XCordinate, format.YCordinate, format.XCordinate + format.ImageWidth, format.YCordinate + format.ImageHeight);
            appearance.SetVisibleSignature(rect, page, null);
            stamper.Close();
            reader.Close();
            return output.ToArray();
        }

        private static string First(string value, string fallback)
        {
            return string.IsNullOrEmpty(value) ? fallback : value;
        }
    }
}
