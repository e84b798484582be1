using System.ComponentModel.Composition;

namespace WELLAVIO.Utils
{
    /// <summary>
    /// Provides attributes to plugins
    /// </summary>
    /// <example>
    ///  <code>
    ///  [Export(typeof(IPlugin))]
    ///  [ExportMetadata("PluginName", "Example")]
    ///  [ExportMetadata("PluginAuthor", "Example Author")]
    ///  [ExportMetadata("PluginVersion", "0.1")]
    ///  [ExportMetadata("PluginSummary", "Example Summary")]
    ///  public class ExamplePlugin : IPlugin
    ///  {
    ///      // implementation here //
    ///  }
    ///  </code>
    /// </example>
    public interface IPluginAttributes
    {
        /// <summary>
        /// MEF fills this metadata view by matching each property name to an ExportMetadata key, so
        /// the names here must match the keys in PluginAttributesConst exactly.
        /// </summary>
        string PluginName { get; }

        string PluginAuthor { get; }

        string PluginAuthorMail { get; }

        string PluginVersion { get; }

        string PluginSummary { get; }
    }

    /// <summary>
    /// Utilitary class that contains names of plugin attributes as defined in IPluginAttributes.
    /// </summary>
    public static class PluginAttributesConst
    {
        public const string Name = "PluginName";
        public const string Author = "PluginAuthor";
        public const string AuthorMail = "PluginAuthorMail";
        public const string Version = "PluginVersion";
        public const string Description = "PluginSummary";
    }
}
