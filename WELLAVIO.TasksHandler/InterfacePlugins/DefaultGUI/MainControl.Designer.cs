using System.Windows.Forms;

namespace WELLAVIO.TasksHandler.InterfacePlugins.DefaultGUI
{
    partial class MainControl
    {
        /// <summary> 
        /// Variable nécessaire au concepteur.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Nettoyage des ressources utilisées.
        /// </summary>
        /// <param name="disposing">true si les ressources managées doivent être supprimées ; sinon, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Composants Designer

        /// <summary> 
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas 
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.CreateTaskBtn = new System.Windows.Forms.Button();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.TaskRightClickMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.processToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.renameToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.moveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.PluginsRightClickMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.createTaskToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.getPluginPathToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.label1 = new System.Windows.Forms.Label();
            this.FolderBrowserDlg = new System.Windows.Forms.FolderBrowserDialog();
            this.SaveFileDlg = new System.Windows.Forms.SaveFileDialog();
            this.HandledOnlyRadio = new System.Windows.Forms.RadioButton();
            this.label2 = new System.Windows.Forms.Label();
            this.TasksWithSelectedPluginRadio = new System.Windows.Forms.RadioButton();
            this.AllTasksRadio = new System.Windows.Forms.RadioButton();
            this.TasksLV = new WELLAVIO.TasksHandler.UtilsGUI.SortableListView();
            this.columnHeader1 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader2 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.colTaskPlugin = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.colIsTemp = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.colPath = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.PluginsLV = new WELLAVIO.TasksHandler.UtilsGUI.SortableListView();
            this.colExtensions = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.colName = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.colType = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.colSummary = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.colVersion = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.colAuthor = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.colMail = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.TaskRightClickMenu.SuspendLayout();
            this.PluginsRightClickMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // CreateTaskBtn
            // 
            this.CreateTaskBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.CreateTaskBtn.Location = new System.Drawing.Point(623, 4);
            this.CreateTaskBtn.Name = "CreateTaskBtn";
            this.CreateTaskBtn.Size = new System.Drawing.Size(90, 21);
            this.CreateTaskBtn.TabIndex = 8;
            this.CreateTaskBtn.Text = "Create Task";
            this.CreateTaskBtn.UseVisualStyleBackColor = true;
            this.CreateTaskBtn.Click += new System.EventHandler(this.CreateTaskBtn_Click);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.AllTasksRadio);
            this.splitContainer1.Panel1.Controls.Add(this.TasksWithSelectedPluginRadio);
            this.splitContainer1.Panel1.Controls.Add(this.label2);
            this.splitContainer1.Panel1.Controls.Add(this.HandledOnlyRadio);
            this.splitContainer1.Panel1.Controls.Add(this.CreateTaskBtn);
            this.splitContainer1.Panel1.Controls.Add(this.TasksLV);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.PluginsLV);
            this.splitContainer1.Panel2.Controls.Add(this.label1);
            this.splitContainer1.Size = new System.Drawing.Size(716, 426);
            this.splitContainer1.SplitterDistance = 213;
            this.splitContainer1.TabIndex = 9;
            // 
            // TaskRightClickMenu
            // 
            this.TaskRightClickMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.processToolStripMenuItem,
            this.renameToolStripMenuItem,
            this.moveToolStripMenuItem,
            this.copyToolStripMenuItem,
            this.editToolStripMenuItem,
            this.deleteToolStripMenuItem});
            this.TaskRightClickMenu.Name = "RightClickMenu";
            this.TaskRightClickMenu.Size = new System.Drawing.Size(118, 136);
            this.TaskRightClickMenu.Opening += new System.ComponentModel.CancelEventHandler(this.TaskRightClickMenu_Opening);
            // 
            // processToolStripMenuItem
            // 
            this.processToolStripMenuItem.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.processToolStripMenuItem.Name = "processToolStripMenuItem";
            this.processToolStripMenuItem.Size = new System.Drawing.Size(117, 22);
            this.processToolStripMenuItem.Text = "Process";
            this.processToolStripMenuItem.Click += new System.EventHandler(this.processToolStripMenuItem_Click);
            // 
            // renameToolStripMenuItem
            // 
            this.renameToolStripMenuItem.Name = "renameToolStripMenuItem";
            this.renameToolStripMenuItem.Size = new System.Drawing.Size(117, 22);
            this.renameToolStripMenuItem.Text = "Rename";
            this.renameToolStripMenuItem.Click += new System.EventHandler(this.renameToolStripMenuItem_Click);
            // 
            // moveToolStripMenuItem
            // 
            this.moveToolStripMenuItem.Name = "moveToolStripMenuItem";
            this.moveToolStripMenuItem.Size = new System.Drawing.Size(117, 22);
            this.moveToolStripMenuItem.Text = "Move";
            this.moveToolStripMenuItem.Click += new System.EventHandler(this.moveToolStripMenuItem_Click);
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.Size = new System.Drawing.Size(117, 22);
            this.copyToolStripMenuItem.Text = "Copy";
            this.copyToolStripMenuItem.Click += new System.EventHandler(this.copyToolStripMenuItem_Click);
            // 
            // editToolStripMenuItem
            // 
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            this.editToolStripMenuItem.Size = new System.Drawing.Size(117, 22);
            this.editToolStripMenuItem.Text = "Edit";
            this.editToolStripMenuItem.Click += new System.EventHandler(this.editToolStripMenuItem_Click);
            // 
            // deleteToolStripMenuItem
            // 
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            this.deleteToolStripMenuItem.Size = new System.Drawing.Size(117, 22);
            this.deleteToolStripMenuItem.Text = "Delete";
            this.deleteToolStripMenuItem.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);
            // 
            // PluginsRightClickMenu
            // 
            this.PluginsRightClickMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.createTaskToolStripMenuItem,
            this.getPluginPathToolStripMenuItem});
            this.PluginsRightClickMenu.Name = "RightClickMenu";
            this.PluginsRightClickMenu.Size = new System.Drawing.Size(157, 48);
            this.PluginsRightClickMenu.Opening += new System.ComponentModel.CancelEventHandler(this.PluginsRightClickMenu_Opening);
            // 
            // createTaskToolStripMenuItem
            // 
            this.createTaskToolStripMenuItem.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.createTaskToolStripMenuItem.Name = "createTaskToolStripMenuItem";
            this.createTaskToolStripMenuItem.Size = new System.Drawing.Size(156, 22);
            this.createTaskToolStripMenuItem.Text = "Create task";
            this.createTaskToolStripMenuItem.Click += new System.EventHandler(this.createTaskToolStripMenuItem_Click);
            // 
            // getPluginPathToolStripMenuItem
            // 
            this.getPluginPathToolStripMenuItem.Name = "getPluginPathToolStripMenuItem";
            this.getPluginPathToolStripMenuItem.Size = new System.Drawing.Size(156, 22);
            this.getPluginPathToolStripMenuItem.Text = "Get Plugin path";
            this.getPluginPathToolStripMenuItem.Click += new System.EventHandler(this.getPluginPathToolStripMenuItem_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 7);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(86, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Available plugins";
            // 
            // SaveFileDlg
            // 
            this.SaveFileDlg.SupportMultiDottedExtensions = true;
            // 
            // HandledOnlyRadio
            // 
            this.HandledOnlyRadio.AutoSize = true;
            this.HandledOnlyRadio.Checked = true;
            this.HandledOnlyRadio.Location = new System.Drawing.Point(43, 6);
            this.HandledOnlyRadio.Name = "HandledOnlyRadio";
            this.HandledOnlyRadio.Size = new System.Drawing.Size(115, 17);
            this.HandledOnlyRadio.TabIndex = 9;
            this.HandledOnlyRadio.Text = "Handled tasks only";
            this.HandledOnlyRadio.UseVisualStyleBackColor = true;
            this.HandledOnlyRadio.CheckedChanged += new System.EventHandler(this.HandledOnlyRadio_CheckedChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(3, 8);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(34, 13);
            this.label2.TabIndex = 10;
            this.label2.Text = "Show";
            // 
            // TasksWithSelectedPluginRadio
            // 
            this.TasksWithSelectedPluginRadio.AutoSize = true;
            this.TasksWithSelectedPluginRadio.Location = new System.Drawing.Point(164, 6);
            this.TasksWithSelectedPluginRadio.Name = "TasksWithSelectedPluginRadio";
            this.TasksWithSelectedPluginRadio.Size = new System.Drawing.Size(183, 17);
            this.TasksWithSelectedPluginRadio.TabIndex = 11;
            this.TasksWithSelectedPluginRadio.Text = "Tasks handled by selected plugin";
            this.TasksWithSelectedPluginRadio.UseVisualStyleBackColor = true;
            this.TasksWithSelectedPluginRadio.CheckedChanged += new System.EventHandler(this.TasksWithSpecificPluginRadio_CheckedChanged);
            // 
            // AllTasksRadio
            // 
            this.AllTasksRadio.AutoSize = true;
            this.AllTasksRadio.Location = new System.Drawing.Point(358, 6);
            this.AllTasksRadio.Name = "AllTasksRadio";
            this.AllTasksRadio.Size = new System.Drawing.Size(64, 17);
            this.AllTasksRadio.TabIndex = 12;
            this.AllTasksRadio.Text = "All tasks";
            this.AllTasksRadio.UseVisualStyleBackColor = true;
            this.AllTasksRadio.CheckedChanged += new System.EventHandler(this.AllTasksRadio_CheckedChanged);
            // 
            // TasksLV
            // 
            this.TasksLV.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TasksLV.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.colTaskPlugin,
            this.colIsTemp,
            this.colPath});
            this.TasksLV.ContextMenuStrip = this.TaskRightClickMenu;
            this.TasksLV.FullRowSelect = true;
            this.TasksLV.GridLines = true;
            this.TasksLV.HideSelection = false;
            this.TasksLV.Location = new System.Drawing.Point(6, 31);
            this.TasksLV.MultiSelect = false;
            this.TasksLV.Name = "TasksLV";
            this.TasksLV.Size = new System.Drawing.Size(707, 179);
            this.TasksLV.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.TasksLV.TabIndex = 4;
            this.TasksLV.UseCompatibleStateImageBehavior = false;
            this.TasksLV.View = System.Windows.Forms.View.Details;
            this.TasksLV.DoubleClick += new System.EventHandler(this.TasksLV_DoubleClick);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Name";
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Type";
            this.columnHeader2.Width = 61;
            // 
            // colTaskPlugin
            // 
            this.colTaskPlugin.Text = "Plugin";
            // 
            // colIsTemp
            // 
            this.colIsTemp.Text = "Temporary";
            // 
            // colPath
            // 
            this.colPath.Text = "Path";
            // 
            // PluginsLV
            // 
            this.PluginsLV.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.PluginsLV.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colExtensions,
            this.colName,
            this.colType,
            this.colSummary,
            this.colVersion,
            this.colAuthor,
            this.colMail});
            this.PluginsLV.ContextMenuStrip = this.PluginsRightClickMenu;
            this.PluginsLV.FullRowSelect = true;
            this.PluginsLV.GridLines = true;
            this.PluginsLV.HideSelection = false;
            this.PluginsLV.Location = new System.Drawing.Point(6, 30);
            this.PluginsLV.MultiSelect = false;
            this.PluginsLV.Name = "PluginsLV";
            this.PluginsLV.Size = new System.Drawing.Size(707, 176);
            this.PluginsLV.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.PluginsLV.TabIndex = 1;
            this.PluginsLV.UseCompatibleStateImageBehavior = false;
            this.PluginsLV.View = System.Windows.Forms.View.Details;
            this.PluginsLV.SelectedIndexChanged += new System.EventHandler(this.PluginsLV_SelectedIndexChanged);
            this.PluginsLV.DoubleClick += new System.EventHandler(this.PluginsLV_DoubleClick);
            // 
            // colExtensions
            // 
            this.colExtensions.Text = "Extensions";
            // 
            // colName
            // 
            this.colName.Text = "Name";
            // 
            // colType
            // 
            this.colType.Text = "Type";
            // 
            // colSummary
            // 
            this.colSummary.Text = "Description";
            // 
            // colVersion
            // 
            this.colVersion.Text = "Version";
            // 
            // colAuthor
            // 
            this.colAuthor.Text = "Author";
            // 
            // colMail
            // 
            this.colMail.Text = "Author Mail";
            // 
            // MainControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "MainControl";
            this.Size = new System.Drawing.Size(716, 426);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.TaskRightClickMenu.ResumeLayout(false);
            this.PluginsRightClickMenu.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        #region Variables

        private UtilsGUI.SortableListView PluginsLV;
        private System.Windows.Forms.ColumnHeader colExtensions;
        private System.Windows.Forms.ColumnHeader colName;
        private System.Windows.Forms.ColumnHeader colType;
        private System.Windows.Forms.ColumnHeader colSummary;
        private System.Windows.Forms.ColumnHeader colVersion;
        private System.Windows.Forms.ColumnHeader colAuthor;
        private System.Windows.Forms.ColumnHeader colMail;
        private UtilsGUI.SortableListView TasksLV;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader colTaskPlugin;
        private System.Windows.Forms.ColumnHeader colIsTemp;
        private System.Windows.Forms.ColumnHeader colPath;
        private System.Windows.Forms.Button CreateTaskBtn;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.Label label1;
        private ContextMenuStrip PluginsRightClickMenu;
        private ToolStripMenuItem createTaskToolStripMenuItem;
        private ContextMenuStrip TaskRightClickMenu;
        private ToolStripMenuItem processToolStripMenuItem;
        private ToolStripMenuItem renameToolStripMenuItem;
        private ToolStripMenuItem moveToolStripMenuItem;
        private ToolStripMenuItem copyToolStripMenuItem;
        private ToolStripMenuItem editToolStripMenuItem;
        private ToolStripMenuItem deleteToolStripMenuItem;
        private FolderBrowserDialog FolderBrowserDlg;
        private SaveFileDialog SaveFileDlg;
        private ToolStripMenuItem getPluginPathToolStripMenuItem;
        private RadioButton TasksWithSelectedPluginRadio;
        private Label label2;
        private RadioButton HandledOnlyRadio;
        private RadioButton AllTasksRadio;

        #endregion
    }
}
