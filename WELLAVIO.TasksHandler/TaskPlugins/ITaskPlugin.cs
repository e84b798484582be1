/*
 * Task handler contract: call Init, then ProcessTask, then read Output.
 */
using System.Windows.Forms;
using WELLAVIO.TasksHandler.Utils;

namespace WELLAVIO.TasksHandler.TaskPlugins
{
	public interface ITaskPlugin
	{
		bool Init(Task task);
		bool ProcessTask();
		OutputContainer Output { get; }
	}
}
