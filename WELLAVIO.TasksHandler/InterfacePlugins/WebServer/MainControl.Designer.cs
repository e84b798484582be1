namespace WELLAVIO.TasksHandler.InterfacePlugins.WebServer {
    partial class MainControl {
        /// <summary> 
        /// Variable nécessaire au concepteur.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Nettoyage des ressources utilisées.
        /// </summary>
        /// <param name="disposing">true si les ressources managées doivent être supprimées ; sinon, false.</param>
        protected override void Dispose(bool disposing) {
            if(disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Code généré par le Concepteur de composants

        /// <summary> 
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas 
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.TasksOLV = new BrightIdeasSoftware.TreeListView();
            this.PhysicalPathColumn = new BrightIdeasSoftware.OLVColumn();
            this.VirtualPathColumn = new BrightIdeasSoftware.OLVColumn();
            this.TasksOLVRightClick = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.copyExternalAddressToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyInternalAddressToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.TasksOVLImageList = new System.Windows.Forms.ImageList(this.components);
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.SecurityConfigGroupBox = new System.Windows.Forms.GroupBox();
            this.PasswordEdit = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.UserNameEdit = new System.Windows.Forms.TextBox();
            this.PasswordCheckBox = new System.Windows.Forms.CheckBox();
            this.IPListEdit = new System.Windows.Forms.TextBox();
            this.RefuseIPRadio = new System.Windows.Forms.RadioButton();
            this.AllowIPRadio = new System.Windows.Forms.RadioButton();
            this.IPFilteringCheckbox = new System.Windows.Forms.CheckBox();
            this.AllowExternalCheckbox = new System.Windows.Forms.CheckBox();
            this.ServerConfigGroupBox = new System.Windows.Forms.GroupBox();
            this.label5 = new System.Windows.Forms.Label();
            this.TmpVirtualPathEdit = new System.Windows.Forms.TextBox();
            this.DomainNameEdit = new System.Windows.Forms.TextBox();
            this.DomainNameCheckbox = new System.Windows.Forms.CheckBox();
            this.PortUpDown = new System.Windows.Forms.NumericUpDown();
            this.label4 = new System.Windows.Forms.Label();
            this.DefaultFilesEdit = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.UPnPCheckBox = new System.Windows.Forms.CheckBox();
            this.AutoStartCheckBox = new System.Windows.Forms.CheckBox();
            this.RestartBtn = new System.Windows.Forms.Button();
            this.StopBtn = new System.Windows.Forms.Button();
            this.StartBtn = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.TasksOLV)).BeginInit();
            this.TasksOLVRightClick.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SecurityConfigGroupBox.SuspendLayout();
            this.ServerConfigGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PortUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // TasksOLV
            // 
            this.TasksOLV.AllColumns.Add(this.PhysicalPathColumn);
            this.TasksOLV.AllColumns.Add(this.VirtualPathColumn);
            this.TasksOLV.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.PhysicalPathColumn,
            this.VirtualPathColumn});
            this.TasksOLV.ContextMenuStrip = this.TasksOLVRightClick;
            this.TasksOLV.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TasksOLV.FullRowSelect = true;
            this.TasksOLV.Location = new System.Drawing.Point(0, 0);
            this.TasksOLV.MultiSelect = false;
            this.TasksOLV.Name = "TasksOLV";
            this.TasksOLV.OwnerDraw = true;
            this.TasksOLV.ShowGroups = false;
            this.TasksOLV.Size = new System.Drawing.Size(654, 172);
            this.TasksOLV.SmallImageList = this.TasksOVLImageList;
            this.TasksOLV.TabIndex = 8;
            this.TasksOLV.UseCompatibleStateImageBehavior = false;
            this.TasksOLV.UseExplorerTheme = true;
            this.TasksOLV.UseFiltering = true;
            this.TasksOLV.View = System.Windows.Forms.View.Details;
            this.TasksOLV.VirtualMode = true;
            this.TasksOLV.DoubleClick += new System.EventHandler(TasksOLV_DoubleClick);
            // 
            // PhysicalPathColumn
            // 
            this.PhysicalPathColumn.AspectName = "Name";
            this.PhysicalPathColumn.FillsFreeSpace = true;
            this.PhysicalPathColumn.IsEditable = false;
            this.PhysicalPathColumn.Text = "Physical Path";
            this.PhysicalPathColumn.Width = 150;
            // 
            // VirtualPathColumn
            // 
            this.VirtualPathColumn.AspectName = "FullName";
            this.VirtualPathColumn.FillsFreeSpace = true;
            this.VirtualPathColumn.IsEditable = false;
            this.VirtualPathColumn.Text = "Virtual Path";
            this.VirtualPathColumn.Width = 150;
            // 
            // TasksOLVRightClick
            // 
            this.TasksOLVRightClick.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.copyExternalAddressToolStripMenuItem,
            this.copyInternalAddressToolStripMenuItem});
            this.TasksOLVRightClick.Name = "TasksOLVRightClick";
            this.TasksOLVRightClick.Size = new System.Drawing.Size(374, 48);
            this.TasksOLVRightClick.Opening += new System.ComponentModel.CancelEventHandler(this.TasksOLVRightClick_Opening);
            // 
            // copyExternalAddressToolStripMenuItem
            // 
            this.copyExternalAddressToolStripMenuItem.Name = "copyExternalAddressToolStripMenuItem";
            this.copyExternalAddressToolStripMenuItem.Size = new System.Drawing.Size(373, 22);
            this.copyExternalAddressToolStripMenuItem.Text = "Copy External Address (For requests through Internet)";
            this.copyExternalAddressToolStripMenuItem.Click += new System.EventHandler(this.copyExternalAddressToolStripMenuItem_Click);
            // 
            // copyInternalAddressToolStripMenuItem
            // 
            this.copyInternalAddressToolStripMenuItem.Name = "copyInternalAddressToolStripMenuItem";
            this.copyInternalAddressToolStripMenuItem.Size = new System.Drawing.Size(373, 22);
            this.copyInternalAddressToolStripMenuItem.Text = "Copy Internal Address (For requests from Local Network)";
            this.copyInternalAddressToolStripMenuItem.Click += new System.EventHandler(this.copyInternalAddressToolStripMenuItem_Click);
            // 
            // TasksOVLImageList
            // 
            this.TasksOVLImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.TasksOVLImageList.ImageSize = new System.Drawing.Size(16, 16);
            this.TasksOVLImageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.SecurityConfigGroupBox);
            this.splitContainer1.Panel1.Controls.Add(this.ServerConfigGroupBox);
            this.splitContainer1.Panel1.Controls.Add(this.RestartBtn);
            this.splitContainer1.Panel1.Controls.Add(this.StopBtn);
            this.splitContainer1.Panel1.Controls.Add(this.StartBtn);
            this.splitContainer1.Panel1MinSize = 270;
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.TasksOLV);
            this.splitContainer1.Size = new System.Drawing.Size(654, 446);
            this.splitContainer1.SplitterDistance = 270;
            this.splitContainer1.TabIndex = 9;
            // 
            // SecurityConfigGroupBox
            // 
            this.SecurityConfigGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.SecurityConfigGroupBox.Controls.Add(this.PasswordEdit);
            this.SecurityConfigGroupBox.Controls.Add(this.label3);
            this.SecurityConfigGroupBox.Controls.Add(this.label2);
            this.SecurityConfigGroupBox.Controls.Add(this.UserNameEdit);
            this.SecurityConfigGroupBox.Controls.Add(this.PasswordCheckBox);
            this.SecurityConfigGroupBox.Controls.Add(this.IPListEdit);
            this.SecurityConfigGroupBox.Controls.Add(this.RefuseIPRadio);
            this.SecurityConfigGroupBox.Controls.Add(this.AllowIPRadio);
            this.SecurityConfigGroupBox.Controls.Add(this.IPFilteringCheckbox);
            this.SecurityConfigGroupBox.Controls.Add(this.AllowExternalCheckbox);
            this.SecurityConfigGroupBox.Location = new System.Drawing.Point(291, 3);
            this.SecurityConfigGroupBox.MinimumSize = new System.Drawing.Size(360, 262);
            this.SecurityConfigGroupBox.Name = "SecurityConfigGroupBox";
            this.SecurityConfigGroupBox.Size = new System.Drawing.Size(360, 265);
            this.SecurityConfigGroupBox.TabIndex = 12;
            this.SecurityConfigGroupBox.TabStop = false;
            this.SecurityConfigGroupBox.Text = "Security Configuration";
            // 
            // PasswordEdit
            // 
            this.PasswordEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.PasswordEdit.Enabled = false;
            this.PasswordEdit.Location = new System.Drawing.Point(120, 235);
            this.PasswordEdit.Name = "PasswordEdit";
            this.PasswordEdit.PasswordChar = '*';
            this.PasswordEdit.Size = new System.Drawing.Size(220, 20);
            this.PasswordEdit.TabIndex = 23;
            this.PasswordEdit.TextChanged += new System.EventHandler(this.PasswordCheckBox_CheckedChanged);
            // 
            // label3
            // 
            this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(61, 238);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(53, 13);
            this.label3.TabIndex = 22;
            this.label3.Text = "Password";
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(59, 212);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(55, 13);
            this.label2.TabIndex = 21;
            this.label2.Text = "Username";
            // 
            // UserNameEdit
            // 
            this.UserNameEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.UserNameEdit.Enabled = false;
            this.UserNameEdit.Location = new System.Drawing.Point(120, 209);
            this.UserNameEdit.Name = "UserNameEdit";
            this.UserNameEdit.Size = new System.Drawing.Size(220, 20);
            this.UserNameEdit.TabIndex = 20;
            this.UserNameEdit.TextChanged += new System.EventHandler(this.UserNameEdit_TextChanged);
            // 
            // PasswordCheckBox
            // 
            this.PasswordCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.PasswordCheckBox.AutoSize = true;
            this.PasswordCheckBox.Location = new System.Drawing.Point(6, 186);
            this.PasswordCheckBox.Name = "PasswordCheckBox";
            this.PasswordCheckBox.Size = new System.Drawing.Size(149, 17);
            this.PasswordCheckBox.TabIndex = 19;
            this.PasswordCheckBox.Text = "Lock access by password";
            this.PasswordCheckBox.UseVisualStyleBackColor = true;
            this.PasswordCheckBox.CheckedChanged += new System.EventHandler(this.PasswordCheckBox_CheckedChanged);
            // 
            // IPListEdit
            // 
            this.IPListEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.IPListEdit.Enabled = false;
            this.IPListEdit.Location = new System.Drawing.Point(120, 87);
            this.IPListEdit.Multiline = true;
            this.IPListEdit.Name = "IPListEdit";
            this.IPListEdit.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.IPListEdit.Size = new System.Drawing.Size(220, 93);
            this.IPListEdit.TabIndex = 18;
            this.IPListEdit.TextChanged += new System.EventHandler(this.IPListEdit_TextChanged);
            // 
            // RefuseIPRadio
            // 
            this.RefuseIPRadio.AutoSize = true;
            this.RefuseIPRadio.Enabled = false;
            this.RefuseIPRadio.Location = new System.Drawing.Point(120, 64);
            this.RefuseIPRadio.Name = "RefuseIPRadio";
            this.RefuseIPRadio.Size = new System.Drawing.Size(223, 17);
            this.RefuseIPRadio.TabIndex = 17;
            this.RefuseIPRadio.Text = "Refuse following IPs and accept all others";
            this.RefuseIPRadio.UseVisualStyleBackColor = true;
            this.RefuseIPRadio.CheckedChanged += new System.EventHandler(this.RefuseIPRadio_CheckedChanged);
            // 
            // AllowIPRadio
            // 
            this.AllowIPRadio.AutoSize = true;
            this.AllowIPRadio.Checked = true;
            this.AllowIPRadio.Enabled = false;
            this.AllowIPRadio.Location = new System.Drawing.Point(120, 41);
            this.AllowIPRadio.Name = "AllowIPRadio";
            this.AllowIPRadio.Size = new System.Drawing.Size(134, 17);
            this.AllowIPRadio.TabIndex = 16;
            this.AllowIPRadio.TabStop = true;
            this.AllowIPRadio.Text = "Allow following IPs only";
            this.AllowIPRadio.UseVisualStyleBackColor = true;
            this.AllowIPRadio.CheckedChanged += new System.EventHandler(this.AllowIPRadio_CheckedChanged);
            // 
            // IPFilteringCheckbox
            // 
            this.IPFilteringCheckbox.AutoSize = true;
            this.IPFilteringCheckbox.Location = new System.Drawing.Point(6, 42);
            this.IPFilteringCheckbox.Name = "IPFilteringCheckbox";
            this.IPFilteringCheckbox.Size = new System.Drawing.Size(108, 17);
            this.IPFilteringCheckbox.TabIndex = 15;
            this.IPFilteringCheckbox.Text = "Enable IP filtering";
            this.IPFilteringCheckbox.UseVisualStyleBackColor = true;
            this.IPFilteringCheckbox.CheckedChanged += new System.EventHandler(this.IPFilteringCheckbox_CheckedChanged);
            // 
            // AllowExternalCheckbox
            // 
            this.AllowExternalCheckbox.AutoSize = true;
            this.AllowExternalCheckbox.Location = new System.Drawing.Point(6, 18);
            this.AllowExternalCheckbox.Name = "AllowExternalCheckbox";
            this.AllowExternalCheckbox.Size = new System.Drawing.Size(239, 17);
            this.AllowExternalCheckbox.TabIndex = 14;
            this.AllowExternalCheckbox.Text = "Allow external requests (coming from Internet)";
            this.AllowExternalCheckbox.UseVisualStyleBackColor = true;
            this.AllowExternalCheckbox.CheckedChanged += new System.EventHandler(this.AllowExternalCheckbox_CheckedChanged);
            // 
            // ServerConfigGroupBox
            // 
            this.ServerConfigGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.ServerConfigGroupBox.Controls.Add(this.label5);
            this.ServerConfigGroupBox.Controls.Add(this.TmpVirtualPathEdit);
            this.ServerConfigGroupBox.Controls.Add(this.DomainNameEdit);
            this.ServerConfigGroupBox.Controls.Add(this.DomainNameCheckbox);
            this.ServerConfigGroupBox.Controls.Add(this.PortUpDown);
            this.ServerConfigGroupBox.Controls.Add(this.label4);
            this.ServerConfigGroupBox.Controls.Add(this.DefaultFilesEdit);
            this.ServerConfigGroupBox.Controls.Add(this.label1);
            this.ServerConfigGroupBox.Controls.Add(this.UPnPCheckBox);
            this.ServerConfigGroupBox.Controls.Add(this.AutoStartCheckBox);
            this.ServerConfigGroupBox.Location = new System.Drawing.Point(3, 32);
            this.ServerConfigGroupBox.MinimumSize = new System.Drawing.Size(282, 233);
            this.ServerConfigGroupBox.Name = "ServerConfigGroupBox";
            this.ServerConfigGroupBox.Size = new System.Drawing.Size(282, 236);
            this.ServerConfigGroupBox.TabIndex = 11;
            this.ServerConfigGroupBox.TabStop = false;
            this.ServerConfigGroupBox.Text = "Server Configuration";
            // 
            // label5
            // 
            this.label5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(6, 208);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(91, 13);
            this.label5.TabIndex = 9;
            this.label5.Text = "Temp Virtual Path";
            // 
            // TmpVirtualPathEdit
            //                                                                                                                       
            this.TmpVirtualPathEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TmpVirtualPathEdit.Location = new System.Drawing.Point(105, 205);
            this.TmpVirtualPathEdit.Name = "TmpVirtualPathEdit";
            this.TmpVirtualPathEdit.Size = new System.Drawing.Size(171, 20);
            this.TmpVirtualPathEdit.TabIndex = 8;
            this.TmpVirtualPathEdit.TextChanged += new System.EventHandler(this.TmpVirtualPathEdit_TextChanged);
            // 
            // DomainNameEdit
            // 
            this.DomainNameEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.DomainNameEdit.Enabled = false;
            this.DomainNameEdit.Location = new System.Drawing.Point(105, 89);
            this.DomainNameEdit.Name = "DomainNameEdit";
            this.DomainNameEdit.Size = new System.Drawing.Size(171, 20);
            this.DomainNameEdit.TabIndex = 7;
            this.DomainNameEdit.TextChanged += new System.EventHandler(this.DomainNameEdit_TextChanged);
            // 
            // DomainNameCheckbox
            // 
            this.DomainNameCheckbox.AutoSize = true;
            this.DomainNameCheckbox.Location = new System.Drawing.Point(9, 91);
            this.DomainNameCheckbox.Name = "DomainNameCheckbox";
            this.DomainNameCheckbox.Size = new System.Drawing.Size(93, 17);
            this.DomainNameCheckbox.TabIndex = 6;
            this.DomainNameCheckbox.Text = "Domain Name";
            this.DomainNameCheckbox.UseVisualStyleBackColor = true;
            this.DomainNameCheckbox.CheckedChanged += new System.EventHandler(this.DomainNameCheckbox_CheckedChanged);
            // 
            // PortUpDown
            // 
            this.PortUpDown.Location = new System.Drawing.Point(72, 19);
            this.PortUpDown.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.PortUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.PortUpDown.Name = "PortUpDown";
            this.PortUpDown.Size = new System.Drawing.Size(78, 20);
            this.PortUpDown.TabIndex = 5;
            this.PortUpDown.Value = new decimal(new int[] {
            80,
            0,
            0,
            0});
            this.PortUpDown.ValueChanged += new System.EventHandler(this.PortUpDown_ValueChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(6, 21);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(60, 13);
            this.label4.TabIndex = 4;
            this.label4.Text = "Server Port";
            // 
            // DefaultFilesEdit
            // 
            this.DefaultFilesEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.DefaultFilesEdit.Location = new System.Drawing.Point(105, 115);
            this.DefaultFilesEdit.Multiline = true;
            this.DefaultFilesEdit.Name = "DefaultFilesEdit";
            this.DefaultFilesEdit.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.DefaultFilesEdit.Size = new System.Drawing.Size(171, 84);
            this.DefaultFilesEdit.TabIndex = 3;
            this.DefaultFilesEdit.TextChanged += new System.EventHandler(this.DefaultFilesEdit_TextChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(34, 118);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Default Files";
            // 
            // UPnPCheckBox
            // 
            this.UPnPCheckBox.AutoSize = true;
            this.UPnPCheckBox.Location = new System.Drawing.Point(9, 45);
            this.UPnPCheckBox.Name = "UPnPCheckBox";
            this.UPnPCheckBox.Size = new System.Drawing.Size(165, 17);
            this.UPnPCheckBox.TabIndex = 1;
            this.UPnPCheckBox.Text = "Automatically configure router";
            this.UPnPCheckBox.UseVisualStyleBackColor = true;
            this.UPnPCheckBox.CheckedChanged += new System.EventHandler(this.UPnPCheckBox_CheckedChanged);
            // 
            // AutoStartCheckBox
            // 
            this.AutoStartCheckBox.AutoSize = true;
            this.AutoStartCheckBox.Location = new System.Drawing.Point(9, 68);
            this.AutoStartCheckBox.Name = "AutoStartCheckBox";
            this.AutoStartCheckBox.Size = new System.Drawing.Size(143, 17);
            this.AutoStartCheckBox.TabIndex = 0;
            this.AutoStartCheckBox.Text = "Automatically start server";
            this.AutoStartCheckBox.UseVisualStyleBackColor = true;
            this.AutoStartCheckBox.CheckedChanged += new System.EventHandler(this.AutoStartCheckBox_CheckedChanged);
            // 
            // RestartBtn
            // 
            this.RestartBtn.Enabled = false;
            this.RestartBtn.Location = new System.Drawing.Point(195, 3);
            this.RestartBtn.Name = "RestartBtn";
            this.RestartBtn.Size = new System.Drawing.Size(90, 23);
            this.RestartBtn.TabIndex = 10;
            this.RestartBtn.Text = "Restart";
            this.RestartBtn.UseVisualStyleBackColor = true;
            this.RestartBtn.Click += new System.EventHandler(this.RestartBtn_Click);
            // 
            // StopBtn
            // 
            this.StopBtn.Enabled = false;
            this.StopBtn.Location = new System.Drawing.Point(99, 3);
            this.StopBtn.Name = "StopBtn";
            this.StopBtn.Size = new System.Drawing.Size(90, 23);
            this.StopBtn.TabIndex = 9;
            this.StopBtn.Text = "Stop";
            this.StopBtn.UseVisualStyleBackColor = true;
            this.StopBtn.Click += new System.EventHandler(this.StopBtn_Click);
            // 
            // StartBtn
            // 
            this.StartBtn.Location = new System.Drawing.Point(3, 3);
            this.StartBtn.Name = "StartBtn";
            this.StartBtn.Size = new System.Drawing.Size(90, 23);
            this.StartBtn.TabIndex = 8;
            this.StartBtn.Text = "Start";
            this.StartBtn.UseVisualStyleBackColor = true;
            this.StartBtn.Click += new System.EventHandler(this.StartBtn_Click);
            // 
            // MainControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.MinimumSize = new System.Drawing.Size(654, 446);
            this.Name = "MainControl";
            this.Size = new System.Drawing.Size(654, 446);
            this.Load += new System.EventHandler(this.MainControl_Load);
            ((System.ComponentModel.ISupportInitialize)(this.TasksOLV)).EndInit();
            this.TasksOLVRightClick.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.SecurityConfigGroupBox.ResumeLayout(false);
            this.SecurityConfigGroupBox.PerformLayout();
            this.ServerConfigGroupBox.ResumeLayout(false);
            this.ServerConfigGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PortUpDown)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        private BrightIdeasSoftware.TreeListView TasksOLV;
        private BrightIdeasSoftware.OLVColumn PhysicalPathColumn;
        private BrightIdeasSoftware.OLVColumn VirtualPathColumn;
        private System.Windows.Forms.ImageList TasksOVLImageList;
        private System.Windows.Forms.ContextMenuStrip TasksOLVRightClick;
        private System.Windows.Forms.ToolStripMenuItem copyExternalAddressToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem copyInternalAddressToolStripMenuItem;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.GroupBox SecurityConfigGroupBox;
        private System.Windows.Forms.TextBox PasswordEdit;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox UserNameEdit;
        private System.Windows.Forms.CheckBox PasswordCheckBox;
        private System.Windows.Forms.TextBox IPListEdit;
        private System.Windows.Forms.RadioButton RefuseIPRadio;
        private System.Windows.Forms.RadioButton AllowIPRadio;
        private System.Windows.Forms.CheckBox IPFilteringCheckbox;
        private System.Windows.Forms.CheckBox AllowExternalCheckbox;
        private System.Windows.Forms.GroupBox ServerConfigGroupBox;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox TmpVirtualPathEdit;
        private System.Windows.Forms.TextBox DomainNameEdit;
        private System.Windows.Forms.CheckBox DomainNameCheckbox;
        private System.Windows.Forms.NumericUpDown PortUpDown;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox DefaultFilesEdit;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox UPnPCheckBox;
        private System.Windows.Forms.CheckBox AutoStartCheckBox;
        private System.Windows.Forms.Button RestartBtn;
        private System.Windows.Forms.Button StopBtn;
        private System.Windows.Forms.Button StartBtn;
        

    }
}
