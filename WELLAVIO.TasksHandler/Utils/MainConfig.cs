/*
 * Resolves the application's working folders and makes sure each exists on disk. ApplicationPath
 * is the executable's startup folder with a trailing separator, and ConfigFolder and LogFolder are
 * its Config and Log subfolders, fixed on first read. The tasks, temp and two plugin folders come
 * from Config.xml. Init reads that file once, on the first use of any of those four properties,
 * and replaces {ApplicationPath} in each value with the startup folder. Config.xml is loaded
 * through XmlParameters, which places a bare file name under ConfigFolder. ReInit clears the
 * loaded flag, so the next read reloads Config.xml.
 */
using System;

namespace WELLAVIO.TasksHandler.Utils
{
    public static class MainConfig
    {
        #region Logger
        private static readonly log4net.ILog Log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        #endregion Logger

        #region Static Fields
        private static String s_ConfigFolder = String.Empty;
        private static String s_LogFolder = String.Empty;
        private static String s_ApplicationPath = String.Empty;
        private static String s_TasksFolder = String.Empty;
        private static String s_TempFolder = String.Empty;
        private static String s_TaskPluginsFolder = String.Empty;
        private static String s_InterfacePluginsFolder = String.Empty;
        #endregion Static Fields

        #region Private Methods
        /// <summary>
        /// A setting falls back to its default when Config.xml lacks the node or is missing, since
        /// XmlParameters then holds an empty RootNode document. For example, with startup folder
        /// C:\App\ and no TempDirectory entry, the temp folder becomes C:\App\Tmp\.
        /// </summary>
        private static void Init()
        {
            if (!Initialized)
            {
                Log.Debug("Initializing");

                IXmlParametersReader conf = XmlParameters.GetReader("Config.xml");

                s_InterfacePluginsFolder = CreatePath(conf.Get("InterfacePluginsDirectory/@value", @"{ApplicationPath}InterfacePlugins"));
                s_TaskPluginsFolder = CreatePath(conf.Get("TaskPluginsDirectory/@value", @"{ApplicationPath}TaskPlugins"));
                s_TempFolder = CreatePath(conf.Get("TempDirectory/@value", @"{ApplicationPath}Tmp"));
                s_TasksFolder = CreatePath(conf.Get("TasksDirectory/@value", @"{ApplicationPath}Tasks"));
                
                // The flag is set only after all four folders are assigned, so if a step throws,
                // the next property read runs the whole load again.
                Initialized = true;

                Log.Debug("Initialization complete");
            }
        }

        private static Boolean Initialized { get; set; }

        /// <summary>
        /// Replaces the token, adds a trailing separator if absent, and creates the folder when
        /// missing. For example, {ApplicationPath}Tasks with startup folder C:\App\ gives
        /// C:\App\Tasks\.
        /// </summary>
        private static String CreatePath(String value)
        {
            Log.DebugFormat("CreatePath({0})", value);

            value = value.Replace("{ApplicationPath}", ApplicationPath);

            if (!value.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
                value += System.IO.Path.DirectorySeparatorChar;

            // A creation failure is only logged and the path is still returned, so a caller may
            // receive a folder that does not exist.
            try
            {
                if (!System.IO.Directory.Exists(value))
                    System.IO.Directory.CreateDirectory(value);
            }
            catch (Exception ex)
            {
                Log.Error("Could not create folder " + value, ex);
            }

            return value;
        }
        #endregion Private Methods

        #region Public Methods
        /// <summary>
        /// Only the four folders read from Config.xml are recomputed on their next read;
        /// ApplicationPath, ConfigFolder and LogFolder keep their first values.
        /// </summary>
        public static void ReInit()
        {
            Initialized = false;
        }
        #endregion Public Methods

        #region Public Properties
        public static String ConfigFolder
        {
            get
            {
                if (String.IsNullOrEmpty(s_ConfigFolder))
                    lock (s_ConfigFolder)
                        if (String.IsNullOrEmpty(s_ConfigFolder))
                            s_ConfigFolder = CreatePath(System.IO.Path.Combine(ApplicationPath, "Config"));

                return s_ConfigFolder;
            }
        }

        public static String LogFolder
        {
            get
            {
                if (String.IsNullOrEmpty(s_LogFolder))
                    lock (s_LogFolder)
                        if (String.IsNullOrEmpty(s_LogFolder))
                            s_LogFolder = CreatePath(System.IO.Path.Combine(ApplicationPath, "Log"));

                return s_LogFolder;
            }
        }

        /// <summary>
        /// Computed once and reused; every other folder here is built from it, and the trailing
        /// separator lets a configured value put a folder name right after the token.
        /// </summary>
        public static String ApplicationPath
        {
            get
            {
                if (String.IsNullOrEmpty(s_ApplicationPath))
                    lock (s_ApplicationPath)
                        if (String.IsNullOrEmpty(s_ApplicationPath))
                        {
                            s_ApplicationPath = System.Windows.Forms.Application.StartupPath;
                            
                            if (!s_ApplicationPath.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
                                s_ApplicationPath += System.IO.Path.DirectorySeparatorChar;
                        }

                return s_ApplicationPath;
            }
        }
        
        /// <summary>
        /// Each of the four config-driven properties calls Init before returning its field, so
        /// reading any one of them loads all four.
        /// </summary>
        public static String TasksFolder
        {
            get
            {
                Init();
                return s_TasksFolder;
            }
        }

        public static String TempFolder
        {
            get
            {
                Init();
                return s_TempFolder;
            }
        }

        public static String TaskPluginsFolder
        {
            get
            {
                Init();
                return s_TaskPluginsFolder;
            }
        }

        public static String InterfacePluginsFolder
        {
            get
            {
                Init();
                return s_InterfacePluginsFolder;
            }
        }
        #endregion Public Properties
    }
}
