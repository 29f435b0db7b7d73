// Stands in for the ARX (DocuSign) CoSign SAPI COM library sapicryptcom.dll, class SAPILib.SAPICrypt: the client of a
// signing appliance (HSM) that keeps the users' signing keys. Lanrolin reaches it only through SAPIHelper (which
// loads it from HKLM\SOFTWARE\ARL\SAPI\install_path) and DigitalSignature, so it has just the members that
// DigitalSignature calls: Logon, Logoff and SignPdf. The "appliance" is this class: it makes an RSA key and a
// self-signed certificate for each certificate name at first use (kept for the process), and the users of the
// user/password login are the lines "user:password" or "DOMAIN\user:password" of users.txt beside the library.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Operators;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509;

namespace SAPILib
{
    public class SAPICrypt
    {
        private static readonly Dictionary<string, Tuple<AsymmetricKeyParameter, X509Certificate>> keys = new Dictionary<string, Tuple<AsymmetricKeyParameter, X509Certificate>>();

        private string user;

        /// <summary>
        /// An empty user logs on as the user running the process; otherwise user (with domain) and password must be
        /// a line of users.txt.
        /// </summary>
        public void Logon(string user, string domain, string password)
        {
            if (string.IsNullOrEmpty(user))
            {
                this.user = Environment.UserName;
                return;
            }
            string name = string.IsNullOrEmpty(domain) ? user : domain + "\\" + user;
            string users = Path.Combine(Path.GetDirectoryName(typeof(SAPICrypt).Assembly.Location), "users.txt");
            if (!File.Exists(users) || !File.ReadAllLines(users).Contains(name + ":" + password))
                throw new UnauthorizedAccessException("Logon failed for " + name + ": wrong user name or password.");
            this.user = name;
        }

        public void Logoff()
        {
            user = null;
        }

        /// <summary>
        /// Signs source into target with the key of certificate (the user's name when empty). page counts from 1,
        /// a negative page from the end (-1 the last). A visible signature takes the rectangle x, y, width, height (PDF
        /// points from the lower-left corner) with the image (if any) and the text lines signer, reason and time
        /// (timeFormat 0 none, 1 GMT, 2 local time), each with its label when showLabels.
        /// </summary>
        public void SignPdf(string source, string target, string certificate, int page, int x, int y, int width, int height, bool invisible,
            string image, string reason, bool showSigner, bool showLabels, int timeFormat)
        {
            if (user == null)
                throw new InvalidOperationException("Not logged on.");
            string signer = string.IsNullOrEmpty(certificate) ? user : certificate;
            Tuple<AsymmetricKeyParameter, X509Certificate> key = Key(signer);
            var reader = new PdfReader(File.ReadAllBytes(source));
            int pages = reader.NumberOfPages;
            int number = page < 0 ? pages + 1 + page : page;
            if (number < 1 || number > pages)
                throw new ArgumentOutOfRangeException(nameof(page), "Page " + page + " is not in the document (" + pages + " pages).");
            var output = new MemoryStream();
            PdfStamper stamper = PdfStamper.CreateSignature(reader, output, '\0', null, true);
            PdfSignatureAppearance appearance = stamper.SignatureAppearance;
            appearance.SetCrypto(key.Item1, new[] { key.Item2 }, null, PdfSignatureAppearance.WincerSigned);
            appearance.Reason = reason;
            DateTime now = timeFormat == 1 ? DateTime.UtcNow : DateTime.Now;
            if (!invisible)
            {
                var lines = new List<string>();
                if (showSigner)
                    lines.Add((showLabels ? "Signed by: " : "") + signer);
                if (!string.IsNullOrEmpty(reason))
                    lines.Add((showLabels ? "Reason: " : "") + reason);
                if (timeFormat == 1 || timeFormat == 2)
                    lines.Add((showLabels ? "Date: " : "") + now.ToString("yyyy-MM-dd HH:mm:ss") + (timeFormat == 1 ? " GMT" : ""));
                appearance.Layer2Text = string.Join("\n", lines);
                if (!string.IsNullOrEmpty(image) && File.Exists(image))
                {
                    appearance.SignatureGraphic = Image.GetInstance(File.ReadAllBytes(image));
                    appearance.Render = PdfSignatureAppearance.SignatureRender.GraphicAndDescription;
                }
                appearance.SetVisibleSignature(new Rectangle(x, y, x + width, y + height), number, null);
            }
            stamper.Close();
            reader.Close();
            File.WriteAllBytes(target, output.ToArray());
        }

        private static Tuple<AsymmetricKeyParameter, X509Certificate> Key(string name)
        {
            lock (keys)
            {
                if (!keys.TryGetValue(name, out Tuple<AsymmetricKeyParameter, X509Certificate> key))
                {
                    var generator = new RsaKeyPairGenerator();
                    generator.Init(new KeyGenerationParameters(new SecureRandom(), 2048));
                    AsymmetricCipherKeyPair pair = generator.GenerateKeyPair();
                    var subject = new X509Name("CN=" + name.Replace(",", " ").Replace("=", " "));
                    var certificate = new X509V3CertificateGenerator();
                    certificate.SetSerialNumber(BigInteger.ValueOf(DateTime.UtcNow.Ticks));
                    certificate.SetIssuerDN(subject);
                    certificate.SetSubjectDN(subject);
                    certificate.SetNotBefore(DateTime.UtcNow.AddDays(-1));
                    certificate.SetNotAfter(DateTime.UtcNow.AddYears(1));
                    certificate.SetPublicKey(pair.Public);
                    key = Tuple.Create(pair.Private, certificate.Generate(new Asn1SignatureFactory("SHA256WithRSA", pair.Private)));
                    keys[name] = key;
                }
                return key;
            }
        }
    }
}
