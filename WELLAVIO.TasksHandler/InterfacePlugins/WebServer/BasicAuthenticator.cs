using System;
using System.Text;
using System.Collections.Specialized;
using System.Net.Sockets;
using System.Net;

namespace WELLAVIO.TasksHandler.InterfacePlugins.WebServer
{
    /// <summary>
    /// Manage HTTP Basic Authentication
    /// see http://en.wikipedia.org/wiki/Basic_access_authentication for details
    /// </summary>
    public class BasicAuthenticator
    {
        /// <summary>
        /// Logger for this class
        /// </summary>
        private static readonly log4net.ILog Log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        // CONSTRUCTOR

        /// <summary>
        /// Constructor setting the accepted <paramref name="user"/> and <paramref name="pass"/> and 
        /// reading the Basic authentication request contained in <paramref name="requestHeaders"/>
        ///  </summary>
        /// <param name="user">The only accepted user name</param>
        /// <param name="pass">The only accepted password</param>
        /// <param name="requestHeaders">The headers contained in the incoming HTTP query</param>
        public BasicAuthenticator(string user, string pass, NameValueCollection requestHeaders)
        {
            // Credentials are compared with ordinal string equality, so user name and password are
            // case sensitive.
            AcceptedUser = user;
            AcceptedPass = pass;
            // Stays null when the request carries no Authorization header, which CheckAccess
            // treats as no credentials.
            RequestHeader = requestHeaders.Get("Authorization");
        }

        /// <summary>
        /// The only accepted HTTP user
        /// </summary>
        private string AcceptedUser { get; set; }

        /// <summary>
        /// The only accepted HTTP password
        /// </summary>
        private string AcceptedPass { get; set; }

        /// <summary>
        /// The HTTP Basic Authentication request sent by the browser in the http headers
        /// </summary>
        private string RequestHeader { get; set; }

        /// <summary>
        /// Check if the browser credentials are correct, if not send the authentication request to the browser
        /// </summary>
        /// <param name="response">Browser response that will contain the authentication request in case of denied access</param>
        /// <returns></returns>
        public bool CheckAccess(System.Net.HttpListenerResponse response)
        {
            // Runs once per request; the header value is overwritten step by step below, so a
            // second call would parse the already decoded text.
            bool accessGranted = false;//We begin with access denied
            string user = string.Empty;
            string pass = string.Empty;

            //We fill the 'user' and 'pass' variables with the credentials sent by the browser (if any) 
            //http://en.wikipedia.org/wiki/Basic_access_authentication
            if (!string.IsNullOrEmpty(RequestHeader))
            {
                if (RequestHeader.StartsWith("Basic "))
                {
                    // Drops the six characters of "Basic " so that only the Base64 payload remains
                    // to decode.
                    RequestHeader = RequestHeader.Substring(6);
                    string decodedRequest = null;
                    try
                    {
                        // Decoded as ASCII, so any non-ASCII character in the user name or
                        // password becomes '?' and cannot match.
                        decodedRequest = System.Text.Encoding.ASCII.GetString(System.Convert.FromBase64String(RequestHeader));
                    }
                    catch (FormatException)
                    {
                        Log.Warn("String received for Basic Authentication is not valid Base64");
                    }
                    if (decodedRequest != null)
                    {
                        RequestHeader = decodedRequest;
                        // Split at the first ':' only, so the password may contain a colon; the
                        // user name may not.
                        string[] splitRequest = RequestHeader.Split(new char[] { ':' }, 2);
                        if (splitRequest.Length == 2)
                        {
                            user = splitRequest[0];
                            pass = splitRequest[1];
                            Log.Debug("User and pass for Basic authentication found in request header");
                        }
                        else
                            Log.Warn("Strange string received for Basic Authentication");
                    }
                }
                else
                    Log.Warn("String received for Basic Authentication does not start with 'Basic '");
            }

            //We check if the browser is logged with correct credentials
            accessGranted = (user == AcceptedUser && pass == AcceptedPass);
            // With no header, user and pass stay empty and still match when both accepted values
            // are empty strings.
            Log.Debug(accessGranted ? "Access granted" : "Access refused");

            //If not access is denied we send the authentication request to the browser
            if (!accessGranted)
            {
                // The header and 401 make the browser show its login prompt; the caller must not
                // write a body or overwrite the status before closing.
                response.AddHeader("WWW-Authenticate", "Basic realm='Basic Realm'");
                response.StatusCode = 401;
                Log.Debug("Basic Authentication request sent to browser");
            }

            return accessGranted;
        }
    }
}
