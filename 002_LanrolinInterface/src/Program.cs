/*
 * Starts the Lanrolin interface. It loads settings, points the first configured connection string
 * at a database file beside the executable, and attaches an assembly resolver when the settings
 * ask for one. It then runs the main window once the current license validates, offering the
 * license window first when it doesn't. Lanrolin exceptions are logged with their own type and end
 * the program quietly, while any other exception is logged as a system message and rethrown.
 */
using System;
using System.IO;
using System.Reflection;
using System.ServiceProcess;
using System.Windows.Forms;
using Lanrolin.Core;

namespace Lanrolin.Interface
{
    /// <summary>
    /// Represents the entry class of the Lanrolin interface.
    /// </summary>
    internal static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        private static void Main()
        {
            try
            {
                
                // Settings are loaded first because the resolver check below reads them.
                Settings.Initialize();
                // Connection strings loaded from configuration are read-only, so the element's
                // private read-only flag is cleared by reflection before the ConnectionString
                // assignment below; without that step the assignment throws.
                var si = System.Configuration.ConfigurationManager.ConnectionStrings[0];
                (typeof(System.Configuration.ConfigurationElement).GetField("_bReadOnly", System.Reflection.BindingFlags.Instance
                            | System.Reflection.BindingFlags.NonPublic)
                    // Mono names the flag readOnly.
                    ?? typeof(System.Configuration.ConfigurationElement).GetField("readOnly", BindingFlags.Instance | BindingFlags.NonPublic))
                .SetValue(si, false);


                // Points at SignPad.mdb beside the executing assembly, so for
                // C:\Tools\Lanrolin.exe the source is C:\Tools\SignPad.mdb. It is set before any
                // window opens.
                si.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;" + "Data Source=" + Path.Combine(Path.GetDirectoryName(
                                      Assembly.GetExecutingAssembly().Location), "SignPad.mdb") + ";" + "Jet OLEDB:Engine Type=5";

                // The resolver is attached before any window runs, so it is in place when window
                // code first needs those assemblies.
                if (Settings.CustomAssemblyResolver)
                    AppDomain.CurrentDomain.AssemblyResolve += CurrentDomain_AssemblyResolve;

                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);

                // A valid license opens MainWindow directly. Otherwise the license dialog gets one
                // chance, and MainWindow runs only if it returns OK and the license then
                // validates; any other outcome lets Main return and the program exit.
                if (Statics.CurrentLicense.Validate() == License.ValidateState.Valid)
                    Application.Run(new MainWindow());
                else
                {
                    LicenseWindow lc = new LicenseWindow();
                    if (lc.ShowDialog() == DialogResult.OK)
                    {
                        if (Statics.CurrentLicense.Validate() == License.ValidateState.Valid)
                            Application.Run(new MainWindow());
                    }
                }

            }
            catch (LanrolinException wex)
            {
                Settings.Log.LogFilteredMessage(wex.Message, wex.Type);
            }
            catch (Exception ex)
            {
                Settings.Log.LogFilteredMessage(ex.Message, LogFile.MessageType.System);
                throw ex;
            }
        }

        private static Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            AssemblyName assemblyName = new AssemblyName(args.Name);
            // Only System.Memory and System.Buffers are redirected, to a DLL of that name in the
            // application base directory, such as System.Memory.dll there. Returning null for any
            // other name or for a missing file lets the normal load failure happen.
            if (assemblyName.Name == "System.Memory" || assemblyName.Name == "System.Buffers")
            {
                string filePath = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, $"{assemblyName.Name}.dll");
                if (File.Exists(filePath))
                {
                    return Assembly.LoadFrom(filePath);
                }
            }
            return null; // Assembly not found
        }
    }
}
