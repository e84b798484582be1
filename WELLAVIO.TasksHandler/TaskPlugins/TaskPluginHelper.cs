/*
 * Loads task plugins from the configured task plugin folder; each NewInstance access builds a
 * fresh helper. The two Import properties give direct lazy access to the built-in file and message
 * plugins and are filled by composition, not by this class.
 */
using System;
using System.ComponentModel.Composition;
using WELLAVIO.TasksHandler.Utils;

namespace WELLAVIO.TasksHandler.TaskPlugins
{
	public class TaskPluginHelper : PluginsHelper<ITaskPlugin, ITaskPluginAttributes>
	{
		private TaskPluginHelper()
			: base(new string[] { MainConfig.TaskPluginsFolder })
		{
		}

		public static TaskPluginHelper NewInstance
		{
			get
			{
				return new TaskPluginHelper();
			}
		}

		[Import]
		public Lazy<DefaulTaskPlugin> DefaultHandler
		{
			get;
			private set;
		}

		[Import]
		public Lazy<MessageTaskPlugin> MessageHandler
		{
			get;
			private set;
		}
	}
}
