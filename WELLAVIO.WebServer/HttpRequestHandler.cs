/*
 * Maps the path of an HttpListenerRequest onto a file under the tasks folder or the temp folder,
 * records an HTTP status for the outcome, and wraps a found file in a Task run by a
 * RequestHandler. The constructor stores the request and settings, then calls GetTask, which reads
 * them through TaskVirtualPath, so they must be assigned first. A RequestHandler is built only for
 * a found task with status OK. Output later serves that handler's output, or a default HTML
 * container when there is no handler.
 */
using System;
using System.Collections.Generic;
using WELLAVIO.Core;
using WELLAVIO.Utils;
using log4net;
using System.Reflection;
using System.Net;
using System.Web;
using System.IO;
using System.Text.RegularExpressions;

namespace WELLAVIO.WebServer
{
    public class HttpRequestHandler
    {
        #region Static members
        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        #endregion
        #region Private attributes
        private RequestHandler Handler;
        #endregion

        #region Constructors
        public HttpRequestHandler(HttpListenerRequest request, string tmpVirtualDir, List<string> defaultFilesNames)
        {
            Log.Debug("HttpRequestListener Creation - Begin");
            m_Request = request;
            m_TmpVirtualDir = tmpVirtualDir;
            m_DefaultFilesNames = defaultFilesNames;
            // GetTask reads the request, temp prefix and default names stored just above, so the
            // stores must come before this call.
            AskedTask = GetTask();

            // Without a handler, Output falls back to its default container.
            if (AskedTask != null && Result == HttpStatusCode.OK)
            {
                Handler = new RequestHandler(AskedTask);
            }

            Log.Debug("HttpRequestListener Creation - End");
        }

        private Task GetTask()
        {
            DirectoryInfo baseDir = new DirectoryInfo(MainConfig.TasksFolder);
            string localPath = TaskVirtualPath;
            // A path under the temporary virtual directory prefix is resolved under the temp
            // folder instead of the tasks folder, the prefix standing for the folder itself.
            if (TaskVirtualPath.StartsWith(m_TmpVirtualDir + "/"))
            {
                baseDir = new DirectoryInfo(MainConfig.TempFolder);
                // With prefix "/tmp", "/tmp/x/y.html" becomes "/x/y.html"; the leading slash
                // stays, so the first token is empty and skipped.
                localPath = TaskVirtualPath.Remove(0, m_TmpVirtualDir.Length);
            }
            DirectoryInfo localDir = baseDir;

            // "/a/b/c.txt" splits into "", "a", "b", "c.txt": empty and "." tokens are skipped,
            // and all but the last token must be existing directories. A last ".." is walked as
            // a folder too, so "/a/.." reads as "/a/../".
            string[] tokens = localPath.Split('/');
            if (tokens[tokens.Length - 1] == "..") tokens = (localPath + "/").Split('/');

            // The last token is left out here and looked up after the loop as a file or a folder.
            for (int i = 0; i < tokens.Length - 1; i++)
            {
                string currentToken = tokens[i];

                if (currentToken == "." || currentToken == string.Empty) continue;

                if (currentToken == "..")
                {
                    // The paths are compared without their trailing separator, since Parent
                    // gives a new object, so ".." at the root is refused with 403.
                    if (localDir.FullName.TrimEnd(Path.DirectorySeparatorChar) == baseDir.FullName.TrimEnd(Path.DirectorySeparatorChar))
                    {
                        Log.WarnFormat("Trying to leave root. Requested path : '{0}'", TaskVirtualPath);
                        m_ParseResult = HttpStatusCode.Forbidden;
                        return null;
                    }
                    // Each ".." moves up one level, and the check above keeps the walk from rising
                    // past the base folder.
                    localDir = localDir.Parent;
                    continue;
                }

                string dirPath = Path.Combine(localDir.FullName, currentToken);
                if (!Directory.Exists(dirPath))
                {
                    m_ParseResult = HttpStatusCode.NotFound;
                    Log.InfoFormat("Path requested not found : '{0}'. Not found token is '{1}'.", TaskVirtualPath, currentToken);
                    return null;
                }

                // Each existing directory becomes the base for the next token.
                localDir = new DirectoryInfo(dirPath);
            }

            // After a trailing slash the last token is empty, so filePath is the folder itself and
            // the default document branch is taken; "/a/.." ends here as folder "a"'s parent.
            string lastToken = tokens[tokens.Length - 1];

            string filePath = Path.Combine(localDir.FullName, lastToken);
            if (File.Exists(filePath))
            {
                m_ParseResult = HttpStatusCode.OK;
                Log.DebugFormat("Request parsed successfuly : '{0}'. Corresponding Physical path : '{1}'", TaskVirtualPath, filePath);
                return new Task(filePath);
            }

            if (Directory.Exists(filePath))
            {
                // Force default document for folder 
                foreach (string defaultfileName in m_DefaultFilesNames)
                {
                    // Default names holding invalid file name characters or any separator are
                    // skipped, so each one names a single file directly inside the folder; the
                    // first existing one in list order wins.
                    string invalidChars = "[" + Regex.Escape(new string(Path.GetInvalidFileNameChars()) + Path.AltDirectorySeparatorChar + Path.DirectorySeparatorChar + Path.PathSeparator + Path.VolumeSeparatorChar) + "]";
                    Regex containsABadCharacter = new Regex(invalidChars);

                    if (!containsABadCharacter.IsMatch(defaultfileName))
                    {
                        string defaultPath = Path.Combine(filePath, defaultfileName);
                        if (File.Exists(defaultPath))
                        {
                            m_ParseResult = HttpStatusCode.OK;
                            Log.DebugFormat("Request parsed successfuly : '{0}'. Corresponding Physical path : '{1}'", TaskVirtualPath, filePath);
                            return new Task(defaultPath);
                        }
                    }
                }

                // A folder with none of the default files gives 404, as a missing path does.
                m_ParseResult = HttpStatusCode.NotFound;
                Log.InfoFormat("Path requested not found : '{0}'. Path specified is directory but no default file found.", TaskVirtualPath);
            }
            else
            {
                m_ParseResult = HttpStatusCode.NotFound;
                Log.InfoFormat("Path requested not found : '{0}'. Not found token is '{1}'.", TaskVirtualPath, lastToken);
            }

            return null;
        }
        #endregion
        #region Public fields
        /// <summary>
        /// Filled on first read and cached, so later reads return the same container.
        /// </summary>
        public OutputContainer Output
        {
            get
            {
                if (m_OutputContainer == null)
                {
                    if (Handler != null)
                    {
                        m_OutputContainer = Handler.Output;
                    }
                    else
                    {
                        // The fallback container carries only the HTML type and display flag, for
                        // failed lookups such as 403 and 404.
                        m_OutputContainer = new OutputContainer();
                        m_OutputContainer.MimeType = "text/html";
                        m_OutputContainer.CanBeDisplayed = true;
                    }
                }
                return m_OutputContainer;
            }
        }

        /// <summary>
        /// False when no task was found.
        /// </summary>
        public bool TempTask
        {
            get
            {
                return AskedTask != null && AskedTask.Temp;
            }
        }

        /// <summary>
        /// Percent escapes are decoded once and cached; the decoded string is what GetTask splits,
        /// so "%2F" becomes a "/" separator and "%20" a space.
        /// </summary>
        public string TaskVirtualPath
        {
            get
            {
                if (m_TaskVirtualPath == null)
                {
                    m_TaskVirtualPath = Uri.UnescapeDataString(Request.Url.AbsolutePath);
                }

                return m_TaskVirtualPath;
            }

        }
        #endregion
        #region Implements RequestListener
        public HttpListenerRequest Request
        {
            get { return m_Request; }
        }
        /// <summary>
        /// Set by GetTask on every one of its return paths; the public setter lets callers replace
        /// it afterwards.
        /// </summary>
        public HttpStatusCode Result {
            get { return m_ParseResult; }
            set { m_ParseResult = value; }
        }
        #endregion
        #region Protected fields
        private Task AskedTask { get; set; }

        private string m_TmpVirtualDir;
        private List<String> m_DefaultFilesNames;
        protected HttpStatusCode m_ParseResult;
        private OutputContainer m_OutputContainer;
        private string m_TaskVirtualPath;
        private HttpListenerRequest m_Request;
        #endregion
    }
}
