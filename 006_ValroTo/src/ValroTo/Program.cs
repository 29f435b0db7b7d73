/*
 * Signs a PDF in place through a remote signing API, driven entirely by positional command-line
 * arguments. Main tries one server order and, on failure, tries again with the primary and
 * secondary swapped. Sign reads the page size to scale coordinates, builds a SigFormat, then
 * checks service status, logs in, opens a session and retries signing a set number of times,
 * overwriting the input file with the result. The finally block closes the session and logs out on
 * every path. The exit code is 0 on success, 2000–2003 for a failed step, or an exception's
 * HResult.
 */
using System;
using System.IO;
using iTextSharp.text;
using iTextSharp.text.pdf;

using com.slg.prosigner.api;
using com.slg.prosigner.api.utils;

namespace ValroTo

{
    static class Program
    {
        const string API_ID = "YOUR_API_ID";
        const string API_CODE = "YOUR_API_CODE";

        static int Main(string[] args)
        {
            // Indices 16 and 17 hold the two server URLs, so at least 18 arguments are required.
            string szPrim = args[16];
            string szSec = args[17];
            int nRet;

            // The exit code from the second attempt replaces the first, so a success on the
            // swapped order returns 0.
            if (!Sign(szPrim, szSec, args, out nRet)) //first try prim then sec
            {
                Sign(szSec, szPrim, args, out nRet); //if first fails, try as sec then prim
            }

            return nRet;
        }

        static bool Sign(string szPrimURL, string szSecURL, string[] args, out int nRet)
        {
            nRet = 0;

            string szPDFFileName = args[0];

            PdfReader reader = new PdfReader(szPDFFileName);

			// Default height in points, replaced below by the height of the page that is read.
			double height = 842;

			string reason = args[1];
            string location = args[2];
            double dx = Convert.ToDouble(args[3]);
            double dy = Convert.ToDouble(args[4]);
            double width = Convert.ToDouble(args[5]);
            double imageheight = Convert.ToDouble(args[6]);
            // Only "1" enables the coordinate scaling below; any other value leaves the
            // coordinates unchanged.
            bool fImageOnly = (args[7] == "1") ? true : false;
            int sigPage = Convert.ToInt32(args[8]);
            string szSigPageEnum = "";
            switch(sigPage)
            {
            // 1 maps to first, 0 to last, -1 to all, and any other value falls back to first.
            case 1:
                szSigPageEnum = "first";
                break;
            case 0:
                szSigPageEnum = "last";
                break;
            case -1:
                szSigPageEnum = "all";
                break;
            default:
                szSigPageEnum = "first";
                break;
            }

			// The last page's height is used only for sigPage 0; every other value, including -1,
			// uses page 1.
			if (sigPage ==0)
			{
				int pgCnt = reader.NumberOfPages;
				Rectangle size = reader.GetPageSize(pgCnt);
				height = size.Height;
			}
			else
			{
				Rectangle size = reader.GetPageSize(1);
				height = size.Height;
			}


			// The reader is needed only for the page size and is closed before the file is read
			// again and overwritten.
			reader.Close();

            if (fImageOnly == true) {
				// Example: a 1684-point page gives a factor of about 2.0024, so dx 100 becomes
				// about 200.24.
				double factor = height / 841;
				dx *= factor;
				dy *= factor;
                width *= factor;
                imageheight *= factor;
            }

            string _reason = args[9];
            string _location = args[10];
            string _contact = args[11];
            string signImagePath = args[12];
            // Separate from fImageOnly: this flag is passed to SigFormat.ImageOnly, while
            // fImageOnly only controls scaling.
            bool _imageOnly = (args[13] == "1") ? true : false;
            // _xCordinate is used as the sleep in milliseconds between failed sign attempts, and
            // _yCordinate as the number of attempts.
            int _xCordinate = Convert.ToInt32(args[14]);
            int _yCordinate = Convert.ToInt32(args[15]);

            string sessionToken = null;

            // API data, read from args
            PSSignerAPI api = null;
            // With more than 18 arguments, args[20] is cast to SERVER_MODE; otherwise
            // ACTIVE_STANDBY is used.
            if (args.Length > 18) {
                int svrMode = Convert.ToInt32(args[20]);
                api = new PSSignerAPI(szPrimURL, szSecURL, 5000, (SERVER_MODE)(svrMode), true);
            } else {
                api = new PSSignerAPI(szPrimURL, szSecURL, 5000, SERVER_MODE.ACTIVE_STANDBY, true);
            }

            try {
                //--------Version & Status---------------
                APIStatusResult resStatus = api.Status();
                if (resStatus.IsSuccess() == true) {
                    Console.WriteLine("Service is UP , status: " + resStatus.status + ", Version: " + resStatus.version);
                    Log.Write2Log("ValroTo Service is UP , status: " + resStatus.status + ", Version: " + resStatus.version);
                } else {
                    Console.WriteLine(resStatus.innerErrorMessage);
                    Log.Write2Log("ValroTo Service failed for file " + szPDFFileName + " with error : " + resStatus.status + resStatus.innerErrorMessage);
                    // Returns before login, so sessionToken is still null when the finally block
                    // runs.
                    nRet = 2002;
                    return false;
                }


                //-----------API Login-------------------
                SigFormat sigFormat = new SigFormat();
                sigFormat.Contact = _contact;
                sigFormat.Reason = _reason;
                sigFormat.sigpage = szSigPageEnum;
                sigFormat.Location = _location;
                byte[] signImageB = File.ReadAllBytes(signImagePath);
                sigFormat.ImageBase64 = Convert.ToBase64String(signImageB);
                sigFormat.ImageOnly = _imageOnly;
                // The casts truncate toward zero, so the 200.24 from the example becomes 200.
                sigFormat.xCordinate = (int)dx;
                sigFormat.yCordinate = (int)dy;

                sigFormat.imageHeight = (int)imageheight;
                sigFormat.imageWidth = (int)width;

                byte[] szBytes = File.ReadAllBytes(szPDFFileName);

                string szID = API_ID;
                string szCode = API_CODE;

                // Empty strings in args[18] or args[19] keep the built-in credentials.
                if (args.Length > 18) {
                    if (args[18].Length > 0)
                        szID = args[18];
                    if (args[19].Length > 0)
                        szCode = args[19];
                }

                APILoginResult loginResult = api.Login(szID, szCode);
                if (!loginResult.IsSuccess()) {
                    Console.WriteLine("API Login Failure ");
                    Log.Write2Log("ValroTo API Login Failure");
                    nRet = 2000;
                    return false;
                }
                sessionToken = loginResult.token;

                //--------Signature-----------------
                if (!(api.OpenSession(sessionToken, reason, location, "0").IsSuccess())) {
                    Console.WriteLine("OpenSession Failure ");
                    Log.Write2Log("ValroTo OpenSession Failure");
                    nRet = 2003;
                    return false;
                }

                byte[] buffer = null;

                // The file is read once, and the same bytes are sent on every attempt.
                buffer = File.ReadAllBytes(szPDFFileName);


                bool fSuccess = false;

                // When _yCordinate is 0 or negative, no attempt is made and the method returns
                // 2001.
                for (int ii = 0; ii < _yCordinate; ii++) {
                    APISignResult signResult = null;

                    if (args.Length > 18) {
                        // args[21] is cast to OPERATION_MODE; the shorter argument form uses
                        // LOCAL_SIGN.
                        int svrMode = Convert.ToInt32(args[21]);
                        signResult = api.Sign(sessionToken, new FileInfo(szPDFFileName).Name, buffer, reason, "0", location, (OPERATION_MODE)svrMode, sigFormat);
                    } else {
                        signResult = api.Sign(sessionToken, new FileInfo(szPDFFileName).Name, buffer, reason, "0", location, OPERATION_MODE.LOCAL_SIGN, sigFormat);
                    }

                    if (signResult.IsSuccess()) {
                        // The signed bytes overwrite the input PDF in place.
                        File.WriteAllBytes(szPDFFileName, signResult.buffer);
                        Console.WriteLine("File signed and saved to: " + szPDFFileName);
                        Log.Write2Log("File signed and saved to: " + szPDFFileName);
                        fSuccess = true;
                        break;
                    } else {
                        System.Threading.Thread.Sleep(_xCordinate);
                    }
                }
                if (!fSuccess) {
                    Console.WriteLine("Unknown Error: Unable to sign file " + szPDFFileName);
                    Log.Write2Log("Unknown Error: Unable to sign file " + szPDFFileName);
                    nRet = 2001;
                    return false;
                }

                return true;
            } catch (APIException ex) {
                Console.WriteLine(Message(ex));
                Log.Write2Log("Unable to sing file " + szPDFFileName + " With Error: " + Message(ex));
                // If both server orders fail, Main returns the HResult from the second attempt.
                nRet = ex.HResult;
                return false;
            } catch (Exception ex) {
                Console.WriteLine("Unknown Error: " + ex.Message);
                Log.Write2Log("Unable to sign file " + szPDFFileName + " With Unknown Error: " + ex.Message);
                nRet = ex.HResult;
                return false;
            } finally {
                // Runs after every return or exception above, including failures before login,
                // when sessionToken may still be null.
                api.CloseSession(sessionToken, reason);
                if (api.Logout(sessionToken).IsSuccess() == false) {
                    Console.WriteLine("Logout Failure ");
                    Log.Write2Log("Logout Failure ");
                }
            }
        }

        private static string Message(APIException ex)
        {
            // Maps known API HResult codes to short messages and falls back to the exception's
            // full text.
            switch (ex.HResult) {
            case 608:
                return "Unable to connect to server";
            case 308:
                return "Wrong User ID";
            case 306:
            case 103:
            case 110:
                return "Wrong Password";
            case 20:
                return "General Error";
            default:
                return ex.ToString();
            }
        }

    }
}
