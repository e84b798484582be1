using System;
using System.IO;
using System.Web;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using System.Collections.Generic;

using WELLAVIO.TasksHandler.Utils;

using NATUPNPLib;

namespace WELLAVIO.TasksHandler.InterfacePlugins.WebServer
{
    /// <summary>
    /// Web server based on HttpListener class
    /// </summary>
    public class WebServer
    {
        /// <summary>
        /// Logger object for this class
        /// </summary>
        private static readonly log4net.ILog Log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Separate logger for the per-request access log, so it can be routed to its own appender
        /// by name.
        /// </summary>
        private static readonly log4net.ILog CallLog = log4net.LogManager.GetLogger("CallLog");

        /// <summary>
        /// Network <see cref="System.Xml.Linq.XElement"/> (location WebInterface/WebServer) that contains network web server settings
        /// </summary>
        protected Utils.XmlParameters Config { get; set; }
        /// <summary>
        /// Web server that listen for incoming http requests
        /// </summary>
        private HttpListener m_HttpListener;

        // CONSTRUCTOR

        /// <summary>
        /// Constructor that set the configuration
        /// </summary>
        /// <param name="config">The network <see cref="System.Xml.Linq.XElement"/> (location WebInterface/WebServer and relative to network settings)</param>
        public WebServer(Utils.XmlParameters config)
        {
            //Setting the Configuration
            Config = config;
            // The setter normalises the value to start with '/', so "tmp" becomes "/tmp".
            TmpVirtualDir = Config.Get("Directories/Temp/@serverPath", "/tmp");
            //Loading the Public IP address cache
            m_LastIPCheck = new DateTime(Config.Get("PublicIP/@lastcheck", 0L));
            // Cached public address persisted in the configuration, so a restart within ten
            // minutes of the last check does not query the network again.
            m_PublicIPAddress = Config.Get("PublicIP/@value", string.Empty);
        }

        /// <summary>
        /// The web server state :
        /// - Listening : The server is started
        /// - Stopped : The server has been started but not aborted
        /// - ToBeCreated : The server has been aborted or indicated start port is already in use
        /// </summary>
        public enum State
        {
            /// <summary>The web server is started</summary>
            Listening,
            /// <summary>The web server has been started but not aborted</summary>
            Stopped,
            /// <summary>The web server is not yet created (<see cref="Start()"/> must be called to create it) or is aborted</summary>
            ToBeCreated,
        }
        /// <summary>
        /// Port added by UPnP if it is not negative
        /// </summary>
        private int m_AddedMapping = -1;
        /// <summary>
        /// The web server current state
        /// </summary>
        public State CurrentState
        {
            get
            {
                State res = State.Stopped;
                if (m_HttpListener == null)
                    res = State.ToBeCreated;
                else
                {
                    try
                    {
                        // Reading Prefixes on a disposed listener throws ObjectDisposedException,
                        // which is how an aborted listener is told apart from a stopped one.
                        string str = m_HttpListener.Prefixes.ToString();
                        if (m_HttpListener.IsListening)
                            res = State.Listening;
                        else
                            res = State.Stopped;
                    }
                    catch (ObjectDisposedException)
                    {
                        res = State.ToBeCreated;
                    }
                }
                return res;
            }
        }
        /// <summary>
        /// True if the webserver is started
        /// </summary>
        public bool Running { get { return (CurrentState == State.Listening); } }
        /// <summary>
        /// Function that stop the webserver
        /// </summary>
        public void Stop()
        {
            //Stop Web Server
            if (CurrentState != State.ToBeCreated)
            {
                // Stop ends listening and Abort releases the listener; CurrentState then reports
                // ToBeCreated, so the next Start builds a fresh listener.
                m_HttpListener.Stop();
                m_HttpListener.Abort();
                Log.Info("WebServer stopped");
            }
            else
                Log.Info("WebServer already stopped");

            //UPnP rule deletion
            if (m_AddedMapping >= 0)
            {
                // The mapping is removed through a new UPnP object; m_AddedMapping is reset only
                // when the router collection was reachable.
                UPnPNAT upnpnat = new UPnPNAT();
                IStaticPortMappingCollection splist = upnpnat.StaticPortMappingCollection;
                if (splist != null)
                {
                    splist.Remove(m_AddedMapping, "TCP");
                    m_AddedMapping = -1;
                }
            }
        }
        /// <summary>
        /// Test if the current machine has UPnP activated on the network.
        /// </summary>
        public bool UPnPAvailable
        {
            get
            {
                // Queries the router on every read, so this can be slow and should not be polled
                // often.
                UPnPNAT upnpnat = new UPnPNAT();
                IStaticPortMappingCollection splist = upnpnat.StaticPortMappingCollection;
                return (splist != null);
            }
        }
        /// <summary>
        /// The temporary directory in the web server context (starting by '/')
        /// </summary>
        public string TmpVirtualDir
        {
            get
            {
                return m_TmpVirtualDir;
            }
            private set
            {
                m_TmpVirtualDir = value;
                // Ensures a leading slash.
                if (!m_TmpVirtualDir.StartsWith("/"))
                    m_TmpVirtualDir = "/" + m_TmpVirtualDir;
                if (!m_TmpVirtualDir.StartsWith("/"))
                    m_TmpVirtualDir += "/";
            }
        }
        /// <summary>
        /// The temporary directory in the web server context (starting by '/')
        /// </summary>
        private string m_TmpVirtualDir;
        /// <summary>
        /// Method that starts the web server, if not already done
        /// </summary>
        /// <returns>True if everything goes right</returns>
        public bool Start()
        {
            //To take into account the case the we load it from network settings
            TmpVirtualDir = Config.Get("Directories/Temp/@serverPath", "/tmp");

            //Web Server start
            if (CurrentState != State.Listening)
            {
                //We create it if necessary
                if (CurrentState == State.ToBeCreated)
                    m_HttpListener = new HttpListener();
                else
                    m_HttpListener.Prefixes.Clear();
                // Set when the UPnP mapping attempt throws; it is logged only after the prefixes
                // are known to be non-empty.
                bool warning_upnp = false;
                //UPnP rule addition
                int port = Config.Get("Port/@value", 80);
                if (Config.Get("UPnP/@value", true))
                {
                    try
                    {
                        UPnPNAT upnpnat = new UPnPNAT();
                        IStaticPortMappingCollection splist = upnpnat.StaticPortMappingCollection;
                        if (splist != null)
                        {
                            // Maps the same external and internal port to the first local IPv4
                            // address; throws if the machine has none.
                            splist.Add(port, "TCP", port, LocalIPAddresses[0], true, "TasksHandler Web Server");
                            m_AddedMapping = port;
                        }
                    }
                    catch
                    {//Even if the port was not able to be forwarded, maybe it is forwarded by the router itself
                        warning_upnp = true;
                    }
                }
                //Prefix management
                bool externalAccess = Config.Get("AllowExternalRequests/@value", false);
                List<string> localAddresses = new List<string>() { "127.0.0.1", "localhost" };
                localAddresses.AddRange(LocalIPAddresses);
                if (externalAccess)
                {
                    localAddresses.Clear();
                    // "*" replaces every specific address so requests to any host name on the port
                    // are accepted.
                    localAddresses.Add("*");
                }
                foreach (string address in localAddresses)
                    m_HttpListener.Prefixes.Add(string.Format("http://{0}:{1}/", address, port));

                //Warning log if the port is already used
                if (m_HttpListener.Prefixes.Count == 0)
                {
                    Log.FatalFormat("Cannot start web server : Port {0} is already in use", port);
                    return false;
                }
                //Warning log in case of UPnP refusal
                if (warning_upnp)
                    Log.ErrorFormat("UPnP refused : Port {0} is already forwarded by the router", port);

                //Starting web server
                try
                {
                    // The accept loop runs on a pool thread, so Start returns as soon as the
                    // listener is open.
                    m_HttpListener.Start();
                    ThreadPool.QueueUserWorkItem(new WaitCallback(ListenForRequest), m_HttpListener);
                    Log.Info("WebServer started");
                    return true;
                }
                catch (Exception ex)
                {
                    Log.Fatal("Cannot start web server", ex);
                    return false;
                }
            }
            else
                return false;
        }
        /// <summary>
        /// The local ip address(es)
        /// </summary>
        private List<string> LocalIPAddresses
        {
            get
            {
                if (m_LocalIPAddresses == null)
                {
                    //Local network address loading
                    m_LocalIPAddresses = new List<string>();
                    // Resolved once and cached; network changes after the first read are not seen
                    // until the process restarts.
                    IPHostEntry host = Dns.GetHostEntry(Dns.GetHostName());
                    if (host.AddressList.Length > 0)
                    {
                        foreach (IPAddress ip in host.AddressList)
                        {
                            // Only IPv4 is kept, since prefixes and links are built as plain
                            // dotted addresses.
                            if (ip.AddressFamily == AddressFamily.InterNetwork)
                                m_LocalIPAddresses.Add(ip.ToString());
                        }
                    }
                }
                return m_LocalIPAddresses;

            }
        }
        /// <summary>
        /// Store the local ip address(es)
        /// </summary>
        private List<string> m_LocalIPAddresses;

        /// <summary>
        /// The public ip address
        /// </summary>
        private string PublicIPAddress
        {
            get
            {
                // The external lookup runs only while no address is cached and at most once every
                // ten minutes, so a failed lookup is not retried on every call.
                if (string.IsNullOrEmpty(m_PublicIPAddress) && m_LastIPCheck < DateTime.Now.AddMinutes(-10))
                {
                    //Store the new check date
                    m_LastIPCheck = DateTime.Now;
                    //Loading of public ip address
                    HttpWebRequest automaticIPRequest = (HttpWebRequest)WebRequest.Create("http://checkip.dyndns.org");
                    // A network failure here throws out of the getter; the check time was already
                    // updated, so the next attempt waits ten minutes.
                    // Disposing the response also closes its stream when reading fails.
                    using (HttpWebResponse automaticIPResponse = (HttpWebResponse)automaticIPRequest.GetResponse())
                    if (automaticIPResponse.StatusCode == HttpStatusCode.OK)
                    {
                        StreamReader streamReader = new StreamReader(automaticIPResponse.GetResponseStream());
                        string res = streamReader.ReadToEnd();
                        streamReader.Close();
                        // Takes the first dotted quad found anywhere in the returned page.
                        Match match = Regex.Match(res, @"\d{1,3}\.\d{1,3}\.\d{1,3}\.\d{1,3}");
                        if (match.Success)
                            m_PublicIPAddress = match.Value;
                    }
                    //Store ip cache
                    Config.Set("PublicIP/@lastcheck", m_LastIPCheck.Ticks);
                    Config.Set("PublicIP/@value", m_PublicIPAddress);
                    // Persists both the time and the result so the cache survives restarts.
                    Config.Save();
                }
                return m_PublicIPAddress;
            }
        }
        /// <summary>The public ip address cache</summary>
        private string m_PublicIPAddress;
        /// <summary>The date of the last public ip address check</summary>
        private DateTime m_LastIPCheck;

        /// <summary>
        /// DomainName setting
        /// </summary>
        public string DomainName
        {
            get
            {
                string domain = string.Empty;
                bool testDomain = Config.Get("DomainName/@enabled", false);
                if (testDomain)
                {
                    domain = Config.Get("DomainName/@value", string.Empty);
                    if (domain.StartsWith("http://"))
                        domain = domain.Remove(0, 7);
                    domain = domain.TrimEnd(new char[] { '/' });
                }
                return domain;
            }
        }
        /// <summary>
        /// Method that returns the default root address (both internal and external if they differ)
        /// </summary>
        /// <param name="external">True if external root address is requested, else internal root address is returned</param>
        /// <returns></returns>
        public string DefaultRootAddress(bool external)
        {
            int port = Config.Get("Port/@value", 80);
            string res = "http://";
            if (external)
                res += (DomainName == string.Empty ? PublicIPAddress : DomainName);
            else
                res += LocalIPAddresses[0];
            res += (port != 80 ? string.Format(":{0}", port) : string.Empty);
            return res;
        }
        /// <summary>
        /// Restart the web server
        /// </summary>
        public bool Restart()
        {
            Log.Info("Server Restart");
            Stop();
            // Short pause between stopping and starting again before the port is rebound.
            Thread.Sleep(10);
            return Start();
        }
        /// <summary>
        /// Listen for HttpRequest and create responding threads
        /// </summary>
        /// <param name="stateInfo">Object needed for CallBack delegate</param>
        private void ListenForRequest(Object stateInfo)
        {
            // The listener this thread was started for: after a restart the field holds a new one.
            HttpListener listener = (HttpListener)stateInfo;
            // Tags all log lines from the accept loop so they can be told apart from request
            // threads.
            log4net.LogicalThreadContext.Properties["ContextId"] = "Thread_ListenForRequest";
            Log.Debug("ListenForRequest thread started");
            try
            {
                while (true)
                {
                    // Blocks until a request arrives; Stop makes this throw HttpListenerException,
                    // which ends the loop.
                    HttpListenerContext context = listener.GetContext();
                    Log.DebugFormat("New request received from ip {0} : {1}", context.Request.RemoteEndPoint.Address.ToString(), HttpUtility.HtmlEncode(context.Request.RawUrl));
                    // Each request is handled on its own pool thread, so handlers run
                    // concurrently.
                    ThreadPool.QueueUserWorkItem(new WaitCallback(HandleIncomingRequest), context);
                }
            }
            catch (Exception ex)
            {
                if (ex is HttpListenerException)
                    listener.Abort();
                else
                    Log.Fatal("Exception while listening for requests", ex);
            }
        }
        /// <summary>
        /// Method that responds to incomming request in asynchronous mode
        /// </summary>
        /// <param name="stateInfo">The incomming request object</param>
        private void HandleIncomingRequest(Object stateInfo)
        {
            HttpListenerContext context = stateInfo as HttpListenerContext;
            // The random value gives each request thread a log context id in the range
            // 100000-999999; ids may repeat.
            Random rand = new Random();
            DateTime startRequest = DateTime.Now;
            log4net.LogicalThreadContext.Properties["ContextId"] = "Thread_" + rand.Next(100000, 999999).ToString();
            //Access checking
            string accessTypeLog = string.Empty;
            // Default checker used when no filtering is enabled.
            SecurityChecker secCheck = new SecurityChecker();

            bool ipTest = Config.Get("IPFilters/@enabled", false);
            bool basicAuth = Config.Get("BasicAuthentication/@enabled", false);
            if (ipTest || basicAuth)
            {
                //Loading seting for IpFilter test if required
                SecurityChecker.FilterMode ipFilter = SecurityChecker.FilterMode.Unused;
                List<string> ipList = null;
                if (ipTest)
                {
                    // Any type value other than "allow" is treated as a deny list.
                    ipFilter = (Config.Get("IPFilters/@type", "allow") == "allow" ? SecurityChecker.FilterMode.Accept : SecurityChecker.FilterMode.Refuse);
                    ipList = Config.GetMultiple("IPFilters/IP/@value", new string[0]);
                }

                //Test if the current remote end point as correct credential from Http Header for Http Basic Authentication if required 
                bool auth = true;
                if (basicAuth)
                {
                    string user = Config.Get("BasicAuthentication/Username/@value", string.Empty);
                    string pass = Config.Get("BasicAuthentication/Password/@value", string.Empty);
                    BasicAuthenticator basic = new BasicAuthenticator(user, pass, context.Request.Headers);
                    auth = basic.CheckAccess(context.Response);
                }
                // Basic authentication runs before the IP check, so a rejected IP may still
                // receive the 401 challenge headers.
                secCheck = new SecurityChecker(auth, ipFilter, ipList, context.Request.RemoteEndPoint.Address);

                if (ipTest)
                    accessTypeLog += "IP " + (secCheck.AcceptedIp ? "Accepted" : "Rejected");
                if (basicAuth)
                {
                    if (accessTypeLog != string.Empty)
                        accessTypeLog += " + ";
                    accessTypeLog += "Basic Authentication " + (secCheck.Authenticated ? "Succeed" : "Failed");
                }
            }
            else
                accessTypeLog = "No filtering";
            // HasAccess combines the IP result and the authentication result.
            if (secCheck.HasAccess)
            {
                //Request analyse and treatment
                List<String> defaultFilenames = Config.GetMultiple("DefaultFiles/Name/@value", new string[0]);
                HttpRequestHandler handler = new HttpRequestHandler(context.Request, TmpVirtualDir, defaultFilenames);
                if (handler.Result == HttpStatusCode.OK)
                {
                    //Response sending
                    byte[] buffer = handler.Output.GetAsBytes();
                    // Content length and headers must be set before the output stream is written.
                    context.Response.ContentLength64 = buffer.Length;
                    context.Response.ContentType = handler.Output.MimeType;
                    if(!string.IsNullOrEmpty(handler.Output.OutputName))
                        context.Response.AddHeader("content-disposition", string.Format("inline;filename=\"{0}\"",handler.Output.OutputName));
                    Stream output = context.Response.OutputStream;
                    try
                    {
                        // Set before the body: closing the stream sends the response.
                        context.Response.StatusCode = (int)handler.Result;
                        output.Write(buffer, 0, buffer.Length);
                        output.Close();
                        Log.Debug("Response sent to browser");
                    }
                    catch (Exception ex)
                    {
                        Log.Error("Response writing failed", ex);
                        context.Response.StatusCode = 500;
                    }
                }
                else
                    context.Response.StatusCode = (int)handler.Result;
            }
            else
            {
                // An authentication failure keeps the 401 already set by BasicAuthenticator; only
                // an IP rejection turns it into 403.
                if (!secCheck.AcceptedIp)
                {
                    //Treatment cancelled, test Ip rejected
                    context.Response.StatusCode = (int)HttpStatusCode.Forbidden;
                }
            }
            //We close the buffer stream
            try
            {
                // Closing can throw if the client has already disconnected; the request is still
                // logged below.
                context.Response.Close();
            }
            catch { }
            //A request has been treated
            accessTypeLog = secCheck.HasAccess + " - " + accessTypeLog;
            // One semicolon-separated line per request: duration in milliseconds, client IP,
            // access result, HTML-encoded URL and status code.
            CallLog.InfoFormat("\"{0}\";\"{1}\";\"{2}\";\"{3}\";\"{4}\"", DateTime.Now.Subtract(startRequest).TotalMilliseconds, context.Request.RemoteEndPoint.Address.ToString(), accessTypeLog, HttpUtility.HtmlEncode(context.Request.RawUrl), context.Response.StatusCode);
        }
    }
}
