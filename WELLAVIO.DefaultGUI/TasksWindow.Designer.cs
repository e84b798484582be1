namespace WELLAVIO.DefaultGUI
{
	partial class TasksWindow
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.RightClickMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.processToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.renameToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.moveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.FolderBrowserDlg = new System.Windows.Forms.FolderBrowserDialog();
			this.SaveFileDlg = new System.Windows.Forms.SaveFileDialog();
			this.TasksLV = new WELLAVIO.UtilsGUI.SortableListView();
			this.colName = new System.Windows.Forms.ColumnHeader();
			this.colType = new System.Windows.Forms.ColumnHeader();
			this.colTaskPlugin = new System.Windows.Forms.ColumnHeader();
			this.colIsTemp = new System.Windows.Forms.ColumnHeader();
			this.colPath = new System.Windows.Forms.ColumnHeader();
			this.RightClickMenu.SuspendLayout();
			this.SuspendLayout();
			// 
			// RightClickMenu
			// 
			this.RightClickMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.processToolStripMenuItem,
			this.renameToolStripMenuItem,
			this.moveToolStripMenuItem,
			this.copyToolStripMenuItem,
			this.editToolStripMenuItem,
			this.deleteToolStripMenuItem});
			this.RightClickMenu.Name = "RightClickMenu";
			this.RightClickMenu.Size = new System.Drawing.Size(118, 136);
			this.RightClickMenu.Opening += new System.ComponentModel.CancelEventHandler(this.RightClickMenu_Opening);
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
			// SaveFileDlg
			// 
			this.SaveFileDlg.SupportMultiDottedExtensions = true;
			// 
			// TasksLV
			// 
			this.TasksLV.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.colName,
			this.colType,
			this.colTaskPlugin,
			this.colIsTemp,
			this.colPath});
			this.TasksLV.ContextMenuStrip = this.RightClickMenu;
			this.TasksLV.Dock = System.Windows.Forms.DockStyle.Fill;
			this.TasksLV.FullRowSelect = true;
			this.TasksLV.GridLines = true;
			this.TasksLV.Location = new System.Drawing.Point(0, 0);
			this.TasksLV.MultiSelect = false;
			this.TasksLV.Name = "TasksLV";
			this.TasksLV.Size = new System.Drawing.Size(628, 253);
			this.TasksLV.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.TasksLV.TabIndex = 0;
			this.TasksLV.UseCompatibleStateImageBehavior = false;
			this.TasksLV.View = System.Windows.Forms.View.Details;
			this.TasksLV.DoubleClick += new System.EventHandler(this.TasksLV_DoubleClick);
			// 
			// colName
			// 
			this.colName.Text = "Name";
			// 
			// colType
			// 
			this.colType.Text = "Type";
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
			// TasksWindow
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(628, 253);
			this.Controls.Add(this.TasksLV);
			this.Name = "TasksWindow";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Tasks";
			this.Load += new System.EventHandler(this.TasksWindow_Load);
			this.RightClickMenu.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion

		private WELLAVIO.UtilsGUI.SortableListView TasksLV;
		private System.Windows.Forms.ColumnHeader colName;
		private System.Windows.Forms.ColumnHeader colType;
		private System.Windows.Forms.ColumnHeader colTaskPlugin;
		private System.Windows.Forms.ColumnHeader colPath;
		private System.Windows.Forms.ContextMenuStrip RightClickMenu;
		private System.Windows.Forms.ToolStripMenuItem renameToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem moveToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem editToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem deleteToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItem;
		private System.Windows.Forms.FolderBrowserDialog FolderBrowserDlg;
		private System.Windows.Forms.SaveFileDialog SaveFileDlg;
		private System.Windows.Forms.ToolStripMenuItem processToolStripMenuItem;
		private System.Windows.Forms.ColumnHeader colIsTemp;
	}
}
