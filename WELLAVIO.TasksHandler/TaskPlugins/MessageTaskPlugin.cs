/*
 * Plugin that returns a task's comment text as a message instead of file content. Init copies the
 * comment, and ProcessTask adds it to the Output container labelled text/html and reports success
 * in every case, with no exception handling.
 */
using System.Reflection;
using WELLAVIO.TasksHandler.Utils;
using log4net;
using System.ComponentModel.Composition;

namespace WELLAVIO.TasksHandler.TaskPlugins
{
	[Export]
	[ExportMetadata(TaskPluginAttributesConst.Extensions, "")]
	[ExportMetadata("PluginAuthorMail", "tasks@plugins.example")]
	[ExportMetadata("PluginSummary", "Plugin to be able to return error messages to user")]
	[ExportMetadata("PluginVersion", "1.0.0")]
	[ExportMetadata("PluginName", "Message Sender")]
	[ExportMetadata("PluginAuthor", "SampleAuthor")]
	public class MessageTaskPlugin : ITaskPlugin
	{
		private OutputContainer m_Output;
		private string m_ErrorMessage;

		public MessageTaskPlugin()
		{
		}

		public bool ProcessTask()
		{
			Log.Debug("Start processing task");
			// If Init has not run, the value passed to Add is null.
			Output.Add(m_ErrorMessage);
			// The text is labelled HTML whatever it holds; nothing here escapes it.
			Output.MimeType = "text/html";
			Log.Info("Message Task processed successfully");
			return true;
		}

		public OutputContainer Output
		{
			get
			{
				// The container is created on first access and kept, so repeated ProcessTask calls
				// on one instance add to the same container.
				if (m_Output == null)
					m_Output = new OutputContainer();
				return m_Output;
			}
		}

		public bool Init(Task task)
		{
			m_ErrorMessage = task.Comment;
			return true;
		}
		private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
	}
}
