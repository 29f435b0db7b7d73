/*
 * Drives the PCN874 editor from the settings window with a WinForms timer. Every 100 ms the timer
 * looks at the topmost visible modal form and answers it. The editor itself is moved on through a
 * step counter. Every other dialog is answered exactly once: the load-files form, a message box or
 * the save dialog. The counter advances only when the number of captured message boxes shows that
 * the previous action has finished, which keeps load, complete-and-save and close in order.
 * Afterwards the two messages and the saved file are checked line by line.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Lanrolin.Interface;
using Xunit;

namespace Lanrolin.Tests.SettingsPages
{
    /// <summary>
    /// The PCN874 editor, opened from the calveMex page: it loads a PCN874 report with a CSV of
    /// confirmation numbers, calveMexHelper fills in the numbers it finds, the one still missing
    /// is typed into the grid, and the completed report is saved.
    /// </summary>
    public class Pcn874EditorTests : IDisposable
    {
        /// <summary>
        /// The same VAT number appears in the O header, the X trailer and the CSV row, so the CSV
        /// row belongs to this company.
        /// </summary>
        private const string CompanyVat = "514000001";
        /// <summary>
        /// xUnit creates a new instance for each test, so each test gets its own scope, disposed
        /// through Dispose.
        /// </summary>
        private readonly SettingsScope scope = new SettingsScope();

        public void Dispose()
        {
            scope.Dispose();
        }

        /// <summary>
        /// A sales line (type S) to customer 300000001, invoice reference, VAT 17,000 on 100,000,
        /// confirmation number 0 (missing).
        /// </summary>
        private static string Sale(int reference)
        {
            // Fixed-width fields give a 60-character line: 1+9+8+4+9+9+1+10+9. For reference 1001
            // the reference field is "000001001". The last 9 characters are the confirmation
            // number, so characters 0 to 50 hold everything else.
            return "S300000001" + "20250115" + "0000" + reference.ToString().PadLeft(9, '0') + "000017000" + "+" + "0000100000" + "000000000";
        }

        [Fact]
        public void EditorCompletesAPcnFile()
        {
            string pcn = Path.Combine(scope.Folder, "PCN874.txt");
            string csv = Path.Combine(scope.Folder, "numbers.csv");
            string saved = Path.Combine(scope.Folder, "PCN874-complete.txt");
            // Both sales start with a zero confirmation number. The CSV below supplies one only
            // for invoice 1001, which leaves 1002 to be typed in.
            File.WriteAllLines(pcn, new[] { "O" + CompanyVat + "202501", Sale(1001), Sale(1002), "X" + CompanyVat });
            File.WriteAllText(csv, "VAT,Invoice,Confirmation\n" + CompanyVat + ",1001,123456789\n");

            var messages = new List<string>();
            // answersDialogs raises the watchdog in SettingsScope.Run to 60 seconds, so the
            // dialogs this test opens itself are not treated as unexpected.
            SettingsScope.Run(() =>
            {
                using (SettingsWindow window = SettingsScope.Open())
                {
                    // The step counter runs 0 before loading, 1 once Load is clicked, 2 once Save
                    // is clicked and 3 once Close is clicked.
                    int step = 0;
                    // A dialog stays on top for several ticks before its queued action runs.
                    // HashSet.Add returns false for a form already seen, which stops a second
                    // answer.
                    var handled = new HashSet<Form>();
                    var timer = new Timer { Interval = 100 };
                    timer.Tick += (s, e) =>
                    {
                        // Takes the last visible modal form in OpenForms, which is the dialog
                        // above the editor whenever one is open.
                        Form top = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && f.Modal);
                        // Acted on from the message loop (BeginInvoke), so a dialog the action
                        // opens is answered by later ticks.
                        if (top is PCNFileEditor editor)
                        {
                            // Load, then complete and save once loaded, then close once saved.
                            if (step == 0)
                            {
                                step = 1;
                                editor.BeginInvoke((Action)(() => SettingsScope.Get<Button>(editor, "btnLoadPCN").PerformClick()));
                            }
                            else if (step == 1 && messages.Count == 1)
                            {
                                // Reached only after the load's message box has been answered,
                                // which makes messages.Count 1.
                                step = 2;
                                editor.BeginInvoke((Action)(() => CompleteAndSave(editor)));
                            }
                            else if (step == 2 && messages.Count == 2 && SettingsScope.Get<object>(editor, "pcn") == null)
                            {
                                // The save's message box has been answered (count 2), and the
                                // editor's private pcn field reads null.
                                step = 3;
                                editor.BeginInvoke((Action)(() => SettingsScope.Get<Button>(editor, "btnClose").PerformClick()));
                            }
                            // The editor never goes into handled, so it is looked at again on
                            // every tick.
                            return;
                        }
                        if (top == null || !handled.Add(top))
                        {
                            return;
                        }
                        top.BeginInvoke((Action)(() =>
                        {
                            if (top is PCNLoadFilesWindow files)
                            {
                                // Both paths are filled into the load-files form and confirmed.
                                SettingsScope.Get<TextBox>(files, "txtPCNFile").Text = pcn;
                                SettingsScope.Get<TextBox>(files, "txtCSVFile").Text = csv;
                                SettingsScope.Get<Button>(files, "btnOK").PerformClick();
                            }
                            else if (top.GetType().Name == "MessageBoxForm")
                            {
                                // The text is captured before OK closes the box.
                                messages.Add(MessageText(top));
                                // Replace removes the & mnemonic marker that a button caption may
                                // carry.
                                top.Controls.OfType<Button>().Single(b => b.Text.Replace("&", "") == "OK").PerformClick();
                            }
                            else
                            {
                                // The save-file dialog of the editor.
                                PCNFileEditor owner = Application.OpenForms.OfType<PCNFileEditor>().Single();
                                // The save dialog is reached through the editor's private sfdPCN
                                // field and filled through its own private controls.
                                SaveFileDialog dialog = SettingsScope.Get<SaveFileDialog>(owner, "sfdPCN");
                                SettingsScope.Get<ComboBox>(dialog, "fileNameComboBox").Text = saved;
                                SettingsScope.Get<Button>(dialog, "openSaveButton").PerformClick();
                            }
                        }));
                    };
                    timer.Start();
                    // The click opens the editor modally and returns only once it closes. The
                    // timer keeps ticking inside that modal loop.
                    try
                    {
                        // Selecting this node makes the page with btnPCN874 current. DoEvents lets
                        // the selection be processed before the click.
                        SettingsScope.Get<TreeView>(window, "tvSelect").SelectedNode = SettingsScope.Get<TreeView>(window, "tvSelect").Nodes["tvnGeneral"].Nodes["tvniTax"];
                        Application.DoEvents();
                        SettingsScope.Get<Button>(window, "settingsiTax.btnPCN874").PerformClick();
                    }
                    finally
                    {
                        // Disposing the timer stops further ticks once the editor has closed.
                        timer.Dispose();
                    }
                }
            }, answersDialogs: true);

            Assert.Equal(2, messages.Count);
            // The load reports the one record the CSV could not fill, invoice 1002.
            Assert.Contains("1 records are missing", messages[0]);
            Assert.Contains("File saved", messages[1]);
            string[] lines = File.ReadAllLines(saved);
            Assert.Equal(4, lines.Length);
            Assert.EndsWith("123456789", lines[1]);
            Assert.EndsWith("987654321", lines[2]);
            // Characters 0 to 50 (see Sale) are unchanged, so only the confirmation field was
            // edited.
            Assert.Equal(Sale(1002).Substring(0, 51), lines[2].Substring(0, 51));
        }

        /// <summary>
        /// Types the missing number into the one incomplete row, as a user would, then saves.
        /// </summary>
        private static void CompleteAndSave(PCNFileEditor editor)
        {
            DataGridView grid = SettingsScope.Get<DataGridView>(editor, "dgvPCN");
            DataGridViewColumn number = SettingsScope.Get<DataGridViewColumn>(editor, "dgvcConfNum");
            // Only the incomplete row is listed, because the CSV filled 1001. The row must be
            // 1002.
            DataGridViewRow row = Assert.Single(grid.Rows.Cast<DataGridViewRow>());
            Assert.Equal("1002", row.Cells[0].Value);
            // Making the cell current, editing through the editing control and ending the edit
            // commits the value as typing would.
            grid.CurrentCell = row.Cells[number.Index];
            grid.BeginEdit(true);
            grid.EditingControl.Text = "987654321";
            grid.EndEdit();
            // Save opens the save dialog, which the timer answers.
            SettingsScope.Get<Button>(editor, "btnSave").PerformClick();
        }

        /// <summary>
        /// Mono's message box keeps its text in a private field.
        /// </summary>
        private static string MessageText(Form box)
        {
            // Falls back to the form's Text when the field is not there.
            FieldInfo field = box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
            return field?.GetValue(box) as string ?? box.Text;
        }
    }
}
