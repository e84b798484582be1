/*
 * Extends Task with a virtual server path, built from the task's file path under the configured
 * temporary or tasks folder and prefixed with TmpVirtualDir for temporary tasks.
 */
using WELLAVIO.Utils;
namespace WELLAVIO.WebServer {
	public class HttpTask: Task {
		/// <summary>
		/// Contructeur
		/// </summary>
		/// <param name="path"></param>
		public HttpTask( string path, string tmpVirtualDir ) : base( path ) {
			TmpVirtualDir = tmpVirtualDir;
		}

		/// <summary>
		/// The server the request were sent to
		/// </summary>
		private string Server { get; set; }

		/// <summary>
		/// The port the request were sent to
		/// </summary>
		private int Port { get; set; }

		/// <summary>
		/// Le répertoire temporaire
		/// </summary>
		private string TmpVirtualDir { get; set; }
		/// <summary>
		/// Le chemin virtuel sur le serveur 
		/// </summary>
		private string m_VirtualPath;
		/// <summary>
		/// Récupérer le chemin virtuel sur le serveur
		/// </summary>
		public string VirtualPath {
			get {
				// The path is computed only when the task exists and is then cached in
				// m_VirtualPath.
				if( Exists && string.IsNullOrEmpty( m_VirtualPath ) ) {
					if( FullPath.StartsWith( MainConfig.TempFolder ) ) {
						// Removing Length-1 characters keeps the prefix's last character, so
						// TempFolder "C:\tmp\" and FullPath "C:\tmp\a\b.txt" give "\a\b.txt", then
						// "/a/b.txt".
						m_VirtualPath = FullPath.Remove( 0, MainConfig.TempFolder.Length - 1 );
					} else if( FullPath.StartsWith( MainConfig.TasksFolder ) ) {
						m_VirtualPath = FullPath.Remove( 0, MainConfig.TasksFolder.Length - 1 );
					}
					m_VirtualPath = m_VirtualPath.Replace( '\\', '/' );
					if( !m_VirtualPath.StartsWith( @"/" ) ) {
						m_VirtualPath = @"/" + m_VirtualPath;
					}
					if( Temp ) {
						// With TmpVirtualDir "/tmp", "/a/b.txt" becomes "/tmp/a/b.txt".
						m_VirtualPath = TmpVirtualDir + m_VirtualPath;
					}
					if( string.IsNullOrEmpty( m_VirtualPath ) ) {
						m_VirtualPath = @"/";
					}
				}
				return m_VirtualPath;
			}
		}
	}
}
