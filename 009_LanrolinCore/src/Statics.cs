using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using QuickPDFDLL;

namespace Lanrolin.Core
{
    public static class Statics
    {
        /// <summary>
        /// The one PDF engine of the process. Its selected document and page are shared by every
        /// job object, so each saves and restores them around its work.
        /// </summary>
        public static readonly PDFLibrary QPDF = new PDFLibrary();

        public static readonly License CurrentLicense = new License();

        /// <summary>
        /// Settings.ini beside the programs; the iTaxer, which lives in a subfolder of the installation
        /// (bin/iTaxer/), uses the installation's one in the folder above its own.
        /// </summary>
        public static string SettingsPath
        {
            get
            {
                string folder = Path.GetDirectoryName(typeof(Statics).Assembly.Location);
                if (Assembly.GetEntryAssembly()?.GetName().Name == "Lanrolin.iTaxer")
                    folder = Path.GetDirectoryName(folder);
                return Path.Combine(folder, "Settings.ini");
            }
        }

        /// <summary>
        /// Every job object offered to scripts (its static Include is true), by its ObjectName.
        /// </summary>
        public static Dictionary<string, Type> GetJobObjects()
        {
            var objects = new Dictionary<string, Type>();
            foreach (Type type in typeof(LanrolinJobObject).Assembly.GetTypes().Where(t => t.IsSubclassOf(typeof(LanrolinJobObject)) && !t.IsAbstract))
            {
                PropertyInfo include = type.GetProperty("Include", BindingFlags.Public | BindingFlags.Static);
                if (include == null || !(bool)include.GetValue(null, null)) continue;
                objects.Add((string)type.GetProperty("ObjectName", BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly).GetValue(null, null), type);
            }
            return objects;
        }

        public static void Sleep(int seconds)
        {
            System.Threading.Thread.Sleep(seconds * 1000);
        }
    }
}
