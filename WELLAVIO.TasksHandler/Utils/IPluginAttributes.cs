namespace WELLAVIO.TasksHandler.Utils
{
    /// <summary>
    /// Plugin attribute definitions
    /// </summary>
    public interface IPluginAttributes
    {
        /// <summary>
        /// Each member is read under the matching name in PluginAttributesConst.
        /// </summary>
        string PluginName { get; }

        string PluginAuthor { get; }

        string PluginAuthorMail { get; }

        string PluginVersion { get; }

        string PluginSummary { get; }
    }

    /// <summary>
    /// Plugin attributes definition
    /// </summary>
    public static class PluginAttributesConst
    {
        /// <summary>
        /// The plugin name attribute
        /// </summary>
        public const string Name = "PluginName";

        /// <summary>
        /// The plugin author attribute
        /// </summary>
        public const string Author = "PluginAuthor";

        /// <summary>
        /// The plugin author mail attribute
        /// </summary>
        public const string AuthorMail = "PluginAuthorMail";

        /// <summary>
        /// The plugin version attribute
        /// </summary>
        public const string Version = "PluginVersion";

        /// <summary>
        /// The plugin description attribute
        /// </summary>
        public const string Description = "PluginSummary";
    }
}
