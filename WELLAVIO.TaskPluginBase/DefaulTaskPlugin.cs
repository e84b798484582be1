/*
 * MEF-exported task plugin that reads the file behind a task and returns its bytes unchanged. Init
 * must run first: it stores the task's full path, which ProcessTask then reads into Output along
 * with a MIME type derived from that path. Without Init the path is null, the read throws, and
 * ProcessTask returns false. Read errors are logged and reported as a false result rather than
 * thrown to the caller.
 */
using System;
using WELLAVIO.Utils;
using System.IO;
using System.ComponentModel.Composition;
using System.Reflection;
using log4net;

namespace WELLAVIO.TaskPluginBase
{
    [Export]
    [ExportMetadata("PluginName", "Default Tasks Handler")]
    [ExportMetadata("PluginSummary", "Default plugin to handle any type of files : just take the file and return it")]
    [ExportMetadata("PluginVersion", "1.0.0")]
    [ExportMetadata("PluginAuthor", "PluginAuthor")]
    [ExportMetadata("PluginAuthorMail", "tasks@plugins.example")]
    [ExportMetadata(TaskPluginAttributesConst.Extensions, "")]
    public class DefaulTaskPlugin : ITaskPlugin
    {
        private static readonly ILog Log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        public DefaulTaskPlugin()
        {
        }

        #region ITask Members

        public bool ProcessTask()
        {
            bool _Result = true;

            Log.Info("Start processing task");
            try
            {
                // Bytes are added before the MIME type is set, so a failed read leaves Output with
                // neither.
                this.Output.Add(File.ReadAllBytes(this.m_Path));
                this.Output.MimeType = Tools.GetMimeType(this.m_Path);

                Log.Info("Task processed successfully");
            }
            catch (Exception ex)
            {
                Log.Error("DefaultTaskHandler could not read its file.", ex);
                _Result = false;
            }

            return _Result;
        }

        private OutputContainer m_Output;

        public OutputContainer Output
        {
            get
            {
                // Created on first access, so ProcessTask and callers share one container per
                // plugin instance.
                if (m_Output == null)
                    m_Output = new OutputContainer();

                return m_Output;
            }
        }

        private string m_Path;
        public bool Init(Task task)
        {
            this.m_Path = task.FullPath;

            return true;
        }

        
        #endregion
    }
}
