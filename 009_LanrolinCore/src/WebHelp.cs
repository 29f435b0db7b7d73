using System.Diagnostics;
using System.IO;

namespace Lanrolin.Core
{
    /// <summary>
    /// Opens the help page of a topic: Help/&lt;topic&gt;.html beside the programs, or the help index
    /// when the topic has no page of its own.
    /// </summary>
    public static class WebHelp
    {
        public enum Topic
        {
            LANROLIN_FOLDER,
            HelpJobWindow,
            InPrinters,
            Settings,
            Settings_Digital_Signature,
            Settings_General_CommandLine,
            Templates,
            TemplatesScripts
        }

        public static void ShowHelp(Topic topic)
        {
            string folder = Path.Combine(Settings.LanrolinDirectory, "Help");
            string page = Path.Combine(folder, topic + ".html");
            if (!File.Exists(page)) page = Path.Combine(folder, "index.html");
            Process.Start("explorer.exe", "\"" + page + "\"");
        }
    }
}
