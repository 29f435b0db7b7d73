// Stands in for EmbeddedDataViewer.exe, the viewer Lanrolin's Tools > "Embedded Data Viewer" starts with a PDF's path.
// Shows the data templates embed in a PDF's catalog (EmbeddedData.DoEmbedData: a JSON array of pages and their fields
// under the catalog key, plain or AES-encrypted with the catalog password). Lists the catalog's string entries; an
// encrypted one is shown once its password is typed. Reads the PDF with PDFsharp.
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Lanrolin.Core;
using Newtonsoft.Json.Linq;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;

namespace WinTools
{
    internal class EmbeddedDataViewer : Form
    {
        private readonly ComboBox cmbKey = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Fill };
        private readonly TextBox txtPassword = new TextBox { UseSystemPasswordChar = true, Dock = DockStyle.Fill };
        private readonly TextBox txtData = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = false, Dock = DockStyle.Fill, Font = new Font(FontFamily.GenericMonospace, 9) };
        private readonly JObject entries = new JObject();

        private EmbeddedDataViewer(string pdf)
        {
            Text = "Embedded Data Viewer - " + pdf;
            Size = new Size(700, 500);
            var layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 3, RowCount = 3 };
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            layout.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            layout.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            layout.RowStyles.Add(new RowStyle(SizeType.Percent, 100));
            var show = new Button { Text = "Show", AutoSize = true };
            layout.Controls.Add(new Label { Text = "Catalog key:", AutoSize = true, Anchor = AnchorStyles.Left }, 0, 0);
            layout.Controls.Add(cmbKey, 1, 0);
            layout.Controls.Add(new Label { Text = "Password:", AutoSize = true, Anchor = AnchorStyles.Left }, 0, 1);
            layout.Controls.Add(txtPassword, 1, 1);
            layout.Controls.Add(show, 2, 1);
            layout.Controls.Add(txtData, 0, 2);
            layout.SetColumnSpan(txtData, 3);
            Controls.Add(layout);
            AcceptButton = show;

            using (PdfDocument document = PdfReader.Open(pdf, PdfDocumentOpenMode.Import))
            {
                foreach (string key in document.Internals.Catalog.Elements.Keys)
                    if (document.Internals.Catalog.Elements[key] is PdfString value && key != "/Lang")
                        entries[key.TrimStart('/')] = value.Value;
            }
            foreach (var entry in entries) cmbKey.Items.Add(entry.Key);
            cmbKey.SelectedIndexChanged += (s, e) => ShowData();
            show.Click += (s, e) => ShowData();
            if (cmbKey.Items.Count > 0) cmbKey.SelectedIndex = 0;
            else txtData.Text = "The PDF holds no embedded data.";
        }

        /// <summary>
        /// Shows the selected entry: indented JSON when it reads as JSON (as stored, or decrypted with the password).
        /// </summary>
        private void ShowData()
        {
            string value = (string)entries[(string)cmbKey.SelectedItem];
            string json = value;
            if (!IsJson(json))
            {
                try { json = txtPassword.Text == "" ? null : Crypto.DecryptStringAES(value, txtPassword.Text); }
                catch (Exception) { json = null; }
            }
            txtData.Text = json == null ? "The data is encrypted; type its password and press Show."
                : IsJson(json) ? JToken.Parse(json).ToString() : json;
        }

        private static bool IsJson(string text)
        {
            try { JToken.Parse(text); return true; }
            catch (Exception) { return false; }
        }

        [STAThread]
        private static int Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.Error.WriteLine("Usage: EmbeddedDataViewer.exe <pdf>");
                return 1;
            }
            Application.EnableVisualStyles();
            Application.Run(new EmbeddedDataViewer(string.Join(" ", args)));
            return 0;
        }
    }
}
