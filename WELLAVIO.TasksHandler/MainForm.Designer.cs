namespace WELLAVIO.TasksHandler
{
	partial class MainForm
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.FolderBrowserDialog FolderBrowserDlg;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem ClearTempMenuItem;
		private System.Windows.Forms.MenuItem ExitMenuItem;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem HelpRequestBtn;
		private System.Windows.Forms.MenuItem menuItem4;
		private System.Windows.Forms.MenuItem menuItem5;
		private System.Windows.Forms.TabPage ConfigTab;
		private System.Windows.Forms.Button SelectTasksFolderBtn;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button UndoBtn;
		private System.Windows.Forms.TextBox TasksFolderEdit;
		private System.Windows.Forms.TextBox TaskPluginsFolderEdit;
		private System.Windows.Forms.TextBox TempFolderEdit;
		private System.Windows.Forms.TextBox InterfacePluginsFolderEdit;
		private System.Windows.Forms.Button SaveBtn;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Button SelectInterfacePluginsFolderBtn;
		private System.Windows.Forms.Button SelectTaskPluginsFolderBtn;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Button SelectTempFolderBtn;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TabControl InterfacesTabControl;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.FolderBrowserDlg = new System.Windows.Forms.FolderBrowserDialog();
			this.mainMenu1 = new System.Windows.Forms.MainMenu(this.components);
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.ClearTempMenuItem = new System.Windows.Forms.MenuItem();
			this.ExitMenuItem = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.menuItem5 = new System.Windows.Forms.MenuItem();
			this.HelpRequestBtn = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.ConfigTab = new System.Windows.Forms.TabPage();
			this.SelectTasksFolderBtn = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.UndoBtn = new System.Windows.Forms.Button();
			this.TasksFolderEdit = new System.Windows.Forms.TextBox();
			this.TaskPluginsFolderEdit = new System.Windows.Forms.TextBox();
			this.TempFolderEdit = new System.Windows.Forms.TextBox();
			this.InterfacePluginsFolderEdit = new System.Windows.Forms.TextBox();
			this.SaveBtn = new System.Windows.Forms.Button();
			this.label2 = new System.Windows.Forms.Label();
			this.SelectInterfacePluginsFolderBtn = new System.Windows.Forms.Button();
			this.SelectTaskPluginsFolderBtn = new System.Windows.Forms.Button();
			this.label3 = new System.Windows.Forms.Label();
			this.SelectTempFolderBtn = new System.Windows.Forms.Button();
			this.label4 = new System.Windows.Forms.Label();
			this.InterfacesTabControl = new System.Windows.Forms.TabControl();
			this.ConfigTab.SuspendLayout();
			this.InterfacesTabControl.SuspendLayout();
			this.SuspendLayout();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
									this.menuItem1,
									this.menuItem2});
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 0;
			this.menuItem1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
									this.ClearTempMenuItem,
									this.ExitMenuItem});
			this.menuItem1.Text = "File";
			// 
			// ClearTempMenuItem
			// 
			this.ClearTempMenuItem.Index = 0;
			this.ClearTempMenuItem.Text = "Clear Temporary Tasks";
			this.ClearTempMenuItem.Click += new System.EventHandler(this.ClearTempMenuItem_Click);
			// 
			// ExitMenuItem
			// 
			this.ExitMenuItem.Index = 1;
			this.ExitMenuItem.Text = "Exit";
			this.ExitMenuItem.Click += new System.EventHandler(this.ExitMenuItem_Click);
			// 
			// menuItem2
			// 
			this.menuItem2.Index = 1;
			this.menuItem2.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
									this.menuItem5,
									this.HelpRequestBtn,
									this.menuItem4});
			this.menuItem2.Text = "?";
			// 
			// menuItem5
			// 
			this.menuItem5.Enabled = false;
			this.menuItem5.Index = 0;
			this.menuItem5.Text = "Check for Update";
			// 
			// HelpRequestBtn
			// 
			this.HelpRequestBtn.Index = 1;
			this.HelpRequestBtn.Text = "Request for Help";
			this.HelpRequestBtn.Click += new System.EventHandler(this.HelpRequestBtn_Click);
			// 
			// menuItem4
			// 
			this.menuItem4.Enabled = false;
			this.menuItem4.Index = 2;
			this.menuItem4.Text = "About";
			// 
			// ConfigTab
			// 
			this.ConfigTab.Controls.Add(this.SelectTasksFolderBtn);
			this.ConfigTab.Controls.Add(this.label1);
			this.ConfigTab.Controls.Add(this.UndoBtn);
			this.ConfigTab.Controls.Add(this.TasksFolderEdit);
			this.ConfigTab.Controls.Add(this.TaskPluginsFolderEdit);
			this.ConfigTab.Controls.Add(this.TempFolderEdit);
			this.ConfigTab.Controls.Add(this.InterfacePluginsFolderEdit);
			this.ConfigTab.Controls.Add(this.SaveBtn);
			this.ConfigTab.Controls.Add(this.label2);
			this.ConfigTab.Controls.Add(this.SelectInterfacePluginsFolderBtn);
			this.ConfigTab.Controls.Add(this.SelectTaskPluginsFolderBtn);
			this.ConfigTab.Controls.Add(this.label3);
			this.ConfigTab.Controls.Add(this.SelectTempFolderBtn);
			this.ConfigTab.Controls.Add(this.label4);
			this.ConfigTab.Location = new System.Drawing.Point(4, 22);
			this.ConfigTab.Name = "ConfigTab";
			this.ConfigTab.Size = new System.Drawing.Size(591, 169);
			this.ConfigTab.TabIndex = 1;
			this.ConfigTab.Text = "Configuration";
			this.ConfigTab.UseVisualStyleBackColor = true;
			// 
			// SelectTasksFolderBtn
			// 
			this.SelectTasksFolderBtn.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.SelectTasksFolderBtn.Location = new System.Drawing.Point(508, 3);
			this.SelectTasksFolderBtn.Name = "SelectTasksFolderBtn";
			this.SelectTasksFolderBtn.Size = new System.Drawing.Size(75, 23);
			this.SelectTasksFolderBtn.TabIndex = 2;
			this.SelectTasksFolderBtn.Text = "Select";
			this.SelectTasksFolderBtn.UseVisualStyleBackColor = true;
			this.SelectTasksFolderBtn.Click += new System.EventHandler(this.SelectTasksFolderBtn_Click);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(76, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(68, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "Tasks Folder";
			// 
			// UndoBtn
			// 
			this.UndoBtn.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.UndoBtn.Location = new System.Drawing.Point(277, 138);
			this.UndoBtn.Name = "UndoBtn";
			this.UndoBtn.Size = new System.Drawing.Size(150, 23);
			this.UndoBtn.TabIndex = 16;
			this.UndoBtn.Text = "Undo changes";
			this.UndoBtn.UseVisualStyleBackColor = true;
			this.UndoBtn.Click += new System.EventHandler(this.UndoBtn_Click);
			// 
			// TasksFolderEdit
			// 
			this.TasksFolderEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right)));
			this.TasksFolderEdit.Location = new System.Drawing.Point(150, 5);
			this.TasksFolderEdit.Name = "TasksFolderEdit";
			this.TasksFolderEdit.Size = new System.Drawing.Size(352, 20);
			this.TasksFolderEdit.TabIndex = 1;
			// 
			// TaskPluginsFolderEdit
			// 
			this.TaskPluginsFolderEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right)));
			this.TaskPluginsFolderEdit.Location = new System.Drawing.Point(150, 63);
			this.TaskPluginsFolderEdit.Name = "TaskPluginsFolderEdit";
			this.TaskPluginsFolderEdit.Size = new System.Drawing.Size(352, 20);
			this.TaskPluginsFolderEdit.TabIndex = 7;
			// 
			// TempFolderEdit
			// 
			this.TempFolderEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right)));
			this.TempFolderEdit.Location = new System.Drawing.Point(150, 34);
			this.TempFolderEdit.Name = "TempFolderEdit";
			this.TempFolderEdit.Size = new System.Drawing.Size(352, 20);
			this.TempFolderEdit.TabIndex = 4;
			// 
			// InterfacePluginsFolderEdit
			// 
			this.InterfacePluginsFolderEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right)));
			this.InterfacePluginsFolderEdit.Location = new System.Drawing.Point(150, 92);
			this.InterfacePluginsFolderEdit.Name = "InterfacePluginsFolderEdit";
			this.InterfacePluginsFolderEdit.Size = new System.Drawing.Size(352, 20);
			this.InterfacePluginsFolderEdit.TabIndex = 10;
			// 
			// SaveBtn
			// 
			this.SaveBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.SaveBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.SaveBtn.Location = new System.Drawing.Point(433, 138);
			this.SaveBtn.Name = "SaveBtn";
			this.SaveBtn.Size = new System.Drawing.Size(150, 23);
			this.SaveBtn.TabIndex = 12;
			this.SaveBtn.Text = "Save Changes";
			this.SaveBtn.UseVisualStyleBackColor = true;
			this.SaveBtn.Click += new System.EventHandler(this.SaveBtn_Click);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(23, 37);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(121, 13);
			this.label2.TabIndex = 3;
			this.label2.Text = "Temporary Tasks Folder";
			// 
			// SelectInterfacePluginsFolderBtn
			// 
			this.SelectInterfacePluginsFolderBtn.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.SelectInterfacePluginsFolderBtn.Location = new System.Drawing.Point(508, 90);
			this.SelectInterfacePluginsFolderBtn.Name = "SelectInterfacePluginsFolderBtn";
			this.SelectInterfacePluginsFolderBtn.Size = new System.Drawing.Size(75, 23);
			this.SelectInterfacePluginsFolderBtn.TabIndex = 11;
			this.SelectInterfacePluginsFolderBtn.Text = "Select";
			this.SelectInterfacePluginsFolderBtn.UseVisualStyleBackColor = true;
			this.SelectInterfacePluginsFolderBtn.Click += new System.EventHandler(this.SelectInterfacePluginsFolderBtn_Click);
			// 
			// SelectTaskPluginsFolderBtn
			// 
			this.SelectTaskPluginsFolderBtn.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.SelectTaskPluginsFolderBtn.Location = new System.Drawing.Point(508, 61);
			this.SelectTaskPluginsFolderBtn.Name = "SelectTaskPluginsFolderBtn";
			this.SelectTaskPluginsFolderBtn.Size = new System.Drawing.Size(75, 23);
			this.SelectTaskPluginsFolderBtn.TabIndex = 8;
			this.SelectTaskPluginsFolderBtn.Text = "Select";
			this.SelectTaskPluginsFolderBtn.UseVisualStyleBackColor = true;
			this.SelectTaskPluginsFolderBtn.Click += new System.EventHandler(this.SelectTaskPluginsFolderBtn_Click);
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(39, 66);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(105, 13);
			this.label3.TabIndex = 6;
			this.label3.Text = "Tasks Plugins Folder";
			// 
			// SelectTempFolderBtn
			// 
			this.SelectTempFolderBtn.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.SelectTempFolderBtn.Location = new System.Drawing.Point(508, 32);
			this.SelectTempFolderBtn.Name = "SelectTempFolderBtn";
			this.SelectTempFolderBtn.Size = new System.Drawing.Size(75, 23);
			this.SelectTempFolderBtn.TabIndex = 5;
			this.SelectTempFolderBtn.Text = "Select";
			this.SelectTempFolderBtn.UseVisualStyleBackColor = true;
			this.SelectTempFolderBtn.Click += new System.EventHandler(this.SelectTempFolderBtn_Click);
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(26, 95);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(118, 13);
			this.label4.TabIndex = 9;
			this.label4.Text = "Interface Plugins Folder";
			// 
			// InterfacesTabControl
			// 
			this.InterfacesTabControl.Controls.Add(this.ConfigTab);
			this.InterfacesTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.InterfacesTabControl.Location = new System.Drawing.Point(0, 0);
			this.InterfacesTabControl.Name = "InterfacesTabControl";
			this.InterfacesTabControl.SelectedIndex = 0;
			this.InterfacesTabControl.Size = new System.Drawing.Size(599, 195);
			this.InterfacesTabControl.TabIndex = 0;
			// 
			// MainForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(599, 195);
			this.Controls.Add(this.InterfacesTabControl);
			this.Menu = this.mainMenu1;
			this.MinimumSize = new System.Drawing.Size(615, 233);
			this.Name = "MainForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Tasks Handler";
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MainForm_FormClosed);
			this.ConfigTab.ResumeLayout(false);
			this.ConfigTab.PerformLayout();
			this.InterfacesTabControl.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
