/*
 * Loads task editor plugins and their metadata from the configured task plugin folder; the
 * constructor is private, so each NewInstance access builds a fresh helper.
 */
using System.ComponentModel.Composition;
using WELLAVIO.TasksHandler.Utils;

namespace WELLAVIO.TasksHandler.TaskPlugins
{
	public class TaskEditorHelper : PluginsHelper<ITaskPluginEditor, ITaskPluginAttributes>
	{
		private TaskEditorHelper()
			: base(new string[] { MainConfig.TaskPluginsFolder })
		{
		}
		public static TaskEditorHelper NewInstance
		{
			get
			{
				return new TaskEditorHelper();
			}
		}
	}
}
