/*
 * Maps an incoming HTTP request path onto a file on disk and prepares it for execution. The
 * constructor stores the request, the temp virtual directory and the default file names. It then
 * walks the URL path folder by folder from either the tasks folder or the temp folder, setting the
 * parse status to OK, NotFound or Forbidden. A RequestHandler is built only when a file is found
 * and the status is OK. Output then comes from that handler, or otherwise from a plain HTML
 * container.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Reflection;
using System.Text.RegularExpressions;
using WELLAVIO.TasksHandler.Core;
using WELLAVIO.TasksHandler.Utils;
using log4net;

namespace WELLAVIO.TasksHandler.InterfacePlugins.WebServer
{
	public class HttpRequestHandler
	{
        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #region members

		/// <summary>
		/// Built only for a resolved task and left null otherwise; Output relies on that null to
		/// pick its fallback container.
		/// </summary>
		private RequestHandler Handler;

        private string m_TmpVirtualDir;
        private List<string> m_DefaultFilesNames;
        private OutputContainer m_OutputContainer;
        private string m_TaskVirtualPath;

        private HttpListenerRequest m_Request;
        /// <summary>
        /// Set by GetTask during construction, and readable and writable through Result.
        /// </summary>
        protected HttpStatusCode m_ParseResult;
        #endregion

        #region constructor

        public HttpRequestHandler(HttpListenerRequest request, string tmpVirtualDir, List<string> defaultFilesNames)
        {
            Log.Debug("HttpRequestListener Creation - Begin");
            m_Request = request;
            m_TmpVirtualDir = tmpVirtualDir;
            m_DefaultFilesNames = defaultFilesNames;
            // The fields above must be assigned first, because GetTask reads them and
            // TaskVirtualPath reads m_Request.
            AskedTask = GetTask();
            if (AskedTask != null && Result == HttpStatusCode.OK)
                Handler = new RequestHandler(AskedTask);
            Log.Debug("HttpRequestListener Creation - End");
        }
        #endregion

        #region Methods
        private Task GetTask()
        {
            var curDir = new DirectoryInfo(MainConfig.TasksFolder);

            // Paths under the temporary virtual directory resolve against the temp folder, the
            // directory standing for the folder itself; every other path resolves against the
            // tasks folder.
            var localPath = TaskVirtualPath;
            // With a temp virtual directory of "/tmp", "/tmp/a/b.x" becomes "/a/b.x" under the
            // temp folder. "/tmp" alone or "/tmpx/a" fails the trailing-slash match and stays
            // under the tasks folder.
            if (TaskVirtualPath.StartsWith(m_TmpVirtualDir + "/"))
            {
                curDir = new DirectoryInfo(MainConfig.TempFolder);
                localPath = TaskVirtualPath.Remove(0, m_TmpVirtualDir.Length);
            }

            var rootDir = curDir;
            // For "/foo/bar/run.x" the tokens are "", "foo", "bar" and "run.x": the leading empty
            // token is skipped, foo and bar must be existing folders, and run.x is the file.
            var tokens = localPath.Split('/');
            // All tokens but the last are folders; the last is the file name, which may be empty
            // when the path ends with '/'. A last ".." is walked as a folder, as "/a/../" is.
            if (tokens[tokens.Length - 1] == "..")
                tokens = (localPath + "/").Split('/');
            for(int i = 0 ; i < tokens.Length - 1; ++i)
            {
                var token = tokens[i];
                if (token == "." || token == string.Empty)
                    continue;
                if (token == "..")
                {
                    // Stepping above the folder the walk started in is refused with Forbidden.
                    // Trailing separators are trimmed and case is ignored so that the same folder
                    // compares equal. For "/a/../../x", the first ".." returns to the root and the
                    // second is refused.
                    if (string.Equals(curDir.FullName.TrimEnd(Path.DirectorySeparatorChar), rootDir.FullName.TrimEnd(Path.DirectorySeparatorChar), StringComparison.OrdinalIgnoreCase))
                    {
                        Log.WarnFormat("Trying to leave root. Requested path : '{0}'", TaskVirtualPath);
                        m_ParseResult = HttpStatusCode.Forbidden;
                        return null;
                    }
                    curDir = curDir.Parent;
                    continue;
                }
                var path = Path.Combine(curDir.FullName, token);
                // Each folder must exist when it is reached, so the first missing one stops the
                // walk with NotFound and is named in the log.
                if (!Directory.Exists(path))
                {
                    m_ParseResult = HttpStatusCode.NotFound;
                    Log.InfoFormat("Path requested not found : '{0}'. Not found token is '{1}'.", TaskVirtualPath, token);
                    return null;
                }
                curDir = new DirectoryInfo(path);
            }
            var fileName = tokens[tokens.Length - 1];
            var physicalFile = Path.Combine(curDir.FullName, fileName);
            if (File.Exists(physicalFile))
            {
                m_ParseResult = HttpStatusCode.OK;
                Log.DebugFormat("Request parsed successfuly : '{0}'. Corresponding Physical path : '{1}'", TaskVirtualPath, physicalFile);
                return new Task(physicalFile);
            }

            // A path naming a folder, including one ending in '/' whose empty file name leaves the
            // folder itself, is served by the first default name, in list order, that exists as a
            // file inside it.
            if (Directory.Exists(physicalFile))
            {
                foreach (var defaultName in m_DefaultFilesNames)
                {
                    // Default names containing any invalid file-name character, either directory
                    // separator, the path separator or the volume separator are skipped, so a
                    // default name can only reach a file directly inside the folder.
                    string rgxstring = "[" + Regex.Escape(new String(Path.GetInvalidFileNameChars()) + Path.AltDirectorySeparatorChar + Path.DirectorySeparatorChar + Path.PathSeparator + Path.VolumeSeparatorChar) + "]";
                    var rgx = new Regex(rgxstring);
                    if (rgx.IsMatch(defaultName))
                        continue;
                    var path = Path.Combine(physicalFile, defaultName);
                    if (File.Exists(path))
                    {
                        m_ParseResult = HttpStatusCode.OK;
                        Log.DebugFormat("Request parsed successfuly : '{0}'. Corresponding Physical path : '{1}'", TaskVirtualPath, physicalFile);
                        return new Task(path);
                    }
                }
                m_ParseResult = HttpStatusCode.NotFound;
                Log.InfoFormat("Path requested not found : '{0}'. Path specified is directory but no default file found.", TaskVirtualPath);
            }
            else
            {
                m_ParseResult = HttpStatusCode.NotFound;
                Log.InfoFormat("Path requested not found : '{0}'. Not found token is '{1}'.", TaskVirtualPath, fileName);
            }

            return null;
        }
        public OutputContainer Output
        {
            get
            {
                // Built once and cached. With no handler, as after NotFound or Forbidden, callers
                // get a new container set to text/html and marked displayable.
                if (m_OutputContainer == null)
                {
                    if (Handler != null)
                        m_OutputContainer = Handler.Output;
                    else
                    {
                        m_OutputContainer = new OutputContainer();
                        m_OutputContainer.MimeType = "text/html";
                        m_OutputContainer.CanBeDisplayed = true;
                    }
                }
                return m_OutputContainer;
            }
        }
		public bool TempTask
		{
			get
			{
                // False when no task was resolved.
                if (AskedTask != null)
                    return AskedTask.Temp;
                return false;
			}
		}
        public string TaskVirtualPath
        {
            get
            {
                // Read from the URL's absolute path on first access and cached afterwards.
                if (m_TaskVirtualPath == null)
                    m_TaskVirtualPath = Request.Url.AbsolutePath;
                return m_TaskVirtualPath;
            }
        }

        public HttpListenerRequest Request
        {
            get { return m_Request; }
        }

        public HttpStatusCode Result
        {
            get { return m_ParseResult; }
            // Lets callers replace the parse status after construction; this neither creates nor
            // drops Handler.
            set { m_ParseResult = value; }
        }

        private Task AskedTask { get; set; }
        #endregion
    }
}
