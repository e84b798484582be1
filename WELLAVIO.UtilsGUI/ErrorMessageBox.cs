/*
 * Shows a Yes/No error dialog, adding the exception's message and stack trace when one is given,
 * and breaks into the debugger if the user answers Yes. The shorter overloads pass null for the
 * parent or the exception.
 */
using System;
using System.Windows.Forms;

namespace WELLAVIO.UtilsGUI
{
    public class ErrorMessageBox
    {
        public static void Show(string message, string title)
        {
            ErrorMessageBox.Show(null, message, title);
        }

        public static void Show(string message, string title, Exception exception)
        {
            ErrorMessageBox.Show(null, message, title, exception);
        }

        public static void Show(Control parent, string message, string title)
        {
            ErrorMessageBox.Show(parent, message, title, null);
        }

        public static void Show(Control parent, string message, string title, Exception exception)
        {
            // A null exception adds nothing, but the debug question is appended in every case.
            if (exception != null)
            {
                message += "\n\n" + exception.Message;
                message += "\n\n" + exception.StackTrace;
            }

            message += "\n\nDo you want to debug ?";
            DialogResult result = MessageBox.Show(message, title, MessageBoxButtons.YesNo, MessageBoxIcon.Error);

            if (result == System.Windows.Forms.DialogResult.Yes)
            {
                System.Diagnostics.Debugger.Break();
            }
        }
    }
}
