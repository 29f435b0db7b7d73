using System;
using System.Collections.Generic;

namespace Lanrolin.Core
{
    /// <summary>
    /// Turns spooled print jobs (PS, PCL, TIFF, ...) into PDF.
    /// </summary>
    public static class Converter
    {
        public enum PrintFormat
        {
            AutoSelect = 0,
            PDF,
            PS,
            PCL,
            TIFF,
            XML,
            CSV,
            TXT,
            JSON,
            raw
        }

        public enum PSConverter
        {
            VeryPDFCommandLine = 0,
            GhostScript = 1
        }

        public enum PCLConverter
        {
            VeryPDFCommandLine = 0,
            GhostScript = 1
        }

        /// <summary>
        /// Turns the job's original file into its PDF CnvFile (&lt;job&gt;.Cnv beside the control
        /// file), by the source printer's format; the Process calls this first.
        /// </summary>
        public static void ConvertJob(JobControl ctl)
        {
            string target = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(ctl.Path), ctl.JobNumber + ".Cnv");
            PrintFormat format = Settings.GetPrinterConvert(ctl.SourcePrinter);
            if (format == PrintFormat.PDF || format == PrintFormat.AutoSelect && IsPdf(ctl.OrgFile))
                System.IO.File.Copy(ctl.OrgFile, target, true);
            else
                ConvertFormat(ctl.OrgFile, format, target, ctl, null, ctl.SourcePrinter);
            ctl.CnvFile = target;
        }

        private static bool IsPdf(string file)
        {
            using (var stream = System.IO.File.OpenRead(file))
            {
                byte[] head = new byte[5];
                return stream.Read(head, 0, 5) == 5 && System.Text.Encoding.ASCII.GetString(head) == "%PDF-";
            }
        }

        public static void ConvertFormat(string source, PrintFormat format, string target, JobControl ctl, Dictionary<string, string> data, string printer)
        {
            throw new NotSupportedException("Conversion is not available yet (issue: Converting print jobs).");
        }
    }
}
