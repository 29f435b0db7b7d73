using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;

namespace Lanrolin.Core
{
    /// <summary>
    /// Sends documents to printers through the print spooler: raw data to a named printer, a page range of a PDF
    /// (sent as a PDF document, for printers that print PDF), and a printer's port and print processor.
    /// On Windows this is the spooler (winspool.drv). Elsewhere printers are the plain stand-in of stubs/Printer:
    /// Printers.ini beside Settings.ini lists each printer ([name] Port, PrintProcessor, Datatype), and a document
    /// printed to a printer is written into the folder Printers/&lt;name&gt;/ beside it as NNNN.pdf or NNNN.prn, with a
    /// line "file TAB port TAB datatype TAB document name" added to Printed.log there.
    /// </summary>
    public static class PrinterHelper
    {
        /// <summary>
        /// The port of a printer; throws for an unknown printer.
        /// </summary>
        public static string GetPrinterPort(string printer)
        {
            if (!IsWindows)
                return PrinterStandIn.Port(printer);
            IntPtr info = GetPrinterInfo(printer, 0x8);
            try
            {
                return Marshal.PtrToStructure<PRINTER_INFO_2>(info).pPortName;
            }
            finally
            {
                Marshal.FreeHGlobal(info);
            }
        }

        /// <summary>
        /// Prints pages fromPage to toPage (-1 = the last page) of a PDF. With scale the printer may fit the pages
        /// to its paper (the document's PrintScaling preference), otherwise they print at their size.
        /// </summary>
        public static void SendPdfToPrinter(string file, string printer, int fromPage, int toPage, string docName, bool scale)
        {
            byte[] pdf;
            try
            {
                using (PdfDocument source = PdfReader.Open(file, PdfDocumentOpenMode.Import))
                {
                    int last = toPage == -1 || toPage > source.PageCount ? source.PageCount : toPage;
                    if (fromPage < 1 || fromPage > last)
                        throw new ArgumentOutOfRangeException(nameof(fromPage), "Pages " + fromPage + "-" + toPage + " are not in \"" + file + "\" (" + source.PageCount + " pages).");
                    if (fromPage == 1 && last == source.PageCount && !scale)
                        pdf = File.ReadAllBytes(file);
                    else
                        using (var range = new PdfDocument())
                        using (var stream = new MemoryStream())
                        {
                            for (int page = fromPage; page <= last; page++)
                                range.AddPage(source.Pages[page - 1]);
                            range.ViewerPreferences.Elements.SetName("/PrintScaling", scale ? "/AppDefault" : "/None");
                            range.Save(stream, false);
                            pdf = stream.ToArray();
                        }
                }
            }
            catch (PdfReaderException e)
            {
                throw new ArgumentException("\"" + file + "\" is not a readable PDF: " + e.Message, nameof(file), e);
            }
            Print(printer, docName, pdf, ".pdf");
        }

        /// <summary>
        /// Sends a file to the printer as it is (RAW).
        /// </summary>
        public static void SendFileToPrinter(string printer, string file, string docName)
        {
            Print(printer, docName, File.ReadAllBytes(file), ".prn");
        }

        /// <summary>
        /// Sends text to the printer (RAW, in the system's ANSI code page).
        /// </summary>
        public static void SendStringToPrinter(string printer, string text, string docName)
        {
            Print(printer, docName, Encoding.Default.GetBytes(text ?? ""), ".prn");
        }

        /// <summary>
        /// Sets the print processor ("Lanrolin" hands the printer's jobs to Lanrolin, "winprint" is Windows' own)
        /// and its default datatype.
        /// </summary>
        public static void ChangePrintProcessor(string printer, string processor, string datatype)
        {
            if (!IsWindows)
            {
                PrinterStandIn.SetPrintProcessor(printer, processor, datatype);
                return;
            }
            const int PRINTER_ALL_ACCESS = 0xF000C;
            IntPtr info = GetPrinterInfo(printer, PRINTER_ALL_ACCESS);
            IntPtr handle = IntPtr.Zero, processorText = Marshal.StringToHGlobalUni(processor), datatypeText = Marshal.StringToHGlobalUni(datatype);
            try
            {
                // The strings of the structure point into the buffer, so only the two pointers change.
                Marshal.WriteIntPtr(info, Marshal.OffsetOf<PRINTER_INFO_2>(nameof(PRINTER_INFO_2.pPrintProcessor)).ToInt32(), processorText);
                Marshal.WriteIntPtr(info, Marshal.OffsetOf<PRINTER_INFO_2>(nameof(PRINTER_INFO_2.pDatatype)).ToInt32(), datatypeText);
                Marshal.WriteIntPtr(info, Marshal.OffsetOf<PRINTER_INFO_2>(nameof(PRINTER_INFO_2.pSecurityDescriptor)).ToInt32(), IntPtr.Zero);
                handle = Open(printer, PRINTER_ALL_ACCESS);
                if (!SetPrinter(handle, 2, info, 0))
                    throw new Win32Exception(Marshal.GetLastWin32Error(), "Cannot change the print processor of \"" + printer + "\".");
            }
            finally
            {
                if (handle != IntPtr.Zero)
                    ClosePrinter(handle);
                Marshal.FreeHGlobal(info);
                Marshal.FreeHGlobal(processorText);
                Marshal.FreeHGlobal(datatypeText);
            }
        }

        private static bool IsWindows => Environment.OSVersion.Platform == PlatformID.Win32NT;

        /// <summary>
        /// One RAW document to the printer.
        /// </summary>
        private static void Print(string printer, string docName, byte[] data, string extension)
        {
            if (!IsWindows)
            {
                PrinterStandIn.Print(printer, docName, data, extension);
                return;
            }
            IntPtr handle = Open(printer, 0x8);
            IntPtr buffer = Marshal.AllocHGlobal(data.Length);
            try
            {
                Marshal.Copy(data, 0, buffer, data.Length);
                var doc = new DOC_INFO_1 { pDocName = docName, pDatatype = "RAW" };
                if (StartDocPrinter(handle, 1, ref doc) == 0)
                    throw new Win32Exception(Marshal.GetLastWin32Error(), "Cannot start a document on \"" + printer + "\".");
                try
                {
                    StartPagePrinter(handle);
                    if (!WritePrinter(handle, buffer, data.Length, out int written) || written != data.Length)
                        throw new Win32Exception(Marshal.GetLastWin32Error(), "Cannot write to \"" + printer + "\".");
                    EndPagePrinter(handle);
                }
                finally
                {
                    EndDocPrinter(handle);
                }
            }
            finally
            {
                Marshal.FreeHGlobal(buffer);
                ClosePrinter(handle);
            }
        }

        #region Windows spooler

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct PRINTER_INFO_2
        {
            public string pServerName, pPrinterName, pShareName, pPortName, pDriverName, pComment, pLocation;
            public IntPtr pDevMode;
            public string pSepFile, pPrintProcessor, pDatatype, pParameters;
            public IntPtr pSecurityDescriptor;
            public uint Attributes, Priority, DefaultPriority, StartTime, UntilTime, Status, cJobs, AveragePPM;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct DOC_INFO_1
        {
            public string pDocName, pOutputFile, pDatatype;
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct PRINTER_DEFAULTS
        {
            public IntPtr pDatatype, pDevMode;
            public int DesiredAccess;
        }

        [DllImport("winspool.drv", EntryPoint = "OpenPrinterW", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool OpenPrinter(string name, out IntPtr handle, ref PRINTER_DEFAULTS defaults);

        [DllImport("winspool.drv", SetLastError = true)]
        private static extern bool ClosePrinter(IntPtr handle);

        [DllImport("winspool.drv", EntryPoint = "GetPrinterW", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool GetPrinter(IntPtr handle, int level, IntPtr buffer, int size, out int needed);

        [DllImport("winspool.drv", EntryPoint = "SetPrinterW", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool SetPrinter(IntPtr handle, int level, IntPtr buffer, int command);

        [DllImport("winspool.drv", EntryPoint = "StartDocPrinterW", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern int StartDocPrinter(IntPtr handle, int level, ref DOC_INFO_1 doc);

        [DllImport("winspool.drv", SetLastError = true)]
        private static extern bool StartPagePrinter(IntPtr handle);

        [DllImport("winspool.drv", SetLastError = true)]
        private static extern bool WritePrinter(IntPtr handle, IntPtr data, int count, out int written);

        [DllImport("winspool.drv", SetLastError = true)]
        private static extern bool EndPagePrinter(IntPtr handle);

        [DllImport("winspool.drv", SetLastError = true)]
        private static extern bool EndDocPrinter(IntPtr handle);

        private static IntPtr Open(string printer, int access)
        {
            var defaults = new PRINTER_DEFAULTS { DesiredAccess = access };
            if (string.IsNullOrEmpty(printer) || !OpenPrinter(printer, out IntPtr handle, ref defaults))
                throw new ArgumentException("Unknown printer \"" + printer + "\".", nameof(printer));
            return handle;
        }

        /// <summary>
        /// PRINTER_INFO_2 of a printer in a buffer the caller frees.
        /// </summary>
        private static IntPtr GetPrinterInfo(string printer, int access)
        {
            IntPtr handle = Open(printer, access);
            try
            {
                GetPrinter(handle, 2, IntPtr.Zero, 0, out int needed);
                IntPtr buffer = Marshal.AllocHGlobal(needed);
                if (!GetPrinter(handle, 2, buffer, needed, out needed))
                {
                    Marshal.FreeHGlobal(buffer);
                    throw new Win32Exception(Marshal.GetLastWin32Error(), "Cannot read printer \"" + printer + "\".");
                }
                return buffer;
            }
            finally
            {
                ClosePrinter(handle);
            }
        }

        #endregion
    }
}
