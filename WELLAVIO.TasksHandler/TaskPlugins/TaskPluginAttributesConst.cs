/*
 * Metadata key shared by ExportMetadata attributes and the TaskExtensions property.
 */
namespace WELLAVIO.TasksHandler.TaskPlugins
{
	public static class TaskPluginAttributesConst
	{
		public const string Extensions = "TaskExtensions";
	}
}
