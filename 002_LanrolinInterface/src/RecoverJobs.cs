using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Lanrolin.Core;

namespace Lanrolin.Interface
{
    /// <summary>
    /// Processes spooled jobs again: the jobs with the numbers given (single numbers or ranges
    /// such as 10-20). Each job gets its own
    /// Lanrolin.Process (Settings.ProcessPath "&lt;control file&gt;" -p), as the Process button starts it.
    /// </summary>
    public partial class RecoverJobs : Form
    {
        public RecoverJobs()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Fills in the job numbers to recover.
        /// </summary>
        public void LoadNumbers(IEnumerable<int> numbers)
        {
            txtNumbers.Text = string.Join(", ", numbers);
        }

        /// <summary>
        /// The job numbers typed: numbers and ranges separated by commas, spaces or lines. A part
        /// that is neither makes the whole list invalid (null).
        /// </summary>
        private HashSet<int> ParseNumbers()
        {
            var numbers = new HashSet<int>();
            foreach (string part in txtNumbers.Text.Split(new[] { ',', ' ', ';', '\r', '\n', '\t' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] range = part.Split('-');
                if (range.Length == 1 && int.TryParse(range[0], out int single))
                    numbers.Add(single);
                else if (range.Length == 2 && int.TryParse(range[0], out int first) && int.TryParse(range[1], out int last) && first <= last)
                    for (int n = first; n <= last; n++) numbers.Add(n);
                else
                    return null;
            }
            return numbers;
        }

        private void btnRecover_Click(object sender, EventArgs e)
        {
            lstResults.Items.Clear();
            HashSet<int> numbers = ParseNumbers();
            if (numbers == null)
            {
                lstResults.Items.Add("The job numbers are not valid; use numbers and ranges like 10-20.");
                return;
            }

            var found = new HashSet<int>();
            foreach (string ctl in Directory.EnumerateFiles(Core.Settings.SpoolFolder, "*.?tl"))
            {
                JobControl job;
                try { job = new JobControl(ctl); }
                catch (LanrolinException) { continue; }
                if (!int.TryParse(job.JobNumber, out int number) || !numbers.Contains(number)) continue;
                found.Add(number);
                try
                {
                    new Process()
                    {
                        StartInfo = new ProcessStartInfo()
                        {
                            FileName = Core.Settings.ProcessPath,
                            Arguments = "\"" + job.Path + "\" -p",
                            UseShellExecute = false,
                            CreateNoWindow = true
                        }
                    }.Start();
                    lstResults.Items.Add("Job " + job.JobNumber + ": processing started.");
                }
                catch (Exception ex)
                {
                    lstResults.Items.Add("Job " + job.JobNumber + ": cannot be started (" + ex.Message + ").");
                }
            }
            foreach (int missing in numbers.Except(found).OrderBy(n => n))
                lstResults.Items.Add("Job " + missing + ": not in the spool folder.");
            if (lstResults.Items.Count == 0) lstResults.Items.Add("No job to recover.");
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
