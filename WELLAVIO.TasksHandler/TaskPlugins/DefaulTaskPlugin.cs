/*
 * Plugin that loads the file at a task's full path and returns its bytes unchanged, tagged with a
 * MIME type worked out from that path. Init stores the path, ProcessTask reads the file into the
 * Output container, and the caller reads Output afterwards, so Init must come before ProcessTask.
 */
using System.Reflection;
using WELLAVIO.TasksHandler.Utils;
using log4net;
using System;
using System.ComponentModel.Composition;
using System.IO;

namespace WELLAVIO.TasksHandler.TaskPlugins
{
	[Export]
	[ExportMetadata(TaskPluginAttributesConst.Extensions, "")]
	[ExportMetadata("PluginAuthorMail", "tasks@plugins.example")]
	[ExportMetadata("PluginSummary", "Default plugin to handle any type of files : just take the file and return it")]
	[ExportMetadata("PluginVersion", "1.0.0")]
	[ExportMetadata("PluginName", "Default Tasks Handler")]
	[ExportMetadata("PluginAuthor", "SampleAuthor")]
	public class DefaulTaskPlugin : ITaskPlugin
	{
		private string m_Path;
		private OutputContainer m_Output;
		public bool ProcessTask()
		{
			bool lOK = true;
			Log.Debug("Start processing task");
			try
			{
				// If the read throws, nothing is added and the MIME type is left unset.
				Output.Add(File.ReadAllBytes(m_Path));
				Output.MimeType = Tools.GetMimeType(m_Path);
				Log.Info("Task processed successfully");
			}
			catch (Exception ex)
			{
				Log.Error("DefaultTaskHandler could not read its file.", ex);
				// Any exception, such as a missing file or a null path because Init never ran, is
				// logged and reported as false rather than thrown.
				lOK = false;
			}
			return lOK;
		}
		public OutputContainer Output
		{
			get
			{
				if (m_Output == null)
					m_Output = new OutputContainer();
				return m_Output;
			}
		}
		public bool Init(Task task)
		{
			m_Path = task.FullPath;
			return true;
		}
		private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
	}
}
