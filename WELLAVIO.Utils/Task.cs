/*
 * Tracks one task file by its full path and keeps the file on disk in step when the task is
 * renamed, moved to another folder or switched between the temp and tasks folders. Name, Folder
 * and Type are worked out lazily from FullPath. Each setter that changes the location first
 * records the current path through SaveState, then rewrites FullPath, then calls MoveContent to
 * move the file from the recorded path to the new one.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace WELLAVIO.Utils
{
    public class Task
    {
        private string m_PreviousFullPath;

        /// <summary>
        /// Builds the path from folder, name and type joined with a dot, e.g. ("C:\tasks", "a",
        /// "xml") gives C:\tasks\a.xml.
        /// </summary>
        public Task(string folder, string name, string type)
            : this(Path.Combine(folder, name + "." + type))
        {

        }

        public Task(string path)
        {
            this.m_PreviousFullPath = path;
            this.FullPath = path;
        }


        #region FullPath
        private string m_FullPath;

        public string FullPath
        {
            get
            {
                return this.m_FullPath;
            }
            set
            {
                // Only a real change records the old path and clears the cached Temp flag, so that
                // flag is recomputed for the new path.
                if (value != this.m_FullPath)
                {
                    this.SaveState();
                    this.m_FullPath = value;
                    this.m_Temp = null;
                }
            }
        }
        #endregion

        #region Name
        private string m_Name;

        public string Name
        {
            get
            {
                // Worked out on the first read while empty: for C:\tasks\a.xml this gives "a".
                if (string.IsNullOrEmpty(this.m_Name))
                    this.m_Name = Path.GetFileNameWithoutExtension(FullPath);

                return this.m_Name;
            }
            set
            {
                if (value != this.m_Name)
                {
                    this.SaveState();
                    this.m_Name = value;
                    // The new path keeps the current folder and type, so "b" turns C:\tasks\a.xml
                    // into C:\tasks\b.xml, and MoveContent then renames the file if it existed.
                    this.FullPath = Path.Combine(this.Folder, value + "." + this.Type);
                    this.MoveContent();
                }
            }
        }
        #endregion

        #region Type
        private string m_Type;

        public string Type
        {
            get
            {
                if (string.IsNullOrEmpty(this.m_Type))
                    this.m_Type = Path.GetExtension(this.FullPath).TrimStart('.');

                return this.m_Type;
            }

        }
        #endregion

        #region Folder
        private string m_Folder;

        public string Folder
        {
            get
            {
                if (string.IsNullOrEmpty(this.m_Folder))
                    m_Folder = Path.GetDirectoryName(this.FullPath);

                return this.m_Folder;
            }
            set
            {
                if (value != this.m_Folder)
                {
                    this.SaveState();
                    this.m_Folder = value;
                    this.FullPath = Path.Combine(value, this.Name + "." + this.Type);
                    this.MoveContent();
                }
            }
        }
        #endregion

        #region Temp
        private bool? m_Temp;

        public bool Temp
        {
            get
            {
                // The result is cached until FullPath changes. The test is a plain string prefix
                // check against the temp folder.
                if (!this.m_Temp.HasValue)
                    this.m_Temp = this.FullPath.StartsWith(MainConfig.TempFolder);

                return this.m_Temp.Value;
            }
            set
            {
                this.SaveState();

                // Used to see whether the Folder setter changed anything; when it did, that setter
                // has already moved the file, so this MoveContent finds nothing at the old path.
                string oldFolder = this.Folder;

                this.Folder = value ? MainConfig.TempFolder : MainConfig.TasksFolder;

                if (this.Folder != oldFolder)
                    this.MoveContent();
            }
        }
        #endregion

        #region Comment
        public string Comment { get; set; }
        #endregion

        public bool Exists
        {
            get
            {
                return File.Exists(this.FullPath);
            }
        }

        #region File management
        #region State managements
        private void SaveState()
        {
            this.m_PreviousFullPath = this.FullPath;
        }
        #endregion

        private void MoveContent()
        {
            // Does nothing when the path is unchanged or no file exists at the old path, so moving
            // a task that was never saved only changes its path.
            if (this.m_PreviousFullPath != this.FullPath && File.Exists(this.m_PreviousFullPath))
            {
                File.Move(this.m_PreviousFullPath, this.FullPath);
            }
        }

        public void CopyContentFrom(Task task)
        {
            // File.Copy is called without overwrite, so it throws if this task's file already
            // exists.
            if (task.Exists)
                File.Copy(task.FullPath, this.FullPath);
        }

        public void DeleteContent()
        {
            if (this.Exists)
                File.Delete(this.FullPath);
        }
        #endregion
    }
}
