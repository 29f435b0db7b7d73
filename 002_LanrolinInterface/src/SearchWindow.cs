using System;
using System.Windows.Forms;

namespace Lanrolin.Interface
{
    /// <summary>
    /// Asks for a search in the job list: the column to look in, the term, how the term matches
    /// (Part, All or Start) and the direction. MainWindow's Find Next runs the search.
    /// </summary>
    public partial class SearchWindow : Form
    {
        /// <summary>
        /// The searchable columns of MainWindow's job grid and their indexes there. Index 2 is the
        /// Error column, where the term 0 finds jobs without an error and any other term jobs with one.
        /// </summary>
        private static readonly (string Text, int Index)[] fields =
        {
            ("Job Number", 3), ("Job Name", 4), ("Document", 5), ("User Name", 6), ("Printer", 7),
            ("Date & Time", 8), ("Pages", 10), ("Template", 17), ("Error", 2)
        };

        public SearchWindow()
        {
            InitializeComponent();
            foreach (var field in fields) cmbField.Items.Add(field.Text);
            cmbField.SelectedIndex = 0;
        }

        /// <summary>
        /// "Up" searches towards the first row, "Down" towards the last.
        /// </summary>
        public string Direction => rdoUp.Checked ? "Up" : "Down";

        /// <summary>
        /// The index of the grid column to search.
        /// </summary>
        public int Field => fields[cmbField.SelectedIndex].Index;

        public string Term => txtTerm.Text;

        /// <summary>
        /// "Part" (the cell contains the term), "All" (the cell is the term) or "Start" (the cell
        /// starts with it).
        /// </summary>
        public string Type => rdoAll.Checked ? "All" : rdoStart.Checked ? "Start" : "Part";

        private void cmbField_SelectedIndexChanged(object sender, EventArgs e)
        {
            lblHint.Visible = fields[cmbField.SelectedIndex].Index == 2;
        }
    }
}
