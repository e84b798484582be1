/*
 * Shows two lists, one of installed plugins and one of task files, and lets the user create,
 * rename, move, copy, edit, delete and process tasks from them. FillPluginsList merges task
 * handlers, task editors and interface plugins into one plugin list, and each row's Tag holds that
 * plugin's metadata. FillTasksList rescans the tasks and temp folders and builds task rows under
 * two shared settings, TasksListHandledOnly and TasksListExtensionFilter, so the radio buttons and
 * plugin selection set those settings first and then call it. OnEnable must run before either list
 * shows anything, and the menu handlers rebuild a Task from the selected row's Name, which holds
 * its full path.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using WELLAVIO.TaskPluginBase;
using WELLAVIO.InterfacePluginBase;
using WELLAVIO.Utils;
using System.IO;
using WELLAVIO.Core;
using WELLAVIO.UtilsGUI;

namespace WELLAVIO.DefaultGUI
{
    [Export(typeof(IInterfacePlugin))]
    [ExportMetadata("PluginName", "Tasks Manager")]
    [ExportMetadata("PluginSummary", "Plugin to manage and launch the tasks through a graphical user interface")]
    [ExportMetadata("PluginVersion", "1.0.0")]
    [ExportMetadata("PluginAuthor", "Plugin Author")]
    [ExportMetadata("PluginAuthorMail", "author@plugins.example")]
    public partial class MainControl : UserControl, IInterfacePlugin
    {

        /// <summary>
        /// Backing fields for the lazily built helper properties below; other code reads the
        /// properties, so these stay null until first use.
        /// </summary>
        private TaskPluginHelper m_TasksHelper;
        private InterfacePluginHelper m_InterfaceHelper;
        private TaskEditorHelper m_EditorHelper;
        
        /// <summary>
        /// Only builds the controls; both lists stay empty until OnEnable fills them.
        /// </summary>
        public MainControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Opens the creation dialog with no plugin preset and refreshes the task list once it
        /// closes, whatever the user did in it.
        /// </summary>
        private void CreateTaskBtn_Click(object sender, EventArgs e)
        {
            using (CreateTaskWindow window = new CreateTaskWindow())
                window.ShowDialog(this);
            FillTasksList();
        }

        /// <summary>
        /// Resets the filter to handled tasks with no extension limit, which matches the designer
        /// default where HandledOnlyRadio starts checked.
        /// </summary>
        public bool OnEnable()
        {
            TasksListHandledOnly = true;
            TasksListExtensionFilter = null;
            FillPluginsList();
            FillTasksList();
            
            return true;
        }

        public bool OnDisable()
        {
            return true;
        }

        /// <summary>
        /// Gets TaskPluginHelper.NewInstance on first access and keeps it for the life of the
        /// control; InterfaceHelper and EditorHelper below follow the same pattern.
        /// </summary>
        private TaskPluginHelper TasksHelper
        {
            get
            {
                if (m_TasksHelper == null)
                {
                    m_TasksHelper = TaskPluginHelper.NewInstance;
                }
                return m_TasksHelper;
            }
        }

        private InterfacePluginHelper InterfaceHelper
        {
            get
            {
                if (m_InterfaceHelper == null)
                {
                    m_InterfaceHelper = InterfacePluginHelper.NewInstance;
                }
                return m_InterfaceHelper;
            }
        }

        private TaskEditorHelper EditorHelper
        {
            get
            {
                if (m_EditorHelper == null)
                {
                    m_EditorHelper = TaskEditorHelper.NewInstance;
                }
                return m_EditorHelper;
            }
        }

        /// <summary>
        /// Fills the plugin list in three passes: task handlers, then editors, then interface
        /// plugins. Handlers are indexed by the pair (extension string, plugin name). An editor
        /// with the same pair adds no row; it changes the handler row's Type column to "Task
        /// Handler / Editor". For example, a handler and an editor both named X with extensions
        /// "txt;log" share one row, but an editor X with only "txt" gets its own "Task Editor" row
        /// because the key strings differ.
        /// </summary>
        public void FillPluginsList()
        {
            PluginsLV.Items.Clear();
            // The initial capacity is the handler count, since only handlers are added to this
            // index.
            Dictionary<KeyValuePair<string, string>, ListViewItem> handlerByExtensionAndName = new Dictionary<KeyValuePair<string, string>, ListViewItem>(TasksHelper.AllPlugins.Length);
            
            ListViewItem item;
            KeyValuePair<string, string> key;

            #region ADD TASK PLUGINS

            foreach (Lazy<ITaskPlugin, ITaskPluginAttributes> plugin in TasksHelper.AllPlugins)
            {

                item = new ListViewItem(new string[] { plugin.Metadata.TaskExtensions, plugin.Metadata.PluginName, "Task Handler", plugin.Metadata.PluginSummary, plugin.Metadata.PluginVersion, plugin.Metadata.PluginAuthor, plugin.Metadata.PluginAuthorMail });
                // The metadata in Tag lets later handlers tell task plugin rows
                // (ITaskPluginAttributes) from interface rows. Editor rows carry the same type, so
                // they also count as task plugin rows.
                item.Tag = plugin.Metadata;

                key = new KeyValuePair<string, string>(plugin.Metadata.TaskExtensions, plugin.Metadata.PluginName);

                // When two handlers share a key, both get rows, but only the first is indexed, so
                // only that row can be marked as also being an editor.
                if (!handlerByExtensionAndName.ContainsKey(key))
                {
                    handlerByExtensionAndName.Add(new KeyValuePair<string, string>(plugin.Metadata.TaskExtensions, plugin.Metadata.PluginName), item);
                }

                PluginsLV.Items.Add(item);
            }
            #endregion

            #region ADD TASK EDITOR/HANDLER

            ListViewItem itemEdition;

            foreach (Lazy<ITaskPluginEditor, ITaskPluginAttributes> plugin in EditorHelper.AllPlugins)
            {
                key = new KeyValuePair<string, string>(plugin.Metadata.TaskExtensions, plugin.Metadata.PluginName);

                if (handlerByExtensionAndName.ContainsKey(key))
                {
                    // SubItems[2] is the Type column, the third value in the row array above.
                    handlerByExtensionAndName[key].SubItems[2].Text = "Task Handler / Editor";
                    continue;
                }

                itemEdition = new ListViewItem(new string[] { plugin.Metadata.TaskExtensions, plugin.Metadata.PluginName, "Task Editor", plugin.Metadata.PluginSummary, plugin.Metadata.PluginVersion, plugin.Metadata.PluginAuthor, plugin.Metadata.PluginAuthorMail });
                itemEdition.Tag = plugin.Metadata;

                PluginsLV.Items.Add(itemEdition);
            }

            #endregion

            #region ADD INTERFACE PLUGINS

            ListViewItem itemInterface;

            foreach (Lazy<IInterfacePlugin, IPluginAttributes> plugin in InterfaceHelper.AllPlugins)
            {
                // The extension column is left empty, so FilterTasksListBySelectedPlugin treats a
                // selected interface row as setting no extension filter.
                itemInterface = new ListViewItem(new string[] { string.Empty, plugin.Metadata.PluginName, "User Interface", plugin.Metadata.PluginSummary, plugin.Metadata.PluginVersion, plugin.Metadata.PluginAuthor, plugin.Metadata.PluginAuthorMail });
                itemInterface.Tag = plugin.Metadata;

                PluginsLV.Items.Add(itemInterface);
            }

            #endregion

            // In WinForms a width of -2 fits each column to the larger of its header and its
            // content.
            foreach (ColumnHeader col in PluginsLV.Columns)
            {
                col.Width = -2;
            }

            
        }

        private void createTaskToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CreateTaskFromPlugin();
            
        }

        /// <summary>
        /// Builds a dictionary of the five common metadata values, plus TaskExtensions for task
        /// plugin rows, and asks the matching helper for the assembly name. If the helper returns
        /// no path, a warning is shown.
        /// </summary>
        private void getPluginPathToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (PluginsLV.SelectedItems.Count <= 0)
            {
                return;
            }
            ListViewItem item = PluginsLV.SelectedItems[0];
            IPluginAttributes pluginMetadata = item.Tag as IPluginAttributes;

            string path = string.Empty;
            Dictionary<string, string> metadata = new Dictionary<string, string>();
            metadata.Add("PluginName", pluginMetadata.PluginName);
            metadata.Add("PluginSummary", pluginMetadata.PluginSummary);
            metadata.Add("PluginVersion", pluginMetadata.PluginVersion);
            metadata.Add("PluginAuthor", pluginMetadata.PluginAuthor);
            metadata.Add("PluginAuthorMail", pluginMetadata.PluginAuthorMail);


            // Handler rows and editor rows both carry ITaskPluginAttributes, so both take this
            // branch and are looked up through TasksHelper.
            if (pluginMetadata is ITaskPluginAttributes)
            {
                metadata.Add("TaskExtensions", (pluginMetadata as ITaskPluginAttributes).TaskExtensions);
                path = TasksHelper.GetAssemblyName(metadata);
            }
            else
            {
                path = InterfaceHelper.GetAssemblyName(metadata);
            }

            if (path == string.Empty)
            {
                MessageBox.Show(this, "Plugin path could not be found!", "Plugin path", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            MessageBox.Show(this, "Plugin path is :\n"+path, "Plugin path", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Only task plugin rows respond to a double click; interface plugin rows are ignored.
        /// CreateTaskFromPlugin repeats the check on its own.
        /// </summary>
        private void PluginsLV_DoubleClick(object sender, EventArgs e)
        {
            if (PluginsLV.SelectedItems.Count <= 0)
            {
                return;
            }
            ListViewItem item = PluginsLV.SelectedItems[0];
            if (item.Tag == null || !(item.Tag is ITaskPluginAttributes))
            {
                return;
            }

            CreateTaskFromPlugin();
           
        }

        /// <summary>
        /// Opens the creation dialog preset with the selected task plugin's metadata. It returns
        /// without doing anything when no row is selected or the row is an interface plugin.
        /// </summary>
        private void CreateTaskFromPlugin()
        {
            if (PluginsLV.SelectedItems.Count <= 0)
            {
                return;
            }
            ListViewItem item = PluginsLV.SelectedItems[0];
            ITaskPluginAttributes pluginMetadata = item.Tag as ITaskPluginAttributes;

            if (pluginMetadata == null)
            {
                return;
            }

            using (CreateTaskWindow window = new CreateTaskWindow(pluginMetadata))
                window.ShowDialog(this);

            // Refresh after the dialog closes so a newly created task appears.
            FillTasksList();
        }

        /// <summary>
        /// Cancelling the event keeps the menu closed when nothing is selected, for example after a
        /// right click on empty space.
        /// </summary>
        private void PluginsRightClickMenu_Opening(object sender, CancelEventArgs e)
        {
            if (PluginsLV.SelectedItems.Count <= 0)
            {
                e.Cancel = true;
                return;
            }
            ListViewItem item = PluginsLV.SelectedItems[0];

            createTaskToolStripMenuItem.Enabled = item.Tag != null && item.Tag is ITaskPluginAttributes;
            // Bold marks the default action, which is the one a double click runs, so only task
            // plugin rows show it.
            createTaskToolStripMenuItem.Font = new Font(createTaskToolStripMenuItem.Font, createTaskToolStripMenuItem.Enabled ? FontStyle.Bold : FontStyle.Regular);
        }

        /// <summary>
        /// A null value means no extension limit. Otherwise it lists bare extensions without the
        /// leading dot, and a file must match one of them exactly, with case counting.
        /// </summary>
        private List<string> TasksListExtensionFilter { get; set; }

        /// <summary>
        /// When true, task files that no task plugin claims get no row.
        /// </summary>
        private bool TasksListHandledOnly { get; set; }
        

        /// <summary>
        /// Rebuilds the task list from scratch, scanning the tasks folder and then the temp folder.
        /// Rows are keyed by full path, so a file reached by both scans, for example when one
        /// folder lies inside the other, is listed only once.
        /// </summary>
        public void FillTasksList()
        {
            TasksLV.Items.Clear();

            FillTasksListFromFolder(new DirectoryInfo(MainConfig.TasksFolder));
            FillTasksListFromFolder(new DirectoryInfo(MainConfig.TempFolder));

            foreach (ColumnHeader col in TasksLV.Columns)
            {
                col.Width = -2;
            }

        }

        /// <summary>
        /// Walks the tree depth first: each subfolder is scanned completely before the files of the
        /// current folder are examined.
        /// </summary>
        private void FillTasksListFromFolder(DirectoryInfo folder)
        {
            DirectoryInfo[] dirs = folder.GetDirectories();

            foreach (DirectoryInfo dir in dirs)
            {
                FillTasksListFromFolder(dir);
            }

            FileInfo[] tasks = folder.GetFiles();

            foreach (FileInfo task in tasks)
            {
                // Extension keeps its leading dot, so it is stripped before matching the filter; a
                // file with no extension has the empty type.
                if (TasksListExtensionFilter == null || TasksListExtensionFilter.Contains(task.Extension.TrimStart('.')))
                {
                    Task t = new Task(task.FullName);

                    // This lookup uses the item Name, which CreateListViewItemFromTask sets to the
                    // task's full path.
                    if (!TasksLV.Items.ContainsKey(t.FullPath))
                    {
                        ListViewItem item = CreateListViewItemFromTask(t, TasksListHandledOnly);

                        if (item != null)
                        {
                            TasksLV.Items.Add(item);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// This overload never returns null. Rename, copy and move rely on that, because they set
        /// Selected on the result without checking it.
        /// </summary>
        private ListViewItem CreateListViewItemFromTask(Task task)
        {
            return CreateListViewItemFromTask(task, false);
        }

        /// <summary>
        /// Picks the first task plugin whose semicolon-separated TaskExtensions exactly contains
        /// the task's type. For example, with plugins "txt;log" and then "log", a .log task gets
        /// the first one. If nothing matches, the method returns null when handledOnly is set;
        /// otherwise it builds a row with an empty plugin column and a null Tag.
        /// </summary>
        private ListViewItem CreateListViewItemFromTask(Task task, bool handledOnly)
        {
            ITaskPluginAttributes handler = null;
            List<string> taskExtensions;

            foreach (Lazy<ITaskPlugin, ITaskPluginAttributes> plugin in TasksHelper.AllPlugins)
            {
                taskExtensions = (new List<string>(plugin.Metadata.TaskExtensions.Split(';')));

                if (taskExtensions.Contains(task.Type))
                {
                    handler = plugin.Metadata;
                    break;
                }
            }

            if (handler == null)
            {
                if (handledOnly)
                {
                    return null;
                }
            }

            string temporary = task.Temp ? "Temporary" : "Permament";

            ListViewItem item = new ListViewItem(new string[] { task.Name, task.Type, handler == null ? string.Empty : handler.PluginName, temporary, task.FullPath });
            // A null Tag marks an unhandled task; TaskRightClickMenu_Opening disables Edit for
            // such rows.
            item.Tag = handler;
            // The row's Name holds the full path. It is the key for the duplicate check and the
            // source every menu handler uses to rebuild the Task.
            item.Name = task.FullPath;
            return item;
            
        }

        /// <summary>
        /// Builds a Task with the new name in the same folder and type to check for a collision
        /// before renaming. The old row is then replaced by one built from the renamed task, so its
        /// name, path and key are current.
        /// </summary>
        private void renameToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (TasksLV.SelectedItems.Count <= 0)
            {
                return;
            }
            ListViewItem item = TasksLV.SelectedItems[0];
            Task task = new Task(item.Name);

            Prompt.Result res = Prompt.ShowDialog(this, "What should be the new name of the task ?", "Rename", task.Name);

            // Cancelling, or entering an empty or whitespace-only name, leaves the task untouched.
            if (res.ClickedButton == DialogResult.Cancel || string.IsNullOrWhiteSpace(res.Input))
            {
                return;
            }

            Task newTask = new Task(task.Folder, res.Input, task.Type);

            if (!newTask.Exists)
            {
                try
                {
                    task.Name = newTask.Name;
                    TasksLV.Items.Remove(item);
                    ListViewItem addedItem = CreateListViewItemFromTask(task);
                    addedItem.Selected = true;

                    TasksLV.Items.Add(addedItem);
                }
                catch
                {
                    MessageBox.Show(this, "Could not rename task. An unexpected error occured.", "Error renaming", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else
            {
                MessageBox.Show(this, "Could not rename task. New path is already used.", "Error renaming", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            
            
        }

        /// <summary>
        /// Copies the selected task's content to a file the user picks. The dialog is reset first
        /// so nothing carries over from an earlier use, and the filter offers only files of the
        /// same type; for type "xml" it is "*.xml|*.xml".
        /// </summary>
        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (TasksLV.SelectedItems.Count <= 0)
            {
                return;
            }
            ListViewItem item = TasksLV.SelectedItems[0];
            Task task = new Task(item.Name);

            SaveFileDlg.Reset();
            SaveFileDlg.InitialDirectory = task.Folder;
            SaveFileDlg.Title = "Copy task";
            SaveFileDlg.Filter = "*."+task.Type + "|*."+task.Type;


            if (SaveFileDlg.ShowDialog(this) == DialogResult.OK)
            {
                try
                {
                    Task newTask = new Task(SaveFileDlg.FileName);
                    newTask.CopyContentFrom(task);

                    // The new row is added directly rather than by a refresh, so it stays only
                    // until the next FillTasksList rescans the two configured folders.
                    ListViewItem addedItem = CreateListViewItemFromTask(newTask);
                    addedItem.Selected = true;

                    TasksLV.Items.Add(addedItem);
                }
                catch
                {
                    MessageBox.Show(this, "Could not copy task. An unexpected error occured.", "Error copying", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

            
        }

        /// <summary>
        /// Asks for confirmation showing the full path. The row is removed only after DeleteContent
        /// returns, so a failed delete leaves it listed.
        /// </summary>
        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (TasksLV.SelectedItems.Count <= 0)
            {
                return;
            }
            ListViewItem item = TasksLV.SelectedItems[0];
            Task task = new Task(item.Name);

            if (MessageBox.Show(this, "Are you sure you want to delete task " + task.FullPath + "?", "Delete task", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
            {
                try
                {
                    task.DeleteContent();
                    TasksLV.Items.Remove(item);
                }
                catch
                {
                    MessageBox.Show(this, "Could not delete task. An unexpected error occured.", "Error deleting", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Moves the task into a folder the user picks, keeping its name and type. The dialog opens
        /// on the task's current folder under the Desktop root and lets the user create a new
        /// folder.
        /// </summary>
        private void moveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (TasksLV.SelectedItems.Count <= 0)
            {
                return;
            }
            ListViewItem item = TasksLV.SelectedItems[0];
            Task task = new Task(item.Name);

            FolderBrowserDlg.Reset();

            FolderBrowserDlg.RootFolder = Environment.SpecialFolder.Desktop;
            FolderBrowserDlg.SelectedPath = task.Folder;
            FolderBrowserDlg.ShowNewFolderButton = true;
            FolderBrowserDlg.Description = "Move task to";

            if (FolderBrowserDlg.ShowDialog(this) == DialogResult.OK)
            {
                Task newTask = new Task(FolderBrowserDlg.SelectedPath, task.Name, task.Type);

                try
                {
                    // The target path is checked before anything changes, so an occupied path
                    // aborts the move and leaves the task in place.
                    if (!newTask.Exists)
                    {
                        // Moving across the temporary boundary changes the task's status, so the
                        // user must confirm. The prompt text depends on the direction, and
                        // answering No returns with nothing moved.
                        if (task.Temp != newTask.Temp)
                        {
                            string text = "You are moving task into a temporary folder.\nAre you sure you want to make this task temporary ?";
                            if (task.Temp)
                            {
                                text = "You are moving task from a temporary folder into non temporary folder.\nAre you sure you want to make this task permanent ?";
                            }

                            if (MessageBox.Show(this, text, "Move...", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                            {
                                return;
                            }
                        }

                        // After the folder changes, the row is rebuilt so its path, key and
                        // Temporary column reflect the new location.
                        task.Folder = newTask.Folder;
                        TasksLV.Items.Remove(item);
                        ListViewItem addedItem = CreateListViewItemFromTask(task);
                        addedItem.Selected = true;

                        TasksLV.Items.Add(addedItem);
                    }
                    else
                    {
                        MessageBox.Show(this, "Could not move task. New path is already used.", "Error moving", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                catch
                {
                    MessageBox.Show(this, "Could not move task. An unexpected error occured.", "Error moving", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Opens the creation dialog in edit mode for the selected task with its handler's
        /// metadata. The direct cast of Tag relies on the menu's Opening handler, which disables
        /// Edit for rows without task plugin metadata.
        /// </summary>
        private void editToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (TasksLV.SelectedItems.Count <= 0)
            {
                return;
            }
            ListViewItem item = TasksLV.SelectedItems[0];
            Task task = new Task(item.Name);

            ITaskPluginAttributes metadata = (ITaskPluginAttributes)item.Tag;

            try
            {
                using (CreateTaskWindow window = new CreateTaskWindow(metadata, task))
                    window.ShowDialog(this);
            }
            catch (NotImplementedException)
            {
                MessageBox.Show(this, string.Format("Task '{0}' can not be edited : No editor found!\nPlugin informations are incorrect, please contact plugin author ({1}) at {2}", task.FullPath, metadata.PluginAuthor, metadata.PluginAuthorMail), "Plugin informations incorrect", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
                        
        }

        private void processToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ProcessSelectedTask();
        }

        private void TasksLV_DoubleClick(object sender, EventArgs e)
        {
            ProcessSelectedTask();
        }

        /// <summary>
        /// Builds a RequestHandler for the selected task and shows its Output in a message box when
        /// that output can be displayed. If the task file no longer exists afterwards, its row is
        /// dropped; the list is not otherwise refreshed.
        /// </summary>
        private void ProcessSelectedTask()
        {
            if (TasksLV.SelectedItems.Count <= 0)
            {
                return;
            }
            ListViewItem item = TasksLV.SelectedItems[0];
            Task task = new Task(item.Name);
            RequestHandler handler = new RequestHandler(task);

            if (handler.Output.CanBeDisplayed)
            {
                MessageBox.Show(handler.Output.GetAsString());
            }

            if (!task.Exists)
            {
                TasksLV.Items.Remove(item);
            }
        }

        /// <summary>
        /// Keeps the menu closed when no task is selected and enables Edit only for rows whose Tag
        /// holds a handler's metadata.
        /// </summary>
        private void TaskRightClickMenu_Opening(object sender, CancelEventArgs e)
        {
            if (TasksLV.SelectedItems.Count <= 0)
            {
                e.Cancel = true;
                return;
            }
            ListViewItem item = TasksLV.SelectedItems[0];

            editToolStripMenuItem.Enabled = item.Tag != null && item.Tag is ITaskPluginAttributes;
        }

        /// <summary>
        /// CheckedChanged fires for both the button being checked and the one being unchecked. The
        /// Checked test lets only the newly checked button refill, so each switch causes a single
        /// refresh. AllTasksRadio below works the same way.
        /// </summary>
        private void HandledOnlyRadio_CheckedChanged(object sender, EventArgs e)
        {
            if (HandledOnlyRadio.Checked)
            {
                TasksListHandledOnly = true;
                TasksListExtensionFilter = null;
                FillTasksList();
            }
        }

        private void AllTasksRadio_CheckedChanged(object sender, EventArgs e)
        {
            if (AllTasksRadio.Checked)
            {
                TasksListHandledOnly = false;
                TasksListExtensionFilter = null;
                FillTasksList();
            }
        }

        /// <summary>
        /// Also fires when this button is unchecked; FilterTasksListBySelectedPlugin does nothing
        /// unless it is checked.
        /// </summary>
        private void TasksWithSpecificPluginRadio_CheckedChanged(object sender, EventArgs e)
        {
            FilterTasksListBySelectedPlugin();
        }

        /// <summary>
        /// A change of plugin selection refilters the tasks only while the "selected plugin" radio
        /// is checked; losing the selection leaves no extension filter.
        /// </summary>
        private void PluginsLV_SelectedIndexChanged(object sender, EventArgs e)
        {
            FilterTasksListBySelectedPlugin();
        }

        /// <summary>
        /// Lists only handled tasks, limited to the extensions in the selected plugin row's first
        /// column. For example, a row showing "txt;log" gives the filter ["txt", "log"], so only
        /// .txt and .log files with a handler appear. With no selection, or an interface row whose
        /// extension column is blank, no extension filter is set and the list equals "Handled tasks
        /// only".
        /// </summary>
        private void FilterTasksListBySelectedPlugin()
        {
            if (TasksWithSelectedPluginRadio.Checked)
            {
                TasksListHandledOnly = true;
                TasksListExtensionFilter = null;
                if (PluginsLV.SelectedItems.Count > 0)
                {
                    ListViewItem item = PluginsLV.SelectedItems[0];
                    if (!string.IsNullOrWhiteSpace(item.Text))
                    {
                        TasksListExtensionFilter = new List<string>(item.Text.Split(';'));
                    }
                }
                FillTasksList();
            }
        }
        



    }
}
