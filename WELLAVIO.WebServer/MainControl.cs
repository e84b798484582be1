/*
 * A user control, exported through MEF as an interface plugin, lets the user configure, start and
 * stop an embedded web server and browse the folders whose files it serves as tasks. The
 * constructor loads Config from WebServer.xml and gives that same object to the WebServer
 * instance. FillForm copies Config into the controls, and SaveSetting writes the controls back and
 * saves them. Change handlers raise SettingsChanged, so SaveSetting can ask whether to keep or
 * undo the edits. ChildrenEnabler keeps the enabled state of the controls in line with whether the
 * server is running.
 */
using WELLAVIO.InterfacePluginBase;
using WELLAVIO.Utils;
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.IO;
using BrightIdeasSoftware;
using System.ComponentModel.Composition;

namespace WELLAVIO.WebServer
{
    [Export(typeof(IInterfacePlugin))]
    [ExportMetadata("PluginName", "Web Server")]
    [ExportMetadata("PluginAuthor", "SampleAuthor")]
    [ExportMetadata("PluginAuthorMail", "TasksHandler@plugins.example")]
    [ExportMetadata("PluginVersion", "1.0.0")]
    [ExportMetadata("PluginSummary", "Plugin to launch the tasks through http requests")]
    public partial class MainControl : UserControl, IInterfacePlugin
    {
        /// <summary>
        /// Created once in the constructor. The UI reads its Running, UPnPAvailable and
        /// TmpVirtualDir members.
        /// </summary>
        private WebServer WebServerInstance { get; set; }
        private XmlParameters Config { get; set; }

        /// <summary>
        /// The form is not filled here. FillForm first runs from OnEnable or from SaveSetting.
        /// </summary>
        public MainControl()
        {
            InitializeComponent();
            Config = XmlParameters.Get("WebServer.xml");
            // The server receives the same Config object that SaveSetting later writes into.
            WebServerInstance = new WebServer(Config);
        }

        /// <summary>
        /// While the server runs, both configuration group boxes are disabled so the settings
        /// cannot be edited. When it is stopped, each dependent field follows its checkbox: the IP
        /// radios and the IP list follow IP filtering, and the username and password follow the
        /// password lock. The UPnP box is enabled only when the server reports UPnP as available.
        /// </summary>
        private void ChildrenEnabler()
        {
            if (WebServerInstance.Running)
            {
                StartBtn.Enabled = false;
                StopBtn.Enabled = true;
                RestartBtn.Enabled = true;
                ServerConfigGroupBox.Enabled = false;
                SecurityConfigGroupBox.Enabled = false;
            }
            else
            {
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

        private void StartBtn_Click(object sender, EventArgs e)
        {
            // The whole control is disabled until the call returns, so a second click cannot start
            // the server again mid-start. SaveSetting runs first, so Config holds either the saved
            // values or the reverted ones when Start is called.
            this.Enabled = false;
            SaveSetting();
            WebServerInstance.Start();
            ChildrenEnabler();
            this.Enabled = true;
        }

        private void StopBtn_Click(object sender, EventArgs e)
        {
            // Start, Stop and Restart all follow the same pattern: disable the control, act, then
            // refresh the enabled state.
            this.Enabled = false;
            WebServerInstance.Stop();
            ChildrenEnabler();
            this.Enabled = true;
        }

        private void RestartBtn_Click(object sender, EventArgs e)
        {
            this.Enabled = false;
            WebServerInstance.Restart();
            ChildrenEnabler();
            this.Enabled = true;
        }

        /// <summary>
        /// The server is started only if the stored AutoStart flag is true, which defaults to
        /// false. When no start is attempted, the method reports success. FillForm and
        /// ChildrenEnabler run after the start, so the controls reflect the real running state.
        /// </summary>
        public bool OnEnable()
        {
            bool success = true;
            if (Config.Get<bool>("AutoStart/@value", false))
            {
                success = WebServerInstance.Start();
            }
            FillForm();
            ChildrenEnabler();
            return success;
        }

        /// <summary>
        /// Success means the server is no longer running after Stop. SaveSetting may prompt the
        /// user before returning.
        /// </summary>
        public bool OnDisable()
        {
            WebServerInstance.Stop();
            SaveSetting();
            return !WebServerInstance.Running;
        }

        /// <summary>
        /// Each assignment below fires that control's change handler, which sets SettingsChanged
        /// and sometimes calls ChildrenEnabler. The flag is therefore cleared only after all fields
        /// are loaded. Defaults apply when a key is absent: port 80, index.html and index.htm as
        /// default files, /tmp as the temp path, and an empty IP list.
        /// </summary>
        private void FillForm()
        {
            PortUpDown.Value = Config.Get<int>("Port/@value", 80);
            AutoStartCheckBox.Checked = Config.Get<bool>("AutoStart/@value", false);
            UPnPCheckBox.Checked = Config.Get<bool>("UPnP/@value", true);
            DomainNameCheckbox.Checked = Config.Get<bool>("DomainName/@enabled", false);
            DomainNameEdit.Text = Config.Get<string>("DomainName/@value", string.Empty);
            List<string> defaultFiles = Config.GetMultiple<string>("DefaultFiles/Name/@value", new string[] { "index.html", "index.htm" });
            DefaultFilesEdit.Lines = defaultFiles.ToArray();
            TmpVirtualPathEdit.Text = Config.Get<string>("Directories/Temp/@serverPath", "/tmp");
            AllowExternalCheckbox.Checked = Config.Get<bool>("AllowExternalRequests/@value", false);
            IPFilteringCheckbox.Checked = Config.Get<bool>("IPFilters/@enabled", false);
            // The refuse radio is checked only when the stored type is exactly "refuse".
            RefuseIPRadio.Checked = Config.Get<string>("IPFilters/@type", "allow") == "refuse";
            List<string> ipFilters = Config.GetMultiple<string>("IPFilters/IP/@value", new string[0]);
            IPListEdit.Lines = ipFilters.ToArray();
            PasswordCheckBox.Checked = Config.Get<bool>("BasicAuthentication/@enabled", false);
            UserNameEdit.Text = Config.Get<string>("BasicAuthentication/Username/@value", string.Empty);
            PasswordEdit.Text = Config.Get<string>("BasicAuthentication/Password/@value", string.Empty);
            SettingsChanged = false;
            // The temp folder becomes a second root only when its path does not start with the
            // tasks folder path. For example, with tasks at C:\Tasks and temp at C:\Tasks\tmp,
            // only C:\Tasks is listed, and temp appears inside it.
            List<DirectoryInfo> tasksRootFolder = new List<DirectoryInfo>(2);
            tasksRootFolder.Add(new DirectoryInfo(MainConfig.TasksFolder));
            if (!MainConfig.TempFolder.StartsWith(MainConfig.TasksFolder))
            {
                tasksRootFolder.Add(new DirectoryInfo(MainConfig.TempFolder));
            }
            TasksOLV.Roots = tasksRootFolder;
        }

        /// <summary>
        /// Set by every edit handler. Cleared by FillForm and after a successful save.
        /// </summary>
        private bool SettingsChanged { get; set; }
        private void SaveSetting()
        {
            // Answering No reloads every control from Config, which discards the edits, and
            // nothing is written. With no pending changes there is no prompt, and all values are
            // still written and saved.
            if (SettingsChanged && MessageBox.Show(this, "Do you want to save settings ?\n- Click YES to save settings.\n- Click NO to undo settings changes.", "Save settings",
                               MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
            {
                FillForm();
                return;
            }
            // The port is stored as decimal because NumericUpDown.Value is decimal, while FillForm
            // reads it back as int; the designer limits it to the range 1 to 65535.
            Config.Set<decimal>("Port/@value", PortUpDown.Value);
            Config.Set<bool>("AutoStart/@value", AutoStartCheckBox.Checked);
            Config.Set<bool>("UPnP/@value", UPnPCheckBox.Checked);
            Config.Set<bool>("DomainName/@enabled", DomainNameCheckbox.Checked);
            Config.Set<string>("DomainName/@value", DomainNameEdit.Text);
            // Each line of the multiline box is passed as one entry.
            Config.SetMultiple<string>("DefaultFiles/Name/@value", DefaultFilesEdit.Lines);
            Config.Set<string>("Directories/Temp/@serverPath", TmpVirtualPathEdit.Text);
            Config.Set<bool>("AllowExternalRequests/@value", AllowExternalCheckbox.Checked);
            Config.Set<bool>("IPFilters/@enabled", IPFilteringCheckbox.Checked);
            Config.Set<string>("IPFilters/@type", RefuseIPRadio.Checked ? "refuse" : "allow");
            Config.SetMultiple<string>("IPFilters/IP/@value", IPListEdit.Lines);
            Config.Set<bool>("BasicAuthentication/@enabled", PasswordCheckBox.Checked);
            Config.Set<string>("BasicAuthentication/Username/@value", UserNameEdit.Text);
            Config.Set<string>("BasicAuthentication/Password/@value", PasswordEdit.Text);
            Config.Save();
            SettingsChanged = false;
        }

        /// <summary>
        /// These handlers also call ChildrenEnabler because their checkbox gates other fields.
        /// </summary>
        private void AllowExternalCheckbox_CheckedChanged(object sender, EventArgs e)
        {
            ChildrenEnabler();
            SettingsChanged = true;
        }

        private void IPFilteringCheckbox_CheckedChanged(object sender, EventArgs e)
        {
            ChildrenEnabler();
            SettingsChanged = true;
        }

        private void PasswordCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            ChildrenEnabler();
            SettingsChanged = true;
        }

        /// <summary>
        /// Handlers that gate no other control only mark the settings as changed.
        /// </summary>
        private void PortUpDown_ValueChanged(object sender, EventArgs e)
        {
            SettingsChanged = true;
        }

        private void UPnPCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            SettingsChanged = true;
        }

        private void AutoStartCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            SettingsChanged = true;
        }

        private void DefaultFilesEdit_TextChanged(object sender, EventArgs e)
        {
            SettingsChanged = true;
        }

        private void AllowIPRadio_CheckedChanged(object sender, EventArgs e)
        {
            SettingsChanged = true;
        }

        private void RefuseIPRadio_CheckedChanged(object sender, EventArgs e)
        {
            SettingsChanged = true;
        }

        private void IPListEdit_TextChanged(object sender, EventArgs e)
        {
            SettingsChanged = true;
        }

        private void UserNameEdit_TextChanged(object sender, EventArgs e)
        {
            SettingsChanged = true;
        }

        private void PasswordEdit_TextChanged(object sender, EventArgs e)
        {
            SettingsChanged = true;
        }

        private void DomainNameCheckbox_CheckedChanged(object sender, EventArgs e)
        {
            ChildrenEnabler();
            SettingsChanged = true;
        }

        private void DomainNameEdit_TextChanged(object sender, EventArgs e)
        {
            ChildrenEnabler();
            SettingsChanged = true;
        }

        private void MainControl_Load(object sender, EventArgs e)
        {
            // The image keys must match the strings returned by ImageGetter below.
            TasksOVLImageList.Images.Add("File", Properties.Resources.File);
            TasksOVLImageList.Images.Add("Folder", Properties.Resources.Folder);
            TasksOLV.CanExpandGetter = delegate(object x)
            {
                if(x is DirectoryInfo)
                {
                    // Only the first entry is read, to decide whether an expander is shown. A
                    // large folder is not listed in full just for that, and the using block
                    // disposes the enumerator.
                    using (IEnumerator<FileSystemInfo> isEmptyDir = (x as DirectoryInfo).EnumerateFileSystemInfos().GetEnumerator())
                        return isEmptyDir.MoveNext();
                }
                return false;
            };
            TasksOLV.ChildrenGetter = delegate(object x)
            {
                // Only called for objects that CanExpandGetter accepted, so x is a DirectoryInfo
                // here.
                return (x as DirectoryInfo).GetFileSystemInfos();
            };
            PhysicalPathColumn.ImageGetter = delegate(object x)
            {
                if (x is DirectoryInfo)
                    return "Folder";
                else
                    return "File";
            };
            // The column aspect is FullName, so x is the full path. Paths that HttpTask does not
            // recognise as existing tasks show "-".
            VirtualPathColumn.AspectToStringConverter = delegate(object x)
            {
                HttpTask currentTask = new HttpTask(x.ToString(), WebServerInstance.TmpVirtualDir);
                if (currentTask.Exists == false)
                    return "-";
                else
                    return currentTask.VirtualPath;
            };
        }

        private void copyExternalAddressToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CopyTaskAddress(true);
        }

        private void copyInternalAddressToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CopyTaskAddress(false);
        }

        private void CopyTaskAddress(bool external)
        {
            // SaveSetting runs first, so the address is built from saved or reverted settings
            // rather than unsaved edits.
            SaveSetting();
            // The Opening handler cancels the menu unless a file is selected, so a selection
            // exists here.
            FileSystemInfo objectSelected = TasksOLV.SelectedObject as FileSystemInfo;
            HttpTask currentTask = new HttpTask(objectSelected.FullName, WebServerInstance.TmpVirtualDir);
            if (currentTask.Exists)
            {
                string address = string.Format("{0}{1}", WebServerInstance.DefaultRootAddress(external), currentTask.VirtualPath);
                Clipboard.SetText(address);
                MessageBox.Show(this, "Address (" + address + ") of task " + currentTask.Name + " has been copied to clipboard.", "Copy Address", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private void TasksOLVRightClick_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            FileSystemInfo objectSelected = TasksOLV.SelectedObject as FileSystemInfo;
            // Folders and an empty selection get no menu, because only files map to task
            // addresses.
            if (objectSelected == null || objectSelected is DirectoryInfo)
            {
                e.Cancel = true;
                return;
            }
            // The checkbox's current state is used, even if it has not been saved yet.
            copyExternalAddressToolStripMenuItem.Visible = AllowExternalCheckbox.Checked;
        }

        private void TmpVirtualPathEdit_TextChanged(object sender, EventArgs e)
        {
            SettingsChanged = true;
        }

        private void TasksOLV_DoubleClick(object sender, EventArgs e)
        {
            // Lets a double-click open a folder row in the tree.
            TasksOLV.Expand(TasksOLV.SelectedObject);
        }
    }
}
