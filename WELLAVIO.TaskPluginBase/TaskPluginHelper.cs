/*
 * Finds ITaskPlugin implementations and their metadata in the task plugins folder, and exposes the
 * two built-in plugins through lazy imports.
 */
using System;
using System.ComponentModel.Composition;
using WELLAVIO.Utils;

namespace WELLAVIO.TaskPluginBase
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

        /// <summary>
        /// Lazy defers constructing the plugin until Value is first read.
        /// </summary>
        [Import]
        public Lazy<DefaulTaskPlugin> DefaultHandler { get; private set; }
        [Import]
        public Lazy<MessageTaskPlugin> MessageHandler { get; private set; }

    }
}
