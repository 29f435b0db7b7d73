using System.Runtime.InteropServices;

namespace VeryPDFWrapper
{
	class Program
	{
        [DllImport("ps2pdfsdk.dll", EntryPoint = "VeryPDF_PSToPDF")]
        internal static extern int VeryPDF_PSToPDF(string strCommandLine);

        [DllImport("pcltoolsdk.dll", EntryPoint = "VeryPDFPCLConverter")]
        private static extern uint VeryPDFPCLConverter(string strCmdLine);

        static int Main(string[] args)
        {
            // With fewer than two arguments, the program exits with code 0, just as it does for an
            // unrecognized mode.
            if (args.Length < 2)
                return 0;

            // The mode must be exactly "ps" or "pcl". The native call receives only args[1] as its
            // whole command line, and any later arguments are ignored.
            switch(args[0])
            {
                case "ps": return VeryPDF_PSToPDF(args[1]);
                // The unsigned result is cast to int so it can be the exit code.
                case "pcl": return (int)VeryPDFPCLConverter(args[1]);
            }

            return 0;
        }
    }
}
