// Stand-in for the Windows print spooler's printers, compiled into Lanrolin.Core: Printers.ini beside Settings.ini
// lists the printers; what is printed lands in Printers/<printer>/ with a line in its Printed.log.
using System;
using System.IO;
using System.Linq;
using System.Text;

namespace Lanrolin.Core
{
    /// <summary>
    /// The printers of a machine without the Windows spooler, for PrinterHelper (see its class comment).
    /// </summary>
    internal static class PrinterStandIn
    {
        private static string Folder => Path.GetDirectoryName(Statics.SettingsPath);

        private static IniFile List => new IniFile(Path.Combine(Folder, "Printers.ini"));

        public static string Port(string printer)
        {
            string port = string.IsNullOrEmpty(printer) ? "" : List.ReadString(printer, "Port");
            if (port == "")
                throw new ArgumentException("Unknown printer \"" + printer + "\".", nameof(printer));
            return port;
        }

        public static void SetPrintProcessor(string printer, string processor, string datatype)
        {
            Port(printer);
            List.WriteValue(printer, "PrintProcessor", processor);
            List.WriteValue(printer, "Datatype", datatype);
        }

        public static void Print(string printer, string docName, byte[] data, string extension)
        {
            string port = Port(printer);
            string name = new string(printer.Select(c => Path.GetInvalidFileNameChars().Contains(c) || c == '\\' ? '_' : c).ToArray());
            string folder = Path.Combine(Folder, "Printers", name);
            Directory.CreateDirectory(folder);
            string log = Path.Combine(folder, "Printed.log");
            using (var stream = new FileStream(log, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None))
            {
                int number = 1;
                var reader = new StreamReader(stream, Encoding.UTF8);
                while (reader.ReadLine() != null)
                    number++;
                string file = number.ToString("D4") + extension;
                File.WriteAllBytes(Path.Combine(folder, file), data);
                byte[] line = Encoding.UTF8.GetBytes(string.Join("\t", file, port, "RAW", (docName ?? "").Replace('\t', ' ').Replace('\n', ' ')) + "\n");
                stream.Seek(0, SeekOrigin.End);
                stream.Write(line, 0, line.Length);
            }
        }
    }
}
