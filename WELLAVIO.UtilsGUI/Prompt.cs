using System;
using System.Drawing;
using System.Windows.Forms;

namespace WELLAVIO.UtilsGUI
{
    /// <summary>
    /// Shows a modal dialog to prompt text input. The default label, textbox value, ok and cancel buttons and the initial size of
    /// the dialog can be supplied as parameters.
    /// </summary>
    public class Prompt : Form
    {
        #region Variables

        /// <summary>
        /// Label used to show the supplied text
        /// </summary>
        private Label TextLabel;

        /// <summary>
        /// Button confirming the input
        /// </summary>
        private Button OkBtn;

        /// <summary>
        /// Button cancelling the input
        /// </summary>
        private Button CancelBtn;

        /// <summary>
        /// Textbox used to show the supplied initial input
        /// </summary>
        private TextBox InputTextBox;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #endregion

        #region Constructors

        // private constructor to ensure accessbility only through the static method
        private Prompt()
        {
            InitializeComponent();
        }

        #endregion

        #region Public static methods

        /// <summary>
        /// Carries the closing button and the textbox text back to the caller.
        /// </summary>
        public class Result
        {
            private DialogResult clickedButton;
            private string input;

            /// <summary>
            /// Two options available:
            /// Ok - dialog result will be Ok and the textbox input will contain the supplied input
            /// Cancel - dialog result will be cancel and the input will contain the supplied input
            /// </summary>
            public DialogResult ClickedButton
            {
                get { return this.clickedButton; }
                set { this.clickedButton = value; }
            }

            /// <summary>
            /// Text entered
            /// </summary>
            public string Input
            {
                get { return this.input; }
                // Set from the textbox whatever button closed the dialog, so on Cancel it holds
                // the edited text rather than the default.
                set { this.input = value; }
            }
        }

        /// <summary>
        /// Shows the dialog box with user supplied text prompt and label text
        /// Buttons are fixed to Ok and Cancel
        /// </summary>
        /// <param name="owner">the caller of the method. this is the form instance in this case</param>
        /// <param name="text">dialog label... supplied by the caller</param>
        /// <param name="caption">dialog caption... supplied by the caller</param>
        /// <returns>Prompt.Result containing the dialog button pressd (Ok or Cancel) and the user entered text if any</returns>
        public static Result ShowDialog(Control owner, string text, string caption)
        {
            // No default value, so the textbox starts empty.
            return Prompt.ShowDialog(owner, text, caption, String.Empty);
        }

        /// <summary>
        /// Shows the dialog box with user supplied text prompt and label text
        /// Buttons are fixed to Ok and Cancel
        /// </summary>
        /// <param name="owner">the caller of the method. this is the form instance in this case</param>
        /// <param name="text">dialog label... supplied by the caller</param>
        /// <param name="caption">dialog caption... supplied by the caller</param>
        /// <param name="defaultValue">default value if any default value for the textbox</param>
        /// <returns>Prompt.Result containing the dialog button pressd (Ok or Cancel) and the user entered text if any</returns>
        public static Result ShowDialog(Control owner, string text, string caption, string defaultValue)
        {
            // A width and height of 0 never exceed the minimum size, so the designer size is kept.
            return Prompt.ShowDialog(owner, text, caption, defaultValue, 0, 0);
        }

        /// <summary>
        /// Shows the dialog box with user supplied parameters
        /// There is a minimum height and width that is fixed for the dialog
        /// </summary>
        /// <param name="owner">the caller of the method. this is the form instance in this case</param>
        /// <param name="text">dialog label... supplied by the caller</param>
        /// <param name="caption">dialog caption... supplied by the caller</param>
        /// <param name="defaultValue">default value if any default value for the textbox</param>
        /// <param name="width">width of the dialog, applied only when larger than the minimum width</param>
        /// <param name="height">height of the dialog, applied only when larger than the minimum height</param>
        /// <returns>Prompt.Result containing the dialog button pressd (Ok or Cancel) and the user entered text if any</returns>
        public static Result ShowDialog(Control owner, string text, string caption, string defaultValue, int width, int height)
        {
            Prompt prompt = new Prompt();

            prompt.TextLabel.Text = text;
            prompt.Text = caption;
            prompt.InputTextBox.Text = defaultValue;

            // A size is applied only when strictly larger than MinimumSize (330 by 130); equal or
            // smaller values leave the designer size. Example: height 200 is applied, height 100
            // is ignored.
            if (height > prompt.MinimumSize.Height)
                prompt.Height = height;

            if (width > prompt.MinimumSize.Width)
                prompt.Width = width;

            prompt.InputTextBox.Focus();
            // Selecting the default text lets the first keystroke replace it.
            prompt.InputTextBox.SelectAll();

            Result result = new Result();
            // Blocks until the dialog closes. Enter maps to OK and Escape to Cancel through
            // AcceptButton and CancelButton, and closing from the title bar also yields Cancel.
            result.ClickedButton = prompt.ShowDialog(owner);
            // Read after the modal dialog closes, since ShowDialog hides the form and leaves its
            // controls readable.
            result.Input = prompt.InputTextBox.Text;
            // A form shown modally is not disposed when it closes.
            prompt.Dispose();

            return result;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() 
        {
            OkBtn = new Button();
            CancelBtn = new Button();
            TextLabel = new Label();
            InputTextBox = new TextBox();

            SuspendLayout();

            // 
            // OkBtn
            // 
            OkBtn.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            OkBtn.DialogResult = DialogResult.OK;
            OkBtn.Location = new Point(227, 57);
            OkBtn.Name = "OkBtn";
            OkBtn.Size = new Size(75, 23);
            OkBtn.TabIndex = 0;
            OkBtn.Text = "Ok";
            OkBtn.UseVisualStyleBackColor = true;

            // 
            // CancelBtn
            // 
            CancelBtn.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            CancelBtn.DialogResult = DialogResult.Cancel;
            CancelBtn.Location = new Point(146, 57);
            CancelBtn.Name = "CancelBtn";
            CancelBtn.Size = new Size(75, 23);
            CancelBtn.TabIndex = 1;
            CancelBtn.Text = "Cancel";
            CancelBtn.UseVisualStyleBackColor = true;

            // 
            // TextLabel
            // 
            TextLabel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            TextLabel.AutoSize = true;
            TextLabel.Location = new Point(12, 9);
            TextLabel.Name = "TextLabel";
            TextLabel.Size = new Size(28, 13);
            TextLabel.TabIndex = 2;
            TextLabel.Text = "Text";

            // 
            // InputTextBox
            // 
            InputTextBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            InputTextBox.Location = new Point(12, 31);
            InputTextBox.Name = "InputTextBox";
            InputTextBox.Size = new Size(290, 20);
            InputTextBox.TabIndex = 3;

            // 
            // Prompt
            // 
            AcceptButton = OkBtn;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            AutoSize = true;
            CancelButton = CancelBtn;
            ClientSize = new Size(314, 92);
            Controls.Add(InputTextBox);
            Controls.Add(TextLabel);
            Controls.Add(CancelBtn);
            Controls.Add(OkBtn);
            MaximizeBox = false;
            MinimizeBox = false;
            MinimumSize = new Size(330, 130);
            Name = "Prompt";
            ShowInTaskbar = false;
            SizeGripStyle = SizeGripStyle.Hide;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Caption";
            
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

    }
}
