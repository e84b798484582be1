/*
 * Finds ITaskPluginEditor plugins and their ITaskPluginAttributes metadata in the configured task
 * plugins folder through PluginsHelper.
 */
using System.ComponentModel.Composition;
using WELLAVIO.Utils;

namespace WELLAVIO.TaskPluginBase
{
    public class TaskEditorHelper : PluginsHelper<ITaskPluginEditor, ITaskPluginAttributes>
    {
        private TaskEditorHelper()
            : base(new string[] { MainConfig.TaskPluginsFolder })
        {

        }

        /// <summary>
        /// Each access builds a new helper; nothing is cached between calls.
        /// </summary>
        public static TaskEditorHelper NewInstance
        {
            get
            {
                return new TaskEditorHelper();
            }
        }
    }
}
