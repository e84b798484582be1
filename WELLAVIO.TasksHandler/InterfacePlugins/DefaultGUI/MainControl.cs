using System.ComponentModel.Composition;
using System;
using System.IO;
using WELLAVIO.TasksHandler.InterfacePlugins;
using WELLAVIO.TasksHandler.Utils;
using WELLAVIO.TasksHandler.Core;
using System.Collections.Generic;
using WELLAVIO.TasksHandler.TaskPlugins;
using System.Reflection;
using log4net;
using WELLAVIO.TasksHandler.UtilsGUI;
using System.Windows.Forms;

namespace WELLAVIO.TasksHandler.InterfacePlugins.DefaultGUI
{
    [ExportMetadata("PluginAuthorMail", "plugins@author.example")]
    [ExportMetadata("PluginSummary", "Plugin to manage and launch the tasks through a graphical user interface")]
    [ExportMetadata("PluginVersion", "1.0.0")]
    [ExportMetadata("PluginName", "Tasks Manager")]
    [ExportMetadata("PluginAuthor", "PluginWriter")]
    [Export(typeof(IInterfacePlugin))]
    public partial class MainControl : UserControl, IInterfacePlugin
    {
        #region Logger

        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion

        #region Variables

        // Plugins helpers
        private TaskPluginHelper m_TasksHelper = null;
        private InterfacePluginHelper m_InterfaceHelper = null;
        private TaskEditorHelper m_EditorHelper = null;

        /// <summary>
        /// Each helper is created on first use and then reused for the control's lifetime.
        /// </summary>
        private TaskPluginHelper TasksHelper
        {
            get
            {
                if (m_TasksHelper == null)
                    m_TasksHelper = TaskPluginHelper.NewInstance;
                return m_TasksHelper;
            }
        }
        private InterfacePluginHelper InterfaceHelper
        {
            get
            {
                if (m_InterfaceHelper == null)
                    m_InterfaceHelper = InterfacePluginHelper.NewInstance;
                return m_InterfaceHelper;
            }
        }

        private TaskEditorHelper EditorHelper
        {
            get
            {
                if (m_EditorHelper == null)
                    m_EditorHelper = TaskEditorHelper.NewInstance;
                return m_EditorHelper;
            }
        }

        #endregion

        #region Constructor

        public MainControl()
        {
            Log.Debug("Creating Control");
            InitializeComponent();
            Log.Debug("Control Created");
        }

        #endregion

        #region Form Events

        private void CreateTaskBtn_Click(object sender, EventArgs e)
        {
            Log.Debug("Create Task Button clicked");
            using (CreateTaskWindow frm = new CreateTaskWindow())
                frm.ShowDialog(this);
        }

        #endregion

        #region IPlugin interface

        public bool OnEnable()
        {
            Log.Debug("OnEnable Begin");
            // Tasks list
            TasksListHandledOnly = true;
            TasksListExtensionFilter = null;
            FillPluginsList();
            FillTasksList();
            Log.Debug("OnEnable End");
            return true; // default value
        }

        public bool OnDisable()
        {
            Log.Debug("OnDisable Begin");
            Log.Debug("OnDisable End");
            return true;
        }

        #endregion

        #region Plugins List

        public void FillPluginsList()
        {
            Log.Debug("FillPluginsList Begin");
            DateTime startTime = DateTime.Now;
            
            PluginsLV.Items.Clear();
            // The capacity is only a hint; duplicate keys are skipped below.
            Dictionary<KeyValuePair<string, string>, ListViewItem> availablePlugins = new Dictionary<KeyValuePair<string, string>,ListViewItem>(TasksHelper.AllPlugins.Length);

            foreach (Lazy<ITaskPlugin, ITaskPluginAttributes> p in TasksHelper.AllPlugins)
            {
                // Create a new item for the list
                ListViewItem item = new ListViewItem(new string[] 
                { 
                    p.Metadata.TaskExtensions, 
                    p.Metadata.PluginName,
                    "Task Handler",
                    p.Metadata.PluginSummary, 
                    p.Metadata.PluginVersion,  
                    p.Metadata.PluginAuthor,
                    p.Metadata.PluginAuthorMail
                });

                // Add extra info
                item.Tag = p.Metadata;

                // Add visual item
                KeyValuePair<string, string> kvp = new KeyValuePair<string, string>(p.Metadata.TaskExtensions, p.Metadata.PluginName);
                // Two task plugins with the same extension list and name share one key; only the
                // first gets an entry here, so an editor plugin with that key marks only that
                // first row as "Task Handler / Editor". Both rows are still added to the list.
                if (!availablePlugins.ContainsKey(kvp))
                    availablePlugins.Add(new KeyValuePair<string, string>(p.Metadata.TaskExtensions, p.Metadata.PluginName), item);
                PluginsLV.Items.Add(item);
            }
            Log.Debug("Task Handler Plugins list filled");

            // This pass must run after the task handler pass, because it looks up the rows that
            // pass stored in availablePlugins. Editors with no matching handler get their own
            // "Task Editor" row.
            foreach (Lazy<ITaskPluginEditor, ITaskPluginAttributes> p in EditorHelper.AllPlugins)
            {
                // Late update of task handler plugin only
                KeyValuePair<string, string> kvp = new KeyValuePair<string, string>(p.Metadata.TaskExtensions, p.Metadata.PluginName);
                if (availablePlugins.ContainsKey(kvp))
                {
                    // SubItems[2] is the third column ("Type"), matching the order of the string
                    // array used to build the row. Reordering that array or the PluginsLV columns
                    // would write this label into the wrong column.
                    availablePlugins[kvp].SubItems[2].Text = "Task Handler / Editor";
                }
                else
                {
                    // Less common case : add a line for the editor without handlers
                    // Create a new item for the list
                    ListViewItem item = new ListViewItem(new string[] 
                    { 
                        p.Metadata.TaskExtensions, 
                        p.Metadata.PluginName,
                        "Task Editor",
                        p.Metadata.PluginSummary, 
                        p.Metadata.PluginVersion,  
                        p.Metadata.PluginAuthor,
                        p.Metadata.PluginAuthorMail
                    });
                    // Add extra info
                    item.Tag = p.Metadata;
                    PluginsLV.Items.Add(item);
                }
            }
            Log.Debug("Task Editor Plugins list filled");

            foreach (Lazy<IInterfacePlugin, IPluginAttributes> p in InterfaceHelper.AllPlugins)
            {
                // Create a new item for the list
                ListViewItem item = new ListViewItem(new string[] 
                { 
                    string.Empty,
                    p.Metadata.PluginName,
                    "User Interface",
                    p.Metadata.PluginSummary, 
                    p.Metadata.PluginVersion,  
                    p.Metadata.PluginAuthor,
                    p.Metadata.PluginAuthorMail
                });
                // Add extra info
                item.Tag = p.Metadata;
                PluginsLV.Items.Add(item);
            }
            Log.Debug("User Interface Plugins list filled");
            Log.DebugFormat("FillPluginsList - End (Duration : {0} ms)", DateTime.Now.Subtract(startTime).TotalMilliseconds);

            foreach (ColumnHeader c in PluginsLV.Columns)
            {
                // A width of -2 makes WinForms size each column to fit both its header and its
                // content. It is set after all rows are added so the widths reflect the final
                // content.
                c.Width = -2;
            }
        }

        private void createTaskToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CreateTaskFromPlugin();
        }

        private void getPluginPathToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Log.Debug("GetPluginPath Begin");
            if (PluginsLV.SelectedItems.Count <= 0)
                return;

            ListViewItem item = PluginsLV.SelectedItems[0];
            IPluginAttributes metadata = item.Tag as IPluginAttributes;
            string assemblyName = string.Empty;

            Dictionary<string, string> metadatas = new Dictionary<string, string>();
            metadatas.Add("PluginName", metadata.PluginName);
            metadatas.Add("PluginSummary", metadata.PluginSummary);
            metadatas.Add("PluginVersion", metadata.PluginVersion);
            metadatas.Add("PluginAuthor", metadata.PluginAuthor);
            metadatas.Add("PluginAuthorMail", metadata.PluginAuthorMail);

            // Task plugins and editors carry ITaskPluginAttributes and are resolved through the
            // task helper with their extensions added. Anything else is looked up as an interface
            // plugin. Editor-only rows therefore also go through TasksHelper.
            if (metadata is ITaskPluginAttributes)
            {
                metadatas.Add("TaskExtensions", ((ITaskPluginAttributes)metadata).TaskExtensions);
                assemblyName = TasksHelper.GetAssemblyName(metadatas);
            }
            else
                assemblyName = InterfaceHelper.GetAssemblyName(metadatas);

            // The helpers report "not found" as an empty string, not null.
            if (assemblyName == string.Empty)
            {
                ErrorMessageBox.Show(this, "Plugin path could not be found!", "Plugin path");
                Log.WarnFormat("GetPluginPath End - Plugin Name : {0} - Path not found!", metadata.PluginName);
            }
            else
            {
                MessageBox.Show(this, "Plugin path is :\n" + assemblyName, "Plugin path", MessageBoxButtons.OK, MessageBoxIcon.Information);
                Log.DebugFormat("GetPluginPath End - Plugin Name : {0} - Path found : {1}", metadata.PluginName, assemblyName);
            }
        }

        private void PluginsLV_DoubleClick(object sender, EventArgs e)
        {
            if (PluginsLV.SelectedItems.Count <= 0)
                return;

            ListViewItem item = PluginsLV.SelectedItems[0];
            // Only task plugin rows can create tasks. User interface rows carry IPluginAttributes
            // metadata and are ignored.
            if (item.Tag != null && item.Tag is ITaskPluginAttributes)
                CreateTaskFromPlugin();
        }

        private void CreateTaskFromPlugin()
        {
            // Get selected task
            if (PluginsLV.SelectedItems.Count <= 0)
                return;

            ListViewItem item = PluginsLV.SelectedItems[0];
            ITaskPluginAttributes metadata = item.Tag as ITaskPluginAttributes;
            if (metadata == null)
                return;

            Log.DebugFormat("Creating Task From Plugin '{0}'", metadata.PluginName);
            using (CreateTaskWindow frm = new CreateTaskWindow(metadata))
            if (frm.ShowDialog(this) == DialogResult.OK)
            {
                FillTasksList();
                Log.Debug("Task created successfuly");
            }
            else
                Log.Debug("Task Creation cancelled");
        }

        private void PluginsRightClickMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // If process asked does not have any selected tasks, dont display menu
            if (PluginsLV.SelectedItems.Count <= 0)
                e.Cancel = true;
            else
            {
                // Set menu item to bold or not if selected item is a task or not
                ListViewItem item = PluginsLV.SelectedItems[0];
                createTaskToolStripMenuItem.Enabled = ((item.Tag != null) && (item.Tag is ITaskPluginAttributes));
                // The font is rebuilt from the current one each time the menu opens, switching
                // only its style.
                createTaskToolStripMenuItem.Font = new System.Drawing.Font(createTaskToolStripMenuItem.Font, item.Tag == null ? System.Drawing.FontStyle.Regular : System.Drawing.FontStyle.Bold);
            }
        }



        #endregion
        
        #region Tasks list

        private List<string> TasksListExtensionFilter { get; set; }
        private bool TasksListHandledOnly { get; set; }

        public void FillTasksList()
        {
            Log.Debug("FillTasksList Begin");
            TasksLV.Items.Clear();

            DateTime startTime = DateTime.Now;
            // The tasks folder is scanned before the temporary folder. A file reachable from both
            // keeps the row from the first scan.
            FillTasksListFromFolder(new DirectoryInfo(MainConfig.TasksFolder));
            FillTasksListFromFolder(new DirectoryInfo(MainConfig.TempFolder));
            double duration = DateTime.Now.Subtract(startTime).TotalMilliseconds;
            Log.DebugFormat("FillTasksList End (Duration = {0} ms)", duration);

            foreach (ColumnHeader c in TasksLV.Columns)
            {
                c.Width = -2;
            }
        }

        private void FillTasksListFromFolder(DirectoryInfo folder)
        {
            // Browse folders first
            DirectoryInfo[] folders = folder.GetDirectories();
            foreach (DirectoryInfo d in folders)
            {
                FillTasksListFromFolder(d);
            }

            // Then handle files
            FileInfo[] files = folder.GetFiles();
            foreach (FileInfo i in files)
            {
                // Filter if asked
                if (TasksListExtensionFilter == null || TasksListExtensionFilter.Contains(i.Extension.Length > 0 ? i.Extension.Remove(0, 1) : string.Empty))
                {
                    Task task = new Task(i.FullName);

                    // Prevent possible duplicate as plugins can be loaded multiple times (We want this to be as fast as possible)
                    if (!TasksLV.Items.ContainsKey(task.FullPath))
                    {
                        ListViewItem item = CreateListViewItemFromTask(task, TasksListHandledOnly);
                        if (item != null)
                            TasksLV.Items.Add(item);
                    }
                }
            }
        }

        /// <summary>
        /// Always builds a row even when no plugin handles the task, so an item just renamed,
        /// copied or moved is never dropped from view.
        /// </summary>
        private ListViewItem CreateListViewItemFromTask(Task task)
        {
            return CreateListViewItemFromTask(task, false);
        }

        private ListViewItem CreateListViewItemFromTask(Task task, bool handledOnly)
        {
            ITaskPluginAttributes plugin = null;
            // Detect the needed plugin
            foreach (Lazy<ITaskPlugin, ITaskPluginAttributes> p in TasksHelper.AllPlugins)
            {
                // TaskExtensions is a ';'-separated list, e.g. "txt;csv" gives ["txt", "csv"]. The
                // match is exact and case-sensitive against task.Type. The first plugin listing
                // the type wins.
                List<string> extensions = new List<string>(p.Metadata.TaskExtensions.Split(';'));
                if (extensions.Contains(task.Type))
                {
                    plugin = p.Metadata;
                    break;
                }
            }
            // Only return a Task if a plugin can handle it (Otherwise ignore)
            // DO NOT USE Direct Filter as a case can be asking for direct filter and have no plugin filter
            if (plugin == null && handledOnly)
                return null;
            string temp = task.Temp ? "Temporary" : "Permament";
            ListViewItem item = new ListViewItem(new string[] { task.Name, task.Type, plugin == null ? string.Empty : plugin.PluginName, temp, task.FullPath });
            // Tag holds the handler metadata, or null. Edit and the menu-enable check rely on
            // this.
            item.Tag = plugin;
            // Name is the lookup key used by ContainsKey during listing. The action handlers also
            // use it to rebuild a Task from the selected row.
            item.Name = task.FullPath;
            return item;
        }

        private void renameToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (TasksLV.SelectedItems.Count <= 0)
                return;

            Log.Debug("Rename task asked");

            ListViewItem item = TasksLV.SelectedItems[0];
            Task task = new Task(item.Name);

            // Get new name
            Prompt.Result result = Prompt.ShowDialog(this, "What should be the new name of the task ?", "Rename", task.Name);
            if (result.ClickedButton == DialogResult.Cancel || string.IsNullOrWhiteSpace(result.Input))
            {
                Log.Debug("Rename task cancelled");
                return;
            }

            // Move it
            Task newTask = new Task(task.Folder, result.Input, task.Type);
            // The existence check runs before renaming, so an existing task at the target path is
            // reported instead of being overwritten.
            if (!newTask.Exists)
            {
                try
                {
                    // Setting Name on the task is what renames it. The list row is replaced
                    // afterwards so the key and the path columns reflect the new path.
                    task.Name = newTask.Name;
                    // Redraw the task
                    TasksLV.Items.Remove(item);
                    ListViewItem newItem = CreateListViewItemFromTask(task);
                    newItem.Selected = true;
                    TasksLV.Items.Add(newItem);
                }
                catch (Exception ex)
                {
                    Log.Error("Could not rename task.\n" + ex.Message, ex);
                    ErrorMessageBox.Show(this, "Could not rename task. New path is already used.", "Error renaming", ex);
                }
            }
            else
            {
                Log.WarnFormat("Could not rename task. New path {0} is already used.", newTask.FullPath);
                ErrorMessageBox.Show(this, "Could not rename task. New path is already used.", "Error renaming");
            }
        }

        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (TasksLV.SelectedItems.Count <= 0)
                return;

            Log.Debug("Copy task asked");

            ListViewItem item = TasksLV.SelectedItems[0];
            Task task = new Task(item.Name);
            
            SaveFileDlg.Reset();
            SaveFileDlg.InitialDirectory = task.Folder;
            SaveFileDlg.Title = "Copy task";
            SaveFileDlg.Filter = "*." + task.Type + "|*." + task.Type;

            if (SaveFileDlg.ShowDialog(this) == DialogResult.OK)
            {
                try
                {
                    Task newTask = new Task(SaveFileDlg.FileName);
                    newTask.CopyContentFrom(task);

                    ListViewItem newItem = CreateListViewItemFromTask(newTask);
                    newItem.Selected = true;
                    TasksLV.Items.Add(newItem);
                }
                catch (Exception ex)
                {
                    Log.Error("Could not copy task. An unexpected error occured.", ex);
                    ErrorMessageBox.Show(this, "Could not copy task. An unexpected error occured.", "Error copying", ex);
                }
            }
            else
                Log.Debug("Copy task cancelled");
        }

        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (TasksLV.SelectedItems.Count <= 0)
                return;

            Log.Debug("Delete task asked");

            ListViewItem item = TasksLV.SelectedItems[0];
            Task task = new Task(item.Name);

            if (MessageBox.Show(this, "Are you sure you want to delete task " + task.FullPath + "?", "Delete task", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                try
                {
                    task.DeleteContent();
                    TasksLV.Items.Remove(item);
                    Log.InfoFormat("Task {0} deleted", task.FullPath);
                }
                catch (Exception ex)
                {
                    Log.Error("Could not delete task. An unexpected error occured.", ex);
                    ErrorMessageBox.Show(this, "Could not delete task. An unexpected error occured.", "Error deleting", ex);
                }
            }
            else
                Log.Debug("Delete task cancelled");
        }

        private void moveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (TasksLV.SelectedItems.Count <= 0)
                return;

            Log.Debug("Move task asked");

            ListViewItem item = TasksLV.SelectedItems[0];
            Task task = new Task(item.Name);

            FolderBrowserDlg.Reset();
            FolderBrowserDlg.RootFolder = System.Environment.SpecialFolder.Desktop;
            FolderBrowserDlg.SelectedPath = task.Folder;
            FolderBrowserDlg.ShowNewFolderButton = true;
            FolderBrowserDlg.Description = "Move task to";
            
            if (FolderBrowserDlg.ShowDialog(this) == DialogResult.OK)
            {
                Task newTask = new Task(FolderBrowserDlg.SelectedPath, task.Name, task.Type);
                try
                {
                    if (!newTask.Exists)
                    {
                        // Temp status follows the folder a task lives in, so moving between a
                        // temporary and a permanent folder changes it. The user must confirm;
                        // answering No leaves the task in place.
                        if (task.Temp != newTask.Temp)
                        {
                            string message = "You are moving task into a temporary folder.\nAre you sure you want to make this task temporary ?";
                            if (task.Temp)
                                message = "You are moving task from a temporary folder into non temporary folder.\nAre you sure you want to make this task permanent ?";
                            if (MessageBox.Show(this, message, "Move...", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                            {
                                Log.Debug("Move task cancelled (Temp status would have changed)");
                                return;
                            }                           
                        }
                        Log.InfoFormat("Task {0} moved to {1}", task.FullPath, newTask.FullPath);
                        // Assigning Folder performs the move. The old row is then removed and a
                        // fresh one added, so its key and columns match the new location.
                        task.Folder = newTask.Folder;
                        TasksLV.Items.Remove(item);
                        ListViewItem newItem = CreateListViewItemFromTask(task);
                        newItem.Selected = true;
                        TasksLV.Items.Add(newItem);
                    }
                    else
                    {
                        Log.Debug("Could not move task. New path is already used.");
                        ErrorMessageBox.Show(this, "Could not move task. New path is already used.", "Error moving");
                    } 
                }
                catch (Exception ex)
                {
                    Log.Debug("Could not copy task. An unexpected error occured.", ex);
                    ErrorMessageBox.Show(this, "Could not copy task. An unexpected error occured.", "Error copying", ex);
                }
            }
            else
                Log.Debug("Move task cancelled");
        }

        private void editToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (TasksLV.SelectedItems.Count <= 0)
                return;

            Log.Debug("Edit task asked");

            ListViewItem item = TasksLV.SelectedItems[0];
            Task task = new Task(item.Name);
            // This is a direct cast, so Tag must be null or task plugin metadata. The menu opening
            // handler disables Edit when Tag is null, but a double cast failure here would still
            // throw.
            ITaskPluginAttributes metadata = (ITaskPluginAttributes)item.Tag;

            try
            {
                using (CreateTaskWindow frm = new CreateTaskWindow(metadata, task))
                if (frm.ShowDialog(this) != DialogResult.OK)
                    Log.Debug("Edit task cancelled");
                else
                    Log.Debug("Edit task succeeded");
            }
            catch (NotImplementedException ex)
            {
                Log.Debug(string.Format("Task '{0}' can not be edited : No editor found!\nPlugin informations are incorrect, please contact plugin author ({1}) at {2}", task.FullPath, metadata.PluginAuthor, metadata.PluginAuthorMail), ex);
                ErrorMessageBox.Show(this, string.Format("Task '{0}' can not be edited : No editor found!\nPlugin informations are incorrect, please contact plugin author ({1}) at {2}", task.FullPath, metadata.PluginAuthor, metadata.PluginAuthorMail), "Plugin informations incorrect", ex);
            }
            catch (Exception ex)
            {
                Log.Debug(string.Format("Task '{0}' can not be edited : An unexpected error occured!", task.FullPath), ex);
                ErrorMessageBox.Show(this, string.Format("Task '{0}' can not be edited : An unexpected error occured!", task.FullPath), "Plugin informations incorrect", ex);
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

        private void ProcessSelectedTask()
        {
            if (TasksLV.SelectedItems.Count <= 0)
                return;

            Log.Debug("Process Task Asked");

            ListViewItem item = TasksLV.SelectedItems[0];
            // The Task is rebuilt from the row key, the full path, rather than kept from listing,
            // so actions see the file's current state.
            Task task = new Task(item.Name);

            RequestHandler request = new RequestHandler(task);
            // Constructing the RequestHandler runs the task. Its output is shown only when the
            // handler marks it as displayable.
            if (request.Output.CanBeDisplayed)
                MessageBox.Show(request.Output.GetAsString());

            // Remove the task from the GUI when the temp task has been treated
            if (!task.Exists)
                TasksLV.Items.Remove(item);

            Log.Debug("Process Task Finished");
        }

        private void TaskRightClickMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // If process asked does not have any selected tasks, dont display menu
            if (TasksLV.SelectedItems.Count <= 0)
                e.Cancel = true;
            else
            {
                ListViewItem item = TasksLV.SelectedItems[0];
                editToolStripMenuItem.Enabled = ((item.Tag != null) && (item.Tag is ITaskPluginAttributes));
            }
        }

        #endregion

        #region Filter Events

        private void HandledOnlyRadio_CheckedChanged(object sender, EventArgs e)
        {
            // CheckedChanged also fires on the radio being unchecked. The Checked test keeps the
            // list from being refilled twice per switch.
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

        private void TasksWithSpecificPluginRadio_CheckedChanged(object sender, EventArgs e)
        {
            FilterTasksListBySelectedPlugin();
            
        }

        private void PluginsLV_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Filter if in specific plugin mode only
            FilterTasksListBySelectedPlugin();       
        }

        private void FilterTasksListBySelectedPlugin()
        {
            // This only acts while the "selected plugin" radio is checked. It is called both on a
            // radio change and on every plugin selection change.
            if (TasksWithSelectedPluginRadio.Checked)
            {
                TasksListHandledOnly = true;
                TasksListExtensionFilter = null;
                if (PluginsLV.SelectedItems.Count > 0)
                {
                    ListViewItem item = PluginsLV.SelectedItems[0];
                    // The plugin row's first column holds the ';'-separated extensions. Interface
                    // plugins have an empty first column, so selecting one leaves the filter null
                    // and lists all handled tasks.
                    if (!string.IsNullOrWhiteSpace(item.Text))
                        TasksListExtensionFilter = new List<string>(item.Text.Split(';'));
                }
                FillTasksList();
            }
        }

        #endregion
    }
}
