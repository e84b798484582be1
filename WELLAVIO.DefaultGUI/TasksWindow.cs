/*
 * Lists task files from the tasks folder and the temp folder in a sortable list, and lets the user
 * act on the single selected row through a context menu. Each row's Name holds the task's full
 * path, and each handler builds a fresh Task from it. Its Tag holds the metadata of the plugin
 * whose extensions match the task type. Rename, move and copy change the task and then rebuild the
 * row with CreateListViewItemFromTask. An optional semicolon-separated filter from the constructor
 * limits which file extensions are listed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

using WELLAVIO.TaskPluginBase;
using WELLAVIO.UtilsGUI;
using WELLAVIO.Utils;
using WELLAVIO.Core;

namespace WELLAVIO.DefaultGUI
{
	public partial class TasksWindow : Form
	{
		#region Constructors

		/// <summary>
		/// An empty filter leaves TasksFilter null, which lets every file through.
		/// </summary>
		public TasksWindow() : this(string.Empty) { }

		public TasksWindow(string filter)
			: base()
		{
			InitializeComponent();
			if (!string.IsNullOrEmpty(filter))
			{
				// Entries are compared with extensions that have their dot removed, so "xml;txt"
				// admits a.xml and b.txt; the comparison is case-sensitive.
				TasksFilter = new List<string>(filter.Split(';'));
			}
		}

		#endregion

		#region Private members

		/// <summary>
		/// Null means no filtering; otherwise it holds the allowed extensions without dots.
		/// </summary>
		private List<string> TasksFilter
		{
			get;
			set;
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Walks the folder tree depth-first, handling subfolders before the folder's own files;
		/// exceptions from the file system are not caught here.
		/// </summary>
		private void FillFromFolder(DirectoryInfo folder)
		{
			DirectoryInfo[] subDirs = folder.GetDirectories();
			foreach (DirectoryInfo subDir in subDirs)
			{
				FillFromFolder(subDir);
			}

			FileInfo[] files = folder.GetFiles();
			foreach (FileInfo file in files)
			{
				// With a filter set, ".xml" is trimmed to "xml" before lookup, and files with no
				// extension are never listed.
				if (TasksFilter == null || (file.Extension.Length > 0 && TasksFilter.Contains(file.Extension.Remove(0, 1))))
				{
					Task task = new Task(file.FullName);
					// The full-path key stops a file from being listed twice, for example when one
					// scanned folder lies inside the other.
					if (!TasksLV.Items.ContainsKey(task.FullPath))
					{
						TasksLV.Items.Add(CreateListViewItemFromTask(task));
					}
				}
			}
		}

		/// <summary>
		/// Builds one row for a task; the first plugin whose semicolon-separated TaskExtensions
		/// contains the task type is chosen.
		/// </summary>
		private ListViewItem CreateListViewItemFromTask(Task task)
		{
			ITaskPluginAttributes plugin = null;
			TaskPluginHelper pHelper = TaskPluginHelper.NewInstance;

			foreach (var p in pHelper.AllPlugins)
			{
				List<string> taskExtensions = new List<string>(p.Metadata.TaskExtensions.Split(';'));
				if (taskExtensions.Contains(task.Type))
				{
					plugin = p.Metadata;
					break;
				}
			}

			string isTemp = (task.Temp) ? "Temporary" : "Permament";
			// With no matching plugin, the Plugin column reads "Default" and Tag stays null, which
			// later keeps Edit disabled.
			ListViewItem item = new ListViewItem(new string[] { task.Name, task.Type, plugin == null ? "Default" : plugin.PluginName, isTemp, task.FullPath });
			item.Tag = plugin;
			// The full path is both the duplicate-check key and the source every handler uses to
			// rebuild the Task.
			item.Name = task.FullPath;
			return item;
		}

		#endregion

		#region Eventhandlers

		private void TasksWindow_Load(object sender, EventArgs e)
		{
			// The tasks folder is scanned before the temp folder, so a path reached from both
			// keeps its first row.
			FillFromFolder(new DirectoryInfo(MainConfig.TasksFolder));
			FillFromFolder(new DirectoryInfo(MainConfig.TempFolder));
		}

		private void renameToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (TasksLV.SelectedItems.Count <= 0)
			{
				return;
			}

			// MultiSelect is off, so index 0 is the only possible selection.
			ListViewItem item = TasksLV.SelectedItems[0];
			Task task = new Task(item.Name);

			Prompt.Result newName = Prompt.ShowDialog(this, "What should be the new name of the task ?", "Rename", task.Name);
			if (newName.ClickedButton == DialogResult.Cancel || string.IsNullOrWhiteSpace(newName.Input))
			{
				return;
			}

			// Used only to test whether the same folder already holds a task with the new name and
			// type.
			Task renamedTask = new Task(task.Folder, newName.Input, task.Type);

			if (!renamedTask.Exists)
			{
				try
				{
					// Assigns the new name to the task; the row is then recreated because its path
					// key changes.
					task.Name = renamedTask.Name;
					TasksLV.Items.Remove(item);
					ListViewItem newItem = CreateListViewItemFromTask(task);
					newItem.Selected = true;
					TasksLV.Items.Add(newItem);
				}
				catch
				{
					MessageBox.Show(this, "Could not rename task. An unexpected error occured.", "Error renaming", MessageBoxButtons.OK, MessageBoxIcon.Stop);
				}
			}
			else
			{
				MessageBox.Show(this, "Could not rename task. New path is already used.", "Error renaming", MessageBoxButtons.OK, MessageBoxIcon.Stop);
			}
		}

		private void copyToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (TasksLV.SelectedItems.Count <= 0)
			{
				return;
			}

			ListViewItem item = TasksLV.SelectedItems[0];
			Task task = new Task(item.Name);

			// Reset clears settings left from earlier use; the filter offers only files of the
			// source task's type.
			SaveFileDlg.Reset();
			SaveFileDlg.InitialDirectory = task.Folder;
			SaveFileDlg.Title = "Copy task";
			SaveFileDlg.Filter = "*." + task.Type + "|" + "*." + task.Type;
			if (SaveFileDlg.ShowDialog(this) == DialogResult.OK)
			{
				try
				{
					Task copy = new Task(SaveFileDlg.FileName);
					copy.CopyContentFrom(task);
					ListViewItem copyItem = CreateListViewItemFromTask(copy);
					copyItem.Selected = true;
					TasksLV.Items.Add(copyItem);
				}
				catch
				{
					MessageBox.Show(this, "Could not copy task. An unexpected error occured.", "Error copying", MessageBoxButtons.OK, MessageBoxIcon.Stop);
				}
			}
		}

		private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (TasksLV.SelectedItems.Count <= 0)
			{
				return;
			}

			ListViewItem item = TasksLV.SelectedItems[0];
			Task task = new Task(item.Name);

			if (MessageBox.Show(this, "Are you sure you want to delete task " + task.FullPath + "?", "Delete task", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
			{
				try
				{
					// The row is removed only if deleting the content did not throw.
					task.DeleteContent();
					TasksLV.Items.Remove(item);
				}
				catch
				{
					MessageBox.Show(this, "Could not delete task. An unexpected error occured.", "Error deleting", MessageBoxButtons.OK, MessageBoxIcon.Stop);
				}
			}
		}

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
				// Describes the target path, so an existing task there blocks the move.
				Task moved = new Task(FolderBrowserDlg.SelectedPath, task.Name, task.Type);
				try
				{
					if (!moved.Exists)
					{
						// Moving between temporary and permanent folders needs confirmation;
						// answering No leaves both the task and its row untouched.
						if (task.Temp != moved.Temp)
						{
							string temporaryMessage = "You are moving task into a temporary folder.\nAre you sure you want to make this task temporary ?";
							if (task.Temp)
							{
								temporaryMessage = "You are moving task from a temporary folder into non temporary folder.\nAre you sure you want to make this task permanent ?";
							}

							if (MessageBox.Show(this, temporaryMessage, "Move...", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
							{
								return;
							}
						}

						// Assigns the chosen folder to the task; the row is rebuilt because the
						// path and the Temporary column can change.
						task.Folder = moved.Folder;
						TasksLV.Items.Remove(item);
						ListViewItem movedItem = CreateListViewItemFromTask(task);
						movedItem.Selected = true;
						TasksLV.Items.Add(movedItem);
					}
					else
					{
						MessageBox.Show(this, "Could not move task. New path is already used.", "Error moving", MessageBoxButtons.OK, MessageBoxIcon.Stop);
					}
				}
				catch
				{
					MessageBox.Show(this, "Could not move task. An unexpected error occured.", "Error moving", MessageBoxButtons.OK, MessageBoxIcon.Stop);
				}
			}
		}

		private void editToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (TasksLV.SelectedItems.Count <= 0)
			{
				return;
			}

			ListViewItem item = TasksLV.SelectedItems[0];
			Task task = new Task(item.Name);
			// Tag can be null for tasks with no plugin, but the Edit item is disabled for those
			// rows when the menu opens.
			ITaskPluginAttributes plugin = (ITaskPluginAttributes)item.Tag;
			try
			{
				using (CreateTaskWindow tWindow = new CreateTaskWindow(plugin, task))
					tWindow.ShowDialog(this);
			}
			catch (NotImplementedException)
			{
				MessageBox.Show(this, string.Format("Task '{0}' can not be edited : No editor found!\nPlugin informations are incorrect, please contact plugin author ({1}) at {2}", task.FullPath, plugin.PluginAuthor, plugin.PluginAuthorMail), "Plugin informations incorrect", MessageBoxButtons.OK, MessageBoxIcon.Stop);
			}
		}
		#endregion

		private void processToolStripMenuItem_Click(object sender, EventArgs e)
		{
			ProcessSelectedTask();
		}

		private void TasksLV_DoubleClick(object sender, EventArgs e)
		{
			ProcessSelectedTask();
		}

		/// <summary>
		/// Shared by the Process menu item and a double-click; the output is shown only when it
		/// reports that it can be displayed.
		/// </summary>
		private void ProcessSelectedTask()
		{
			if (TasksLV.SelectedItems.Count <= 0)
			{
				return;
			}

			ListViewItem item = TasksLV.SelectedItems[0];
			Task task = new Task(item.Name);
			RequestHandler Handler = new RequestHandler(task);
			if (Handler.Output.CanBeDisplayed)
			{
				MessageBox.Show(Handler.Output.GetAsString());
			}
		}

		private void RightClickMenu_Opening(object sender, CancelEventArgs e)
		{
			// With nothing selected, Edit keeps the enabled state set the last time the menu
			// opened.
			if (TasksLV.SelectedItems.Count <= 0)
			{
				return;
			}

			ListViewItem item = TasksLV.SelectedItems[0];
			editToolStripMenuItem.Enabled = (item.Tag != null) && (item.Tag is ITaskPluginAttributes) && (((ITaskPluginAttributes)item.Tag).HasTaskEditor);
		}
	}
}
