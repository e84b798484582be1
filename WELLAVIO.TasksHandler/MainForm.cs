/*
 * Loads the folder settings and the per-plugin tab state from Config.xml, then runs a settings
 * editor plus one tab per interface plugin. Tab 0 is the designer's Configuration tab, and plugin
 * i of InterfacesHelper.AllPlugins lives on tab i + 1. CreateTabPage, the checkbox handler and
 * MainForm_FormClosed all depend on that offset, so tabs must be added in AllPlugins order and
 * never reordered. Saving writes only the four folder paths back, with the application folder
 * turned into a placeholder. Closing stores each plugin's enabled and selected flags, disables
 * instantiated plugins and prunes the log folder.
 */
using System;
using System.CodeDom;
using System.ComponentModel;
using System.Windows.Forms;
using WELLAVIO.UtilsGUI;
using WELLAVIO.Utils;
using System.IO;
using WELLAVIO.InterfacePluginBase;

namespace WELLAVIO.TasksHandler
{
	/// <summary>
	/// Description of MainForm.
	/// </summary>
	public partial class MainForm : Form
	{
		public MainForm()
		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();
			
			Config = XmlParameters.Get("Config.xml");
			// Each folder falls back to a subfolder of the executable's folder when the setting is
			// absent, and a stored "{ApplicationPath}" prefix is expanded back to
			// MainConfig.ApplicationPath.
			MainConfig.TasksFolder = AdaptSettingPath(Config.Get<string>("TasksDirectory/@value", Path.Combine(Application.StartupPath, "Tasks")), false);
			MainConfig.TempFolder = AdaptSettingPath(Config.Get<string>("TempDirectory/@value", Path.Combine(Application.StartupPath, "Tmp")), false);
			MainConfig.TaskPluginsFolder = AdaptSettingPath(Config.Get<string>("TaskPluginsDirectory/@value", Path.Combine(Application.StartupPath, "TaskPlugins")), false);
			MainConfig.InterfacePluginsFolder = AdaptSettingPath(Config.Get<string>("InterfacePluginsDirectory/@value", Path.Combine(Application.StartupPath, "InterfacePlugins")), false);
			
			FillForm();
			
			InterfacesHelper = InterfacePluginHelper.NewInstance;
			
			// Tabs are created in AllPlugins order, which is what lets the later handlers map tab
			// index minus one back to a plugin.
			foreach (var interfacePlugin in InterfacesHelper.AllPlugins) {
				string PluginTitle = System.Security.SecurityElement.Escape(interfacePlugin.Metadata.PluginName);
				// The escaped plugin name is placed into an XPath-style key, so a plugin named
				// Mail reads "InterfacePlugins/Plugin[@name='Mail']/@enabled". Both flags default
				// to false.
				bool enabled = Config.Get<bool>("InterfacePlugins/Plugin[@name='" + PluginTitle + "']/@enabled", false);
				bool selected = Config.Get<bool>("InterfacePlugins/Plugin[@name='" + PluginTitle + "']/@selected", false);
				CreateTabPage(interfacePlugin.Metadata.PluginName, enabled, selected);
			}
			
		}
		
		private string CheckFolderValidity(string folder, string dflt) {
			if (System.IO.Directory.Exists(folder) == false) {return dflt;}
			return folder;
		}
		
		private XmlParameters Config {get; set;}
		private InterfacePluginHelper InterfacesHelper {get; set;}
		
		/// <summary>
		/// Depth-first: each subfolder is cleaned before its own emptiness is tested, so a folder
		/// emptied by that pass is removed in the same pass. The root folder itself is kept.
		/// </summary>
		private void ClearOldFiles(string folder) {
			// delete the empty folders
			DirectoryInfo dir = new DirectoryInfo(folder);
			foreach (var subfolder in dir.GetDirectories()) {
				ClearOldFiles(subfolder.FullName);
				if (subfolder.GetFileSystemInfos().Length == 0) {
					Directory.Delete(subfolder.FullName);
				}
			}
			// delete the old files
			foreach (var file in dir.GetFiles()) {
				// Files are judged by last access, not last write. Run on the 20th, a file last
				// accessed on the 5th is older than 14 days and is deleted.
				if (file.LastAccessTime < DateTime.Now.AddDays(-14)) {
					file.Delete();
				}
			}
		}
		
		private void CreateTabPage(string title, bool enabled, bool selected) {
			InterfacesTabControl.SuspendLayout();
			// create another tab page
			TabPage tp = new TabPage();
			tp.SuspendLayout();
			// set its text
			tp.Text = title;
			// set a size
			tp.Size = InterfacesTabControl.TabPages[0].Size;
			// add the control colors on the tab
	        tp.UseVisualStyleBackColor = true;
	        // create activation checkbox on new tab page
	        CheckBox activateCheckBox = new CheckBox();
	        activateCheckBox.SuspendLayout();
	        activateCheckBox.Name = "ActivateCheckBox";
	        activateCheckBox.AutoSize = true;
	        activateCheckBox.Location = new System.Drawing.Point(8, 6);
	        activateCheckBox.Size = new System.Drawing.Size(65, 17);
	        activateCheckBox.Text = "Enabled";
	        activateCheckBox.CheckedChanged += new System.EventHandler(activateCheckBox_CheckedChanged);
	        activateCheckBox.UseVisualStyleBackColor = true;
	        // create a container for dynamic plugin content
	        Panel PluginHolder = new Panel();
	        PluginHolder.SuspendLayout();
	        PluginHolder.Name = "HolderPanel";
	        PluginHolder.Location = new System.Drawing.Point(8, 29);
	        // Leaves an 8-pixel margin on each side and room below the checkbox. With the 591x169
	        // Configuration tab, the panel is 575x139.
	        PluginHolder.Size = new System.Drawing.Size(tp.Size.Width - 16, tp.Size.Height - 30);
	        PluginHolder.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left | AnchorStyles.Right);
	        // add controls in the tab
	        tp.Controls.Add(activateCheckBox);
	        tp.Controls.Add(PluginHolder);
	        // add the tab page in the tabs
	        InterfacesTabControl.TabPages.Add(tp);
	        // Setting SelectedTab here re-selects the tab that was selected when the program last
	        // closed.
	        if (selected) {InterfacesTabControl.SelectedTab = tp;}
	        // resume layout
	        PluginHolder.ResumeLayout();
	        activateCheckBox.ResumeLayout();
	        tp.ResumeLayout();
	        InterfacesTabControl.ResumeLayout();
	        // check needed checbox
	        activateCheckBox.Checked = enabled;
		} // CreateTabPage
		
		private void activateCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			// retrieve all elements and their coherence
			TabPage tp = (sender as Control).Parent as TabPage;
			Control[] holders = tp.Controls.Find("HolderPanel", false);
			// Find with false searches only the tab's direct children, matching where
			// CreateTabPage put the panel.
			if (holders.Length != 1) {return;}
			Panel HolderPanel = holders[0] as Panel;
			// Subtracts one for the Configuration tab, so the checkbox on tab 2 drives
			// AllPlugins[1].
			int PluginIndex = InterfacesTabControl.TabPages.IndexOf(tp) - 1;
			if ((PluginIndex < 0) || PluginIndex >= InterfacesHelper.AllPlugins.Length) {return;}
			// get plugin object
			IInterfacePlugin plugin = InterfacesHelper.AllPlugins[PluginIndex].Value;
			Control ctlPlugin = plugin as Control;
			// load & display the plugin on activation
			if ((sender as CheckBox).Checked) {
				// check the plugin is a control
				if (ctlPlugin != null) {
					// The plugin is shown before OnEnable runs. If OnEnable returns false, the box
					// unchecks, and that re-raises this handler through the else branch, which
					// disables the plugin and empties the panel.
					UtilsGUI.Tools.LoadControlInPanel(ctlPlugin, HolderPanel, this);
					// activate
					(sender as CheckBox).Checked = plugin.OnEnable();
				}
			}
			// deactivate & remove the control from the panel on deactivation
			else {
				(sender as CheckBox).Checked = !plugin.OnDisable();
				HolderPanel.Controls.Clear();
			}
		} // ActivateCheckBox_CheckedChanged
		
		private void FillForm() {
			TasksFolderEdit.Text = MainConfig.TasksFolder;
			TempFolderEdit.Text = MainConfig.TempFolder;
			TaskPluginsFolderEdit.Text = MainConfig.TaskPluginsFolder;
			InterfacePluginsFolderEdit.Text = MainConfig.InterfacePluginsFolder;
		}
		
		void UndoBtn_Click(object sender, EventArgs e)
		{
			// Reloads from MainConfig, which SaveBtn_Click does not update, so this restores the
			// values loaded at startup.
			FillForm();
		}
		
		void SaveBtn_Click(object sender, EventArgs e)
		{
			// Only Config is written. MainConfig keeps the old folders until the program restarts,
			// as the message below asks.
			Config.Set<string>("TasksDirectory/@value", AdaptSettingPath(TasksFolderEdit.Text, true));
			Config.Set<string>("TempDirectory/@value", AdaptSettingPath(TempFolderEdit.Text, true));
			Config.Set<string>("TaskPluginsDirectory/@value", AdaptSettingPath(TaskPluginsFolderEdit.Text, true));
			Config.Set<string>("InterfacePluginsDirectory/@value", AdaptSettingPath(InterfacePluginsFolderEdit.Text, true));
			if (Config.Save()) {
				MessageBox.Show("New settings saved successfuly.\nPlease restart the program.", "Save settings", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			else {
				MessageBox.Show("New settings could not be saved", "Save settings", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		
		/// <summary>
		/// On load, only a leading placeholder is expanded, so "{ApplicationPath}Tasks" becomes the
		/// application path followed by Tasks. Any other path is returned unchanged.
		/// </summary>
		string AdaptSettingPath(string path, bool forSave) {
			if (forSave) {
				// ApplicationPath ends with the separator, so a sibling such as "C:\AppData" does
				// not match "C:\App\". For example, "C:\App\Tasks" is stored as
				// "{ApplicationPath}Tasks".
				if (path.StartsWith(MainConfig.ApplicationPath)) {
					path = path.Remove(0, MainConfig.ApplicationPath.Length);
					path = "{ApplicationPath}" + path;
				}
			}
			else {
				if (path.StartsWith("{ApplicationPath}")) {
					return path.Replace("{ApplicationPath}", MainConfig.ApplicationPath);
				}
			}
			return path;
		}
		
		string SelectFolder(string selectedPath, string title) {
			// user selects folder
			FolderBrowserDlg.Reset();
			FolderBrowserDlg.RootFolder = Environment.SpecialFolder.Desktop;
			// The dialog opens on the folder currently typed in the box.
			FolderBrowserDlg.SelectedPath = selectedPath;
			FolderBrowserDlg.ShowNewFolderButton = true;
			FolderBrowserDlg.Description = title;
			DialogResult res = FolderBrowserDlg.ShowDialog(this);
			// evaluate result
			if (res == DialogResult.OK) {
				return FolderBrowserDlg.SelectedPath;
			}
			// Callers treat the empty string as a cancel and leave their box untouched.
			return string.Empty;
		}
		
		void SelectTasksFolderBtn_Click(object sender, EventArgs e)
		{
			// user selects folder
			string NewPath = SelectFolder(TasksFolderEdit.Text, "Select Tasks Folder");
			// update UI
			if (!string.IsNullOrEmpty(NewPath)) {
				TasksFolderEdit.Text = NewPath;
			}
		}
		
		void SelectTempFolderBtn_Click(object sender, EventArgs e)
		{
			// user selects folder
			string NewPath = SelectFolder(TempFolderEdit.Text, "Select Temporary Tasks Folder");
			// update UI
			if (!string.IsNullOrEmpty(NewPath)) {
				TempFolderEdit.Text = NewPath;
			}
		}
		
		void SelectTaskPluginsFolderBtn_Click(object sender, EventArgs e)
		{
			// user selects folder
			string NewPath = SelectFolder(TaskPluginsFolderEdit.Text, "Select Task Plugins Folder");
			// update UI
			if (!string.IsNullOrEmpty(NewPath)) {
				TaskPluginsFolderEdit.Text = NewPath;
			}
		}
		
		void SelectInterfacePluginsFolderBtn_Click(object sender, EventArgs e)
		{
			// user selects folder
			string NewPath = SelectFolder(InterfacePluginsFolderEdit.Text, "Select Interface Plugins Folder");
			// update UI
			if (!string.IsNullOrEmpty(NewPath)) {
				InterfacePluginsFolderEdit.Text = NewPath;
			}
		}
		
		void ClearTempMenuItem_Click(object sender, EventArgs e)
		{
			// Anything other than Yes aborts before any deletion.
			if (MessageBox.Show("Are you sure you want to definitely delete all temporary tasks ?", "Clear Temporary", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes) {return;}
			try {
				if (Directory.Exists(MainConfig.TempFolder)) {
					// The whole folder tree is removed recursively and then recreated, so the temp
					// folder still exists, empty, afterwards. Any failure in either step is
					// reported in the catch below.
					Directory.Delete(MainConfig.TempFolder, true);
				}
				Directory.CreateDirectory(MainConfig.TempFolder);
				MessageBox.Show("Temporary tasks deleted successfuly", "Clear Temporary", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			catch (Exception ex) {
				MessageBox.Show("Temporary tasks could not be deleted :\n" + ex.Message, "Clear Temporary", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		
		void ExitMenuItem_Click(object sender, EventArgs e)
		{
			// Closing the main form ends the program; unlike Application.Exit under Mono, it raises
			// FormClosed, which saves the plugin tabs' state.
			Close();
		}
		
		void HelpRequestBtn_Click(object sender, EventArgs e)
		{
			// create files to help debug
			string helpZip = Utils.Tools.CreateHelpZip();
			// prepare popup
			string msg = "Zip with required datas has been created.";
			msg += "\nYou can find it here : " + helpZip;
			msg += "\nPlease send it to the person(s) who will help you.";
			msg += "\n\nDo you want to open file to check its content ?";
			// ask the user
			DialogResult dr = MessageBox.Show(this, msg, "Help Request", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
			// open zip to check its content, if user wants to
			if (dr == DialogResult.Yes) {
				// Hands the zip path to the operating system so the file opens in whatever program
				// is associated with it.
				System.Diagnostics.Process.Start(helpZip);
				return;
			}
		}
		
		void MainForm_FormClosed(object sender, FormClosedEventArgs e)
		{
			// delete old log files
			ClearOldFiles(MainConfig.LogFolder);
			
			// save actual config for interface plugins
			for (int pluginIndex = 0; pluginIndex < InterfacesHelper.AllPlugins.Length; pluginIndex++) {
				// Stops once the loop runs past the available tab indexes.
				if (pluginIndex >= InterfacesTabControl.TabCount) {break;}
				Control[] activateCheckBox = InterfacesTabControl.TabPages[pluginIndex + 1].Controls.Find("ActivateCheckBox", false);
				if (activateCheckBox.Length != 1) {continue;}
				// A tab whose title does not match the plugin at the same index is skipped, so a
				// shifted tab order cannot store one plugin's state under another's name.
				if (InterfacesHelper.AllPlugins[pluginIndex].Metadata.PluginName != InterfacesTabControl.TabPages[pluginIndex + 1].Text) {continue;}
				// Only the one plugin tab that is currently selected gets selected = true. If the
				// Configuration tab is selected, every plugin stores false.
				bool Selected = (InterfacesTabControl.SelectedIndex == (pluginIndex + 1));
				CheckBox actCkBox = activateCheckBox[0] as CheckBox;
				string PluginTitle = System.Security.SecurityElement.Escape(InterfacesHelper.AllPlugins[pluginIndex].Metadata.PluginName);
				Config.Set<bool>("InterfacePlugins/Plugin[@name='" + PluginTitle + "']/@enabled", actCkBox.Checked);
				Config.Set<bool>("InterfacePlugins/Plugin[@name='" + PluginTitle + "']/@selected", Selected);
				// deactivate activated plugin
				if (InterfacesHelper.AllPlugins[pluginIndex].IsValueCreated) {
					InterfacesHelper.AllPlugins[pluginIndex].Value.OnDisable();
				}
			}
			
			// save config
			Config.Save();
		}
	} // MainForm
}
