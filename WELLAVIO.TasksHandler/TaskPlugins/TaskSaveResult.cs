/*
 * Immutable outcome of an editor save: a success flag, a message and an always-display flag.
 * Shorter constructors fill in a failure message and false, so the default message reads as
 * failure even when succeed is true.
 */
namespace WELLAVIO.TasksHandler.TaskPlugins
{
	public class TaskSaveResult
	{
		public TaskSaveResult(bool succeed)
			: this(succeed, "Task could not be saved.")
		{
		}

		public TaskSaveResult(bool succeed, string message)
			: this(succeed, message, false)
		{
		}

		public TaskSaveResult(bool succeed, string message, bool alwaysDisplayMessage)
		{
			this.Succeed = succeed;
			this.Message = message;
			this.AlwaysDisplayMessage = alwaysDisplayMessage;
		}

		public bool Succeed { get; private set; }
		public string Message { get; private set; }

		public bool AlwaysDisplayMessage { get; private set; }
	}
}
