/*
 * Each test opens the settings window through SettingsScope on an STA thread, reaches its private
 * controls by field path, changes values the way a user would and presses OK. It then checks where
 * the values were kept: properties of Lanrolin.Core.Settings, the text of Settings.ini,
 * calveMexHelper's databases and minimum-sum file, or a template file. Last, it opens a new window
 * to check that the values show again. Every step that should raise events is followed by
 * Application.DoEvents so the window's handlers run before the next step.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Lanrolin.Core.Helpers;
using Lanrolin.Interface;
using Xunit;
using CoreSettings = Lanrolin.Core.Settings;

namespace Lanrolin.Tests.SettingsPages
{
    /// <summary>
    /// The settings window under Xvfb: every tree node shows its page, and what a page edits is
    /// saved to Settings.ini by OK and shown again when the window is opened anew.
    /// </summary>
    public class SettingsWindowTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance of this class for each test, so each test gets its own temp
        /// folder and a fresh Settings.ini from this field's constructor.
        /// </summary>
        private readonly SettingsScope scope = new SettingsScope();

        /// <summary>
        /// xUnit calls this after each test; the scope puts the earlier Settings.ini back, closes
        /// the calveMex databases and deletes the temp folder.
        /// </summary>
        public void Dispose()
        {
            scope.Dispose();
        }

        /// <summary>
        /// One edit: the control (a field path from the window, e.g. "settingsProxy.txtProxyAddress"),
        /// the value put in it, the Settings property it saves to and that property's value as text.
        /// Secret values are stored encrypted, so their text is not looked for in the file.
        /// </summary>
        public sealed class Edit
        {
            /// <summary>
            /// Value must have the exact type SetValue casts to: a string for text boxes and combo
            /// boxes, a bool for check boxes and a decimal for NumericUpDown, because an unboxing
            /// cast from a boxed int to decimal throws.
            /// </summary>
            public Edit(string control, object value, string setting, string expected, bool secret = false)
            {
                Control = control;
                Value = value;
                Setting = setting;
                Expected = expected;
                Secret = secret;
            }

            public string Control { get; }
            public object Value { get; }
            public string Setting { get; }
            public string Expected { get; }
            public bool Secret { get; }
        }

        /// <summary>
        /// Numbers are given as decimals (7m, 2525m) for SetValue, while Expected is the setting's
        /// value passed through Convert.ToString with the invariant culture, so a bool reads "True"
        /// and 7 reads "7". An edit marked secret must not have its literal text in Settings.ini,
        /// and the mail body is checked that way too.
        /// </summary>
        private static readonly Edit[] Edits =
        {
            new Edit("settingsGeneral.txtIgnoreIf", "~tmp", "IgnoreIfStartsWith", "~tmp"),
            new Edit("settingsProxy.chkProxyEnabled", true, "ProxyEnabled", "True"),
            new Edit("settingsProxy.txtProxyAddress", "http://127.0.0.1:3128", "ProxyAddress", "http://127.0.0.1:3128"),
            new Edit("settingsProxy.txtProxyPassword", "pr0xy-secret", "ProxyPassword", "pr0xy-secret", secret: true),
            new Edit("settingsArchive.cmbArchiveOverwrite", "Increment", "ArchiveOverwrite", "Increment"),
            new Edit("settingsArchive.nudArchiveRetries", 7m, "ArchiveRetries", "7"),
            new Edit("settingsMail.cmbMailMethod", "MicrosoftGraph", "MailMethod", "MicrosoftGraph"),
            new Edit("settingsMail.txtMailSMTPHost", "smtp.example", "MailSMTPHost", "smtp.example"),
            new Edit("settingsMail.nudMailSMTPPort", 2525m, "MailSMTPPort", "2525"),
            new Edit("settingsMail.txtMailDefaultBody", "Hello\r\nWorld", "MailDefaultBody", "Hello\r\nWorld", secret: true),
            new Edit("settingsMail.settingsMailMicrosoftGraph.txtTenantId", "tenant-1", "MailMSTenantId", "tenant-1"),
            new Edit("settingsFax.txtFaxServer", "fax.example", "FaxServer", "fax.example"),
        };

        [Fact]
        public void OpensWithAPageForEveryNode()
        {
            // The template file and its single entry in Settings.Templates are set before the
            // window opens, so the tree gets one template node, tvnt0, besides the fixed ones.
            string template = Path.Combine(scope.Folder, "Orders.xml");
            File.WriteAllText(template, "<template id=\"Orders\"><keys/><scripts/><actions/></template>");
            CoreSettings.Templates = new List<string> { template };
            SettingsScope.Run(() =>
            {
                using (SettingsWindow window = SettingsScope.Open())
                {
                    TreeView tree = SettingsScope.Get<TreeView>(window, "tvSelect");
                    // Every settings page is a child of the split container's right panel; only
                    // the selected node's page is visible.
                    Panel pages = SettingsScope.Get<SplitContainer>(window, "spltTreeProperties").Panel2;
                    // All lists nested nodes as well, so children of General and Templates are
                    // counted.
                    List<TreeNode> nodes = All(tree.Nodes).ToList();
                    // 23 fixed nodes and the one template in the settings.
                    Assert.Equal(24, nodes.Count);
                    // 24 pages as well: 23 nodes in PageOf show a page, plus the SignPad page,
                    // which has no node; the Services node, with no page, makes up the 24 nodes.
                    Assert.Equal(24, pages.Controls.Count);

                    // Templates is the page shown on opening.
                    Assert.Equal("tvnTemplates", tree.SelectedNode.Name);
                    foreach (TreeNode node in nodes)
                    {
                        // Setting SelectedNode raises the tree's selection events, and DoEvents
                        // lets the window swap the visible page before the check.
                        tree.SelectedNode = node;
                        Application.DoEvents();
                        Control[] shown = pages.Controls.Cast<Control>().Where(c => c.Visible).ToArray();
                        if (node.Name == "tvnServices")
                        {
                            // Selecting Services hides every page and shows none.
                            Assert.Empty(shown);
                            continue;
                        }
                        // Assert.Single fails if the last page was left visible next to the new
                        // one.
                        Control page = Assert.Single(shown);
                        Assert.Equal(PageOf[node.Name], page.Name);
                    }

                    // Opening marks nothing as changed.
                    Assert.Equal("Lanrolin Settings", window.Text);
                }
            });
        }

        /// <summary>
        /// Depth first, each parent before its children, so a node's children follow it directly in
        /// the list.
        /// </summary>
        private static IEnumerable<TreeNode> All(TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                yield return node;
                foreach (TreeNode child in All(node.Nodes))
                {
                    yield return child;
                }
            }
        }

        /// <summary>
        /// The page each node shows (Services has none; SignPad has no node).
        /// </summary>
        private static readonly Dictionary<string, string> PageOf = new Dictionary<string, string>
        {
            ["tvnGeneral"] = "settingsGeneral", ["tvnProxy"] = "settingsProxy", ["tvnSignature"] = "settingsSignature",
            ["tvnRemoteStorage"] = "settingsRemoteStorage", ["tvnArchive"] = "settingsArchive", ["tvnMail"] = "settingsMail",
            ["tvnPOD"] = "settingsPOD", ["tvnDocCycle"] = "settingsDocCycle", ["tvnDocServer"] = "settingsDocServer",
            ["tvnFax"] = "settingsFax", ["tvnConverters"] = "settingsConverters", ["tvnPCL"] = "settingsConverterPCL",
            ["tvnPS"] = "settingsConverterPS", ["tvnXML"] = "settingsConverterXML", ["tvnCSV"] = "settingsConverterCSV",
            ["tvnTXT"] = "settingsConverterTXT", ["tvniTax"] = "settingsiTax", ["tvnMonitor"] = "settingsServicesMonitor",
            ["tvnCollector"] = "settingsServicesCollector", ["tvnProcessor"] = "settingsServicesProcessor",
            ["tvnUploader"] = "settingsServicesUploader", ["tvnTemplates"] = "settingsTemplates", ["tvnt0"] = "settingsTemplate",
        };

        [Fact]
        public void ValuesSavedWithOkAreInSettingsIniAndShowAgain()
        {
            Edit[] edits = Edits;
            // Edits is static, so the table itself is used on the STA thread.
            SettingsScope.Run(() =>
            {
                using (SettingsWindow window = SettingsScope.Open())
                {
                    foreach (Edit edit in edits)
                    {
                        // SetValue pumps messages after each value, so the window's change
                        // handlers mark the window as changed before the title is checked.
                        SettingsScope.SetValue(SettingsScope.Get<Control>(window, edit.Control), edit.Value);
                    }
                    // The title gains " *" once a page reports a change; the first test checks
                    // that plain opening leaves it off.
                    Assert.Equal("Lanrolin Settings *", window.Text);
                    SettingsScope.Ok(window);
                }

                // Read after the window is disposed, so the file holds what OK saved.
                string ini = File.ReadAllText(Lanrolin.Core.Statics.SettingsPath);
                foreach (Edit edit in edits)
                {
                    // The setting is a static property found by name, hence GetValue(null); a
                    // misspelt Setting gives a null PropertyInfo and fails the test.
                    object stored = typeof(CoreSettings).GetProperty(edit.Setting).GetValue(null);
                    Assert.True(edit.Expected == Convert.ToString(stored, CultureInfo.InvariantCulture), edit.Setting + " is " + stored);
                    // Text boxes store their text as it is; lists store a number.
                    if (edit.Value is string text && edit.Control.Split('.').Last().StartsWith("txt"))
                    {
                        // Non-secret text must be found in the file and secret text must not; e.g.
                        // "pr0xy-secret" must be absent while "smtp.example" must be present.
                        // Combo boxes are skipped by the txt prefix test.
                        Assert.True(edit.Secret != ini.Contains(text), edit.Setting + " in Settings.ini");
                    }
                }

                using (SettingsWindow window = SettingsScope.Open())
                {
                    foreach (Edit edit in edits)
                    {
                        // Assert.Equal on objects compares boxed values, so 7m matches the decimal
                        // the NumericUpDown gives back and true matches Checked.
                        Assert.Equal(edit.Value, SettingsScope.GetValue(SettingsScope.Get<Control>(window, edit.Control)));
                    }
                }
            });
        }

        /// <summary>
        /// The calveMex values kept in its settings database (not Settings.ini) go there on OK: the
        /// attempts and JSON switch, and an application typed into the "&lt;New..&gt;" entry, which
        /// is listed again on reopening.
        /// </summary>
        [Fact]
        public void CalveMexDatabaseValuesAreSavedAndShowAgain()
        {
            SettingsScope.Run(() =>
            {
                using (SettingsWindow window = SettingsScope.Open())
                {
                    // These two controls are set before the page is shown; their values still
                    // reach the database on OK.
                    SettingsScope.SetValue(SettingsScope.Get<Control>(window, "settingsiTax.nudAttempts"), 9m);
                    SettingsScope.SetValue(SettingsScope.Get<Control>(window, "settingsiTax.chkSaveJson"), true);

                    TreeView tree = SettingsScope.Get<TreeView>(window, "tvSelect");
                    // The calveMex page node is a child of the General node, not of the root.
                    tree.SelectedNode = tree.Nodes["tvnGeneral"].Nodes["tvniTax"];
                    // The application fields sit on the Applications tab, which must be selected
                    // for them to take the focus.
                    SettingsScope.Get<TabControl>(window, "settingsiTax.tabControl").SelectedTab = SettingsScope.Get<TabPage>(window, "settingsiTax.tabPageApplications");
                    ComboBox applications = SettingsScope.Get<ComboBox>(window, "settingsiTax.cmbApplications");
                    // Index 0 is the "<New..>" entry, whose fields make a new application.
                    applications.SelectedIndex = 0;
                    Application.DoEvents();
                    Type(window, "txtApplicationName", "Acme");
                    Type(window, "txtApplicationClientID", "client-1");
                    Type(window, "txtCompanyName", "Acme Ltd");
                    Type(window, "txtCompanyVatNumber", "514000001");
                    // Leaving the application's fields adds it to the list.
                    applications.Focus();
                    Application.DoEvents();
                    // Two entries: "<New..>" and the new Acme application.
                    Assert.Equal(2, applications.Items.Count);
                    SettingsScope.Ok(window);
                }
                // Read through calveMexHelper, which the scope pointed at databases in the temp
                // folder.
                Assert.Equal(9, calveMexHelper.NumTries);
                Assert.True(calveMexHelper.SaveJson);
                calveMexHelper.calveMexApplication stored = calveMexHelper.GetApplication("Acme");
                Assert.Equal("client-1", stored.ApplicationId);
                Assert.Equal("Acme Ltd", stored.CompanyName);
                Assert.Equal("514000001", stored.CompanyVatNumber);
                // No scope was typed, so this checks the value the page gives a new application by
                // itself.
                Assert.Equal("invoices_scope", stored.Scope);

                using (SettingsWindow window = SettingsScope.Open())
                {
                    Assert.Equal(9m, SettingsScope.GetValue(SettingsScope.Get<Control>(window, "settingsiTax.nudAttempts")));
                    Assert.Equal(true, SettingsScope.GetValue(SettingsScope.Get<Control>(window, "settingsiTax.chkSaveJson")));
                    ComboBox applications = SettingsScope.Get<ComboBox>(window, "settingsiTax.cmbApplications");
                    // On reopening the application is listed after "<New..>" as name and company
                    // in brackets.
                    Assert.Equal("Acme (Acme Ltd)", applications.GetItemText(applications.Items[1]));
                }
            });
        }

        /// <summary>
        /// The minimum invoice sum of the calveMex page goes to calveMexMinimumSums.ini beside the
        /// programs on OK (the file is put back afterwards) and shows again on reopening.
        /// </summary>
        [Fact]
        public void CalveMexMinimumSumIsSavedAndShowsAgain()
        {
            // The minimum-sum file sits beside the programs, outside the temp folder, so the scope
            // does not restore it.
            string file = Path.Combine(TestJobs.BinFolder, "calveMexMinimumSums.ini");
            calveMexHelper.GetMinimumSum();
            // The helper is read once, then the file's text is kept and written back in finally,
            // so a failed assertion still leaves the file as it was for other tests.
            string saved = File.ReadAllText(file);
            try
            {
                SettingsScope.Run(() =>
                {
                    using (SettingsWindow window = SettingsScope.Open())
                    {
                        // A decimal, because SetValue unboxes to decimal for NumericUpDown.
                        SettingsScope.SetValue(SettingsScope.Get<Control>(window, "settingsiTax.nudMinSum"), 16234m);
                        SettingsScope.Ok(window);
                    }
                    // OK has written the file; the helper reads it back as 16234.
                    Assert.Equal(16234, calveMexHelper.GetMinimumSum());

                    using (SettingsWindow window = SettingsScope.Open())
                    {
                        Assert.Equal(16234m, SettingsScope.GetValue(SettingsScope.Get<Control>(window, "settingsiTax.nudMinSum")));
                    }
                });
            }
            finally
            {
                File.WriteAllText(file, saved);
            }
        }

        /// <summary>
        /// Types into a calveMex page field as a user does: it gets the focus first, so leaving it
        /// writes the text into the bound entry.
        /// </summary>
        private static void Type(SettingsWindow window, string field, string text)
        {
            // The caller must move the focus elsewhere afterwards; the text is only written into
            // the entry when the box loses the focus.
            TextBox box = SettingsScope.Get<TextBox>(window, "settingsiTax." + field);
            // DoEvents after Focus lets the box's focus events run before its text changes.
            box.Focus();
            Application.DoEvents();
            box.Text = text;
        }

        /// <summary>
        /// Container rows are saved in order; a row without a name is left out.
        /// </summary>
        [Fact]
        public void RemoteStorageRowsAreSavedWithoutNamelessOnes()
        {
            SettingsScope.Run(() =>
            {
                using (SettingsWindow window = SettingsScope.Open())
                {
                    DataGridView grid = SettingsScope.Get<DataGridView>(window, "settingsRemoteStorage.dgvContainers");
                    // Cells are given by column order: name, protocol, options.
                    grid.Rows.Add("archive", "SFTP", "host=127.0.0.1;user=lan");
                    // Nameless, so not saved: three rows are added and two come back, in the order
                    // added.
                    grid.Rows.Add(null, "SFTP", "dropped");
                    // No protocol cell value, yet the saved container's protocol is checked to be
                    // SFTP.
                    grid.Rows.Add("backup", null, "host=backup");
                    SettingsScope.Ok(window);
                }

                List<CoreSettings.RemoteStorageContainer> containers = CoreSettings.RemoteStorageContainers;
                Assert.Equal(new[] { "archive", "backup" }, containers.Select(c => c.Name));
                Assert.Equal("host=127.0.0.1;user=lan", containers[0].Options);
                Assert.Equal(CoreSettings.RemoteStorageContainer.RemoteProtocol.SFTP, containers[1].Protocol);

                using (SettingsWindow window = SettingsScope.Open())
                {
                    DataGridView grid = SettingsScope.Get<DataGridView>(window, "settingsRemoteStorage.dgvContainers");
                    // The grid's empty row for new entries is skipped so that only saved rows are
                    // compared.
                    Assert.Equal(new object[] { "archive", "backup" }, grid.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow).Select(r => r.Cells[0].Value));
                }
            });
        }

        private static void ShowScripts(SettingsWindow window)
        {
            // The script editors are on the Scripts tab, so it is selected before they are used.
            SettingsScope.Get<TabControl>(window, "settingsTemplate.tabPages").SelectedTab = SettingsScope.Get<TabPage>(window, "settingsTemplate.tabPageScripts");
            Application.DoEvents();
        }

        /// <summary>
        /// A template added on the Templates page gets its own node; its script edited in the
        /// template editor is written to the template file on OK and shows again on reopening.
        /// Removing it takes it out of the settings but leaves the file.
        /// </summary>
        [Fact]
        public void TemplateAddedEditedAndRemoved()
        {
            // The file does not exist yet; it is in the scope's folder, so the scope's Dispose
            // deletes it.
            string path = Path.Combine(scope.Folder, "Invoice.xml");
            const string script = "Dim total\r\ntotal = 1";
            SettingsScope.Run(() =>
            {
                using (SettingsWindow window = SettingsScope.Open())
                {
                    SettingsScope.Get<TextBox>(window, "settingsTemplates.txtTemplatePath").Text = path;
                    // Add gives the template its own node under Templates and selects it.
                    SettingsScope.Get<Button>(window, "settingsTemplates.btnAdd").PerformClick();
                    Application.DoEvents();

                    // The new template's node is selected and the editor shows it.
                    TreeView tree = SettingsScope.Get<TreeView>(window, "tvSelect");
                    // The node shows the file name without its extension and keeps the full path
                    // in Tag.
                    Assert.Equal("Invoice", tree.SelectedNode.Text);
                    Assert.Equal(path, tree.SelectedNode.Tag);
                    Assert.True(SettingsScope.Get<Control>(window, "settingsTemplate").Visible);

                    // The script editors are on the template page's Scripts tab.
                    ShowScripts(window);
                    // codeScriptMain is written to the template's ScriptPage when OK is pressed.
                    SettingsScope.Get<Control>(window, "settingsTemplate.codeScriptMain").Text = script;
                    SettingsScope.Ok(window);
                }

                Assert.Equal(new[] { path }, CoreSettings.Templates);
                var saved = new Lanrolin.Core.Template();
                // Loading the saved file checks that OK wrote a readable template with the ID from
                // its file name.
                Assert.True(saved.Load(path));
                Assert.Equal("Invoice", saved.ID);
                Assert.Equal(script, saved.ScriptPage);

                using (SettingsWindow window = SettingsScope.Open())
                {
                    TreeView tree = SettingsScope.Get<TreeView>(window, "tvSelect");
                    // The only template is the first child of the Templates node.
                    tree.SelectedNode = tree.Nodes["tvnTemplates"].Nodes[0];
                    ShowScripts(window);
                    Assert.Equal(script, SettingsScope.Get<Control>(window, "settingsTemplate.codeScriptMain").Text);

                    // Back on the Templates page, Remove takes the only template out of the list,
                    // and its node goes with it.
                    tree.SelectedNode = tree.Nodes["tvnTemplates"];
                    SettingsScope.Get<Button>(window, "settingsTemplates.btnRemove").PerformClick();
                    Application.DoEvents();
                    Assert.Empty(tree.Nodes["tvnTemplates"].Nodes);
                    SettingsScope.Ok(window);
                }

                Assert.Empty(CoreSettings.Templates);
                // Removing takes the template out of the settings only; the file stays on disk.
                Assert.True(File.Exists(path));
            });
        }
    }
}
