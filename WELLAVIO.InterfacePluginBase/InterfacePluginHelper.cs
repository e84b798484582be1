/*
 * Specializes the generic plugins helper for interface plugins, handing its base a single folder
 * taken from MainConfig.
 */
using System.ComponentModel.Composition.Hosting;

namespace WELLAVIO.InterfacePluginBase
{
    using Utils;

    public class InterfacePluginHelper : PluginsHelper<IInterfacePlugin, IPluginAttributes>
    {
        private InterfacePluginHelper() : base(new string[] { MainConfig.InterfacePluginsFolder })
        {
        }

        /// <summary>
        /// The constructor is private, so this property is the only way to get a helper, and each
        /// read returns a new, unshared instance.
        /// </summary>
        public static InterfacePluginHelper NewInstance
        {
            get
            {
                return new InterfacePluginHelper();
            }
        }
    }
}
