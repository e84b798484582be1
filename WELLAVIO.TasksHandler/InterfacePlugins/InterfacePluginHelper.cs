using WELLAVIO.TasksHandler.Utils;

namespace WELLAVIO.TasksHandler.InterfacePlugins
{
    public class InterfacePluginHelper : PluginsHelper<IInterfacePlugin, IPluginAttributes>
    {
        private InterfacePluginHelper() : base(new string[] { MainConfig.InterfacePluginsFolder })
        {
        }
        /// <summary>
        /// Each access creates a new helper, never a cached one.
        /// </summary>
        public static InterfacePluginHelper NewInstance => new InterfacePluginHelper();
    }
}
