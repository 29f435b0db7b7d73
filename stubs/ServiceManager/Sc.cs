// Stands in for Windows' sc.exe (the service manager's command line) as ServiceHelper runs it:
//   sc.exe create "<name>" binPath= "<file>" DisplayName= "<display>" start= auto
//   sc.exe config "<name>" start= auto|demand|disabled
//   sc.exe delete "<name>"
// Keeps each service where Windows keeps it, under HKLM\SYSTEM\CurrentControlSet\Services\<name> in Mono's registry
// (/etc/mono/registry): ImagePath, DisplayName and Start (2 auto, 3 demand, 4 disabled), which the ServiceController
// stand-in and ServiceHelper.GetServiceStartMode read. Exit codes are sc.exe's (of which Linux keeps the low byte):
// 0 done, 1073 the service exists already, 1060 no such service, 87 a bad command line.
using System;
using System.Collections.Generic;
using Microsoft.Win32;

namespace ServiceManager
{
    internal static class Sc
    {
        private static int Main(string[] args)
        {
            var options = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            for (int i = 2; i + 1 < args.Length; i += 2)
            {
                options[args[i].TrimEnd('=')] = args[i + 1];
            }
            if (args.Length < 2 || (options.ContainsKey("start") && StartType(options["start"]) < 0))
            {
                return Fail(87, "USAGE: sc.exe create|config|delete <name> [binPath= <file>] [DisplayName= <name>] [start= auto|demand|disabled]");
            }
            string path = @"SYSTEM\CurrentControlSet\Services\" + args[1];
            using (RegistryKey service = Registry.LocalMachine.OpenSubKey(path, true))
            {
                switch (args[0].ToLowerInvariant())
                {
                    case "create":
                        if (service != null)
                        {
                            return Fail(1073, "[SC] CreateService FAILED 1073:\n\nThe specified service already exists.");
                        }
                        if (!options.ContainsKey("binPath"))
                        {
                            return Fail(87, "[SC] CreateService FAILED 87:\n\nbinPath= is missing.");
                        }
                        using (RegistryKey key = Registry.LocalMachine.CreateSubKey(path))
                        {
                            key.SetValue("ImagePath", options["binPath"]);
                            key.SetValue("DisplayName", options.ContainsKey("DisplayName") ? options["DisplayName"] : args[1]);
                            key.SetValue("Start", StartType(options.ContainsKey("start") ? options["start"] : "demand"), RegistryValueKind.DWord);
                        }
                        Console.WriteLine("[SC] CreateService SUCCESS");
                        return 0;
                    case "config":
                        if (service == null)
                        {
                            return Fail(1060, "[SC] OpenService FAILED 1060:\n\nThe specified service does not exist as an installed service.");
                        }
                        if (options.ContainsKey("start"))
                        {
                            service.SetValue("Start", StartType(options["start"]), RegistryValueKind.DWord);
                        }
                        Console.WriteLine("[SC] ChangeServiceConfig SUCCESS");
                        return 0;
                    case "delete":
                        if (service == null)
                        {
                            return Fail(1060, "[SC] OpenService FAILED 1060:\n\nThe specified service does not exist as an installed service.");
                        }
                        Registry.LocalMachine.DeleteSubKeyTree(path);
                        Console.WriteLine("[SC] DeleteService SUCCESS");
                        return 0;
                    default:
                        return Fail(87, "[SC] Unknown command: " + args[0]);
                }
            }
        }

        private static int StartType(string start)
        {
            int index = Array.IndexOf(new[] { "auto", "demand", "disabled" }, start.ToLowerInvariant());
            return index < 0 ? -1 : index + 2;
        }

        private static int Fail(int code, string message)
        {
            Console.Error.WriteLine(message);
            return code;
        }
    }
}
