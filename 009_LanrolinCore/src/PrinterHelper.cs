using System;

namespace Lanrolin.Core
{
    /// <summary>
    /// Sends documents to printers through the spooler.
    /// </summary>
    public static class PrinterHelper
    {
        public static string GetPrinterPort(string printer)
        {
            throw new NotSupportedException("Printing is not available yet (issue: Printing).");
        }

        public static void SendPdfToPrinter(string file, string printer, int fromPage, int toPage, string docName, bool scale)
        {
            throw new NotSupportedException("Printing is not available yet (issue: Printing).");
        }

        public static void SendFileToPrinter(string printer, string file, string docName)
        {
            throw new NotSupportedException("Printing is not available yet (issue: Printing).");
        }

        public static void SendStringToPrinter(string printer, string text, string docName)
        {
            throw new NotSupportedException("Printing is not available yet (issue: Printing).");
        }

        public static void ChangePrintProcessor(string printer, string processor, string datatype)
        {
            throw new NotSupportedException("Printing is not available yet (issue: Printing).");
        }
    }
}
