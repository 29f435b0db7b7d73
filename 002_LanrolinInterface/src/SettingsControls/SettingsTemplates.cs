using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Lanrolin.Core;

namespace Lanrolin.Interface.SettingsControls
{
    /// <summary>
    /// The list of templates (Settings.Templates, in matching order). Each entry is a loaded
    /// Template; the window hands the same binding source to the SettingsTemplate page, which
    /// edits the current one. Saving writes every template back to its file and the list of
    /// paths to the settings.
    /// </summary>
    public partial class SettingsTemplates : UserControl
    {
        /// <summary>
        /// List is a BindingList&lt;Template&gt;; Position is the template being edited.
        /// </summary>
        public BindingSource templateBindingSource = new BindingSource();

        /// <summary>
        /// Templates whose file exists but could not be read. They keep their place in the list
        /// and in the settings, but are never written, so a broken file is not overwritten with a
        /// blank template.
        /// </summary>
        private readonly HashSet<Template> unreadable = new HashSet<Template>();

        public event EventHandler SettingsChanged;

        /// <summary>
        /// Asks the window to show the template at templateBindingSource.Position.
        /// </summary>
        public event EventHandler TemplateSelected;

        public SettingsTemplates()
        {
            InitializeComponent();

            templateBindingSource.DataSource = new BindingList<Template>();
            lstTemplates.DataSource = templateBindingSource;
            lstTemplates.DisplayMember = "ID";
            lstTemplates.DoubleClick += btnEdit_Click;
        }

        public void LoadSettings()
        {
            unreadable.Clear();
            BindingList<Template> templates = new BindingList<Template>();
            foreach (string path in Settings.Templates)
            {
                Template template = new Template();
                try
                {
                    // A missing file gives a blank template with this path, written on save.
                    if (!template.Load(path))
                    {
                        template.ID = Path.GetFileNameWithoutExtension(path);
                    }
                }
                catch (Exception)
                {
                    template = new Template { Path = path, ID = Path.GetFileNameWithoutExtension(path) + " (unreadable)" };
                    unreadable.Add(template);
                }
                templates.Add(template);
            }
            templateBindingSource.DataSource = templates;
        }

        public void SaveSettings()
        {
            // Pushes a pending edit of the current template's bound fields into the template.
            templateBindingSource.EndEdit();

            List<string> failed = new List<string>();
            foreach (Template template in templateBindingSource.List.Cast<Template>().Where(t => !unreadable.Contains(t)))
            {
                try
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(template.Path));
                    template.Save();
                }
                catch (Exception ex)
                {
                    failed.Add(template.Path + ": " + ex.Message);
                }
            }
            Settings.Templates = templateBindingSource.List.Cast<Template>().Select(t => t.Path).ToList();

            if (failed.Count > 0)
            {
                MessageBox.Show(this, "These templates could not be saved:\n\n" + string.Join("\n", failed), "Templates", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// A bare name goes into the Template folder beside the program, with ".xml" added when it
        /// has no extension.
        /// </summary>
        private static string FullTemplatePath(string path)
        {
            if (!Path.IsPathRooted(path))
            {
                path = Path.Combine(Settings.LanrolinDirectory, "Template", path);
            }
            return Path.HasExtension(path) ? path : path + ".xml";
        }

        /// <summary>
        /// Adds the template file named in the box: an existing file is loaded, a new one starts
        /// blank with its file name as ID. A path already in the list is only selected.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(txtTemplatePath.Text))
            {
                MessageBox.Show(this, "Enter or browse for a template file first.", "Templates", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            string path = FullTemplatePath(txtTemplatePath.Text.Trim());
            List<Template> templates = templateBindingSource.List.Cast<Template>().ToList();
            int existing = templates.FindIndex(t => t.Path == path);
            if (existing < 0)
            {
                Template template = new Template();
                try
                {
                    if (!template.Load(path))
                    {
                        template.ID = Path.GetFileNameWithoutExtension(path);
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(this, "The template could not be read:\n\n" + ex.Message, "Templates", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                templateBindingSource.Add(template);
                existing = templateBindingSource.Count - 1;
                FireSettingsChanged(this, e);
            }
            templateBindingSource.Position = existing;
            txtTemplatePath.Text = string.Empty;
            TemplateSelected?.Invoke(this, e);
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog { CheckFileExists = false, Filter = "Templates|*.xml|All files|*.*", Title = "Template file" })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    txtTemplatePath.Text = dialog.FileName;
                }
            }
        }

        /// <summary>
        /// Takes the current template out of the list; its file stays on disk.
        /// </summary>
        private void btnRemove_Click(object sender, EventArgs e)
        {
            if (templateBindingSource.Position >= 0)
            {
                unreadable.Remove((Template)templateBindingSource.Current);
                ChangeList(() => templateBindingSource.RemoveCurrent());
                FireSettingsChanged(this, e);
            }
        }

        private void btnUp_Click(object sender, EventArgs e)
        {
            MoveCurrent(-1, e);
        }

        private void btnDown_Click(object sender, EventArgs e)
        {
            MoveCurrent(1, e);
        }

        /// <summary>
        /// Moves the current template one place; earlier templates are matched first.
        /// </summary>
        private void MoveCurrent(int step, EventArgs e)
        {
            int from = templateBindingSource.Position;
            int to = from + step;
            if (from < 0 || to < 0 || to >= templateBindingSource.Count)
            {
                return;
            }
            Template template = (Template)templateBindingSource.Current;
            ChangeList(() =>
            {
                templateBindingSource.RemoveAt(from);
                templateBindingSource.Insert(to, template);
            });
            templateBindingSource.Position = to;
            FireSettingsChanged(this, e);
        }

        /// <summary>
        /// Removes or moves templates with one list reset in place of item events: the template
        /// page's keys grid, bound through this source, mishandles a removed item on Mono.
        /// </summary>
        private void ChangeList(Action change)
        {
            templateBindingSource.RaiseListChangedEvents = false;
            try
            {
                change();
            }
            finally
            {
                templateBindingSource.RaiseListChangedEvents = true;
                templateBindingSource.ResetBindings(false);
            }
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
            if (templateBindingSource.Position >= 0)
            {
                TemplateSelected?.Invoke(this, e);
            }
        }

        private void FireSettingsChanged(object sender, EventArgs e)
        {
            SettingsChanged?.Invoke(sender, e);
        }
    }
}
