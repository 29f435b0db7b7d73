using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Lanrolin.Core;
using Lanrolin.Core.Helpers;
using Lanrolin.Interface;

namespace Lanrolin.Tests.SettingsPages
{
    /// <summary>
    /// One settings-window test: a temp folder, bin/Settings.ini started afresh (spool and calveMex
    /// databases in the temp folder) and put back as it was afterwards; helpers that drive the
    /// window's private controls.
    /// </summary>
    internal sealed class SettingsScope : IDisposable
    {
        private readonly string savedIni;

        public SettingsScope()
        {
            Folder = Path.Combine(Path.GetTempPath(), "lanrolin-settings-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(Folder, "Spool"));
            savedIni = File.Exists(Statics.SettingsPath) ? File.ReadAllText(Statics.SettingsPath) : null;
            File.WriteAllText(Statics.SettingsPath, "[General]\r\nSpoolFolder=" + Path.Combine(Folder, "Spool") + "\r\n");
            // The program fills in every default at its start.
            Settings.Initialize();
            TestJobs.CloseCalveMexDatabases();
            Settings.calveMexSettingsDBType = Settings.DBType.Path;
            Settings.calveMexSettingsDB = Path.Combine(Folder, "calveMexSettings.mdb");
            Settings.calveMexInvoicesDBType = Settings.DBType.Path;
            Settings.calveMexInvoicesDBPath = Path.Combine(Folder, "calveMexInvoices.mdb");
        }

        public string Folder { get; }

        public void Dispose()
        {
            TestJobs.CloseCalveMexDatabases();
            if (savedIni != null)
            {
                File.WriteAllText(Statics.SettingsPath, savedIni);
            }
            try
            {
                Directory.Delete(Folder, true);
            }
            catch (IOException)
            {
            }
        }

        /// <summary>
        /// Runs the test on an STA thread. An exception in an event handler fails the test (instead
        /// of opening the exception dialog), and a modal dialog, which these tests never expect, is
        /// closed after 10 seconds so the test fails instead of hanging. A test that answers dialogs
        /// itself gets a minute.
        /// </summary>
        public static void Run(Action test, bool answersDialogs = false)
        {
            Exception error = null;
            ThreadExceptionEventHandler handler = (s, e) => error = error ?? e.Exception;
            var thread = new Thread(() =>
            {
                Application.ThreadException += handler;
                var watchdog = new System.Windows.Forms.Timer { Interval = answersDialogs ? 60000 : 10000 };
                watchdog.Tick += (s, e) =>
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                    {
                        error = error ?? new InvalidOperationException("Unexpected dialog: " + f.Text);
                        f.Close();
                    }
                };
                watchdog.Start();
                try
                {
                    test();
                }
                catch (Exception ex)
                {
                    error = error ?? ex;
                }
                finally
                {
                    watchdog.Dispose();
                    Application.ThreadException -= handler;
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            if (!thread.Join(TimeSpan.FromMinutes(2)))
            {
                throw new TimeoutException("The settings window test did not finish.");
            }
            if (error != null)
            {
                ExceptionDispatchInfo.Capture(error).Throw();
            }
        }

        public static SettingsWindow Open()
        {
            var window = new SettingsWindow();
            window.Show();
            Application.DoEvents();
            return window;
        }

        public static void Ok(SettingsWindow window)
        {
            Get<Button>(window, "btnOK").PerformClick();
            Application.DoEvents();
        }

        /// <summary>
        /// A private field reached through a dotted path of fields, e.g.
        /// "settingsSignature.settingsSignatureValroTo.txtValroToPrimaryURL".
        /// </summary>
        public static T Get<T>(object owner, string path)
        {
            object value = owner;
            foreach (string name in path.Split('.'))
            {
                FieldInfo field = null;
                for (Type type = value.GetType(); field == null && type != null; type = type.BaseType)
                {
                    field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                }
                value = (field ?? throw new ArgumentException("No field " + name + " in " + value.GetType().Name)).GetValue(value);
            }
            return (T)value;
        }

        /// <summary>
        /// Puts a value into a control as a user would leave it: text, a tick, a number or the
        /// item shown in a list.
        /// </summary>
        public static void SetValue(Control control, object value)
        {
            switch (control)
            {
                case TextBox text:
                    text.Text = (string)value;
                    break;
                case CheckBox check:
                    check.Checked = (bool)value;
                    break;
                case NumericUpDown number:
                    number.Value = (decimal)value;
                    break;
                case ComboBox combo:
                    combo.SelectedItem = combo.Items.Cast<object>().Single(i => combo.GetItemText(i) == (string)value);
                    break;
                default:
                    throw new ArgumentException("No value for " + control.GetType().Name);
            }
            Application.DoEvents();
        }

        public static object GetValue(Control control)
        {
            switch (control)
            {
                case TextBox text:
                    return text.Text;
                case CheckBox check:
                    return check.Checked;
                case NumericUpDown number:
                    return number.Value;
                case ComboBox combo:
                    return combo.GetItemText(combo.SelectedItem);
                default:
                    throw new ArgumentException("No value for " + control.GetType().Name);
            }
        }
    }
}
