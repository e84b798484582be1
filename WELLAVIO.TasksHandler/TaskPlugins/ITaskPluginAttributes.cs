/*
 * Plugin metadata view adding the extensions string exported under TaskExtensions.
 */
using WELLAVIO.TasksHandler.Utils;

namespace WELLAVIO.TasksHandler.TaskPlugins
{
	public interface ITaskPluginAttributes : IPluginAttributes
	{
		string TaskExtensions { get; }
	}
}
