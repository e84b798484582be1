/*
 * Checks HTTP Basic credentials from a request's Authorization header against one accepted user
 * and password. On refusal, it sets the response to ask the client to log in. The constructor
 * captures the header, and CheckAccess then strips the "Basic " prefix, decodes the Base64 payload
 * as ASCII, splits it at the first colon and compares both parts.
 */
using System.Collections.Specialized;
using System.Net;
using System.Text;
using System;
using log4net;

namespace WELLAVIO.WebServer {
	public class BasicAuthenticator {
		public BasicAuthenticator( string user, string pass, NameValueCollection requestHeaders ) {
			AcceptedUser = user;
			AcceptedPass = pass;
			RequestHeader = requestHeaders.Get( "Authorization" );
		}

		private string AcceptedUser { get; set; }
		private string AcceptedPass { get; set; }
		private string RequestHeader { get; set; }

		public bool CheckAccess( HttpListenerResponse response ) {
			bool granted = false;
			bool credentialsFound = false;
			string username = string.Empty;
			string userpass = string.Empty;

			if( !string.IsNullOrEmpty( RequestHeader ) ) {
				if( RequestHeader.StartsWith( "Basic " ) ) {
					// Commencons par enlever les 6 premiers caracteres "Basic " :
					RequestHeader = RequestHeader.Substring( 6 );
					// En base 64 maintenant
					try {
						RequestHeader = Encoding.ASCII.GetString( Convert.FromBase64String( RequestHeader ) );
						// On decoupe par rapport au premier :
						string[] usr = RequestHeader.Split( new char[] { ':' }, 2 );
						// Splitting into at most two parts keeps any later colons in the password,
						// so "user:pa:ss" gives "user" and "pa:ss".
						if( usr.Length == 2 ) {
							username = usr[0];
							userpass = usr[1];
							credentialsFound = true;
							Log.Debug( "User and pass for Basic authentication found in request header" );
						} else {
							Log.Warn( "Strange string received for Basic Authentication" );
						}
					} catch( FormatException ) {
						// Invalid Base64 lands here and leaves credentialsFound false, so access
						// is refused.
						Log.Warn( "Strange string received for Basic Authentication" );
					}
				} else {
					Log.Warn( "String received for Basic Authentication does not start with 'Basic '" );
				}
			}

			// A missing or malformed header also reaches this point with credentialsFound false,
			// so it is refused and answered with a challenge.
			granted = credentialsFound && username == AcceptedUser && userpass == AcceptedPass;
			Log.Debug( granted ? "Access granted" : "Access refused" );

			// On envoi le requete parce qu'il manque le login / pass
			if( !granted ) {
				// A 401 status with this header makes a browser prompt for a login. The caller
				// still has to send the response.
				response.AddHeader( "WWW-Authenticate", "Basic realm='Basic Realm'" );
				response.StatusCode = ( int )HttpStatusCode.Unauthorized;
				Log.Debug( "Basic Authentication request sent to browser" );
			}

			return granted;
		}

		private static readonly ILog Log = LogManager.GetLogger( System.Reflection.MethodBase.GetCurrentMethod().DeclaringType );
	}
}
