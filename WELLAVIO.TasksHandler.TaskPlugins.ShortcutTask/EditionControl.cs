/*
 * A small form control holds a shortcut target path in a text box, which the user can type or fill
 * by picking an existing file with the Select button. PathEdit is internal so other code in the
 * assembly can read or set the path.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace WELLAVIO.TasksHandler.TaskPlugins.ShortcutTask
{
    public class EditionControl:UserControl
    {
        private OpenFileDialog OpenFileDlg;
        private Label label1;
        private Button SelectBtn;
        internal TextBox PathEdit;
        private IContainer components = null;
         public EditionControl()
        {
            InitializeComponent();
        }

        private void SelectBtn_Click(object sender, System.EventArgs e)
        {
            // Reset returns the dialog to its default settings on every click, so the options
            // below are applied fresh each time.
            OpenFileDlg.Reset();
            OpenFileDlg.CheckFileExists=true;
            OpenFileDlg.CheckPathExists=true;
            OpenFileDlg.Multiselect=false;
            OpenFileDlg.ShowReadOnly=true;
            OpenFileDlg.Title = "Target";
            OpenFileDlg.ValidateNames=true;
            // The text box changes only when the user confirms with OK; cancelling keeps the
            // current path.
            if (OpenFileDlg.ShowDialog(this)==DialogResult.OK)
                PathEdit.Text = OpenFileDlg.FileName;
        }
        protected override void Dispose(bool disposing)
		{
			// Owned components are released only on an explicit dispose, not from a finalizer.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
        private void InitializeComponent() {
            this.OpenFileDlg = new System.Windows.Forms.OpenFileDialog();
            this.label1 = new System.Windows.Forms.Label();
            this.PathEdit = new System.Windows.Forms.TextBox();
            this.SelectBtn = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // OpenFileDlg
            // 
            this.OpenFileDlg.FileName = "openFileDialog1";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(77, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Shortcut target";
            // 
            // PathEdit
            // 
            this.PathEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.PathEdit.Location = new System.Drawing.Point(86, 5);
            this.PathEdit.Name = "PathEdit";
            this.PathEdit.Size = new System.Drawing.Size(177, 20);
            this.PathEdit.TabIndex = 1;
            // 
            // SelectBtn
            // 
            this.SelectBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.SelectBtn.Location = new System.Drawing.Point(269, 3);
            this.SelectBtn.Name = "SelectBtn";
            this.SelectBtn.Size = new System.Drawing.Size(75, 23);
            this.SelectBtn.TabIndex = 2;
            this.SelectBtn.Text = "Select";
            this.SelectBtn.UseVisualStyleBackColor = true;
            this.SelectBtn.Click += new System.EventHandler(this.SelectBtn_Click);
            // 
            // EditionControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.SelectBtn);
            this.Controls.Add(this.PathEdit);
            this.Controls.Add(this.label1);
            this.Name = "EditionControl";
            this.Size = new System.Drawing.Size(347, 29);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
