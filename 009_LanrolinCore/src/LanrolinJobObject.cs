using System;
using System.Runtime.InteropServices;

namespace Lanrolin.Core
{
    /// <summary>
    /// Base of every job object that a template script reaches (Job, Page, Print, ...). The
    /// attributes nested here mark what the template editor offers and how scripts call it.
    /// </summary>
    [ComVisible(true)]
    public class LanrolinJobObject
    {
        protected JobControl Ctl;

        public LanrolinJobObject(JobControl ctl)
        {
            Ctl = ctl;
        }

        public static string ObjectName => "";

        /// <summary>
        /// A member that scripts may use; the editor lists it.
        /// </summary>
        [AttributeUsage(AttributeTargets.All)]
        public class WJOAttribute : Attribute
        {
        }

        [AttributeUsage(AttributeTargets.All)]
        public class Tooltip : Attribute
        {
            public Tooltip(string title, string description)
            {
                Title = title;
                Description = description;
            }

            public string Title { get; }

            public string Description { get; }
        }

        [AttributeUsage(AttributeTargets.All)]
        public class IsMethod : Attribute
        {
        }

        [AttributeUsage(AttributeTargets.All)]
        public class Parameters : Attribute
        {
            public Parameters(string text)
            {
                Text = text;
            }

            public string Text { get; }
        }

        /// <summary>
        /// The script must call this member with Call (ScriptHelper adds it).
        /// </summary>
        [AttributeUsage(AttributeTargets.All)]
        public class UseCall : Attribute
        {
        }

        /// <summary>
        /// A property holding another job object whose members scripts reach through it.
        /// </summary>
        [AttributeUsage(AttributeTargets.All)]
        public class SubObject : Attribute
        {
        }
    }
}
