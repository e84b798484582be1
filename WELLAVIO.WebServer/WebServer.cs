using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Web;
using log4net;
using WELLAVIO.Utils;

namespace WELLAVIO.WebServer {

	/// <summary>
	/// Serveur web
	/// </summary>
	public class WebServer {
		/// <summary>
		/// Etat du serveur
		/// </summary>
		public enum State {
			/// <summary>
			/// Le serveur est en cours d'écoute
			/// </summary>
			Listening,
			/// <summary>
			/// Le serveur est arrêté, mais peut être démarré
			/// </summary>
			Stopped,
			/// <summary>
			/// Le serveur n'a pas été créé, il faut l'instancier de nouveau
			/// </summary>
			ToBeCreated,
		}

		/// <summary>
		/// Listener HTTP
		/// </summary>
		private HttpListener m_HttpListener = null;

		/// <summary>
		/// Répertoire temporaire
		/// </summary>
		private string m_TmpVirtualDir;

		/// <summary>
		/// Adresses IP locales
		/// </summary>
		private List<string> m_LocalIPAddresses;

		/// <summary>
		/// Adresse IP publique
		/// </summary>
		private string m_PublicIPAddress;

		/// <summary>
		/// Dernier check de l'adresse publique
		/// </summary>
		private DateTime m_LastIPCheck;

		/// <summary>
		/// Configuration
		/// </summary>
		protected XmlParameters Config { get; set; }

		/// <summary>
		/// Mapping ajouté sur le UPnP
		/// </summary>
		private int m_AddedMapping = -1;

		/// <summary>
		/// Constructeur
		/// </summary>
		/// <param name="config"></param>
		public WebServer( XmlParameters config ) {
			Config = config;
			TmpVirtualDir = Config.Get( "Directories/Temp/@serverPath", "/tmp" );
			m_LastIPCheck = new DateTime( Config.Get( "PublicIP/@lastcheck", 0L ) );
			m_PublicIPAddress = Config.Get( "PublicIP/@value", "" );
		}

		/// <summary>
		/// Récupérer l'état courant du serveur
		/// </summary>
		public State CurrentState {
			get {
				State retval = State.Stopped;
				if( m_HttpListener == null ) {
					retval = State.ToBeCreated;
				} else {
					try {
						// With this we test if the object has been disposed or not
						string s = m_HttpListener.Prefixes.ToString();
						if( m_HttpListener.IsListening ) {
							retval = State.Listening;
						} else {
							retval = State.Stopped;
						}
					} catch( ObjectDisposedException ) {
						retval = State.ToBeCreated;
					}
				}
				return retval;
			}
		}

		/// <summary>
		/// Le serveur est-il en cours de marche ?
		/// </summary>
		/// <returns></returns>
		public bool Running {
			get {
				return CurrentState == State.Listening;
			}
		}

		/// <summary>
		/// Arrêter le serveur
		/// </summary>
		public void Stop() {
			if( CurrentState != State.ToBeCreated ) {
				m_HttpListener.Stop();
				m_HttpListener.Abort();
				Log.Info( "WebServer stopped" );
			} else {
				Log.Info( "WebServer already stopped" );
			}

			// On supprime le mapping UPnP
			if( m_AddedMapping >= 0 ) {
				NATUPNPLib.UPnPNAT natUpNp = new NATUPNPLib.UPnPNAT();
				var mappings = natUpNp.StaticPortMappingCollection;
				if( mappings != null ) {
					mappings.Remove( m_AddedMapping, "TCP" );
					m_AddedMapping = -1;
				}
			}
		}

		/// <summary>
		/// Le service UPnP est-il disponible ?
		/// </summary>
		public bool UPnPAvailable {
			get {
				NATUPNPLib.UPnPNAT natUpNp = new NATUPNPLib.UPnPNAT();
				return natUpNp.StaticPortMappingCollection != null;
			}
		}

		/// <summary>
		/// Répertoire temporaire
		/// </summary>
		public string TmpVirtualDir {
			get {
				return m_TmpVirtualDir;
			}
			private set {
				m_TmpVirtualDir = value;
				if( !m_TmpVirtualDir.StartsWith( @"/" ) ) {
					m_TmpVirtualDir = @"/" + m_TmpVirtualDir;
				}
			}
		}

		/// <summary>
		/// Démarrer le serveur
		/// </summary>
		/// <returns></returns>
		public bool Start() {
			// Let's do a complete update of old parameters
			TmpVirtualDir = Config.Get( "Directories/Temp/@serverPath", "/tmp" );

			if( CurrentState != State.Listening ) {
				if( CurrentState == State.ToBeCreated ) {
					m_HttpListener = new HttpListener();
				} else {
					m_HttpListener.Prefixes.Clear();
				}

				Exception upnpException = null;
				// On ajoute le mappage pour le UPnP
				int port = Config.Get( "Port/@value", 80 );
				if( Config.Get( "UPnP/@value", true ) ) {
					try {
						NATUPNPLib.UPnPNAT natUpNp = new NATUPNPLib.UPnPNAT();
						var mappings = natUpNp.StaticPortMappingCollection;
						if( mappings != null ) {
							mappings.Add( port, "TCP", port, LocalIPAddresses[0], true, "TasksHandler Web Server" );
							m_AddedMapping = port;
						}
					} catch( Exception e ) {
						upnpException = e;
					}
				}

				// Let's refresh the ListenPrefixes to handle IP changes, etc
				bool externalRequests = Config.Get( "AllowExternalRequests/@value", false );
				List<string> prefixes = new List<string>( new string[] { "127.0.0.1", "localhost" } );
				prefixes.AddRange( LocalIPAddresses );
				if( externalRequests ) {
					prefixes.Clear();
					prefixes.Add( "*" );
				}
				foreach( string ip in prefixes ) {
					m_HttpListener.Prefixes.Add( string.Format( "http://{0}:{1}/", ip, port ) );
				}

				// Let's check this stuff
				if( m_HttpListener.Prefixes.Count == 0 ) {
					Log.Fatal( "Cannot start web server : All specified ports are already used" );
					return false;
				} else {
					if( upnpException != null ) {
						Log.Error( string.Format( "UPnP mapping of port {0} failed", port ), upnpException );
					}
					try {
						m_HttpListener.Start();
						ThreadPool.QueueUserWorkItem( ListenForRequest, m_HttpListener );
						Log.Info( "WebServer started" );
						return true;
					} catch( Exception e ) {
						Log.Fatal( "Cannot start web server", e );
						m_HttpListener = null;
						return false;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Récupérer toutes les adresses IP locales
		/// </summary>
		private List<string> LocalIPAddresses {
			get {
				if( m_LocalIPAddresses == null ) {
					m_LocalIPAddresses = new List<string>();
					IPHostEntry host = Dns.GetHostEntry( Dns.GetHostName() );
					if( host.AddressList.Length > 0 ) {
						foreach( var ip in host.AddressList ) {
							if( ip.AddressFamily == AddressFamily.InterNetwork ) {
								m_LocalIPAddresses.Add( ip.ToString() );
							}
						}
					}
				}
				return m_LocalIPAddresses;
			}
		}

		/// <summary>
		/// Récupérer l'adresse IP publique
		/// </summary>
		private string PublicIPAddress {
			get {
				if( string.IsNullOrEmpty( m_PublicIPAddress ) ) {
					// Pas encore recherché, ou dans longtemps, on recommence
					if( m_LastIPCheck < DateTime.Now.AddMinutes( -10 ) ) {
						m_LastIPCheck = DateTime.Now;
						HttpWebRequest req = ( HttpWebRequest )WebRequest.Create( @"http://checkip.dyndns.org" );
						// Disposing the response also closes its stream when reading fails.
						using( HttpWebResponse resp = ( HttpWebResponse )req.GetResponse() )
						if( resp.StatusCode == HttpStatusCode.OK ) {
							StreamReader reader = new StreamReader( resp.GetResponseStream() );
							string body = reader.ReadToEnd();
							reader.Close();
							var match = System.Text.RegularExpressions.Regex.Match( body, @"\d{1,3}\.\d{1,3}\.\d{1,3}\.\d{1,3}" );
							if( match.Success ) {
								m_PublicIPAddress = match.Value;
							}
						}

						Config.Set<long>( "PublicIP/@lastcheck", m_LastIPCheck.Ticks );
						Config.Set<string>( "PublicIP/@value", m_PublicIPAddress );
						Config.Save();
					}
				}
				return m_PublicIPAddress;
			}
		}

		/// <summary>
		/// Récupérer le nom de domaine
		/// </summary>
		public string DomainName {
			get {
				string retval = string.Empty;
				bool useDomainName = Config.Get( "DomainName/@enabled", false );
				if( useDomainName ) {
					retval = Config.Get( "DomainName/@value", string.Empty );
					if( retval.StartsWith( "http://" ) ) {
						retval = retval.Remove( 0, "http://".Length );
					}
				}
				return retval;
			}
		}

		/// <summary>
		/// Récupérer l'adresse sur laquelle on pointe par défaut, si on se connecte sans spécifier de nom de fichier
		/// </summary>
		/// <param name="external"></param>
		/// <returns></returns>
		public string DefaultRootAddress( bool external ) {
			// On récupère le port
			int port = Config.Get( "Port/@value", 80 );
			// On trie maitenant sur les adresses de base
			string retVal = "http://";
			if( external ) {
				retVal += ( DomainName == string.Empty ? PublicIPAddress : DomainName );
			} else {
				retVal += LocalIPAddresses[0];
			}
			retVal += port != 80 ? string.Format( ":{0}", port ) : string.Empty;
			return retVal;
		}

		/// <summary>
		/// Redémarrer le serveur
		/// </summary>
		/// <returns></returns>
		public bool Restart() {
			Stop();
			Thread.Sleep( 10 );
			return Start();
		}

		/// <summary>
		/// Thread d'écoute du serveur web
		/// </summary>
		/// <param name="stateInfo"></param>
		private void ListenForRequest( object stateInfo ) {
			// The listener this thread was started for: after a restart the field holds a new one.
			HttpListener listener = ( HttpListener )stateInfo;
			LogicalThreadContext.Properties[ "ContextId" ] = "NoContext";
			Log.Debug( "ListenForRequest thread started" );
			try {
				while( true ) {
					HttpListenerContext ctx = listener.GetContext();
					ThreadPool.QueueUserWorkItem( HandleIncomingRequest, ctx );
				}
			} catch( Exception e ) {
				if( e is System.Net.HttpListenerException ) {
					listener.Abort();
				} else {
					Log.Fatal( "Exception while listening for requests", e );
				}
			}
		}

		/// <summary>
		/// Log spécifique pour les appels
		/// </summary>
		private static readonly ILog CallLog = LogManager.GetLogger( "CallLog" );

		/// <summary>
		/// Thread de gestion d'une requete web entrante
		/// </summary>
		/// <param name="stateInfo"></param>
		private void HandleIncomingRequest( object stateInfo ) {
			HttpListenerContext incoming = stateInfo as HttpListenerContext;
			Random rnd = new Random();
			string computedCid = "Cid" + rnd.Next( 100000, 999999 );
			LogicalThreadContext.Properties[ "ContextId" ] = computedCid;
			CallLog.InfoFormat( "IP='{0}'\tRequest='{1}'", incoming.Request.RemoteEndPoint.Address.ToString(), HttpUtility.HtmlEncode( incoming.Request.RawUrl ) );

			// On récupère les restrictions
			SecurityChecker checker = new SecurityChecker();
			// Restriction IPs
			bool filterIps = Config.Get( "IPFilters/@enabled", false );
			// On restreint l'authentification BASIC
			bool authenticate = Config.Get( "BasicAuthentication/@enabled", false );
			if( filterIps || authenticate ) {
				SecurityChecker.FilterMode filterMode = SecurityChecker.FilterMode.Unused;
				List<string> filterAddresses = null;
				bool authentication = true;
				// Vérifier les IPs
				if( filterIps ) {
					filterMode = Config.Get( "IPFilters/@type", "allow" ) == "allow" ? SecurityChecker.FilterMode.Accept : SecurityChecker.FilterMode.Refuse;
					filterAddresses = Config.GetMultiple( "IPFilters/IP/@value", new string[] { } );
				}
				// Vérifier l'authentification BASIC
				if( authenticate ) {
					string username = Config.Get( "BasicAuthentication/Username/@value", string.Empty );
					string userpass = Config.Get( "BasicAuthentication/Password/@value", string.Empty );
					BasicAuthenticator basicAuth = new BasicAuthenticator( username, userpass, incoming.Request.Headers );
					authentication = basicAuth.CheckAccess( incoming.Response );
				}
				checker = new SecurityChecker( authentication, filterMode, filterAddresses, incoming.Request.RemoteEndPoint.Address );
			}

			// Is remote access granted ?
			if( checker.HasAccess ) {
				List<string> defaultFiles = Config.GetMultiple( "DefaultFiles/Name/@value", new string[] { } );
				HttpRequestHandler outputRequestHandler = new HttpRequestHandler( incoming.Request, TmpVirtualDir, defaultFiles );
				// What kind of response did we get ?
				if( outputRequestHandler.Result == HttpStatusCode.OK ) {
					byte[] output = outputRequestHandler.Output.GetAsBytes();

					// If we have a filename to give, let's use it
					incoming.Response.ContentLength64 = output.Length;
					incoming.Response.ContentType = outputRequestHandler.Output.MimeType;
					if( !string.IsNullOrEmpty( outputRequestHandler.Output.OutputName ) ) {
						incoming.Response.AddHeader( "content-disposition", string.Format( "inline;filename=\"{0}\"", outputRequestHandler.Output.OutputName ) );
					}

					Stream outputStream = incoming.Response.OutputStream;
					// Write data
					try {
						// The status goes before the content: closing the stream sends the response.
						incoming.Response.StatusCode = ( int )outputRequestHandler.Result;
						outputStream.Write( output, 0, output.Length );
						outputStream.Close();
						Log.Debug( "Response sent to browser" );
					} catch( Exception e ) {
						Log.Error( "Response writing failed", e );
						incoming.Response.StatusCode = ( int )HttpStatusCode.InternalServerError;
					}
				} else {
					incoming.Response.StatusCode = ( int )outputRequestHandler.Result;
				}
			} // End : Has acces
			else if( !checker.AcceptedIp ) {
				incoming.Response.StatusCode = ( int )HttpStatusCode.Forbidden;
			} // End : IP refused -> Forbidden

			try {
				incoming.Response.Close();
			} catch { }
			LogicalThreadContext.Properties[ "ContextId" ] = "NoContext";
		}

		/// <summary>
		/// LOG SYSTEME
		/// </summary>
		private static readonly ILog Log = LogManager.GetLogger( System.Reflection.MethodBase.GetCurrentMethod().DeclaringType );
	}
}
