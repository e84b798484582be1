using System.ComponentModel;
using System.ComponentModel.Composition;
using WELLAVIO.Utils;

namespace WELLAVIO.TaskPluginBase
{
    /// <summary>
    /// Metadata view over the export attributes; TaskExtensions must match the key in
    /// TaskPluginAttributesConst.
    /// </summary>
    public interface ITaskPluginAttributes : IPluginAttributes
    {
        string TaskExtensions { get;}

        /// <summary>
        /// Set by plug-ins that are their own editor; plug-ins that don't state it still load.
        /// </summary>
        [DefaultValue(false)]
        bool HasTaskEditor { get; }
    }

    public static class TaskPluginAttributesConst
    {
        /// <summary>
        /// Metadata key shared by the ExportMetadata attributes and the TaskExtensions property;
        /// renaming one side breaks the metadata lookup.
        /// </summary>
        public const string Extensions = "TaskExtensions";
    }

    public interface ITaskPlugin
    {
        /// <summary>
        /// Inits the task
        /// </summary>
        bool Init(Task task);

        /// <summary>
        /// Run the task !
        /// </summary>
        bool ProcessTask();

        /// <summary>
        /// The output of every tasks
        /// </summary>
        OutputContainer Output { get; }

        
    }
}
