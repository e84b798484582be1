/*
 * MEF-exported task plugin that hands a task's comment back as HTML output. Init copies
 * Task.Comment into a field, and ProcessTask adds that text to the lazily created Output container
 * and labels it text/html.
 */
using WELLAVIO.Utils;
using System.ComponentModel.Composition;
using System.Reflection;
using log4net;

namespace WELLAVIO.TaskPluginBase
{
    [Export]
    [ExportMetadata("PluginName", "Error Handler")]
    [ExportMetadata("PluginSummary", "Plugin to be able to return error messages to user")]
    [ExportMetadata("PluginVersion", "1.0.0")]
    [ExportMetadata("PluginAuthor", "PluginAuthor")]
    [ExportMetadata("PluginAuthorMail", "tasks@plugins.example")]
    [ExportMetadata(TaskPluginAttributesConst.Extensions, "")]
    public class MessageTaskPlugin : ITaskPlugin
    {
        private static readonly ILog Log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        public MessageTaskPlugin()
        {
        }

        #region ITask Members

        public bool ProcessTask()
        {
            Log.Info("Start processing task");

            // There is no try/catch here, so the method returns true whenever Add returns; if Init
            // was never called, null is passed to Add.
            this.Output.Add(this.m_ErrorMessage);
            this.Output.MimeType = "text/html";

            Log.Info("Task processed successfully");
            return true;
        }

        private OutputContainer m_Output;

        public OutputContainer Output
        {
            get
            {
                if (m_Output == null)
                    m_Output = new OutputContainer();

                return m_Output;
            }
        }

        private string m_ErrorMessage;
        public bool Init(Task task)
        {
            this.m_ErrorMessage = task.Comment;
            return true;
        }

        
        #endregion
    }
}
