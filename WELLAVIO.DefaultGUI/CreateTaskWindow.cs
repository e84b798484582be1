/*
 * Builds a dialog that creates a task, or edits one, through a task plug-in's editor. The
 * constructor fills EditorCombo and m_Editors in the same loop, so a combo index is also an index
 * into m_Editors. Choosing an entry makes a fresh edition control and hosts it in EditorPanel.
 * That choice sets m_Editor and m_EditorControl, which both FillFromTask and SaveBtn_Click need,
 * so an editor must be selected before either runs. Save asks the editor to write the task file,
 * and the dialog closes with OK only when that succeeds.
 */
#region

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using WELLAVIO.TaskPluginBase;
using WELLAVIO.Utils;

#endregion

namespace WELLAVIO.DefaultGUI
{
    /// <summary>
    /// Creates a task, or edits an existing one, through the edition control of a task plug-in's
    /// editor.
    /// </summary>
    public class CreateTaskWindow : Form
    {
        private Label label1;
        private ComboBox EditorCombo;
        private Label label2;
        private TextBox NameEdit;
        private Panel EditorPanel;
        private Button SaveBtn;
        private Button CancelBtn;

        /// <summary>
        /// Kept parallel to EditorCombo.Items: entry i of the combo is m_Editors[i], because both
        /// are added together in the constructor loop.
        /// </summary>
        private List<Lazy<ITaskPluginEditor, ITaskPluginAttributes>> m_Editors = new List<Lazy<ITaskPluginEditor, ITaskPluginAttributes>>();
        /// <summary>
        /// Null until a combo selection fires EditorCombo_SelectedIndexChanged; SaveBtn_Click does
        /// nothing while it is null.
        /// </summary>
        private Lazy<ITaskPluginEditor, ITaskPluginAttributes> m_Editor;
        private UserControl m_EditorControl;
        /// <summary>
        /// Null when creating a task; otherwise the task whose FullPath is saved over, with the
        /// name checks skipped.
        /// </summary>
        private Task m_Task;

        /// <summary>
        /// With no plug-in given, the user picks one of the editors.
        /// </summary>
        public CreateTaskWindow()
            : this(null, null)
        {
        }

        public CreateTaskWindow(ITaskPluginAttributes plugin)
            : this(plugin, null)
        {
        }

        /// <summary>
        /// The editor is the one whose metadata matches the plug-in; with none,
        /// NotImplementedException is thrown. A given task is edited in place.
        /// </summary>
        public CreateTaskWindow(ITaskPluginAttributes plugin, Task task)
        {
            InitializeComponent();
            m_Task = task;

            foreach (var editor in TaskEditorHelper.NewInstance.AllPlugins)
            {
                // With a plug-in given, both its name and its TaskExtensions string must match
                // exactly. With none, every editor is listed.
                if (plugin == null || (editor.Metadata.PluginName == plugin.PluginName && editor.Metadata.TaskExtensions == plugin.TaskExtensions))
                {
                    m_Editors.Add(editor);
                    EditorCombo.Items.Add(editor.Metadata.PluginName);
                }
            }

            if (plugin == null)
            {
                // Nothing is selected here, so the panel stays empty until the user picks an
                // editor.
                return;
            }

            if (EditorCombo.Items.Count == 0)
            {
                throw new NotImplementedException("No editor found for plugin " + plugin.PluginName);
            }

            // Selecting the only editor loads its control.
            EditorCombo.SelectedIndex = 0;
            // The combo is locked so the editor can't be swapped after it was chosen from the
            // plug-in.
            EditorCombo.Enabled = false;

            if (task != null)
            {
                NameEdit.Text = task.Name;
                NameEdit.Enabled = false;
                // m_Editor and m_EditorControl were set by the SelectedIndex assignment above, so
                // this call must come after it.
                m_Editor.Value.FillFromTask(m_EditorControl, task.FullPath);
            }
        }

        private void EditorCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            m_Editor = m_Editors[EditorCombo.SelectedIndex];
            // Each selection creates a new control, so values typed into the previous editor's
            // control are not carried over.
            m_EditorControl = m_Editor.Value.TaskEditionControl();
            UtilsGUI.Tools.LoadControlInPanel(m_EditorControl, EditorPanel, this);
        }

        private void SaveBtn_Click(object sender, EventArgs e)
        {
            if (m_Editor == null)
            {
                return;
            }

            Task task = m_Task;
            if (task == null)
            {
                // A new task goes into the tasks folder with the plug-in's first extension.
                task = new Task(MainConfig.TasksFolder, NameEdit.Text, m_Editor.Metadata.TaskExtensions.Split(';')[0]);

                // A null, empty or whitespace name shows an error and leaves the dialog open.
                if (string.IsNullOrWhiteSpace(NameEdit.Text))
                {
                    MessageBox.Show(this, "Could not create task. A name is needed.", "Error creating", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // This refuses a path that already exists, so creating never overwrites a file.
                // Editing skips this check and saves over the task's own file.
                if (task.Exists)
                {
                    MessageBox.Show(this, "Could not create task. New path is already used.", "Error creating", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }

            TaskSaveResult result = m_Editor.Value.Save(m_EditorControl, task.FullPath);

            // Failures always show their message; successes show one only when the editor asks for
            // it.
            if (!result.Succeed || result.AlwaysDisplayMessage)
            {
                MessageBox.Show(this, result.Message, "Save task", MessageBoxButtons.OK, result.Succeed ? MessageBoxIcon.Information : MessageBoxIcon.Error);
            }

            if (result.Succeed)
            {
                // Setting DialogResult closes the modal dialog with OK; after a failed save it
                // stays open.
                DialogResult = DialogResult.OK;
            }
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.EditorCombo = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.NameEdit = new System.Windows.Forms.TextBox();
            this.EditorPanel = new System.Windows.Forms.Panel();
            this.SaveBtn = new System.Windows.Forms.Button();
            this.CancelBtn = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Text = "Editor";
            // 
            // EditorCombo
            // 
            this.EditorCombo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.EditorCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.EditorCombo.Location = new System.Drawing.Point(80, 12);
            this.EditorCombo.Name = "EditorCombo";
            this.EditorCombo.Size = new System.Drawing.Size(292, 21);
            this.EditorCombo.TabIndex = 0;
            this.EditorCombo.SelectedIndexChanged += new System.EventHandler(this.EditorCombo_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 42);
            this.label2.Name = "label2";
            this.label2.Text = "Name";
            // 
            // NameEdit
            // 
            this.NameEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.NameEdit.Location = new System.Drawing.Point(80, 39);
            this.NameEdit.Name = "NameEdit";
            this.NameEdit.Size = new System.Drawing.Size(292, 20);
            this.NameEdit.TabIndex = 1;
            // 
            // EditorPanel
            // 
            this.EditorPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.EditorPanel.Location = new System.Drawing.Point(12, 65);
            this.EditorPanel.Name = "EditorPanel";
            this.EditorPanel.Size = new System.Drawing.Size(360, 50);
            this.EditorPanel.TabIndex = 2;
            // 
            // SaveBtn
            // 
            this.SaveBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.SaveBtn.Location = new System.Drawing.Point(297, 121);
            this.SaveBtn.Name = "SaveBtn";
            this.SaveBtn.Size = new System.Drawing.Size(75, 23);
            this.SaveBtn.TabIndex = 3;
            this.SaveBtn.Text = "Save";
            this.SaveBtn.UseVisualStyleBackColor = true;
            this.SaveBtn.Click += new System.EventHandler(this.SaveBtn_Click);
            // 
            // CancelBtn
            // 
            this.CancelBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CancelBtn.Location = new System.Drawing.Point(216, 121);
            this.CancelBtn.Name = "CancelBtn";
            this.CancelBtn.Size = new System.Drawing.Size(75, 23);
            this.CancelBtn.TabIndex = 4;
            this.CancelBtn.Text = "Cancel";
            this.CancelBtn.UseVisualStyleBackColor = true;
            // 
            // CreateTaskWindow
            // 
            this.AcceptButton = this.SaveBtn;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.CancelBtn;
            this.ClientSize = new System.Drawing.Size(384, 156);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.EditorCombo);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.NameEdit);
            this.Controls.Add(this.EditorPanel);
            this.Controls.Add(this.SaveBtn);
            this.Controls.Add(this.CancelBtn);
            this.Name = "CreateTaskWindow";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Task";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
