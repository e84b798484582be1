/*
 * A log4net appender that shows each logged event in a Yes/No message box and, on Yes, builds a
 * help zip for the user to send. When the event carries an exception, its text and location info
 * are written to a timestamped .txt file in MainConfig.TempFolder, handed to Tools.CreateHelpZip,
 * and deleted once the zip holds a copy. The zip's path is then shown in a second box.
 */
using System;
using log4net.Core;
using System.Windows.Forms;
using System.IO;
using Ionic.Zip;

namespace WELLAVIO.Utils
{
    class MessageBoxAppender : log4net.Appender.AppenderSkeleton
    {
        protected override void Append(LoggingEvent loggingEvent)
        {
            string caption = loggingEvent.Level.DisplayName + " - " + loggingEvent.LoggerName;
            string text = System.Convert.ToString(loggingEvent.MessageObject);
            MessageBoxButtons buttons = MessageBoxButtons.YesNo;
            text += "\n\nDo you want to request for help ?";
            DialogResult result = MessageBox.Show(text, caption, buttons);

            if (result == DialogResult.Yes)
            {
                string errorToJoin = string.Empty;
                // Without an exception errorToJoin stays empty; CreateHelpZip skips it because it
                // is neither a file nor a folder, so the zip holds only the Config and Log
                // folders.
                if (loggingEvent.ExceptionObject != null)
                {
                    errorToJoin = Path.Combine(
                                MainConfig.TempFolder,
                                DateTime.Now.ToString("yyyy_MM_dd_HH_mm_ss") + ".txt"
                            );
                    // The writer is flushed and closed before the zip is built, so the file is
                    // complete and released when it is added.
                    TextWriter tw = new StreamWriter(errorToJoin);
                    tw.Write(loggingEvent.ExceptionObject.ToString());
                    tw.WriteLine();
                    tw.WriteLine();
                    tw.Write(loggingEvent.LocationInformation.FullInfo);
                    tw.Flush();
                    tw.Close();
                }
                string zipPath = Tools.CreateHelpZip(errorToJoin);
                if (errorToJoin != string.Empty)
                {
                    File.Delete(errorToJoin);
                }
                MessageBox.Show("Zip with required datas has been created.\nYou can find it here : " + zipPath + "\nPlease send it to the people who will help you.", "Help Request", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }
    }
}
