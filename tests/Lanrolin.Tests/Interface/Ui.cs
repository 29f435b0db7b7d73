using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;

namespace Lanrolin.Tests.Interface
{
    /// <summary>
    /// Drives Lanrolin.exe's windows from a test: runs the test on its own STA thread, answers the
    /// modal dialogs the program opens, and reaches the windows' private controls.
    /// </summary>
    internal static class Ui
    {
        public static void Run(Action test)
        {
            Exception error = null;
            var thread = new Thread(() =>
            {
                try { test(); }
                catch (Exception ex) { error = ex; }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            if (!thread.Join(TimeSpan.FromMinutes(2))) throw new TimeoutException("The window test did not finish.");
            if (error != null) ExceptionDispatchInfo.Capture(error).Throw();
        }

        /// <summary>
        /// Runs action; when it opens a modal dialog that match picks, answer handles it. A dialog
        /// left unanswered for 10 seconds is closed, so a wrong test fails instead of hanging.
        /// </summary>
        public static void Answer(Action action, Func<Form, bool> match, Action<Form> answer)
        {
            int ticks = 0;
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && f.Modal && match(f));
                if (dialog != null)
                {
                    timer.Stop();
                    answer(dialog);
                }
                else if (++ticks > 200)
                {
                    timer.Stop();
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList()) f.Close();
                }
            };
            timer.Start();
            try { action(); }
            finally { timer.Dispose(); }
        }

        /// <summary>
        /// Runs action and answers the dialog of type T it opens.
        /// </summary>
        public static void Answer<T>(Action action, Action<T> answer) where T : Form
        {
            Answer(action, f => f is T, f => answer((T)f));
        }

        /// <summary>
        /// Runs action and presses the button with the given text in the message box it shows.
        /// </summary>
        public static void AnswerMessageBox(Action action, string button)
        {
            Answer(action, f => f.GetType().Name.Contains("MessageBox"), f => Find<Button>(f, button).PerformClick());
        }

        /// <summary>
        /// The control of type T named name, or showing the text name, anywhere in parent.
        /// </summary>
        public static T Find<T>(Control parent, string name) where T : Control
        {
            foreach (Control c in parent.Controls)
            {
                if (c is T t && (c.Name == name || c.Text.Replace("&", "") == name)) return t;
                T inner = FindOrNull<T>(c, name);
                if (inner != null) return inner;
            }
            throw new ArgumentException("No " + typeof(T).Name + " \"" + name + "\" in " + parent.Name);
        }

        private static T FindOrNull<T>(Control parent, string name) where T : Control
        {
            try { return Find<T>(parent, name); }
            catch (ArgumentException) { return null; }
        }

        /// <summary>
        /// A private field of a window, e.g. a ribbon button or a menu item.
        /// </summary>
        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
        }

        /// <summary>
        /// Lets the windows handle their pending messages until done holds or the time is up.
        /// </summary>
        public static bool WaitFor(Func<bool> done, int milliseconds = 10000)
        {
            var watch = Stopwatch.StartNew();
            while (!done())
            {
                if (watch.ElapsedMilliseconds > milliseconds) return false;
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return true;
        }
    }
}
