using System;
using System.Windows.Forms;

namespace Lanrolin.Interface
{
    /// <summary>
    /// Asks for the filter of the job list: the job field, the term, how the term matches (Part,
    /// All or Start) and whether the match is negated. MainWindow lists only the jobs that pass.
    /// </summary>
    public partial class FilterWindow : Form
    {
        /// <summary>
        /// The fields a filter can test, by the JobControl property MainWindow reads. "Error" is
        /// matched apart: the term 0 passes jobs without an error, any other term jobs with one.
        /// </summary>
        private static readonly (string Text, string Property)[] fields =
        {
            ("Job Number", "JobNumber"), ("Job Name", "JobName"), ("Document", "Document"), ("User Name", "UserName"),
            ("Printer", "SourcePrinter"), ("Machine", "MachineName"), ("Date & Time", "SpoolDateTime"),
            ("Template", "TemplateID"), ("Error", "Error")
        };

        public FilterWindow()
        {
            InitializeComponent();
            foreach (var field in fields) cmbField.Items.Add(field.Text);
            cmbField.SelectedIndex = 0;
        }

        /// <summary>
        /// The JobControl property name to test, or "Error".
        /// </summary>
        public string Field => fields[cmbField.SelectedIndex].Property;

        public string Term => txtTerm.Text;

        /// <summary>
        /// "Part" (the value contains the term), "All" (the value is the term) or "Start" (the
        /// value starts with it).
        /// </summary>
        public string Type => rdoAll.Checked ? "All" : rdoStart.Checked ? "Start" : "Part";

        /// <summary>
        /// Lists the jobs that do not match instead.
        /// </summary>
        public bool Negate => chkNegate.Checked;

        private void cmbField_SelectedIndexChanged(object sender, EventArgs e)
        {
            lblHint.Visible = Field == "Error";
        }
    }
}
