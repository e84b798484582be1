using System.Linq;
using System.Windows.Forms;

namespace WELLAVIO.TaskPluginBase
{
    /// <summary>
    /// Editors share the task plug-in folder and metadata view, and work on the task's local file
    /// path.
    /// </summary>
    public interface ITaskPluginEditor
    {
        /// <summary>
        /// Control used to edit the task using plugin editor
        /// </summary>
        UserControl TaskEditionControl();

        /// <summary>
        /// Fill edition control from task contents
        /// </summary>
        /// <param name="taskPath">Local path to the task</param>
        void FillFromTask(UserControl editorControl, string taskPath);

        /// <summary>
        /// Used to save the task with the edited eidtorControl
        /// </summary>
        /// <param name="taskPath">Local path to the task</param>
        /// <returns>Please specify whether or not the save operation was succesful</returns>
        TaskSaveResult Save(UserControl editorControl, string taskPath);
    }
}
