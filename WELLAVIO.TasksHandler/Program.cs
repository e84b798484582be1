using System;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using log4net;
using log4net.Config;

namespace WELLAVIO.TasksHandler
{
	/// <summary>
	/// An application for an intelligent tasks handling
	/// </summary>
	static class Program
	{
		static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		
		/// <summary>
		/// Main application entry point.
		/// </summary>
		[STAThread]
		static void Main()
		{
			// load embedded log settings
			string strConfig = Properties.Resources.LogConfig;
			// Only the ASCII encoding is used here. Any non-ASCII character in the embedded config
			// becomes '?' before log4net reads it.
			byte[] bytConfig = Encoding.ASCII.GetBytes(strConfig);
			MemoryStream msConfig = new MemoryStream(bytConfig);
			// configure log facility
			XmlConfigurator.Configure(msConfig);
			// define context
			log4net.LogicalThreadContext.Properties["ContextId"] = "NoContext";
			
			Log.Info("Program started");
			
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			// Run blocks until the form closes. That means "Program stopped" is logged only after
			// MainForm_FormClosed has run.
			Application.Run(new MainForm());
			
			Log.Info("Program stopped");
		}
	} // Program
}
