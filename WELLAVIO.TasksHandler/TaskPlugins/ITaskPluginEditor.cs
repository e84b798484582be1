/*
 * Editor contract: build a control, fill it from a task, then save edits back as a TaskSaveResult.
 */
using System.ComponentModel.Composition;
using System.Windows.Forms;
using WELLAVIO.TasksHandler.Utils;

namespace WELLAVIO.TasksHandler.TaskPlugins
{
	public interface ITaskPluginEditor
	{
		UserControl TaskEditionControl();
		void FillFromTask(UserControl editorControl, Task task);
		TaskSaveResult Save(UserControl editorControl, Task task);
	}
}
