using System;
using Lanrolin.Core;

namespace Lanrolin.Process
{
    internal partial class Program
    {
        /// <summary>
        /// Sends the mails the script's Mail object holds.
        /// </summary>
        static void PerformMail(JobControl ctl, Template template, WJOMail mail)
        {
            throw new NotSupportedException("Mail action: issue 'Mail actions'.");
        }

        /// <summary>
        /// Mails the error of a failed job to Settings.ErrorAddress.
        /// </summary>
        static void SendErrorMail(JobControl ctl, string message)
        {
            throw new NotSupportedException("Mail action: issue 'Mail actions'.");
        }
    }
}
