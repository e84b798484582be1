/*
 * Shows each log4net event that reaches this appender in a modal message box, with the level and
 * logger name as the caption and the message as the text.
 */
using System.Windows.Forms;
using System.Diagnostics;
using log4net.Appender;
using log4net.Core;
using log4net.Util;

namespace WELLAVIO.UtilsGUI
{
    // *** для log4net - тестов ***
    class MessageBoxAppender : AppenderSkeleton
    {
        protected override void Append(LoggingEvent loggingEvent)
        {
            // For example, an Error event from logger App.Main gets the caption "ERROR -
            // App.Main".
            string caption = loggingEvent.Level.DisplayName + " - " + loggingEvent.LoggerName;
            // A null message shows as an empty text.
            string text = System.Convert.ToString(loggingEvent.MessageObject);
            System.Windows.Forms.MessageBoxButtons buttons = MessageBoxButtons.OK;

            // Show blocks the logging thread until the user closes the box.
            DialogResult result = System.Windows.Forms.MessageBox.Show(text, caption, buttons);

            if (result == System.Windows.Forms.DialogResult.Yes)
            {
                System.Diagnostics.Debugger.Break();
            }
        }
    } // -- class MessageBoxAppender {...
} // -- namespace WELLAVIO.UtilsGUI {...
