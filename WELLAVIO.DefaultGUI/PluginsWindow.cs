/*
 * Shows the plugins reported by three helpers (task handlers, interface plugins and task editors)
 * as rows of one sortable grid, and lets the user act on the selected row. On load, each plugin
 * becomes a row whose last cell is the assembly name the helper returns for a dictionary of that
 * plugin's metadata. Only task editor rows store their metadata in the row's Tag. The context
 * menu, double-click and CreateTask all test that Tag before offering task creation, while "View
 * handled tasks" passes the row's first cell, its extensions, to TasksWindow.
 */
#region

using System;
using System.ComponentModel;
using System.Windows.Forms;
using WELLAVIO.TaskPluginBase;
using WELLAVIO.Utils;
using WELLAVIO.InterfacePluginBase;

#endregion

namespace WELLAVIO.DefaultGUI
{
    public class PluginsWindow : Form
    {
        private IContainer components;
        /// <summary>
        /// Column order is Extensions, Name, Type, Description, Version, Author, Author Mail,
        /// Plugin DLL. Each row's cell array must follow this order, and a row's Text is its
        /// Extensions cell.
        /// </summary>
        private WELLAVIO.UtilsGUI.SortableListView PluginsLV;
        private ColumnHeader colName;
        private ColumnHeader colSummary;
        private ColumnHeader colVersion;
        private ColumnHeader colAuthor;
        private ColumnHeader colMail;
        private ColumnHeader colType;
        private ColumnHeader colDll;
        private ColumnHeader colExtensions;
        private ContextMenuStrip RightClickMenu;
        private ToolStripMenuItem createTaskToolStripMenuItem;
        private ToolStripMenuItem viewHandledTasksToolStripMenuItem;

        public PluginsWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The components container owns RightClickMenu, which was created with it, so disposing
        /// the container also disposes the menu.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.PluginsLV = new WELLAVIO.UtilsGUI.SortableListView();
            this.colExtensions = new System.Windows.Forms.ColumnHeader();
            this.colName = new System.Windows.Forms.ColumnHeader();
            this.colType = new System.Windows.Forms.ColumnHeader();
            this.colSummary = new System.Windows.Forms.ColumnHeader();
            this.colVersion = new System.Windows.Forms.ColumnHeader();
            this.colAuthor = new System.Windows.Forms.ColumnHeader();
            this.colMail = new System.Windows.Forms.ColumnHeader();
            this.colDll = new System.Windows.Forms.ColumnHeader();
            this.RightClickMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.createTaskToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewHandledTasksToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.RightClickMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // PluginsLV
            // 
            this.PluginsLV.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colExtensions,
            this.colName,
            this.colType,
            this.colSummary,
            this.colVersion,
            this.colAuthor,
            this.colMail,
            this.colDll});
            this.PluginsLV.ContextMenuStrip = this.RightClickMenu;
            this.PluginsLV.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PluginsLV.FullRowSelect = true;
            this.PluginsLV.GridLines = true;
            this.PluginsLV.Location = new System.Drawing.Point(0, 0);
            this.PluginsLV.MultiSelect = false;
            this.PluginsLV.Name = "PluginsLV";
            this.PluginsLV.Size = new System.Drawing.Size(628, 253);
            this.PluginsLV.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.PluginsLV.TabIndex = 0;
            this.PluginsLV.UseCompatibleStateImageBehavior = false;
            this.PluginsLV.View = System.Windows.Forms.View.Details;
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
            // colDll
            // 
            this.colDll.Text = "Plugin DLL";
            // 
            // RightClickMenu
            // 
            this.RightClickMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.createTaskToolStripMenuItem,
            this.viewHandledTasksToolStripMenuItem});
            this.RightClickMenu.Name = "RightClickMenu";
            this.RightClickMenu.Size = new System.Drawing.Size(175, 48);
            this.RightClickMenu.Opening += new System.ComponentModel.CancelEventHandler(this.RightClickMenu_Opening);
            // 
            // createTaskToolStripMenuItem
            // 
            this.createTaskToolStripMenuItem.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.createTaskToolStripMenuItem.Name = "createTaskToolStripMenuItem";
            this.createTaskToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
            this.createTaskToolStripMenuItem.Text = "Create task";
            this.createTaskToolStripMenuItem.Click += new System.EventHandler(this.createTaskToolStripMenuItem_Click);
            // 
            // viewHandledTasksToolStripMenuItem
            // 
            this.viewHandledTasksToolStripMenuItem.Name = "viewHandledTasksToolStripMenuItem";
            this.viewHandledTasksToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
            this.viewHandledTasksToolStripMenuItem.Text = "View handled tasks";
            this.viewHandledTasksToolStripMenuItem.Click += new System.EventHandler(this.viewHandledTasksToolStripMenuItem_Click);
            // 
            // PluginsWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(628, 253);
            this.Controls.Add(this.PluginsLV);
            this.Name = "PluginsWindow";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Plugins";
            this.Load += new System.EventHandler(this.PluginsWindow_Load);
            this.RightClickMenu.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private void PluginsWindow_Load(object sender, EventArgs e)
        {
            // One dictionary is reused for every plugin of all three kinds. It is cleared before
            // each one because Dictionary.Add throws on a key that is already present.
            var map = new System.Collections.Generic.Dictionary<string, string>();

            //Load all the processing plugins
            TaskPluginHelper handlers = TaskPluginHelper.NewInstance;

            foreach (var item in handlers.AllPlugins)
            {
                map.Clear(); //Clear the values, then add to the map
                // Only task handlers put TaskExtensions into the map, so the handler map has six
                // keys and the other two kinds have five.
                map.Add("TaskExtensions", item.Metadata.TaskExtensions);
                map.Add("PluginName", item.Metadata.PluginName);
                map.Add("PluginSummary", item.Metadata.PluginSummary);
                map.Add("PluginVersion", item.Metadata.PluginVersion);
                map.Add("PluginAuthor", item.Metadata.PluginAuthor);
                map.Add("PluginAuthorMail", item.Metadata.PluginAuthorMail);

                // The literal "Task Handler" fills the Type column. The last cell is whatever name
                // the helper derives from the map just built.
                var row = new ListViewItem(new [] { item.Metadata.TaskExtensions, item.Metadata.PluginName, "Task Handler", item.Metadata.PluginSummary, item.Metadata.PluginVersion, item.Metadata.PluginAuthor, item.Metadata.PluginAuthorMail, handlers.GetAssemblyName(map) });
                PluginsLV.Items.Add(row);
            }

            // Load all the new interface plugins
            {
                InterfacePluginHelper interfaces = InterfacePluginHelper.NewInstance;

                foreach (var item in interfaces.AllPlugins)
                {
                    map.Clear(); //Clear the values, then add to the map
                    map.Add("PluginName", item.Metadata.PluginName);
                    map.Add("PluginSummary", item.Metadata.PluginSummary);
                    map.Add("PluginVersion", item.Metadata.PluginVersion);
                    map.Add("PluginAuthor", item.Metadata.PluginAuthor);
                    map.Add("PluginAuthorMail", item.Metadata.PluginAuthorMail);

                    // Interface plugins get an empty Extensions cell. Their row Text is therefore
                    // blank, so RightClickMenu_Opening disables "View handled tasks" for them.
                    var row = new ListViewItem(new[] { string.Empty, item.Metadata.PluginName, "User Interface", item.Metadata.PluginSummary, item.Metadata.PluginVersion, item.Metadata.PluginAuthor, item.Metadata.PluginAuthorMail, interfaces.GetAssemblyName(map) });
                    PluginsLV.Items.Add(row);
                }


                // Load all task editors
                {
                    TaskEditorHelper helpers = TaskEditorHelper.NewInstance;

                    foreach (var item in helpers.AllPlugins)
                    {
                        map.Clear(); //Clear the values, then add to the map
                        map.Add("PluginName", item.Metadata.PluginName);
                        map.Add("PluginSummary", item.Metadata.PluginSummary);
                        map.Add("PluginVersion", item.Metadata.PluginVersion);
                        map.Add("PluginAuthor", item.Metadata.PluginAuthor);
                        map.Add("PluginAuthorMail", item.Metadata.PluginAuthorMail);

                        var row = new ListViewItem(new[] { item.Metadata.TaskExtensions, item.Metadata.PluginName, "Task Editor", item.Metadata.PluginSummary, item.Metadata.PluginVersion, item.Metadata.PluginAuthor, item.Metadata.PluginAuthorMail, helpers.GetAssemblyName(map) });
                        // Task editor rows are the only rows given a Tag. Handler and interface
                        // rows keep a null Tag, so they can never create a task.
                        row.Tag = item.Metadata;

                        PluginsLV.Items.Add(row);
                    }
                }
            }
        }

        private void createTaskToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CreateTask();
        }

        private void viewHandledTasksToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // MultiSelect is off, so at most one row is selected and index 0 is that row.
            if (PluginsLV.SelectedItems.Count <= 0)
                return;

            var item = PluginsLV.SelectedItems[0];
            // The extensions string becomes the argument to TasksWindow. The using block disposes
            // the window once the modal dialog closes.
            using (var w = new TasksWindow( item.Text))
                w.ShowDialog(this);
        }

        private void CreateTask()
        {
            if (PluginsLV.SelectedItems.Count <= 0)
                return;

            var item = PluginsLV.SelectedItems[0];
            // The as-cast yields null when the Tag is missing or is not an ITaskPluginAttributes,
            // and in that case nothing opens.
            var md = item.Tag as ITaskPluginAttributes;
            if (md == null) return;

            using (var w = new CreateTaskWindow(md))
                w.ShowDialog(this);
        }

        private void RightClickMenu_Opening(object sender, CancelEventArgs e)
        {
            // With no selection, both items keep whatever enabled state and font the previous
            // opening left them with.
            if (PluginsLV.SelectedItems.Count <= 0)
                return;
            var item = PluginsLV.SelectedItems[0];
            viewHandledTasksToolStripMenuItem.Enabled = !string.IsNullOrWhiteSpace(item.Text);
            createTaskToolStripMenuItem.Enabled = item.Tag != null && item.Tag is ITaskPluginAttributes;
            // A new Font is built from the current one each time the menu opens: bold when the row
            // has a Tag, regular otherwise.
            createTaskToolStripMenuItem.Font = new System.Drawing.Font(createTaskToolStripMenuItem.Font, item.Tag == null ? System.Drawing.FontStyle.Regular : System.Drawing.FontStyle.Bold);
        }

        private void PluginsLV_DoubleClick(object sender, EventArgs e)
        {
            if (PluginsLV.SelectedItems.Count <= 0)
                return;
            var item = PluginsLV.SelectedItems[0];
            // This check mirrors the one in CreateTask, so double-clicking a handler or interface
            // row does nothing.
            if (item.Tag != null && item.Tag is ITaskPluginAttributes)
                CreateTask();
        }
    }
}
