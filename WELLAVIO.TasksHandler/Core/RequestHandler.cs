/*
 * Picks a task plugin for a task by matching the task's type against each plugin's
 * semicolon-separated extension list, then runs the plugin lazily when output is first requested.
 * The TaskHandler getter resolves the plugin once, initializes it and caches it in a field. Output
 * calls ProcessTask through that cached handler, remembers success, and returns the plugin's own
 * output container. When several plugins match, or when a plugin fails Init, the message handler
 * is used instead; when none match, the default handler is used.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using log4net;
using WELLAVIO.TasksHandler.TaskPlugins;
using WELLAVIO.TasksHandler.Utils;

namespace WELLAVIO.TasksHandler.Core
{
    public class RequestHandler
    {        
        private static readonly log4net.ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private WELLAVIO.TasksHandler.Utils.Task TaskToHandle;
        /// <summary>
        /// Set only when ProcessTask returns true, so after a false result or an exception the next
        /// Output read runs the task again.
        /// </summary>
        private bool m_TaskProcessed;
        private ITaskPlugin m_TaskHandler;

        public RequestHandler(WELLAVIO.TasksHandler.Utils.Task task)
        {
            Log.DebugFormat("Create RequestHandler for task {0}", task.FullPath);

            TaskToHandle = task;
        }

        public virtual OutputContainer Output
        {
            get
            {
                if (!m_TaskProcessed)
                {
                    try
                    {
                        // Clearing first stops output from an earlier failed attempt from mixing
                        // into this run.
                        TaskHandler.Output.Clear();
                        m_TaskProcessed = TaskHandler.ProcessTask();
                    }
                    catch (Exception ex)
                    {
                        Log.Error("An exception occured while processing task " + TaskToHandle.FullPath, ex);

						// On exception the caller gets a fresh plain-text container holding only
						// this message, not the plugin's partial output.
						var container = new OutputContainer ();
						container.MimeType = "text/plain";
						container.Add ("An exception occured while processing task " + TaskToHandle.FullPath);
						return container;
                    }

                    if (m_TaskProcessed)
                    {
                        try
                        {
                            // Temporary task content is removed only after a successful run, and
                            // errors from the deletion are swallowed so the output is still
                            // returned.
                            if (TaskToHandle.Temp)
                                TaskToHandle.DeleteContent();
                        }
                        catch { }
                    }
                    else
                        Log.InfoFormat("Task {0} has not been processed correctly", TaskToHandle.FullPath);
                }

                return TaskHandler.Output;
            }
        }

        public ITaskPlugin TaskHandler
        {
            get
            {
                if (m_TaskHandler == null)
                {
                    var helper = TaskPluginHelper.NewInstance;
                    if (helper.AllPlugins != null)
                    {
                        var availablePluginsNames = new List<string>(helper.AllPlugins.Length);

                        foreach (var t in helper.AllPlugins)
                        {
                            // Example: "txt;csv" splits into txt and csv, and Contains then needs
                            // an exact, case-sensitive match with the task type.
                            var extensions = new List<string>(t.Metadata.TaskExtensions.Split(';'));

                            if (extensions.Contains(TaskToHandle.Type))
                            {
                                availablePluginsNames.Add(string.Format("{0} v{1} by {2}", t.Metadata.PluginName, t.Metadata.PluginVersion, t.Metadata.PluginAuthor));
                                // Each match overwrites the field, so with several matches it
                                // holds the last one until the ambiguity check below replaces it.
                                m_TaskHandler = t.Value;
                            }
                        }

                        if (availablePluginsNames.Count > 1)
                        {
                            TaskToHandle.Comment = string.Format("There are {0} plugins that say they can handle extension {1} : {2} --> No plugin used", availablePluginsNames.Count, TaskToHandle.Type, string.Join(" | ", availablePluginsNames));
                            Log.Error(TaskToHandle.Comment);
                            m_TaskHandler = helper.MessageHandler.Value;
                        }
                        else if (availablePluginsNames.Count == 1)
                            Log.InfoFormat("Handler found : {0}", availablePluginsNames[0]);
                    }

                    if (m_TaskHandler == null)
                    {
                        // Reached both when no plugin matched and when AllPlugins is null.
                        m_TaskHandler = helper.DefaultHandler.Value;
                        Log.Info("No Handler found : Default handler used");
                    }

                    // If Init fails, the message handler is initialized with the same task, and
                    // its own Init result is not checked.
                    if (!m_TaskHandler.Init(TaskToHandle))
                    {
                        TaskToHandle.Comment = string.Format("Task plugin {0} could not be initialized", m_TaskHandler.GetType().ToString());
                        Log.Error(TaskToHandle.Comment);

                        m_TaskHandler = helper.MessageHandler.Value;
                        m_TaskHandler.Init(TaskToHandle);
                    }
                }

                return m_TaskHandler;
            }
        }
    }
}
