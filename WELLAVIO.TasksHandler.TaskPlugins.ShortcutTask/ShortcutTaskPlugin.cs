using System;
using System.ComponentModel.Composition;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using WELLAVIO.TaskPluginBase;
using WELLAVIO.Utils;
using log4net;

namespace WELLAVIO.TasksHandler.TaskPlugins.ShortcutTask
{
    [Export(typeof(ITaskPlugin))]
    [Export(typeof(ITaskPluginEditor))]

    [ExportMetadata("PluginName", "Shortcut to file")]
    [ExportMetadata("PluginVersion", "1.0.0")]
    [ExportMetadata("PluginAuthor", "JohnDoe")]
    [ExportMetadata("PluginAuthorMail", "plugin.author@mail.example")]
    [ExportMetadata("PluginSummary", "Plugin to gain access to files that should not be accessible (are not subfolders of the root of the WebServer)."
        + " Returns the content directly as t would have been at the place of the file")]
    [ExportMetadata("TaskExtensions", "shortcuttask")]
    [ExportMetadata("HasTaskEditor", true)]
    public class ShortcutTaskPlugin
        : ITaskPlugin, ITaskPluginEditor
    {
        #region Fields

        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private OutputContainer m_Output;
        private IXmlParametersReader ConfigReader;

        #endregion

        #region Constructors

        public ShortcutTaskPlugin()
        {
        }

        #endregion

        #region Properties

        public OutputContainer Output
        {
            get
            {
                // Created on first access, so callers never see a null container.
                if (m_Output == null)
                    m_Output = new OutputContainer();
                return m_Output;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Must run before ProcessTask, since ConfigReader is only assigned here.
        /// </summary>
        public bool Init(Task task)
        {
            Log.DebugFormat("Init task '{0}'", task.FullPath);

            ConfigReader = ReadTask(task.FullPath);

            return true;
        }

        public bool ProcessTask()
        {
            var taskIsOk = true;

            Log.Debug("Start processing shortcuttask");

            // Get path of target file
            var targetPath =
                ConfigReader.Get("Target/@value", string.Empty);

            // Get mimetype
            var targetMimeType = Tools.GetMimeType(targetPath);

            // Process
            try
            {
                // The read runs first, so a missing or unreadable file throws before the type and
                // name are set, and the task reports false.
                Output.Add(File.ReadAllBytes(targetPath));

                Output.MimeType = targetMimeType;
                // For example, "text/plain" counts as displayable but "image/png" does not.
                Output.CanBeDisplayed = targetMimeType.Contains("text");
                Output.OutputName = Path.GetFileName(targetPath);

                Log.InfoFormat("ShortcutTask processed successfully. Content of file '{0}' returned.", targetPath);
            }
            catch (Exception ex)
            {
                Log.Error("ShortcutTask plugin could not read its file " + targetPath, ex);
                taskIsOk = false;
            }

            return taskIsOk;
        }

        public UserControl TaskEditionControl()
        {
            return new EditionControl();
        }

        public TaskSaveResult Save(UserControl editorControl, string taskPath)
        {
            Log.DebugFormat("Start saving shortcut task to {0}", taskPath);

            // Get EditionControl
            var control = editorControl as EditionControl;

            // Check validity
            TaskSaveResult result = null;
            // An empty or missing path fails here, and nothing is written to the task settings.
            // The file is checked only at save time, so it can still vanish before ProcessTask
            // runs.
            if (!File.Exists(control.PathEdit.Text))
            {
                result = new TaskSaveResult(false, "Path " + control.PathEdit.Text + " is invalid");
                Log.Warn("shortcuttask could not be saved : invalid path " + control.PathEdit.Text);
            }
            else
            {
                // Get writer and set target path
                var configWriter = XmlParameters.GetWriter(taskPath);

                // Same key that ProcessTask and FillFromTask read, so all three must change
                // together.
                configWriter.Set("Target/@value", control.PathEdit.Text);

                // Save
                var saveResult = configWriter.Save();
                if (saveResult)
                {
                    result = new TaskSaveResult(true);
                    Log.Info("ShortcutTask saved successfuly");
                }
                else
                {
                    result = new TaskSaveResult(false, "ShortcutTask could not be saved");
                    Log.Warn(result.Message);
                }
            }

            return result;
        }

        public void FillFromTask(UserControl editorControl, string taskPath)
        {
            Log.Debug("FillFromTask - Begin");
            var control = editorControl as EditionControl;
            var configReader = ReadTask(taskPath);

            // A task with no stored target shows an empty box.
            control.PathEdit.Text = configReader.Get("Target/@value",
                                                        string.Empty);
            Log.Debug("FillFromTask - End");
        }

        /// <summary>
        /// Reads the task file as it is on disk now: the readers cached by XmlParameters keep the
        /// copy first read, so a saved edit would not be seen. A missing file gives the empty
        /// document of the path reader.
        /// </summary>
        private static IXmlParametersReader ReadTask(string taskPath)
        {
            if (!File.Exists(taskPath))
                return XmlParameters.GetReader(taskPath);

            using (Stream taskStream = File.OpenRead(taskPath))
                return new XmlParameters(taskStream);
        }

        #endregion
    }
}
