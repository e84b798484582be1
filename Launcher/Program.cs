/*
 * Runs a single task file from the command line and prints its result. Logging is set up first,
 * from a configuration held as a resource string. Next, the tasks, temp and plugin folders are
 * read from Config.xml, falling back to defaults under the application path. The one argument must
 * then be an existing file, given as its own full path, that lies under the tasks or temp folder.
 * Only then is the task built, handed to a request handler and its output printed.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using WELLAVIO.Core;
using WELLAVIO.Utils;
using log4net;
using log4net.Config;
using log4net.Layout;

namespace Launcher
{
    class Program
    {
        static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        static void Main(string[] args)
        {
            // The resource text is turned into a stream because the configurator is fed a stream
            // here, and this runs before any logging call.
            byte[] bytes = Encoding.ASCII.GetBytes(Properties.Resources.Log4NetConfig);
            MemoryStream memStr = new MemoryStream(bytes);
            XmlConfigurator.Configure(memStr);

            // Entries logged on this logical thread carry "Thread_Main" as their ContextId
            // property.
            log4net.LogicalThreadContext.Properties["ContextId"] = "Thread_Main";

            Log.Info("Command Line Program started");

            // Same settings, defaults and {ApplicationPath} expansion as the main window.
            XmlParameters config = XmlParameters.Get("Config.xml");
            // The folders must be set before the argument checks, since the location test below
            // compares against them.
            MainConfig.TasksFolder = AdaptSettingPath(config.Get<string>("TasksDirectory/@value", Path.Combine(MainConfig.ApplicationPath, "Tasks")));
            MainConfig.TempFolder = AdaptSettingPath(config.Get<string>("TempDirectory/@value", Path.Combine(MainConfig.ApplicationPath, "Tmp")));
            MainConfig.TaskPluginsFolder = AdaptSettingPath(config.Get<string>("TaskPluginsDirectory/@value", Path.Combine(MainConfig.ApplicationPath, "TaskPlugins")));

            // Each failed check logs the error, prints a message and returns without running
            // anything.
            if (args.Length == 0)
            {
                Log.Error("No argument given");
                Console.WriteLine("Error : Program takes 1 argument that must be a task path");
                return;
            }

            if (args.Length > 1)
            {
                Log.ErrorFormat("Too much arguments : {0}", string.Join(" ", args));
                Console.WriteLine("Error : Program takes only 1 argument and it must be a task path");
                return;
            }

            if (!File.Exists(args[0]))
            {
                Log.ErrorFormat("Argument must be an existing task path : {0}", args[0]);
                Console.WriteLine("Error : First argument must be an existing task path");
                return;
            }

            // Plain prefix match, case-sensitive, on an argument that must be its own full path,
            // so a relative path, one that differs only by case or one that climbs out with ".."
            // is rejected even when it points into either folder.
            if (Path.GetFullPath(args[0]) != args[0] || (!args[0].StartsWith(MainConfig.TasksFolder) && !args[0].StartsWith(MainConfig.TempFolder)))
            {
                Log.ErrorFormat("Requested task is not in tasks folder({1}) nor in temp folder ({2}) : {0}", args[0], MainConfig.TasksFolder, MainConfig.TempFolder);
                Console.WriteLine("Error : Requested task is not in tasks folder not in temp folder.");
                Console.WriteLine("- Tasks Folder : " +MainConfig.TasksFolder);
                Console.WriteLine("- Temp folder : " +MainConfig.TempFolder);
                return;
            }

            // Output is read right after construction, with no other call on the handler.
            Task task = new Task(args[0]);
            RequestHandler requestHandler = new RequestHandler(task);
           

            // When the output cannot be displayed, only a notice is printed and its content is
            // never written.
            if(requestHandler.Output.CanBeDisplayed)
                Console.Write(requestHandler.Output.GetAsString());
            else
                Console.WriteLine("Output is not displayable");
            Log.Info("Command Line Program finished");
        }

        /// <summary>
        /// Expands the placeholder only at the start, e.g. "{ApplicationPath}\Tmp" becomes the
        /// application path followed by "\Tmp"; a path with the token elsewhere is returned
        /// unchanged.
        /// </summary>
        static string AdaptSettingPath(string path)
        {
            return path.StartsWith("{ApplicationPath}") ? path.Replace("{ApplicationPath}", MainConfig.ApplicationPath) : path;
        }
    }
}
