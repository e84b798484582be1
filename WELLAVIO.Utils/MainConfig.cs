/*
 * Holds the application's folder paths as process-wide static strings, each stored with a trailing
 * directory separator. ApplicationPath, ConfigFolder and LogFolder fill themselves in on first
 * read: ApplicationPath from the WinForms startup path, and the other two as the Config and Log
 * subfolders of it, created if missing. TasksFolder, TempFolder, TaskPluginsFolder and
 * InterfacePluginsFolder have no default and must be assigned once at startup; reading one before
 * it is assigned, or assigning it a second time, throws. Each folder other than ApplicationPath is
 * created on disk as soon as it gets a value, so callers can write into it at once.
 */
namespace WELLAVIO.Utils
{
    using System;
    using System.IO;
    using System.Windows.Forms;

    public static class MainConfig
    {
        #region Fields (2)

        /// <summary>
        /// Each field starts as the empty string, which every getter and setter reads as "not set
        /// yet".
        /// </summary>
        private static string s_ConfigFolder = string.Empty;
        private static string s_LogFolder = string.Empty;
        private static string s_ApplicationPath = string.Empty;
        private static string s_TasksFolder = string.Empty;
        private static string s_TempFolder = string.Empty;
        private static string s_TaskPluginsFolder = string.Empty;
        private static string s_InterfacePluginsFolder = string.Empty;

        #endregion Fields

        #region Properties (7)

        public static string ConfigFolder
        {
            get
            {
                // Double-checked: the unlocked test skips the lock once the path is known, and the
                // second test inside the lock keeps two threads that both saw it empty from
                // building it twice.
                if( string.IsNullOrEmpty(s_ConfigFolder))
                {
                    // The lock is taken on the field's current value, string.Empty, and
                    // ApplicationPath locks on that same object; the nested ApplicationPath call
                    // below still works because a thread may re-enter a lock it already holds.
                    lock( s_ConfigFolder )
                    {
                        if(string.IsNullOrEmpty( s_ConfigFolder ))
                        {
                            // Depends on ApplicationPath, so Config is always created under the
                            // executable's folder. The field is set last, once the path is whole
                            // and the folder exists, since other threads read it unlocked.
                            string folder = Path.Combine( ApplicationPath, "Config" );
                            // Path.Combine adds no trailing separator, so it is appended here and
                            // callers can concatenate file names directly; a startup path of
                            // C:\App\ gives C:\App\Config\.
                            if (!folder.EndsWith(Path.DirectorySeparatorChar.ToString()))
                            {
                                folder += Path.DirectorySeparatorChar;
                            }

                            // CreateDirectory also builds any missing parent folders; the Exists
                            // check only avoids the call when the folder is already there.
                            if (!Directory.Exists(folder))
                            {
                                Directory.CreateDirectory(folder);
                            }
                            s_ConfigFolder = folder;
                        }
                    }
                }
                return s_ConfigFolder;
            }
        }

        public static string LogFolder
        {
            get
            {
                // Same lazy, locked, build-once pattern as ConfigFolder, giving the Log subfolder
                // of ApplicationPath.
                if (string.IsNullOrEmpty(s_LogFolder))
                {
                    lock (s_LogFolder)
                    {
                        if (string.IsNullOrEmpty(s_LogFolder))
                        {
                            string folder = Path.Combine(ApplicationPath, "Log");
                            if (!folder.EndsWith(Path.DirectorySeparatorChar.ToString()))
                            {
                                folder += Path.DirectorySeparatorChar;
                            }

                            if (!Directory.Exists(folder))
                            {
                                Directory.CreateDirectory(folder);
                            }
                            // Assigned only after the folder exists, so a thread reading the field
                            // without the lock never gets a path to a folder not yet created.
                            s_LogFolder = folder;
                        }
                    }
                }
                return s_LogFolder;
            }
        }

        public static string ApplicationPath
        {
            get
            {
                if(string.IsNullOrEmpty(s_ApplicationPath))
                {
                    lock(s_ApplicationPath)
                    {
                        if(string.IsNullOrEmpty(s_ApplicationPath))
                        {
                            // Si la propriété est encore non initialisée, on la renseigne avec le chemin
                            // de l'exécutable principal (ie. WELLAVIO (Release.exe))
                            string path = System.Windows.Forms.Application.StartupPath;
                            // The separator is added only when missing, so the stored path ends
                            // with exactly one, and ConfigFolder and LogFolder can combine onto
                            // it.
                            if (!path.EndsWith(Path.DirectorySeparatorChar.ToString()))
                            {
                                path += Path.DirectorySeparatorChar;
                            }
                            s_ApplicationPath = path;
                        }
                    }
                }
                return s_ApplicationPath;
            }
        }

        public static string TasksFolder
        {
            get
            {
                // Unlike the three lazily computed folders, this one has no default: it must be
                // assigned before any read.
                if (string.IsNullOrEmpty(s_TasksFolder))
                {
                    throw new Exception("Trying to use MainConfig.TasksFolder but it hasn't been initialized yet...");
                }
                return s_TasksFolder;
            }
            set
            {
                // Set-once rule: the first assignment wins and any later one throws, even with the
                // same value.
                if (!string.IsNullOrEmpty(s_TasksFolder))
                {
                    throw new Exception("Trying to change MainConfig.TasksFolder after its initialization!");
                }
                s_TasksFolder = value;
                // Normalised to end with a separator, so D:\Tasks and D:\Tasks\ are stored the
                // same way.
                if (!s_TasksFolder.EndsWith(Path.DirectorySeparatorChar.ToString()))
                {
                    s_TasksFolder += Path.DirectorySeparatorChar;
                }

                // The folder is created at assignment time, so a path that cannot be created makes
                // the setter throw here rather than at first use.
                if (!Directory.Exists(s_TasksFolder))
                {
                    Directory.CreateDirectory(s_TasksFolder);
                }

            }
        }

        public static string TempFolder
        {
            get
            {
                // MessageBoxAppender and Tools.CreateHelpZip read this, so both throw this
                // exception if startup never assigned it.
                if (string.IsNullOrEmpty(s_TempFolder))
                {
                    throw new Exception("Trying to use MainConfig.TempFolder but it hasn't been initialized yet...");
                }
                return s_TempFolder;
            }
            set
            {
                // Same set-once, normalise and create sequence as TasksFolder.
                if (!string.IsNullOrEmpty(s_TempFolder))
                {
                    throw new Exception("Trying to change MainConfig.TempFolder after its initialization!");
                }
                s_TempFolder = value;
                if (!s_TempFolder.EndsWith(Path.DirectorySeparatorChar.ToString()))
                {
                    s_TempFolder += Path.DirectorySeparatorChar;
                }

                if (!Directory.Exists(s_TempFolder))
                {
                    Directory.CreateDirectory(s_TempFolder);
                }
            }
        }

        public static string TaskPluginsFolder
        {
            get
            {
                if (string.IsNullOrEmpty(s_TaskPluginsFolder))
                {
                    throw new Exception("Trying to use MainConfig.TaskPluginsFolder but it hasn't been initialized yet...");
                }
                return s_TaskPluginsFolder;
            }
            set
            {
                if (!string.IsNullOrEmpty(s_TaskPluginsFolder))
                {
                    throw new Exception("Trying to change MainConfig.TaskPluginsFolder after its initialization!");
                }
                // A null value is ignored: the field stays empty, so a later assignment is still
                // accepted and reads keep throwing until then.
                if (value != null)
                {
                    s_TaskPluginsFolder = value;
                    if (!s_TaskPluginsFolder.EndsWith(Path.DirectorySeparatorChar.ToString()))
                    {
                        s_TaskPluginsFolder += Path.DirectorySeparatorChar;
                    }

                    if (!Directory.Exists(s_TaskPluginsFolder))
                    {
                        Directory.CreateDirectory(s_TaskPluginsFolder);
                    }
                }
            }
        }

        public static string InterfacePluginsFolder
        {
            get
            {
                if (string.IsNullOrEmpty(s_InterfacePluginsFolder))
                {
                    throw new Exception("Trying to use MainConfig.InterfacePluginsFolder but it hasn't been initialized yet...");
                }
                return s_InterfacePluginsFolder;
            }
            set
            {
                if (!string.IsNullOrEmpty(s_InterfacePluginsFolder))
                {
                    throw new Exception("Trying to change MainConfig.InterfacePluginsFolder after its initialization!");
                }
                // Null is ignored here too, leaving the property unset and still assignable.
                if (value != null)
                {
                    s_InterfacePluginsFolder = value;
                    if (!s_InterfacePluginsFolder.EndsWith(Path.DirectorySeparatorChar.ToString()))
                    {
                        s_InterfacePluginsFolder += Path.DirectorySeparatorChar;
                    }

                    if (!Directory.Exists(s_InterfacePluginsFolder))
                    {
                        Directory.CreateDirectory(s_InterfacePluginsFolder);
                    }
                }
            }
        }

        #endregion Properties
    }
}
