/*
 * A settings panel and task browser for a web server, exported through MEF as an interface plugin.
 * The constructor loads the "WebServer.xml" parameters and hands that same object to a new
 * WebServer, so the form and the server share one configuration instance. OnEnable may auto-start
 * the server, then copies the configuration into the controls; SaveSetting copies the controls
 * back and writes the file. A dirty flag set by every edit handler decides whether saving first
 * asks the user. ChildrenEnabler locks the configuration groups while the server runs. The tree
 * lists the tasks and temp folders and can copy a task's HTTP address to the clipboard.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using BrightIdeasSoftware;
using WELLAVIO.TasksHandler.Core;
using WELLAVIO.TasksHandler.Utils;
using log4net;

namespace WELLAVIO.TasksHandler.InterfacePlugins.WebServer {

    [Export(typeof(IInterfacePlugin))]
    [ExportMetadata("PluginName", "Web Server")]
    [ExportMetadata("PluginAuthor", "PluginDev")]
    [ExportMetadata("PluginAuthorMail", "plugindev@mail.example")]
    [ExportMetadata("PluginVersion", "1.0.0")]
    [ExportMetadata("PluginSummary", "Plugin to launch the tasks through http requests")]
    public partial class MainControl : UserControl, IInterfacePlugin {


        #region Variables

        /// <summary>
        /// One logger for the declaring type, shared by every instance of the control.
        /// </summary>
        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private WebServer _webServer;
        private XmlParameters _config;

        #endregion Variables

        /// <summary>
        /// FillForm is not called here; the controls keep their designer defaults until OnEnable
        /// runs.
        /// </summary>
        public MainControl() { 
            Log.Debug("Creating Control");
            InitializeComponent();
            Config = XmlParameters.Get("WebServer.xml");
            Log.Debug("Instantiating WebServer");
            WebServerInstance = new WebServer(Config);
            Log.Debug("Control Created");
        }
        
        private WebServer WebServerInstance {
            get { return _webServer; }
            set { _webServer = value; }
        }

        private XmlParameters Config {
            get { return _config; }
            set { _config = value; }
        }

        /// <summary>
        /// Keeps the buttons and groups consistent with the server state: while running, both
        /// configuration groups are disabled so settings cannot change under a live server. While
        /// stopped, each dependent field follows its enabling checkbox, and the router option is
        /// enabled only when the server reports UPnP as available.
        /// </summary>
        private void ChildrenEnabler() {
            if(WebServerInstance.Running) {
                StartBtn.Enabled = false;
                StopBtn.Enabled = true;
                RestartBtn.Enabled = true;
                ServerConfigGroupBox.Enabled = false;
                SecurityConfigGroupBox.Enabled = false;
            }
            else {
                StartBtn.Enabled = true;
                StopBtn.Enabled = false;
                RestartBtn.Enabled = false;
                ServerConfigGroupBox.Enabled = true;
                SecurityConfigGroupBox.Enabled = true;
                UPnPCheckBox.Enabled = WebServerInstance.UPnPAvailable;
                DomainNameEdit.Enabled = DomainNameCheckbox.Checked;
                AllowIPRadio.Enabled = IPFilteringCheckbox.Checked;
                RefuseIPRadio.Enabled = IPFilteringCheckbox.Checked;
                IPListEdit.Enabled = IPFilteringCheckbox.Checked;
                UserNameEdit.Enabled = PasswordCheckBox.Checked;
                PasswordEdit.Enabled = PasswordCheckBox.Checked;
            }
        }

        
        /// <summary>
        /// The whole control is disabled during the call so clicks cannot arrive while the server
        /// changes state. Settings are saved before Start, so any pending edits are written to the
        /// shared configuration, or reverted if the user declines.
        /// </summary>
        private void StartBtn_Click(object sender, EventArgs e) {
            Log.Debug("Start button clicked");

            Enabled = false;
            SaveSetting();
            WebServerInstance.Start();
            ChildrenEnabler();
            Enabled = true;
        }
        
        /// <summary>
        /// Stop does not save; edits cannot be pending here because the groups are disabled while
        /// running.
        /// </summary>
        private void StopBtn_Click(object sender, EventArgs e) {
            Log.Debug("Stop button clicked");

            Enabled = false;
            WebServerInstance.Stop();
            ChildrenEnabler();
            Enabled = true;
        }
        
        /// <summary>
        /// Restart does not save either, for the same reason; the server restarts with the
        /// configuration it already holds.
        /// </summary>
        private void RestartBtn_Click(object sender, EventArgs e) {
            Log.Debug("Restart button clicked");

            Enabled = false;
            WebServerInstance.Restart();
            ChildrenEnabler();
            Enabled = true;
        } 
        #region Class IInterfacePlugin impl
        
        /// <summary>
        /// Starts the server only when AutoStart is true in the stored configuration. The result is
        /// the Start result in that case and true otherwise; FillForm and ChildrenEnabler run
        /// either way, so the form appears even if the start failed.
        /// </summary>
        public bool OnEnable() {
            Log.Debug("OnEnable Begin");

            bool returnValue = true;
            if(Config.Get<bool>("AutoStart/@value", false))
                returnValue = WebServerInstance.Start();

            FillForm();
            ChildrenEnabler();

            Log.DebugFormat("OnEnable End - Return value : {0}", returnValue);
            return returnValue;
        } 

        /// <summary>
        /// SaveSetting may show the save prompt while the plugin is being disabled. The result is
        /// true when the server reports it is no longer running.
        /// </summary>
        public bool OnDisable() {
            Log.Debug("OnDisable Begin");

            WebServerInstance.Stop();
            SaveSetting();
            bool returnValue = !WebServerInstance.Running;

            Log.DebugFormat("OnDisable End - Return value : {0}", returnValue);
            return returnValue;
        }

        #endregion Class IInterfacePlugin impl


        /// <summary>
        /// Reads each setting from the configuration with a default for missing entries, for
        /// example port 80, default files index.html and index.htm, and temp path "/tmp". Assigning
        /// control values fires their change handlers, which set the dirty flag, so the flag is
        /// cleared only after every control has been filled.
        /// </summary>
        private void FillForm() {
            Log.Debug("FillForm Begin");

            PortUpDown.Value = Config.Get<int>("Port/@value", 80);
            AutoStartCheckBox.Checked = Config.Get<bool>("AutoStart/@value", false);
            UPnPCheckBox.Checked = Config.Get<bool>("UPnP/@value", true);
            DomainNameCheckbox.Checked = Config.Get<bool>("DomainName/@enabled", false);
            DomainNameEdit.Text = Config.Get<string>("DomainName/@value", string.Empty);
            List<string> defaultFileNames = Config.GetMultiple("DefaultFiles/Name/@value", "index.html", "index.htm");
            DefaultFilesEdit.Lines = defaultFileNames.ToArray();
            TmpVirtualPathEdit.Text = Config.Get<string>("Directories/Temp/@serverPath", "/tmp");
            AllowExternalCheckbox.Checked = Config.Get<bool>("AllowExternalRequests/@value", false);
            IPFilteringCheckbox.Checked = Config.Get<bool>("IPFilters/@enabled", false);
            // Any stored type other than "refuse" leaves the refuse option unchecked.
            RefuseIPRadio.Checked = Config.Get<string>("IPFilters/@type", "allow") == "refuse";
            List<string> allowedIPs = Config.GetMultiple<string>("IPFilters/IP/@value");
            IPListEdit.Lines = allowedIPs.ToArray();
            PasswordCheckBox.Checked = Config.Get<bool>("BasicAuthentication/@enabled", false);
            UserNameEdit.Text = Config.Get<string>("BasicAuthentication/Username/@value", string.Empty);
            PasswordEdit.Text = Config.Get<string>("BasicAuthentication/Password/@value", string.Empty);
            // Resetting here also makes a reload after a declined save count as a clean state.
            SettingsChanged = false;

            // The tasks folder is always a root; the temp folder is added only when its path does
            // not start with the tasks folder path. For example, with tasks "C:\Tasks" and temp
            // "C:\Tasks\tmp", only one root is shown because temp already appears inside it.
            List<DirectoryInfo> roots = new List<DirectoryInfo>(2);
            roots.Add(new DirectoryInfo(MainConfig.TasksFolder));
            if(!MainConfig.TempFolder.StartsWith(MainConfig.TasksFolder))
                roots.Add(new DirectoryInfo(MainConfig.TempFolder));
            TasksOLV.Roots = roots;

            Log.Debug("FillForm End");
        }

        /// <summary>
        /// Dirty flag: set by the edit handlers, cleared by FillForm and SaveSetting.
        /// </summary>
        private Boolean _settingsChanged;
        private Boolean SettingsChanged {
            get { return _settingsChanged; }
            set { _settingsChanged = value; }
        }


        /// <summary>
        /// With unsaved edits, the user chooses: No reloads the form from the configuration and
        /// writes nothing. Yes, or no pending edits at all, writes every control value into the
        /// configuration and saves the file. The failure of Save is only logged, and the flag is
        /// cleared either way.
        /// </summary>
        private void SaveSetting() {
            if(SettingsChanged && MessageBox.Show(this, "Do you want to save settings ?\n- Click YES to save settings.\n- Click NO to undo settings changes.", "Save settings", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No )
                FillForm();
            else {
                Log.Debug("SaveSettings Begin");

                // The port is stored as the NumericUpDown decimal and read back with Get<int> in
                // FillForm.
                Config.Set<decimal>("Port/@value", PortUpDown.Value);
                Config.Set<bool>("AutoStart/@value", AutoStartCheckBox.Checked);
                Config.Set<bool>("UPnP/@value", UPnPCheckBox.Checked);
                Config.Set<bool>("DomainName/@enabled", DomainNameCheckbox.Checked);
                Config.Set<string>("DomainName/@value", DomainNameEdit.Text);
                // Each line of the multiline boxes becomes one entry, including blank lines.
                Config.SetMultiple("DefaultFiles/Name/@value", DefaultFilesEdit.Lines);
                Config.Set<string>("Directories/Temp/@serverPath", TmpVirtualPathEdit.Text);
                Config.Set<bool>("AllowExternalRequests/@value", AllowExternalCheckbox.Checked);
                Config.Set<bool>("IPFilters/@enabled", IPFilteringCheckbox.Checked);
                Config.Set<string>("IPFilters/@type", RefuseIPRadio.Checked ? "refuse" : "allow");
                Config.SetMultiple<string>("IPFilters/IP/@value", IPListEdit.Lines);
                Config.Set<bool>("BasicAuthentication/@enabled", PasswordCheckBox.Checked);
                Config.Set<string>("BasicAuthentication/Username/@value", UserNameEdit.Text);
                Config.Set<string>("BasicAuthentication/Password/@value",PasswordEdit.Text);
                bool saveResult = Config.Save();

                Log.DebugFormat(saveResult ? "SaveSettings end successfuly" : "Error occured when saving settings!");

                SettingsChanged = false;
            }
        }
        
        /// <summary>
        /// Checkbox handlers that gate other fields also refresh the enabled states through
        /// ChildrenEnabler.
        /// </summary>
        private void AllowExternalCheckbox_CheckedChanged(object sender, EventArgs e) {
            ChildrenEnabler();
            SettingsChanged = true;
        }

        private void IPFilteringCheckbox_CheckedChanged(object sender, EventArgs e) {
            ChildrenEnabler();
            SettingsChanged = true;
        }

        private void PasswordCheckBox_CheckedChanged(object sender, EventArgs e) {
            ChildrenEnabler();
            SettingsChanged = true;
        }

        private void PortUpDown_ValueChanged(object sender, EventArgs e) {
            SettingsChanged = true;
        }

        private void UPnPCheckBox_CheckedChanged(object sender, EventArgs e) {
            SettingsChanged = true;
        }

        private void AutoStartCheckBox_CheckedChanged(object sender, EventArgs e) {
            SettingsChanged = true;
        }

        private void DefaultFilesEdit_TextChanged(object sender, EventArgs e) {
            SettingsChanged = true;
        }

        private void AllowIPRadio_CheckedChanged(object sender, EventArgs e) {
            SettingsChanged = true;
        }

        private void RefuseIPRadio_CheckedChanged(object sender, EventArgs e) {
            SettingsChanged = true;
        }

        private void IPListEdit_TextChanged(object sender, EventArgs e) {
            SettingsChanged = true;
        }

        private void UserNameEdit_TextChanged(object sender, EventArgs e) {
            SettingsChanged = true;
        }

        private void PasswordEdit_TextChanged(object sender, EventArgs e) {
            SettingsChanged = true;
        }

        private void DomainNameCheckbox_CheckedChanged(object sender, EventArgs e) {
            ChildrenEnabler();
            SettingsChanged = true;
        }

        private void DomainNameEdit_TextChanged(object sender, EventArgs e) {
            ChildrenEnabler();
            SettingsChanged = true;
        }

        #region TreeListView 

        /// <summary>
        /// Sets up the tree logic once the control loads. The image keys "File" and "Folder" added
        /// here must match the strings returned by imgGetter.
        /// </summary>
        private void MainControl_Load(object sender, EventArgs e) {
            //Init ImageList
            TasksOVLImageList.Images.Add("File", InterfacePlugins.WebServer.Properties.Resources.File);
            TasksOVLImageList.Images.Add("Folder", InterfacePlugins.WebServer.Properties.Resources.Folder);
            //Init logic delegates for ObjectListView
            TreeListView.CanExpandGetterDelegate canExpand = null;
            // A node can expand only if it is a directory with at least one entry. The enumerator
            // stops at the first entry, so large folders are not listed in full just to decide
            // this.
            canExpand = x => {
                if(!(x is DirectoryInfo))
                    return false;

                using (var subs = (x as DirectoryInfo).EnumerateFileSystemInfos().GetEnumerator())
                    return subs.MoveNext();
            };

            TreeListView.ChildrenGetterDelegate children = null;
            // The cast assumes a directory, which canExpand ensures for nodes it allows to expand.
            children = x => (x as DirectoryInfo).GetFileSystemInfos();

            ImageGetterDelegate imgGetter = null;
            imgGetter = x => {
                if(x is DirectoryInfo)
                    return "Folder";
                return "File";
            };

            TasksOLV.CanExpandGetter = canExpand;
            TasksOLV.ChildrenGetter = children;
            PhysicalPathColumn.ImageGetter = imgGetter;
            // The column's aspect is the item's full path; it is mapped to the task's virtual path
            // using the server's temp virtual directory, or "-" when HttpTask reports no such
            // task.
            VirtualPathColumn.AspectToStringConverter = x => {
                HttpTask tmp = new HttpTask(x.ToString(), WebServerInstance.TmpVirtualDir);
                return tmp.Exists ? tmp.VirtualPath : "-";
            };
            

        }

        private void copyExternalAddressToolStripMenuItem_Click(object sender, EventArgs e) {
            CopyTaskAddress(true);
        }

        private void copyInternalAddressToolStripMenuItem_Click(object sender, EventArgs e) {
            CopyTaskAddress(false);
        }

       
        /// <summary>
        /// Saves or reverts pending settings first, because the address depends on the server
        /// configuration. The selected item is a file here because the context menu opening handler
        /// cancels the menu for an empty selection or a directory. The address is the server's root
        /// address for internal or external access followed by the task's virtual path.
        /// </summary>
        private void CopyTaskAddress(bool external) {
            Log.Debug("CopyTaskAddress Begin");

            SaveSetting();

            FileSystemInfo fsi = TasksOLV.SelectedObject as FileSystemInfo;
            HttpTask task = new HttpTask(fsi.FullName, WebServerInstance.TmpVirtualDir);

            if(task.Exists) {
                string address = string.Format("{0}{1}", WebServerInstance.DefaultRootAddress(external), task.VirtualPath );
                Clipboard.SetText(address);
                MessageBox.Show(this, "Address (" + address + ") of task " + task.Name + " has been copied to clipboard.", "Copy Address", MessageBoxButtons.OK, MessageBoxIcon.Information);
                Log.DebugFormat("CopyTaskAddress End. Address for task {0} is {1}",task.FullPath,address);
            } else
                Log.DebugFormat("CopyTaskAddress End. No address found for task {0}.", task.FullPath);     
        }       

        /// <summary>
        /// Cancelling prevents the menu from showing at all. The external option is visible only
        /// when the form's external checkbox is ticked; this reads the checkbox, not the saved
        /// configuration.
        /// </summary>
        private void TasksOLVRightClick_Opening(object sender, System.ComponentModel.CancelEventArgs e) {
            FileSystemInfo fsi = TasksOLV.SelectedObject as FileSystemInfo;
            if(fsi == null || fsi is DirectoryInfo) {
                e.Cancel = true;
            } else
                copyExternalAddressToolStripMenuItem.Visible = AllowExternalCheckbox.Checked;
        }

        private void TmpVirtualPathEdit_TextChanged(object sender, EventArgs e) {
            SettingsChanged = true;
        }

        /// <summary>
        /// Double-click expands the selected node in the tree.
        /// </summary>
        private void TasksOLV_DoubleClick(object sender, EventArgs e) {
            TasksOLV.Expand(TasksOLV.SelectedObject);
        }
        


        #endregion TreeListView

    }
}
