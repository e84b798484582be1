using System;
using System.IO;
using System.IO.Compression;
using System.Windows.Forms;

using WELLAVIO.TasksHandler.Utils;

namespace WELLAVIO.TasksHandler.InterfacePlugins.WebServer
{
    /// <summary>
    /// A task on the server plus information on the associated network capabilities
    /// </summary>
    public class HttpTask : Task
    {
        /// <summary>The relative path of the task</summary>
        private string m_VirtualPath;

        /// <summary>
        /// The web server address
        /// </summary>
        private string Server { get; set; }
        /// <summary>
        /// The web server port
        /// </summary>
        private int Port { get; set; }

        /// <summary>
        /// The virtual directory of the temporary files in the web server context
        /// </summary>
        private string TmpVirtualDir { get; set; }

        /// <summary>
        /// The relative path of the task following the virtual directory of TasksHandler
        /// </summary>
        public string VirtualPath
        {
            get
            {
                // Computed once and cached; it stays null when the task does not exist.
                if (Exists && string.IsNullOrEmpty(m_VirtualPath))
                {
                    //retrieve the non absolute path
                    if (FullPath.StartsWith(MainConfig.TempFolder))
                        m_VirtualPath = FullPath.Remove(0, MainConfig.TempFolder.Length - 1);
                    else if (FullPath.StartsWith(MainConfig.TasksFolder))
                        m_VirtualPath = FullPath.Remove(0, MainConfig.TasksFolder.Length - 1);

                    //Post treatment for Network transmission
                    m_VirtualPath = m_VirtualPath.Replace('\\', '/');
                    // Backslashes were already turned into '/', so a Windows path like "a\b"
                    // becomes "/a/b".
                    if (!m_VirtualPath.StartsWith("/"))
                        m_VirtualPath = "/" + m_VirtualPath;
                    // Temporary files are served under the temporary virtual directory, for
                    // example "/tmp" + "/a.txt" gives "/tmp/a.txt".
                    if (Temp)
                        m_VirtualPath = TmpVirtualDir + m_VirtualPath;
                    // Covers an empty result so the root "/" is returned.
                    if (string.IsNullOrEmpty(m_VirtualPath))
                        m_VirtualPath = "/";
                }
                return m_VirtualPath;
            }

        }
        /// <summary>
        /// Constructor setting the Path
        /// </summary>
        /// <param name="path">The absolute path of the task</param>
        /// <param name="tmpVirtualDir">The virtual directory of the temporary files in the web server context</param>
        public HttpTask(string path, string tmpVirtualDir) : base(path) { TmpVirtualDir = tmpVirtualDir; }
    }
}
