// Stands in for SyletorMobileDocumentsPuller.exe, the POD documents puller in the Dlls folder beside Settings.ini, as
// Collector.CollectSyletorMobile and the POD settings page's test button run it:
//   SyletorMobileDocumentsPuller.exe run|test "<POD url>" "<user>" "<password>" "<organization>" "<folder>"
// Both sign in as WJOPOD does (PODHelper.Authenticate at <POD url>/api/user/login, with the [POD] Usertype). "test"
// prints 200, or the error. "run" writes each of the organization's waiting documents (document/waiting) into the
// folder under its name and then marks it pulled (document/pulled), so the service does not hand it out again; an error
// goes to the Collector's log. Exit code 0 on success, 1 on error.
using System;
using System.IO;
using System.Net;
using System.Reflection;
using System.Runtime.CompilerServices;
using Lanrolin.Core;
using Lanrolin.Core.Helpers;
using Newtonsoft.Json.Linq;

namespace SyletorMobile
{
    internal static class Puller
    {
        private static int Main(string[] args)
        {
            // Lanrolin.Core and its libraries are in the folder above, where it also finds Settings.ini.
            string bin = Path.GetDirectoryName(AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar));
            AppDomain.CurrentDomain.AssemblyResolve += (s, e) =>
            {
                string file = Path.Combine(bin, new AssemblyName(e.Name).Name + ".dll");
                return File.Exists(file) ? Assembly.LoadFrom(file) : null;
            };
            return Run(args);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static int Run(string[] args)
        {
            if (args.Length != 6 || (args[0] != "run" && args[0] != "test"))
            {
                Console.WriteLine("Usage: SyletorMobileDocumentsPuller run|test URL USER PASSWORD ORGANIZATION FOLDER");
                return 1;
            }
            try
            {
                PODHelper.AuthResponse auth = PODHelper.Authenticate(args[1].TrimEnd('/') + "/api/user/login", args[2], args[3], Settings.PODUsertype, args[4]);
                if (string.IsNullOrEmpty(auth.token))
                    throw new Exception(auth.message);
                if (args[0] == "test")
                {
                    Console.WriteLine("200");
                    return 0;
                }
                Directory.CreateDirectory(args[5]);
                using (var web = new WebClient())
                {
                    web.Headers["Authorization"] = "Bearer " + auth.token;
                    web.Headers["Server-Mode"] = auth.mode;
                    foreach (JObject document in JArray.Parse(web.DownloadString(auth.url + "document/waiting")))
                    {
                        string id = (string)document["document_id"];
                        File.WriteAllBytes(Path.Combine(args[5], (string)document["document_name"]), web.DownloadData(auth.url + "document/file?document_id=" + id));
                        web.UploadString(auth.url + "document/pulled?document_id=" + id, "");
                    }
                }
                return 0;
            }
            catch (Exception ex)
            {
                if (args[0] == "run")
                    new LogFile(Settings.ServicesCollectorLog).LogMessage("Error in SyletorMobile: " + ex.Message, LogFile.MessageType.System);
                Console.WriteLine(ex.Message);
                return 1;
            }
        }
    }
}
