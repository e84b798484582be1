/*
 * Models a task as one file whose path is folder, name and type joined as folder/name.type, and
 * keeps that file in step with the object. Name, Type and Folder are derived lazily from FullPath
 * and cached. Setting Name, Folder or Temp first records the current path with SaveState, then
 * rebuilds FullPath, and MoveContent renames the file from the recorded path to the new one. File
 * operations log failures through log4net instead of throwing.
 */
using System;
using System.IO;
using log4net;

namespace WELLAVIO.TasksHandler.Utils
{
    public class Task
    {
        #region Private Members

        /// <summary>
        /// The logger is named after the declaring type, which is found by reflection.
        /// </summary>
        private static readonly ILog Log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        private string m_FullPath;
        /// <summary>
        /// The source path for the next MoveContent; SaveState sets it to the current FullPath just
        /// before a path change.
        /// </summary>
        private string m_PreviousFullPath;
        private string m_Name;
        private string m_Type;
        private string m_Folder;
        /// <summary>
        /// Null means the temp flag is not computed yet; the FullPath setter clears it.
        /// </summary>
        private bool? m_Temp;

        private string m_Comment;
        #endregion

        #region Constructor

        /// <summary>
        /// For example, folder C:\t, name a and type xml give C:\t\a.xml.
        /// </summary>
        public Task(string folder, string name, string type)
            : this(Path.Combine(folder, name + "." + type))
        {
        }

        /// <summary>
        /// Only the path is stored; no file is touched, and Name, Type and Folder are derived from
        /// it when first read.
        /// </summary>
        public Task(string path)
        {
            this.m_PreviousFullPath = path;

            FullPath = path;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Task path
        /// </summary>
        public string FullPath
        {
            get
            {
                return m_FullPath;
            }

            set
            {
                // Only a real change records the old path and clears the cached temp flag; the
                // cached name, type and folder are left as they are.
                if (value != m_FullPath)
                {
                    this.SaveState();

                    this.m_FullPath = value;
                    this.m_Temp = null;
                }
            }
        }

        /// <summary>
        /// Task name
        /// </summary>
        public string Name
        {
            get
            {
                // Derived on first read: C:\t\a.xml gives a.
                if (string.IsNullOrEmpty(m_Name))
                    m_Name = Path.GetFileNameWithoutExtension(FullPath);

                return m_Name;
            }

            set
            {
                if (value != m_Name)
                {
                    // FullPath is rebuilt from the new name, so the move goes from the old path
                    // to the new one.
                    this.SaveState();

                    this.m_Name = value;
                    // Folder and Type are read here, possibly derived from the old path, so only
                    // the file name part changes.
                    this.FullPath = Path.Combine(this.Folder, value + "." + this.Type);

                    this.MoveContent();
                }
            }
        }

        /// <summary>
        /// Task type
        /// </summary>
        public string Type
        {
            get
            {
                if (String.IsNullOrEmpty(m_Type))
                    m_Type = Path.GetExtension(FullPath).TrimStart('.');

                return m_Type;
            }
        }

        /// <summary>
        /// Task folder
        /// </summary>
        public string Folder
        {
            get
            {
                // C:\t\a.xml gives C:\t.
                if (string.IsNullOrEmpty(m_Folder))
                    m_Folder = Path.GetDirectoryName(FullPath);

                return m_Folder;
            }

            set
            {
                if (value != m_Folder)
                {
                    this.SaveState();

                    m_Folder = value;
                    // The name and extension are kept, so only the directory part of the path
                    // changes.
                    this.FullPath = Path.Combine(value, this.Name + "." + this.Type);

                    this.MoveContent();
                }
            }
        }

        /// <summary>
        /// Temporary task flag
        /// </summary>
        public bool Temp
        {
            get
            {
                // Computed once and cached until FullPath changes.
                if (!m_Temp.HasValue)
                    m_Temp = FullPath.StartsWith(MainConfig.TempFolder);

                return (bool)m_Temp;
            }

            set
            {
                this.SaveState();

                // Captured before the Folder setter runs, because that setter moves the file
                // itself.
                var previousFolder = Folder;

                // True sends the task to MainConfig.TempFolder and false to
                // MainConfig.TasksFolder; the Folder setter does nothing if the task is already
                // there.
                Folder = value ? MainConfig.TempFolder : MainConfig.TasksFolder;

                // Folder already moves content when it changes, so this second move finds the old
                // file gone and does nothing.
                if (Folder != previousFolder)
                    this.MoveContent();
            }
        }

        /// <summary>
        /// Task description
        /// </summary>
        public string Comment
        {
            get { return m_Comment; }

            set { m_Comment = value; }
        }

        /// <summary>
        /// Task file existance
        /// </summary>
        public bool Exists
        {
            get
            {
                // Checked on disk at each read, not cached.
                return File.Exists(FullPath);
            }
        }

        #endregion

        /// <summary>
        /// Store current path in memory
        /// </summary>
        private void SaveState()
        {
            // Must run before the path fields change, or MoveContent would have no source path to
            // move from.
            this.m_PreviousFullPath = FullPath;
        }

        /// <summary>
        /// Move physical content to new location
        /// </summary>
        private void MoveContent()
        {
            try
            {
                // Skips the move when the paths match or no file is at the old path, so a task
                // with no file yet can be renamed freely.
                if (this.m_PreviousFullPath != FullPath && File.Exists(this.m_PreviousFullPath))
                {
                    File.Move(this.m_PreviousFullPath, FullPath);
                }
            }
            catch (Exception e)
            {
                // Errors are logged, not thrown, so the in-memory path has already changed even
                // when the file stayed where it was.
                Log.Error("Could not move content of task " + FullPath, e);
            }
        }

        /// <summary>
        /// Copy File from task
        /// </summary>
        /// <param name="task">Task to copy file from</param>
        public void CopyContentFrom(Task task)
        {
            try
            {
                if (task.Exists)
                {
                    // File.Copy without overwrite fails if this task's file already exists; that
                    // error is logged below.
                    File.Copy(task.FullPath, FullPath);
                }
            }
            catch (Exception e)
            {
                Log.Error("Could not copy content of task " + FullPath, e);
            }
        }

        /// <summary>
        /// Delete task file
        /// </summary>
        public void DeleteContent()
        {
            try
            {
                if (this.Exists)
                {
                    // Runs only when the file exists; errors are logged instead of thrown.
                    File.Delete(FullPath);
                }
            }
            catch (Exception e)
            {
                Log.Error("Could not delete content of task " + FullPath, e);
            }
        }
    }
}
