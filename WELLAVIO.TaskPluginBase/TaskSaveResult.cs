/*
 * Immutable outcome of an editor save: success flag, message, and whether to always display the
 * message.
 */
namespace WELLAVIO.TaskPluginBase
{
    public class TaskSaveResult
    {
        /// <summary>
        /// Supplies a generic failure message even when succeed is true.
        /// </summary>
        public TaskSaveResult(bool succeed)
            : this(succeed, "Task could not be saved.")
        {
        }

        /// <summary>
        /// Chains to the full constructor with AlwaysDisplayMessage set to false.
        /// </summary>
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
