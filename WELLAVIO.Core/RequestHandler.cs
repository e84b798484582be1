/*
 * Picks one task plugin for a task, runs it and returns its output. TaskHandler scans the loaded
 * plugins the first time it is read, matching the task's Type against each plugin's
 * semicolon-separated extension list. With no match it falls back to the default handler. With
 * several matches, or a handler whose Init fails, it writes a comment on the task, logs an error
 * and uses the message handler. Output reads TaskHandler, processes the task until ProcessTask
 * reports success, then deletes the content of temp tasks.
 */
using System;
using System.Collections.Generic;
using WELLAVIO.TaskPluginBase;
using WELLAVIO.Utils;

namespace WELLAVIO.Core
{
    public class RequestHandler
    {
        // logger.
        private static readonly log4net.ILog Log = log4net.LogManager.GetLogger
                                                    (System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        private Task TaskToHandle;
        /// <summary>
        /// Stays false until ProcessTask returns true, so each read of Output before that clears
        /// the previous output and runs the task again.
        /// </summary>
        private bool m_TaskProcessed = false;

        public RequestHandler(Task task)
        {
            Log.Debug("RequestListener Creation - Begin");
            this.TaskToHandle = task;
            Log.Debug("RequestListener Creation - End");
        }

        private ITaskPlugin m_TaskHandler;

        public virtual OutputContainer Output
        {
            get
            {
                if (m_TaskProcessed == false)
                {
                    // Reading TaskHandler here can trigger plugin selection and Init on first use.
                    TaskHandler.Output.Clear();

                    // Process Task
                    m_TaskProcessed = TaskHandler.ProcessTask();

                    if (m_TaskProcessed)
                    {
                        // Delete request once it has been handled
                        if (TaskToHandle.Temp)
                        {
                            try
                            {
                                // Any failure while deleting is swallowed, so the processed output
                                // is still returned.
                                TaskToHandle.DeleteContent();
                            }
                            catch { /* do nothing */ }
                        }
                    }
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
                    TaskPluginHelper taskPlugInHelper = TaskPluginHelper.NewInstance;

                    if (taskPlugInHelper.AllPlugins != null)
                    {
                        List<string> plugins = new List<string>(taskPlugInHelper.AllPlugins.Length);

                        // for each plugin, let's see if it can handle our request
                        foreach (var handlerLazy in taskPlugInHelper.AllPlugins)
                        {
                            // For extensions "a;b" the list is ["a","b"], and Contains then needs
                            // an exact, case-sensitive match with the task Type.
                            List<string> taskExtensions = new List<string>(handlerLazy.Metadata.TaskExtensions.Split(';'));
                            if (taskExtensions.Contains(TaskToHandle.Type))
                            {
                                plugins.Add(string.Format("{0} v{1} by {2}",
                                    handlerLazy.Metadata.PluginName,
                                    handlerLazy.Metadata.PluginVersion,
                                    handlerLazy.Metadata.PluginAuthor));
                                // Value is only read for matching plugins, so non-matching ones
                                // are never created. The last match is kept, but it is replaced
                                // below if there was more than one.
                                m_TaskHandler = handlerLazy.Value;
                                // can't exit loop as we need to count the number of plugins that can handle the request
                            }
                        }
                        // For example, two matches give a comment listing both as "Name vVersion
                        // by Author" joined with " | ", and the message handler is used instead.
                        if (plugins.Count > 1)
                        {
                            // more than 1 plugin can handle the task, this is a situation we want to avoid for now
                            TaskToHandle.Comment = string.Format("There are {0} plugins that say they can handle extension {1} : {2} --> No plugin used",
                                                            plugins.Count,
                                                            TaskToHandle.Type,
                                                            string.Join(" | ", plugins));
                            Log.Error(TaskToHandle.Comment);
                            // reset m_TaskHandler
                            m_TaskHandler = taskPlugInHelper.MessageHandler.Value;
                        }
                    }

                    // Also reached when AllPlugins is null.
                    if (m_TaskHandler == null)
                    {
                        // no plugin can handle the task
                        m_TaskHandler = taskPlugInHelper.DefaultHandler.Value;
                    }
                    // Init runs on whichever handler was chosen, including the default or message
                    // handler.
                    if (!m_TaskHandler.Init(TaskToHandle))
                    {
                        // plugin rejected to init !!
                        TaskToHandle.Comment = string.Format("Task plugin {0} could not be initialized", m_TaskHandler.GetType().ToString());
                        Log.Error(TaskToHandle.Comment);

                        m_TaskHandler = taskPlugInHelper.MessageHandler.Value;
                        // The Message Handler should always be able to intialize correctly !!
                        m_TaskHandler.Init(TaskToHandle);
                    }
                }
                // Later reads reuse the handler chosen here without scanning again.
                return m_TaskHandler;
            }
        }
    }
}
