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

        public static void ConvertFormat(string source, PrintFormat format, string target, JobControl ctl, Dictionary<string, string> data, string printer)
        {
            throw new NotSupportedException("Conversion is not available yet (issue: Converting print jobs).");
        }
    }
}
